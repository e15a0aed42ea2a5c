/*
 * On click, opens url through Application.OpenURL, for example in a browser.
 */
using UnityEngine;

public class SAOpenUrlOnClick : SAOnClickAction {

	public string url;

	protected override void OnClick(){
		Application.OpenURL(url);
	}
}
