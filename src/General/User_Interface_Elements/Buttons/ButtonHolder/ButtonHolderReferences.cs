/*
 * Exposes the scene's inspector-assigned ButtonHolder array through a static property, which
 * returns null when no instance has registered. The first instance to awake registers; later ones
 * log an error and are not used.
 */
using UnityEngine;

public class ButtonHolderReferences : MonoBehaviour
{
	public static ButtonHolder[] buttonHoldersInScene { get { return instance != null ? instance.g_buttonHoldersInScene : null; } }

	private static ButtonHolderReferences instance;
	[SerializeField]
	private ButtonHolder[] g_buttonHoldersInScene;

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Debug.LogError("There are more than one ButtonHolderReference Scripts in Scene. Please fix.");
		}
	}

	private void Destroy()
	{
		instance = null;
	}
}
