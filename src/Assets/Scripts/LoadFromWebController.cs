/*
 * Queues requests for remote content and runs them only after a ping shows a connection, then
 * downloads an XML file and hands its interstitial and offerwall settings to two other
 * controllers. Init must run first: it sets the static instance, creates the queue and starts the
 * CheckQuery coroutine, so StartLoadInformationFromWeb before Init hits a null list. Update
 * advances the timer that CheckQuery uses as its ping timeout. Once a check succeeds, each queued
 * call starts DownloadContentFile, which passes the text to GetContentFromContentXml.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class LoadFromWebController : MonoBehaviour
{
	public enum CallType{
		DownloadableContent
	}

	[SerializeField] private string ContentXmlUrl = "https://play.example/soccer/android/tordalor_downloadableContent2.xml";
	[SerializeField] private string pingAddress = "173.194.116.194";

	private static WWW ContentWWWObject;
	private static DownloadableAppInformation ContentInformationObject;

	private static LoadFromWebController instance;

	/// <summary>
	/// Update advances timeTaken and each new ping resets it, maxTime (2 s) is the ping timeout,
	/// and resetTime (3 s) is the pause between checks.
	/// </summary>
	private bool connectionCheck_thereIsConnection;
	private float connectionCheck_maxTime = 2f;
	private float connectionCheck_timeTaken;
	private float connectionCheck_resetTime = 3f;

	/// <summary>
	/// Duplicates are allowed, and each queued entry starts its own download.
	/// </summary>
	private static List<CallType> queryCallUntilInternetAvailable;

	public void Init()
	{
		// Only the first Init takes effect, and later calls on any instance do nothing.
		if (instance == null) {
			instance = this;
			queryCallUntilInternetAvailable = new List<CallType>();
			StartCoroutine ("CheckQuery");
		}
	}

	private void Destroy()
	{
		instance = null;
	}

	public static void StartLoadInformationFromWeb (CallType callType)
	{
		queryCallUntilInternetAvailable.Add (callType);
	}

	private void Update ()
	{
		// The timer only needs to run while calls are queued, because CheckQuery only pings then.
		if (instance != null && queryCallUntilInternetAvailable.Count > 0)
			connectionCheck_timeTaken += Time.deltaTime;
	}

	private IEnumerator DownloadContentFile(string url)
	{	
		WWW ContentXmlWWW = new WWW (url);		
		yield return ContentXmlWWW;

		// WWW reports failure through its error string, and a failed download is not retried
		// because its call has already left the queue.
		if (String.IsNullOrEmpty(ContentXmlWWW.error)) {
			ContentWWWObject = ContentXmlWWW;
			GetContentFromContentXml (ContentWWWObject);
		} else {
			Debug.LogError("There was an error downloading the contentXml. Error is: " + ContentXmlWWW.error);
		}
	}

	private void GetContentFromContentXml (WWW ContentXmlWWW)
	{
		DownloadableAppInformation appInformation = new DownloadableAppInformation();

		XmlDocument ContentXmlDocument = new XmlDocument();
		try {
			// Malformed XML is logged and the method returns, so neither controller receives new
			// values.
			ContentXmlDocument.LoadXml (ContentXmlWWW.text);
		} catch (System.Exception e) {
			Debug.LogException(e);
			return;
		}

		Dictionary<string, int> interstitialDictionary = new Dictionary<string, int>();
		// Both sections must exist, and every child must hold integer text, or the lookup or
		// int.Parse throws.
		XmlNodeList interstitialNodeList = ContentXmlDocument.SelectSingleNode("/downloadable_content/interstitialInformation").ChildNodes;

		for(int i = 0; i < interstitialNodeList.Count;i++)
		{
			// This one child sets a static value directly, while other children become dictionary
			// keys, and a repeated name makes Add throw.
			if(interstitialNodeList[i].Name == "show_after_level_value")
			{
				InterstitialController.showAfterLevelValue = int.Parse(interstitialNodeList[i].InnerText);
			} else
			{
				interstitialDictionary.Add(interstitialNodeList[i].Name,int.Parse(interstitialNodeList[i].InnerText));
			}
		}

		InterstitialController.SetDownloadedInterstitialValues(interstitialDictionary);


		Dictionary<string, int> OfferwallDictionary = new Dictionary<string, int>();
		XmlNodeList OfferwallNodeList = ContentXmlDocument.SelectSingleNode("/downloadable_content/offerwallInformation").ChildNodes;
		
		for(int i = 0; i < OfferwallNodeList.Count;i++)
		{
			OfferwallDictionary.Add(OfferwallNodeList[i].Name,int.Parse(OfferwallNodeList[i].InnerText));
		}
		
		VirtualCurrencyController.SetDownloadedOfferwallValues(OfferwallDictionary);
		
		Debug.Log ("DownloadableAppInfo: Finished Getting Info");

	}

	IEnumerator CheckQuery()
	{
		while (true) {
			if (queryCallUntilInternetAvailable.Count > 0) {
				Ping testPing = new Ping (pingAddress);
				connectionCheck_timeTaken = 0;
				// The ping is polled once per frame; if it is still running once the timer passes
				// 2 s, the loop exits with no connection.
				while (!testPing.isDone) {
					if (connectionCheck_timeTaken > connectionCheck_maxTime) {
						connectionCheck_thereIsConnection = false;
						break;
					}
					yield return null;
				}
				// A ping that finished within the limit counts as a connection.
				if (connectionCheck_timeTaken <= connectionCheck_maxTime) {				
					connectionCheck_thereIsConnection = true;
				}

				if (connectionCheck_thereIsConnection) {
					// Every queued entry starts a download, then the queue is cleared so each
					// entry runs once.
					for (int i = 0; i < queryCallUntilInternetAvailable.Count; i++) {
						CallType thisCallType = queryCallUntilInternetAvailable [i];

						if (thisCallType == CallType.DownloadableContent) {
							StartCoroutine ("DownloadContentFile", ContentXmlUrl);
						}
					}
					queryCallUntilInternetAvailable.Clear ();
				} else {
					// After a failed check, it waits 3 s before pinging again.
					yield return new WaitForSeconds (connectionCheck_resetTime);
				}
			} else {
				yield return new WaitForSeconds (connectionCheck_resetTime);
			}
		}
	}

}
