/*
 * Describes one clip read from XML: id, base path, path and cue points. The location type tells
 * the loader how to resolve the path. Cloning gives a deep copy whose cue flags can change at run
 * time without touching the source, and Reset re-arms cues from a given time on.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[XmlRoot("video")]
public class VideoData {
    public enum LocationType {
        [XmlEnum("relativeToStreamingAssetsFolder")] RelativeToStreamingAssetsFolder,
        [XmlEnum("absolutePathOrURL")] AbsolutePathOrURL
    }

    [SerializeField]
    private string id;
    [SerializeField]
    private string path;
    [SerializeField]
    private string basePath = string.Empty;
    [SerializeField]
    private List<VideoCuepointData> cuepoints = new List<VideoCuepointData>();

    [XmlAttribute("id")]
    public string Id {
        get {
            return id;
        }
        set {
            id = value;
        }
    }
    [XmlAttribute("basePath")]
    public string BasePath {
        get {
            return basePath;
        }
        set {
            basePath = value;
        }
    }
    [XmlAttribute("path")]
    public string Path {
        get {
            return path;
        }
        set {
            path = value;
        }
    }
    [XmlArray("cuepoints"), XmlArrayItem("cuepoint")]
    public List<VideoCuepointData> Cuepoints {
        get {
            return cuepoints;
        }
        set {
            cuepoints = value;
        }
    }

    /// <summary>
    /// The clone starts with its own empty list, so each cue is copied into it rather than shared.
    /// </summary>
    public virtual VideoData Clone() {
        VideoData clone = new VideoData();
        clone.id = this.id;
        clone.basePath = this.basePath;
        clone.path = this.path;
        foreach (VideoCuepointData cuepoint in this.cuepoints) {
            clone.cuepoints.Add(cuepoint.Clone());
        }
        return clone;
    }

    /// <summary>
    /// Re-arms every cue whose time is at or after the given second. Example: with cues at 10 and
    /// 30, Reset(20) re-arms only 30; Reset(10.5) leaves 10 spent because 10.5 &lt;= 10 is false.
    /// </summary>
    public void Reset(float seconds) {
        foreach (VideoCuepointData cuepoint in cuepoints) {
            if (seconds <= cuepoint.Time) {
                cuepoint.Reset();
            }
        }
    }
    /// <summary>
    /// Re-arms every cue whose time is zero or more.
    /// </summary>
    public void Reset() { Reset(0); }
}
