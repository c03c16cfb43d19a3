/*
 * On start, moves the particle system's renderer to the configured sorting layer and order.
 */
using UnityEngine;

public class ParticleSortLayer : MonoBehaviour {

	public int order;
	public string sortingLayer = "Particles";

	// Use this for initialization
	void Start () {
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayer;
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = order;
	}
}
