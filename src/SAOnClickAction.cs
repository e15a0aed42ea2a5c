/*
 * Awake hooks the subclass's OnClick to a sibling DefaultPreviewButton's ActionClick event, when
 * present.
 */
using UnityEngine;

public abstract class SAOnClickAction : MonoBehaviour {

	private void Awake(){
		DefaultPreviewButton btn = GetComponent<DefaultPreviewButton>();
		if(btn != null){
			btn.ActionClick += OnClick;
		}
	}

	protected abstract void OnClick();

}
