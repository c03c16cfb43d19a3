using UnityEngine;

/// <summary>
/// On first access the instance is found in the scene and then cached.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	//only get, no set for threadsafety
	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)(FindObjectOfType(typeof(T)));
			}

			// Logs an error and returns null when the scene has no instance.
			if (instance == null)
			{
				Debug.LogError("There is no instance of " + typeof(T) + " in scene.");
			}

			return instance;
		}
	}

	//lets the instance destroy abt itself
	private void OnDestroy()
	{
		// Clearing the cache makes the next access search the scene again.
		instance = null;
	}

	private static T instance;
}
