/*
 * Behaviour with an empty Update; attaching it changes nothing.
 */
using UnityEngine;

public class DebugSoccer : MonoBehaviour {
	void Update () {
	}
}
