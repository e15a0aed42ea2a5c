/*
 * On click, hands levelName to the level loader singleton's LoadLevel.
 */
using UnityEngine;

public class SALoadedSceneOnClick : SAOnClickAction {

	public string levelName;

	protected override void OnClick (){
		SA_Singleton<SALevelLoader>.instance.LoadLevel(levelName);
	}
}
