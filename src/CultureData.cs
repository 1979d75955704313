/*
 * Stores a culture by name for serialization and builds the matching CultureInfo only when it is
 * first requested.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class CultureData {
    
    [SerializeField]
    private string name;
    
    private CultureInfo cultureInfo;

    public CultureData() { }

    public CultureData(CultureInfo culture) {
        cultureInfo = culture;
        name = cultureInfo.Name;
    }

    public CultureData(string name) { 
        this.name = name;
    }
    
    [XmlText]
    public string Name {
        set { name = value; }
        get { return name; }
    }

    [XmlIgnore]
    public CultureInfo CultureInfo {
        get {
            // Created on first access from the stored name, which covers instances built from a
            // name alone or by deserialization.
            if(cultureInfo == null) {
                cultureInfo = new CultureInfo(name);
            }
            return cultureInfo;
        }
    }
}
