/*
 * Component whose Start method is empty, so it does nothing at runtime.
 */
using UnityEngine;

public class ParentToMainCamera : MonoBehaviour
{
	void Start()
	{

	}
}
