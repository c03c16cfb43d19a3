/*
 * Abstract save/load backend behind a lazily created singleton whose default is
 * SaveDataControllerDefault. Subclasses implement Save and Load and call OnSuccess or OnFailure,
 * which raise the matching event and then log.
 */
using UnityEngine;
using System.Xml.Serialization;

public abstract class SaveDataController {

	private static SaveDataController instance;

	#region Constructor

	public SaveDataController ( ) {
		// Empty handlers keep both events non-null, so OnSuccess and OnFailure can invoke them
		// without a null check.
		SuccessEvent = delegate() {};
		FailureEvent = delegate() {};
	}

	#endregion

	#region Properties

	public virtual event SaveDataEvent SuccessEvent;
	public virtual event SaveDataEvent FailureEvent;

	#endregion

	#region Methods

	public abstract void Save (SaveDataContainer saveDataContainer, string path);
	public abstract SaveDataContainer Load (string path);

	protected void OnSuccess () {
		SuccessEvent();
		Debug.Log("OnSuccess");
	}

	protected void OnFailure () {
		FailureEvent();
		Debug.Log("OnFailure");
	}

	#endregion

	#region Class Methods

	public static SaveDataController Instance {
		get {
			if ( instance == null ) {
				instance = new SaveDataControllerDefault( );
			}
			return instance;
		}
	}

    void Destroy()
    {
        instance = null;
    }

	#endregion
}
