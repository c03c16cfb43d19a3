using UnityEngine;

/*
 * This script calculates the current frames per second and assigns the colors of the text according to the current state.
 */
public class FPSCOUNTER : MonoBehaviour {
	public float updateInterval = 0.5F;
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	void Awake() {
		// Kept across scene loads so the counter keeps running between levels.
		DontDestroyOnLoad(this);
	}
	
	// Use this for initialization
	void Start () {
		timeleft = updateInterval;  
	}
	
	// Update is called once per frame
	void Update () {
		if(GetComponent<GUIText>()){
			timeleft -= Time.deltaTime;
			// Adds each frame's rate scaled by timeScale, e.g. a 0.02 s frame at scale 1 adds 50.
			accum += Time.timeScale/Time.deltaTime;
			++frames;
			
			// Interval ended - update GUI text and start new interval
			if( timeleft <= 0.0 )
			{
				// Average over the interval, e.g. 25 frames summing 1500 gives 60.
				float fps = accum/frames;
				string format = System.String.Format("{0:F2} FPS",fps);
				GetComponent<GUIText>().text = format;
				
				if(fps < 10){
					GetComponent<GUIText>().material.color = Color.red;
				}
				else if(fps < 30){
					GetComponent<GUIText>().material.color = Color.yellow;
				}
				else{
					GetComponent<GUIText>().material.color = Color.white;
				}
				timeleft = updateInterval;
				accum = 0.0F;
				frames = 0;
			}
		}
	}
}
