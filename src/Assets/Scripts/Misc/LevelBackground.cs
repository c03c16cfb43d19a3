/*
 * Builds the stadium backdrop once, at start, from prefabs set in the inspector. The level width
 * is measured between two border objects found by name, and it decides how many grass banners,
 * middle stadium pieces and background pieces are laid out in rows from this object's position. A
 * side stadium closes each end, the right one mirrored. Every piece except the grass banners is
 * grouped under a new "Stadium" object, which is then scaled and shifted as a whole.
 */
using UnityEngine;

/*
 * This script generates the LEVCube 2.0 background.
 * This script is addidionally attached to a gameObject in the NEXUS prefab. The objects that need to be spawned are loaded in the
 * editor. In this script a main gameObject is created and the other gameObjects are children of this object.
 */
public class LevelBackground : MonoBehaviour {

	
	public GameObject sideStadium;
	
	
	private float levelWidth;
	
	public GameObject grassBannerPrefab;
	
	public GameObject stadiumMiddlePrefab;
	
	[Range(0,10)]
	public float stadiumMiddleHeight;
	
	[Range(0,10)]
	public float stadiumMiddleHorizontalOffset;
	
	public GameObject backgroundMiddle;
	
	[Range(0,10)]
	public float backgroundMiddleHeight;
	
	[Range(0,10)]
	public float backgroundMiddleHorizontalOffset;

	
	[Range(0,10)]
	public float grassBannerSeperation = 5f;
	
	[Range(0,10)]
	public float stadiumMiddleSeperation = 4.0f;
	
	[Range(0,10)]
	public float backgroundMiddleSeperation = 4.0f;
	
	private int middleForegroundFloorCount;

	private Transform rightLevelBorderObject, leftLevelBorderObject;
	
	// Use this for initialization
	void Start () {
		rightLevelBorderObject = GameObject.Find("RightLevelBorder").transform;
		leftLevelBorderObject = GameObject.Find("LeftLevelBorder").transform;
		// The 5 extra units make the rows reach past both borders; borders at x 0 and x 40, for
		// example, give a width of 45.
		levelWidth = Mathf.Abs(rightLevelBorderObject.position.x - leftLevelBorderObject.position.x) + 5f;
		
		GenerateStadium();
	}
	
	void GenerateStadium() {
		
		float distance = 5;
		float stadiumScale = 1.5f;

		GameObject parentObject = new GameObject("Stadium");


		//create left stadium
		GameObject leftStadium = Instantiate(sideStadium, transform.position + new Vector3(0, stadiumMiddleHeight - 0.5f, distance), Quaternion.identity) as GameObject;
		
		// The parent is placed on the left stadium, so the later uniform scale of 1.5 grows the
		// group out from that point rather than from the world origin.
		parentObject.transform.position = leftStadium.transform.position;
		leftStadium.transform.parent = parentObject.transform;

		// With width 45 and separation 5 this gives ceil(9) + 4 = 13 banners. They are not
		// parented, so the group's later scale and shift leave them where they are.
		middleForegroundFloorCount = (int) Mathf.Ceil(levelWidth / grassBannerSeperation) + 4;
		
		
		//create middle foreground
		for(int i = 0 ; i < middleForegroundFloorCount ; i++){
			GameObject grassBanner = Instantiate(grassBannerPrefab, transform.position + new Vector3(i * grassBannerSeperation, 0, 0), Quaternion.identity) as GameObject;
			grassBanner.transform.Translate(new Vector2(-3, 0));
		} 
		
		//create middle background
		int amountOfStadiumMiddle = (int) Mathf.Ceil ((levelWidth / stadiumMiddleSeperation - stadiumMiddleHorizontalOffset) / 1.5f) + 5;
		// With width 45, separation 4 and offset 0 the count is ceil(11.25 / 1.5) + 5 = 13. The
		// clamp keeps at least one piece when a large offset makes the formula go negative.
		if(amountOfStadiumMiddle < 1) amountOfStadiumMiddle = 1;
		for(int i = 0 ; i < amountOfStadiumMiddle ; i++){
			GameObject stadiumMiddle = Instantiate(stadiumMiddlePrefab, transform.position + new Vector3(stadiumMiddleHorizontalOffset + i * stadiumMiddleSeperation, stadiumMiddleHeight, distance ), Quaternion.identity) as GameObject;
			stadiumMiddle.transform.parent = parentObject.transform;
		}

		int amountOfBackgroundMiddle = (int) Mathf.Ceil ((levelWidth / backgroundMiddleSeperation - backgroundMiddleHorizontalOffset) / 1.5f);
		if(amountOfBackgroundMiddle < 1) amountOfBackgroundMiddle = 1;
		// The loop runs over three times the clamped count, so at least three background pieces
		// are placed.
		for(int i = 0 ; i < amountOfBackgroundMiddle * 3 ; i++){
			GameObject backgroundMiddleObj = Instantiate(backgroundMiddle, transform.position + new Vector3(backgroundMiddleHorizontalOffset + i * backgroundMiddleSeperation, backgroundMiddleHeight, distance ), Quaternion.identity) as GameObject;
			backgroundMiddleObj.transform.parent = parentObject.transform;
        }

		//create right stadium
		GameObject rightStadium = Instantiate(sideStadium, transform.position + new Vector3(stadiumMiddleHorizontalOffset * 2 + amountOfStadiumMiddle * stadiumMiddleSeperation, stadiumMiddleHeight - 0.5f, distance), Quaternion.identity) as GameObject;
		// The right stadium sits at twice the offset plus count times separation. The -1 x scale
		// mirrors it horizontally.
		rightStadium.transform.localScale = new Vector3(-1, 1, 1);
		rightStadium.transform.parent = parentObject.transform;
		
		//set last go scale
		parentObject.transform.localScale = new Vector3(stadiumScale, stadiumScale, 1);
		// This runs after scaling and moves the whole group left and down; the unparented grass
		// banners are not moved by it.
		parentObject.transform.Translate(new Vector2(-7f, -0.7f));
  	}


}
