/*
 * XML-serializable holder, with root element downloadable_content, for the interstitial and
 * offerwall information objects.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
[XmlRootAttribute("downloadable_content")]
public class DownloadableAppInformation
{
	public InterstitialInformation interstitialInformation;
	public OfferwallInformation offerwallInformation;
}
