/*
 * Hides the milestone object in every game mode except Endless.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.UI
{
    public class MileStoneVisibilityController : MonoBehaviour {
    	public void Awake () {
    		
    		if (GameSetting.CurrentSetting.GameMode != GameMode.Endless )
    		{
    			gameObject.SetActive(false);
    		}
    	}
    }
}
