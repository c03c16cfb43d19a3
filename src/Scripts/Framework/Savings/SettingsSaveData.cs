/*
 * Serializable settings flags and counters. A new instance starts with all values false or zero,
 * and the public parameterless constructor is what XmlSerializer needs to create it.
 */
using System;
using System.Xml.Serialization;

/// <summary>
/// Container for the setting save data
/// </summary>
[Serializable]
public class SettingsSaveData 
{
	public bool soundEnabled { get; set; }
	public bool musicEnabled { get; set; }
	public bool vibrationEnabled { get; set; }
	public bool analyticsEnabled {get ;set;}
	public bool askedForAnalytics {get; set; }
	public bool nemShownOnStart {get; set; }
	public int analyticsConversionRate { get; set; }
	/// <summary>
	/// Saved as an XML attribute named adsAway instead of a child element.
	/// </summary>
	[XmlAttribute("adsAway")]
	public bool adsAway { get; set; }
    public bool likedUs { get; set; }
	public bool askedForGPGSLogin { get; set; }
	public int askedForGPGSCount { get; set; }
	public int appStartCount { get; set;}
	
	public SettingsSaveData() { }
}
