using UnityEngine;

/*
 * Simple script that lets an object survive the level switch.
 */
public class MakeObjectPersistent : MonoBehaviour {

	
	//remember static instances
	static GameObject instance;
	
	
	// Use this for initialization
	void Awake () 
	{
		// if we don't have an [_instance] set yet and its not this object itself
		if (instance == null){
		    // The first copy to wake is kept across scene loads. Any later copy, e.g. from
		    // reloading the scene, destroys itself.
		    instance = this.gameObject;
        }
		// else [_instance] is set but is not reference to this object, delete the duplicate
		else{
			Destroy(this.gameObject);
		}
		
		// make the current singleton persistent between scenes
		DontDestroyOnLoad(this.gameObject);
	}
	
	
	private void Destroy(){
		instance = null;
	}
	
}
