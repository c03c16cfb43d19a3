/*
 * Spawns copies of a prefab as children of this object, at a randomly jittered, repeating
 * interval.
 */
using UnityEngine;

/*
 * Script to periodically instaciate a new GameObject.
 */
public class IntervalInstantiate : MonoBehaviour {

	
	[SerializeField]
	private GameObject prefab;
	
	[SerializeField]
	[Range(0,5)]
	private float delay;
	
	[SerializeField]
	[Range(0,5)]
	private float Interval;

	void Start () {
		// The first spawn comes after delay plus 0 to 2 s, then repeats every (Interval + 0 to 1
		// s) * 1.5. The jitter is drawn only once.
		InvokeRepeating("InstantiateObject", delay + Random.Range(0,2f), (Interval + Random.Range(0,1f)) * 1.5f);
	}
	
	
	
	void InstantiateObject(){
		GameObject obj = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
		obj.transform.parent = transform;
    }
}
