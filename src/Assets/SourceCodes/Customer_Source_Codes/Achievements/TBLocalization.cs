using UnityEngine;
using galrerel;

/// <summary>
/// Gives the localized strings (from galrerel.Language) to the text boxes.
/// </summary>
public class TBLocalization : MonoBehaviour
{
	private static TBLocalization instance;
	private static Locale locale;

	/// <summary>
	/// The locale the texts are shown in; the device locale unless another one was chosen.
	/// </summary>
	public static Locale currentLocale
	{
		get
		{
			if(locale == null)
			{
				locale = Locale.Default;
			}
			return locale;
		}
		set
		{
			locale = value;
		}
	}

	public static TBLocalization Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new GameObject("TBLocalization").AddComponent<TBLocalization>();
			}
			return instance;
		}
	}

	private void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Returns the string for the key (the key itself if there is none) and shows it in the target text box.
	/// </summary>
	/// <param name="adjust">False when the caller adds more text to the string, so the text box is not fitted
	/// to the locale by its TBLocaleAdjust.</param>
	public string Get(string key, CCText target, bool adjust = true)
	{
		string text = Language.Get(key);

		target.Text = text;

		return text;
	}
}
