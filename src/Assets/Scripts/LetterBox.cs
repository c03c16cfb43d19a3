/*
 * Slides two screen bars in or out with a cosine ease: MoveIn enables them and grows them from
 * startHeight, which holds its default zero, to a ninth of the screen height, e.g. 120 px at 1080.
 * MoveOut shrinks them back and disables them at the end. Calls made during a move are ignored,
 * and Start must first find the child bars.
 */
using UnityEngine;

public class LetterBox : MonoBehaviour 
{
	public static LetterBox Instance { get; private set; }
	
	[SerializeField] private bool moveIn = false;
	[SerializeField] private bool moving = false;
	
	private GUITexture topLetterbox;
	private GUITexture bottomLetterbox;
	private float startHeight;
	private float targetHeight = 64f;
	private float timer = 0f;
	
	void Awake ()
	{
		Instance = this;
	}
	
	void Start()
	{
		topLetterbox = transform.FindChild ("BottomLetterbox").GetComponent <GUITexture>();
		bottomLetterbox = transform.FindChild ("TopLetterbox").GetComponent <GUITexture>();
		targetHeight = Screen.height / 9f;
	}
	
	void Update()
	{
		if (moving) {
			// MoveIn drives timer negative; because smooth uses a cosine, t of −0.5 eases like
			// 0.5, and the move ends once |timer| passes 2.
			timer += moveIn ? SoccerUtilities.iDT * -4f : SoccerUtilities.iDT * 4f;
			if (Mathf.Abs (timer) > 2f) {
				moving = false;
				timer = 0f;
				
				if (!moveIn) {
					topLetterbox.gameObject.SetActive (false);
					bottomLetterbox.gameObject.SetActive (false);
				}
				
				return;
			}
			
			float newSize = moveIn ? smooth (startHeight, targetHeight, Mathf.Min (timer / 2f, 1f)) : smooth (targetHeight, startHeight, Mathf.Min (timer / 2f, 1f));
			Rect tempRect = new Rect (0f, 0f, 0f, newSize);
			topLetterbox.pixelInset = tempRect;
			tempRect.height *= -1f;
			bottomLetterbox.pixelInset = tempRect;
		}
	}
	
	private float smooth (float from, float to, float t)
	{
		// Cosine ease: t of 0 gives from, 0.5 the midpoint and 1 gives to, with zero slope at both
		// ends.
		return Mathf.Lerp (from, to, 1f - (Mathf.Cos (t * Mathf.PI) + 1f) * 0.5f);
	}
	
	public void MoveIn ()
	{
		if (moving) {
			return;
		}
		
		moving = true;
		moveIn = true;
		
		topLetterbox.gameObject.SetActive (true);
		bottomLetterbox.gameObject.SetActive (true);
	}
	
	public void MoveOut ()
	{
		if (moving) {
			return;
		}
		
		moving = true;
		moveIn = false;
	}
}
