/*
 * Scales this object uniformly so its bounds span XMaxSize percent of the screen width, once in
 * Awake or on every FixedUpdate.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour {


	public bool scaleDownOnly = false;
	public bool calulateStartOnly = false;


	public float XMaxSize = 10f;



	private void Awake () {
		Calculate();
	}

	private void FixedUpdate() {
		if(!calulateStartOnly) {
			Calculate();
		}
	}

	public void Calculate() {
		Rect objectBounds = PreviewScreenUtil.getObjectBounds(gameObject);

		float newWidth = (Screen.width/100f)*XMaxSize;
		
		// With scaleDownOnly, an object that is already narrower is left as it is.
		if(objectBounds.width < newWidth && scaleDownOnly) {
			return;
		}
		
		float xscale = newWidth/objectBounds.width;
		transform.localScale = transform.localScale * xscale;
	}



}
