/*
 * Lets code swap the main texture on this object's renderer material.
 */
using UnityEngine;

public class SA_Texture : MonoBehaviour {

	private void Awake() {
		// Copies the material so texture swaps stay on this renderer.
		GetComponent<Renderer>().material = new Material( GetComponent<Renderer>().material);
	}

	public Texture texture {
		get {
			return GetComponent<Renderer>().material.mainTexture;
		}

		set {
			GetComponent<Renderer>().material.mainTexture = value;
		}

	}



}
