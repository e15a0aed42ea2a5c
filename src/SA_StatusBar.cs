/*
 * Writes one string to both the title and shadow TextMesh; the static text property finds the
 * scene's bar by searching.
 */
using UnityEngine;

public class SA_StatusBar : MonoBehaviour {

	public TextMesh title;
	public TextMesh shadow;



	public void SetText(string text) {
		title.text = text;
		shadow.text = text;
	}

	public static string text {
		get { 
			// With no bar in the scene, get returns empty and set is ignored.
			SA_StatusBar bar = GameObject.FindObjectOfType<SA_StatusBar>();
			if(bar == null) {
				return string.Empty; 
			}
			return bar.title.text;
		}
		set {
			SA_StatusBar bar = GameObject.FindObjectOfType<SA_StatusBar>();
			if(bar != null) {
				bar.SetText(value);
			}
		}
	}

}
