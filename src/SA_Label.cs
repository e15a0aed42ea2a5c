/*
 * Exposes the text of the TextMesh components on this object and its children as one string
 * property.
 */
using UnityEngine;

public class SA_Label : MonoBehaviour {


	public string text {
		get { 

			if(gameObject == null) {
				return string.Empty; 
			}

			// Getting reads only the first TextMesh found, while setting writes every one; with
			// none, get returns empty.
			TextMesh textMesh = gameObject.GetComponentInChildren<TextMesh>();
			if(textMesh != null) {
				return textMesh.text;
			}

			return string.Empty;

		} 
		set { 
			if(gameObject == null) {
				return;
			}
			
			TextMesh[] textMeshs = gameObject.GetComponentsInChildren<TextMesh>();
			foreach(TextMesh textMesh in textMeshs) {
				if(textMesh != null) {
					textMesh.text = value;
				}
			}
		}
	}



	
}
