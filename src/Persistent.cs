/*
 * Declares an attribute that marks classes, fields or properties for PlayerPrefs persistence and
 * carries two settings as public fields. It holds no logic of its own, so its effect comes from
 * code that reads it by reflection. Without AllowMultiple, each target takes at most one.
 */
using System;

// Makes a field persistent by automatically
// assigning the field to PlayerPrefs through
// the use of the PlayerPrefsManager

[System.AttributeUsageAttribute(System.AttributeTargets.Class |
            System.AttributeTargets.Field |
            System.AttributeTargets.Property)]
public class Persistent : System.Attribute
{                
    public string name;

    public bool updateOnInstantiation;
    
    // name : Custom name for the PlayerPrefs string
    //     that the field's value is saved in
    // updateOnInstantiation : If true, the field's
    //     value will be updated from PlayerPrefs
    //     as soon as the field has been instantiated
    //     (Component classes are instantiated in the
    //     Awake method). False by default.        
    public Persistent(string name = "", bool updateOnInstantiation = false)
    {        
        this.name = name;
        this.updateOnInstantiation = updateOnInstantiation;
    }
}
