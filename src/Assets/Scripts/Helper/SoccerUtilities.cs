using System.Collections.Generic;
using System.Linq;
using hgcore;
using UnityEngine;

/// <summary>
/// Static helpers shared across scenes for time, coordinates, randomness, level loading and
/// analytics.
/// </summary>
public class SoccerUtilities
{
    public delegate void LevelEvent();

    public static event LevelEvent OnLevelRestart;

    static SoccerUtilities()
    {
        // An empty handler is subscribed so OnLevelRestart() can be invoked without a null check
        // when nothing else listens.
        OnLevelRestart = delegate { };
    }

	/// <summary>
	/// Cosine ease. t should stay in [0,1]: t=0.5 gives the midpoint, but beyond 1 the curve swings
	/// back, so t=2 returns from.
	/// </summary>
	public static float smooth(float from, float to, float t) {
		
		return Mathf.Lerp(from, to, 1f - ((Mathf.Cos(t * Mathf.PI) + 1) * .5f));
	}

	public static float GetTextWidth(TextMesh textMesh) {
		return textMesh.GetComponent<Renderer>().bounds.size.x;
	} 

    /// <summary>
    /// Linear remap from [originalMin, originalMax] to [min, max], e.g. 5 in 0..10 onto 100..200
    /// gives 150, and unclamped 15 gives 250. originalMin and originalMax must differ.
    /// </summary>
    public static float MapValueRange(float value, float min, float max, float originalMin, float originalMax, bool clamped = false) {
		
        var outputValue = min + ((value - originalMin) * (max - min)) / (originalMax - originalMin);
			
		return clamped ? Mathf.Clamp(outputValue, min, max) : outputValue;
	}

	public static bool IsApproximatelyEqual (float x, float y, float acceptableVariance)
	{
            // The comparison is strict, so a difference exactly equal to acceptableVariance counts
            // as not equal.
            return Mathf.Abs (x-y) < acceptableVariance;
    }

	/// <summary>
	/// Unscaled delta time, which keeps running under StopTime. DT() below is scaled.
	/// </summary>
	public static float iDT { 
		get { 
			return Time.unscaledDeltaTime; 
		} 
	}



    public static float DT()
    {
        return Time.deltaTime;
    }

    public static void ResumeTime()
    {
        SetTimeScale(1f);
    }

    public static void StopTime()
    {
        // The scale is tiny but nonzero: DT() becomes nearly zero while iDT keeps real time.
        SetTimeScale(0.000001f);
    }

    public static void SetTimeScale(float value)
    {
        Time.timeScale = value;
    }

    #region Common Helper

    /// <summary>
    /// Adds the explosion force.
    /// </summary>
    /// <param name="collider">Collider.</param>
    /// <param name="explosionForce">Explosion force.</param>
    /// <param name="explosionPosition">Explosion position.</param>
    /// <param name="explosionRadius">Explosion radius.</param>
    public static void AddExplosionForce(GameObject collider, float explosionForce, Vector3 explosionPosition, float explosionRadius)
    {
        // Objects without a Rigidbody2D and objects tagged Ball are left untouched.
        if (collider.gameObject.transform.GetComponent<Rigidbody2D>() != null && (!collider.gameObject.CompareTag("Ball")))
        {
            Vector3 delta = (collider.transform.position - explosionPosition);
            // Linear falloff: full force at the centre, half at half the radius, none at the
            // radius.
            var dist = 1f - (delta.magnitude / explosionRadius);

            collider.GetComponent<Rigidbody2D>().AddForce(delta.normalized * explosionForce * dist);
        }
    }

