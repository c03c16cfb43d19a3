/*
 * Plays impact sounds and surface effects for 2D collisions on this object. Each ImpactType has
 * one static effect object shared by all ImpactFX components; it is made from the prefab of the
 * first instance of that type and moved to each qualifying contact point. A hit must pass a
 * minimum speed for sound, then impactThreshold for effects, then type-specific tag and
 * contact-normal checks.
 */
using UnityEngine;

public class ImpactFX : MonoBehaviour
{
	
	public enum ImpactType
	{
		GRASS,
		SHOCKWAVE,
		STONE
	}
	
	public enum Direction
	{
		TOP,
		BOTTOM,
		LEFT,
		RIGHT
	}
	
	#region Constants
	private const float MIN_SOUND_MAGNITUDE = 0.4f;
	#endregion

	[SerializeField] private float impactThreshold = 7f;
	[SerializeField] private AudioClip[] impactSounds;
	[SerializeField] private GameObject prefab;
	[SerializeField] private ImpactType type;
	/// <summary>
	/// These statics outlive a scene, but a destroyed GameObject compares equal to null in Unity,
	/// so the first instance in a new scene recreates it.
	/// </summary>
	private static GameObject grassParticles;
	private static GameObject stoneParticles;
	private static GameObject shockwave;

	private void Start ()
	{
		if (type == ImpactType.GRASS) {
			// only instantiate for first instance since all particle systems in the level should be identical
			if (grassParticles == null) {
				grassParticles = Instantiate (prefab, transform.position, Quaternion.Euler (-90f, 0f, 0f)) as GameObject;
			}
			
			// Kept inactive until an impact moves and enables it.
			grassParticles.SetActive (false);
		} else if (type == ImpactType.SHOCKWAVE) {
			if (shockwave == null) {
				shockwave = Instantiate (prefab, transform.position, Quaternion.Euler (-90f, 0f, 0f)) as GameObject;
			}
			
			shockwave.SetActive (false);
		} else if (type == ImpactType.STONE) {
			if (stoneParticles == null) {
				stoneParticles = Instantiate (prefab, transform.position, Quaternion.Euler (-90f, 0f, 0f)) as GameObject;
			}

			stoneParticles.SetActive (false);
		}
	}
	
	private void OnCollisionEnter2D (Collision2D col)
	{
		// Relative speed drives both sound volume and effects; impactSounds must be assigned, even
		// if empty, because its Length is read.
		float collisionMagnitude = col.relativeVelocity.magnitude;

		// Don't trigger if the collision is too small
		if (collisionMagnitude < MIN_SOUND_MAGNITUDE) {
			return;
		}

		// Play sound, no matter what
		if (impactSounds.Length > 0) {
			// Volume to 1.0f is 10
			// Volume to 0.5f is 5
			// --> therefore we divide by 10
			Audio.PlaySound (SoccerUtilities.GetRandomClipFromArray (impactSounds), Mathf.Clamp (collisionMagnitude / 10.0f, 0f, 1f));
		}
		 
		// Effects need impactThreshold, 7 by default, so a hit at 5 plays a sound at volume 0.5
		// but shows nothing.
		if (collisionMagnitude < impactThreshold) {
			return;
		}

		if (type == ImpactType.GRASS) {
			// only emit particles upwards or on top corners (this is needed to work with the grass "hair")
			if (!col.gameObject.CompareTag ("Border") && !col.gameObject.CompareTag ("Tile")) {
				return;			
			}
			
			// Only a contact whose normal has a positive y passes; contacts[0] is read, so the
			// collision must report a contact.
			if (!CheckNormal (col.contacts [0].normal, Direction.TOP)) {
				return;
			}

			grassParticles.transform.position = col.contacts [0].point;
			grassParticles.SetActive (true);
			
			if (grassParticles.GetComponent <ParticleSystem> () != null) {
				// The shared emitter is reconfigured on each hit, so overlapping impacts reuse the
				// same particles.
				grassParticles.GetComponent <ParticleSystem> ().startSpeed = SoccerUtilities.MapValueRange (collisionMagnitude, 0f, 7f, 0f, 30f);
				grassParticles.GetComponent <ParticleSystem> ().Emit (7);
			}
		} else if (type == ImpactType.SHOCKWAVE) {
			if (!col.gameObject.CompareTag ("Border")) {
				return;
			}
			
			if (!CheckNormal (col.contacts [0].normal, Direction.TOP)) {
				return;
			}
			
			if (col.relativeVelocity.y < 5f) {
				return;
			}
			
			shockwave.transform.position = col.contacts [0].point;
			shockwave.SetActive (true);
		} else if (type == ImpactType.STONE) {
			// only emit particles sidewards and downward
			if (!col.gameObject.CompareTag ("Tile")) {
				return;
			}

			// Stone uses the reverse of the grass test: any normal with y ≤ 0, sideways included,
			// passes.
			if (CheckNormal (col.contacts [0].normal, Direction.TOP)) {
				return;
			}
			
			stoneParticles.transform.position = col.contacts [0].point;
			stoneParticles.SetActive (true);
			
			if (stoneParticles.GetComponent <ParticleSystem> () != null) {
				stoneParticles.GetComponent <ParticleSystem> ().startSpeed = SoccerUtilities.MapValueRange (collisionMagnitude, 0f, 7f, 0f, 30f);
				stoneParticles.GetComponent <ParticleSystem> ().Emit (7);
			}
		}
	}
	
	/// <summary>
	/// True when the named axis component has the listed sign (TOP y&gt;0, BOTTOM y&lt;0, LEFT
	/// x&gt;0, RIGHT x&lt;0); a zero component gives false.
	/// </summary>
	private bool CheckNormal (Vector2 normal, Direction direction)
	{
		switch (direction) {
		case Direction.TOP:
			return normal.y > 0 ? true : false;
		case Direction.BOTTOM:
			return normal.y < 0 ? true : false;
		case Direction.LEFT:
			return normal.x > 0 ? true : false;
		case Direction.RIGHT:
			return normal.x < 0 ? true : false;
		}
		
		return false;
	}
}
