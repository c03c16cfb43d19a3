using UnityEngine;



public static class TransformExtension 
{

	/// <summary>
	/// Returns the first object with this name among the transform and all its descendants,
	/// inactive ones included, or null when none matches.
	/// </summary>
	public static GameObject GetChildInChildren(this Transform _transform, string name)
	{
		var children = _transform.GetComponentsInChildren(typeof(Transform), true);
		foreach (var child in children)
		{
			if (child.gameObject.name == name)
			{
				return child.gameObject;
			}
		}
		return null;
	}
}