    /// <summary>
    /// Adds the explosion force.
    /// </summary>
    /// <param name="colliders">Colliders.</param>
    /// <param name="explosionForce">Explosion force.</param>
    /// <param name="explosionPosition">Explosion position.</param>
    /// <param name="explosionRadius">Explosion radius.</param>
    public static void AddExplosionForce(GameObject[] colliders, float explosionForce, Vector3 explosionPosition, float explosionRadius)
    {
        for (var i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].gameObject.transform.GetComponent<Rigidbody2D>() != null && (!colliders[i].gameObject.CompareTag("Ball")))
            {
                AddExplosionForce(colliders[i], explosionForce, explosionPosition, explosionRadius);
            }
        }
    }

    public static Color ConvertColorFrom255(int r, int g, int b)
    {
        // Alpha is 1. For example, (255, 128, 0) gives (1, about 0.502, 0).
        return new Color(r / 255f, g / 255f, b / 255f);
    }

    public static string GetSaveGamePath()
    {
        var runtimePlatform = Application.platform;

        // Android returns a fixed path. Every other platform uses a file under persistentDataPath.
        if (runtimePlatform == RuntimePlatform.Android)
        {
            
            return "data/data/com.hg.spsfootball/shared_prefs/saveData";
        }

        return Application.persistentDataPath + "/" + @"saveData.xml";
    }

    /// <summary>
    /// Loads the level.
    /// </summary>
    /// <param name="level">Level.</param>
    public static void LoadLevel(string level, bool overrideNextLevel = true)
    {
        ResetPhysic2DLayers();

        // With overrideNextLevel false, the nextScene stored earlier is kept, and the loading
        // screen goes there instead.
        if(overrideNextLevel)
        {
            GameController.instance.nextScene = level;
        }
        
        // Every load goes through the LoadingScreen scene rather than straight to the target.
        Application.LoadLevel("LoadingScreen");
    }

    /// <summary>
    /// Screens to world point2 d.
    /// </summary>
    /// <returns>The to world point2 d.</returns>
    /// <param name="cam">Camera.</param>
    /// <param name="screenPoint">Screen point.</param>
    public static Vector2 ScreenToWorldPoint2D(Camera cam, Vector3 screenPoint)
    {
        // Subtracting the camera's z turns the point's z into a depth from the camera: z 0 with
        // the camera at -10 is a depth of 10. The returned Vector2 drops z.
        return cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, screenPoint.z - cam.transform.position.z));
    }

    /// <summary>
    /// Screens to world point2 d.
    /// </summary>
    /// <returns>The to world point2 d.</returns>
    /// <param name="screenPoint">Screen point.</param>
    public static Vector2 ScreenToWorldPoint2D(Vector3 screenPoint, bool useGUICam = false)
    {
        if(!useGUICam)
        {
            return Camera.main.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, screenPoint.z - Camera.main.transform.position.z));
        }
        else
        {
            return LevelController.instance.GUICamera.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, screenPoint.z - LevelController.instance.GUICamera.transform.position.z));
        }
    }

    /// <summary>
    /// Screens to viewport point2 d.
    /// </summary>
    /// <returns>The to viewport point2 d.</returns>
    /// <param name="screenPoint">Screen point.</param>
    public static Vector2 ScreenToViewportPoint2D(Vector3 screenPoint)
    {
        return Camera.main.ScreenToViewportPoint(new Vector3(screenPoint.x, screenPoint.y, screenPoint.z - Camera.main.transform.position.z));
    }

    /// <summary>
    /// Worlds to view port point2 d.
    /// </summary>
    /// <returns>The to view port point2 d.</returns>
    /// <param name="worldPoint">World point.</param>
    public static Vector2 WorldToViewPortPoint2D(Vector3 worldPoint, bool useGUICam = false)
    {
        if (!useGUICam)
        {
            return Camera.main.WorldToViewportPoint(new Vector3(worldPoint.x, worldPoint.y, worldPoint.z));
        }
        else
        {
            return LevelController.instance.GUICamera.WorldToViewportPoint(new Vector3(worldPoint.x, worldPoint.y, worldPoint.z));
        }
    }

    /// <summary>
    /// Worlds to view port point2 d.
    /// </summary>
    /// <returns>The to view port point2 d.</returns>
    /// <param name="camera">Camera.</param>
    /// <param name="worldPoint">World point.</param>	
    public static Vector2 WorldToViewPortPoint2D(Camera camera, Vector3 worldPoint)
    {
        return camera.WorldToViewportPoint(new Vector3(worldPoint.x, worldPoint.y, worldPoint.z));
    }

    /// <summary>
    /// Applies the vertex color to mesh.
    /// </summary>
    /// <param name="mesh">Mesh.</param>
    /// <param name="color">Color.</param>
    public static void ApplyVertexColorToMesh(ref Mesh mesh, Color color)
    {
        // mesh.colors returns a copy, so the array must be assigned back. A mesh without vertex
        // colours gives an empty array, and nothing changes.
        var colors = mesh.colors;
        for (var j = 0; j < colors.Length; j++)
        {
            colors[j] = color;
        }
        mesh.colors = colors;
    }
    /// <summary>
    /// Clamps the value between two other values. One Vector3 is the <b>min</b> value. The other Vector3 is the <b>max</b>value.
    /// </summary>
    /// <returns>The vector3.</returns>
    /// <param name="value">Value.</param>
    /// <param name="min">Minimum.</param>
    /// <param name="max">Maximum.</param>
    public static Vector3 ClampVector3(Vector3 value, Vector3 min, Vector3 max)
    {
        return new Vector3(Mathf.Clamp(value.x, min.x, max.x), Mathf.Clamp(value.y, min.y, max.y), Mathf.Clamp(value.z, min.z, max.z));
    }

    public static Vector3 smooth(Vector3 from, Vector3 to, float t) {
        return Vector3.Lerp(from, to, 1f - ((Mathf.Cos(t * Mathf.PI) + 1) * .5f));
    }

    public static void ReloadLevel()
    {		
        // Restart listeners run before the physics layers are reset and the reload starts.
        OnLevelRestart();

        ResetPhysic2DLayers();
        // Time.timeScale survives scene loads, so it is reset here in case StopTime was in effect.
        ResumeTime();
        LoadLevel(Application.loadedLevelName);

        AnalyticsLogEventWithLevelIdentifier("LEVEL_RESTART");
    }
    /// <summary>
    /// Reloads the Scene
    /// </summary>
    public static void ReloadScene()
    {
        ResumeTime();
        LoadLevel(Application.loadedLevelName);
    }

    /// <summary>
    /// Resets all DisabledLayers from the Physic2D collider
    /// </summary>
    public static void ResetPhysic2DLayers()
    {
        // Clears any collision ignore set between layer 8 and layers 11, 17 and 18.
        Physics2D.IgnoreLayerCollision(8, 11, false);
        Physics2D.IgnoreLayerCollision(8, 17, false);
        Physics2D.IgnoreLayerCollision(8, 18, false);
    }

    [System.Obsolete]
    public static void PlayVibration(int touchSenseVibrationId)
    {

    }

    [System.Obsolete]
    public static void StopVibration()
    {

    }

    /// <summary>
    /// Gets a random clip from array.
    /// </summary>
    /// <returns>The random clip from array.</returns>
    /// <param name="audioClips">Clips.</param>
    public static AudioClip GetRandomClipFromArray(AudioClip[] audioClips)
    {
        // Returns null for an empty array. The integer Random.Range excludes its maximum, so every
        // index can be chosen.
        return audioClips.Length > 0 ? audioClips[UnityEngine.Random.Range(0, audioClips.Length)] : null;
    }

    /// <summary>
    /// Gets a random value from parameter list
    /// </summary>
    /// <typeparam name="T">Generic</typeparam>
    /// <param name="values">Values.</param>
    public static T GetRandomValue<T>(params T[] values)
    {
        return values.Length > 0 ? values[UnityEngine.Random.Range(0, values.Length)] : default(T);
    }

    /// <summary>
    /// Gets a random value from array
    /// </summary>
    /// <typeparam name="T">Generic</typeparam>
    /// <param name="values">Array</param>
    public static T GetRandomValueFromArray<T>(T[] values)
    {
        return values.Length > 0 ? values[UnityEngine.Random.Range(0, values.Length)] : default(T);
    }

    public static TKey GetRandomKeyFromDictionary<TKey, TValue>(Dictionary<TKey, TValue> dictionary) where TKey : class
    {
        var keys =  new List<TKey>(dictionary.Keys);
        // The keys are copied on every call. The dictionary must not be empty, because Range(0, 0)
        // returns 0 and indexing the empty list throws.
        return keys[UnityEngine.Random.Range(0, keys.Count)];
    }

    #endregion

    #region Analytics Code

    public static void AnalyticsLogEventWithLevelIdentifier(string eventName)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("CHAPTER", GameController.instance.currentChapter.ToString());
        parameters.Add("LEVEL", GameController.instance.currentLevel.ToString());
		
        // For chapter 2, level 5 this gives "CHAPTER_2_LEVEL_5".
        string combined = "CHAPTER_" + GameController.instance.currentChapter.ToString() + "_LEVEL_"
            + GameController.instance.currentLevel.ToString();
        parameters.Add("COMBINED", combined);

        miberen.AbstractManager<galrerel.AnalyticsManager, miberen.AnalyticsConnector, object>.Instance.LogEventWithParameters(eventName, parameters, "MyAnalytics");
    }

    public static void AnalyticsLogTimedEventWithLevelIdentifier(string eventName)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("CHAPTER", GameController.instance.currentChapter.ToString());
        parameters.Add("LEVEL", GameController.instance.currentLevel.ToString());

        string combined = "CHAPTER_" + GameController.instance.currentChapter.ToString() + "_LEVEL_"
            + GameController.instance.currentLevel.ToString();
        parameters.Add("COMBINED", combined);

        miberen.AbstractManager<galrerel.AnalyticsManager, miberen.AnalyticsConnector, object>.Instance.LogTimedEventWithParameters(eventName, parameters, "MyAnalytics");
    }

    public static void AnalyticsEndTimedEventWithLevelIdentifier(string eventName)
    {
        miberen.AbstractManager<galrerel.AnalyticsManager, miberen.AnalyticsConnector, object>.Instance.EndTimedEvent(eventName, "MyAnalytics");
    }

    public static void AnalyticsLogJerseyUsedEvent(CustomizationController.Outfit jerseyID)
    {
        string jerseyName = jerseyID.ToString();
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("USED", jerseyName);

        miberen.AbstractManager<galrerel.AnalyticsManager, miberen.AnalyticsConnector, object>.Instance.LogEventWithParameters("JERSEY", parameters, "MyAnalytics");
    }

    public static void AnalyticsLogJerseyBoughtEvent(CustomizationController.Outfit jerseyID)
    {
        string jerseyName = jerseyID.ToString();
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("BOUGHT", jerseyName);

        miberen.AbstractManager<galrerel.AnalyticsManager, miberen.AnalyticsConnector, object>.Instance.LogEventWithParameters("JERSEY", parameters, "MyAnalytics");
    }

    public static void AnalyticsLogJerseyBoughtInTeaserEvent(CustomizationController.Outfit jerseyID)
    {
        string jerseyName = jerseyID.ToString();
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("BOUGHT_IN_TEASER", jerseyName);

        miberen.AbstractManager<galrerel.AnalyticsManager, miberen.AnalyticsConnector, object>.Instance.LogEventWithParameters("JERSEY", parameters, "MyAnalytics");
    }

	public static void AnalyticsLogBallPayedEvent(BallType ballType)
	{		
		string ballID = ballType.ToString();
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("PAID", ballID);
		
        miberen.AbstractManager<galrerel.AnalyticsManager, miberen.AnalyticsConnector, object>.Instance.LogEventWithParameters("BALL_USED", parameters, "MyAnalytics");
	}
    
    public static void AnalyticsLogBallFreeEvent(BallType ballType)
    {
        string ballID = ballType.ToString();
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("FREE", ballID);

        miberen.AbstractManager<galrerel.AnalyticsManager, miberen.AnalyticsConnector, object>.Instance.LogEventWithParameters("BALL_USED", parameters, "MyAnalytics");
    }

    #endregion
    public static Dictionary<TKey, TValue> DictionaryFromKeyValuePairs<TKey,TValue>(params KeyValuePair<TKey,TValue>[] kvps)
    {
        Dictionary<TKey, TValue> dic = new Dictionary<TKey, TValue>();
        for (int i = 0; i < kvps.Length; i++)
        {
            // A duplicate key makes Add throw, so every pair must have a distinct key.
            dic.Add(kvps[i].Key, kvps[i].Value);
        }
        return dic;
    }

	T CopyComponent<T>(T original, GameObject destination) where T : Component
	{
		System.Type type = original.GetType();
		// Only adds a new component of the original's runtime type. No field values are carried
		// over.
		return destination.AddComponent(type) as T;
	}
    /// <summary>
    /// Enables or disables  Coin and HUD Panel
    /// </summary>
    /// <param name="visible"></param>
    public static void SetIngameHUDVisibility(bool visible)
    {
		// Does nothing when no HUDPanel instance exists.
		if ( HUDPanel.Instance != null )
		{
			if (visible == true)
			{
				HUDPanel.SetVisible(true);
			}
			else
			{
				HUDPanel.SetVisible(false);
			}
		}
        
    }

    public static void SetCoinDisplayVisiblity(bool visible)
    {
        // A CoinDisplay must exist in the scene. Otherwise FindObjectOfType returns null and the
        // call throws.
        foreach (HUDElement element in UnityEngine.Object.FindObjectOfType<CoinDisplay>().gameObject.GetComponentsInChildren<HUDElement>())
            if (visible)
                element.MoveIn();
            else
                element.MoveOut();
    }
}
