using UnityEngine;

public class AddValueToRendererSortingLayer : MonoBehaviour {
    [SerializeField] int value;

	void Start () {
        // Runs once at Start on this object and its active children. Renderers added later are not
        // offset.
        foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>())
            sr.sortingOrder += value;
	}
}
