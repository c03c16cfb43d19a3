/*
 * Copies the inspector's sorting layer name and order onto this object's renderer once, at Start.
 */
using UnityEngine;

public class RendererSortingLayer : MonoBehaviour {
    [SerializeField]
    public string sortingLayerName;
    [SerializeField]
    public int orderInLayer;

    void Start () {
        GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        GetComponent<Renderer>().sortingOrder = orderInLayer;
    }	
}
