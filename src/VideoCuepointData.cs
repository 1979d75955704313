/*
 * Holds one timed cue point, read from XML id and time attributes. It also has a Reached flag that
 * the controller sets once playback passes the point, so the cue fires only once until it is
 * reset.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[XmlRoot("cuepoint")]
public class VideoCuepointData {
    [SerializeField]
    private string id;
    [SerializeField]
    private string timeString;
    [SerializeField]
    private bool reached;

    [XmlAttribute("id")]
    public string Id {
        get {
            return id;
        }
        set {
            id = value;
        }
    }
    [XmlAttribute("time")]
    public string TimeString {
        get {
            return timeString;
        }
        set {
            timeString = value;
        }
    }
    [XmlIgnore]
    public int Time {
        get {
            // Converted through MMSSToSeconds on every read; nothing is cached.
            return timeString.MMSSToSeconds();
        }
    }
    /// <summary>
    /// Left out of XML, so cues read from XML start unreached.
    /// </summary>
    [XmlIgnore]
    public bool Reached {
        get {
            return reached;
        }
        set {
            reached = value;
        }
    }

    /// <summary>
    /// Copies Reached too, so a clone of a cue that has already fired stays spent until Reset.
    /// </summary>
    public virtual VideoCuepointData Clone() {
        VideoCuepointData clone = new VideoCuepointData();
        clone.id = this.id;
        clone.timeString = this.timeString;
        clone.reached = this.reached;
        return clone;
    }

    public void Reset() {
        reached = false;
    }
}
