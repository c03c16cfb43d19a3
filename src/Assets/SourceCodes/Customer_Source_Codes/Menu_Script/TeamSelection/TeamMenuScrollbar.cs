using UnityEngine;

public class TeamMenuScrollbar : MonoBehaviour
{
	public float middleAnchorDistance {get; private set;}

	public float[] anchorPoints {get; private set;}

	[SerializeField]
	private float flagOffset = 1;

	[SerializeField]
	private GameObject[] flags;

	private int flagsOnScreen;

	private float middleDeltaFactor;

	private int middleAnchor;

	private void Start ()
	{
		for (int i = 0; i < flags.Length; i++)
		{
			flags[i].transform.parent = transform;
		}

		//GET THE NUMBER OF FLAGS ON THE SCREEN, BASED ON THEIR WIDTH AND GIVEN OFFSET
		flagsOnScreen = Mathf.FloorToInt(ScreenInfo.GetScreenWidth() / (flags[0].GetComponent<Renderer>().bounds.size.x + flagOffset)) - 1;
		// The count is forced to be odd so that exactly one flag sits in the middle, at index
		// flagsOnScreen/2.
		if(flagsOnScreen%2 == 0)
		{
			flagsOnScreen--;
		}

		Debug.Log(flagsOnScreen);
		anchorPoints = new float[flagsOnScreen];


		//assign positions of flags
		for (int i = 0; i < flagsOnScreen; i++)
		{
			//those ones on the left side (before middle)
			if(i < flagsOnScreen/2)
			{
				Debug.Log("Jap");
				// With width 10 and 3 flags: the slot is 10/4 = 2.5, and the left flag at i=0
				// lands at 0 + 0.525 + 0.5 = 1.025.
				anchorPoints[i] = ScreenInfo.GetScreenWidth()/(flagsOnScreen+1) * i + (flags[0].GetComponent<Renderer>().bounds.size.x*0.525f + flagOffset*0.5F);
			
			}
			//those ones on the right side (afte middle)
			else if(i > flagsOnScreen/2)
			{
				Debug.Log("Jop");
				// Uses i+1, which skips one slot beside the middle, e.g. i=2 gives 2.5*3 + 1.025 =
				// 8.525.
				anchorPoints[i] = ScreenInfo.GetScreenWidth()/(flagsOnScreen+1) * (i+1) + (flags[0].GetComponent<Renderer>().bounds.size.x*0.525f + flagOffset*0.5F);
			
			}
			//middle flag
			else
			{
				Debug.Log("Jau");
				middleAnchor = i;
				anchorPoints[i] = ScreenInfo.GetScreenWidth()/2f;
				flags[i].transform.localScale = new Vector3(2, 2, 1);
				// The middle-to-left anchor ratio, e.g. 5 / 1.025 ≈ 4.88. Scroll uses it to move
				// the middle flag faster.
				middleDeltaFactor = anchorPoints[i] /  anchorPoints[i-1];
				middleAnchorDistance = Mathf.Abs(anchorPoints[i] - anchorPoints[i-1]);
				
			}
			flags[i].transform.localPosition = new Vector3(anchorPoints[i], 0, 0);

		}
	}

	public void Scroll(float deltaX)
	{
		for (int i = 0; i < flagsOnScreen; i++)
		{
			// Flags between the middle's two neighbours move by deltaX times the ratio times 0.94.
			// All other flags move by deltaX.
			if((flags[i].transform.localPosition.x > anchorPoints[middleAnchor-1] && flags[i].transform.localPosition.x < anchorPoints[middleAnchor+1]))
			{
				Debug.Log("Ja2");
				Debug.Log("MovingFast: " + flags[i].name);
				flags[i].transform.Translate(new Vector2(deltaX*middleDeltaFactor*0.94f, 0));
			}
			else
			{
				Debug.Log("Ja");
				flags[i].transform.Translate(new Vector2(deltaX, 0));
			}
			
		}
	}

	public void SnapToAnchor()
	{
		for (int i = 0; i < flagsOnScreen; i++)
		{
			flags[i].transform.localPosition = new Vector3(ClosestTo(anchorPoints, flags[i].transform.localPosition.x), 0);
			
		}

	}

	/// <summary>
	/// Returns the nearest value, and on a tie keeps the earlier one. An empty array throws on
	/// index 0.
	/// </summary>
	public	static float ClosestTo(float[] _array, float target)
	{
	  // assume the first value is the minimum one and save that value  
	  float minimum = _array[0];  
	  // start by assuming it is at 0 distance away from the target  
	  float minimumDist = Mathf.Abs(minimum - target);  
	  // loop through each value in the array minus the first one we look at  
	  for (int i = 1; i< _array.Length; i++ ){  
	    // calc distance of this value to the target value  
	    float thisDist = Mathf.Abs(_array[i] - target);  
	    // if this distance is less than the current minimum distance  
	    if (thisDist < minimumDist){  
	      // set the distance to be this one  
	      minimumDist = thisDist;  
	      // This is now the target value we have encountered  
	      minimum = _array[i];  
	    }          
	  }  
	  // once we have worked through all the numbers in the array we can return  
	  // the value that has the least distance to our target  
	  return minimum;  

	
	}

}
