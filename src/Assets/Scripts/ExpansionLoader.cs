/*
 * Starts the plugin registry, then reaches scene index 1 either directly or once
 * ExpansionFileManager calls back through the delegate interface; with useExpansionFile left
 * false, Start takes the direct LoadApk path.
 */
using UnityEngine;
using miberen;
using galrerel;

public class ExpansionLoader : MonoBehaviour, ExpansionFileManager.Delegate
{
	private bool useExpansionFile = false;

	void Start ()
	{
		PluginRegistry.Startup();
		if (useExpansionFile) {
			LoadExpansionFile ();
		} else {
			LoadApk ();
		}
	}

	void LoadExpansionFile ()
	{
		ExpansionFileManager.Instance.AddDelegate (this, null);
		ExpansionFileManager.Instance.Init ();
		ExpansionFileManager.Instance.CheckForExpansionFiles (null);
	}

	void LoadApk ()
	{
		// Load another scene
		OnExpansionFileAvailable ("ApkExpansion");
	}

	/// <summary>
	/// The module identifier is ignored; every call loads build scene 1.
	/// </summary>
	public void OnExpansionFileAvailable (string moduleIdentifier)
	{
		Application.LoadLevel (1);
	}
}
