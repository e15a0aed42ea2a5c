/*
 * Slides a milestone label down, holds it and slides it back up. The text shows the event's
 * integer followed by " m". The wait uses scaled WaitForSeconds, so it pauses while Time.timeScale
 * is 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using GALDETRO.UI.Movement;

namespace GALDETRO.GamePlay.UI
{
	[RequireComponent(typeof(UiMoveBy))]
	public class MileStoneDisplay : MonoBehaviour
	{
		private const string displayPattern = "{0} m";
		
		/// <summary>
		/// Extra 0.1 s added to each wait so the next move starts after the previous one has had
		/// time to finish.
		/// </summary>
		private const float correctTime = 0.1f;
		
		[SerializeField] private Text mileStoneText;
		private UiMoveBy uiMoveBy;
		
		[SerializeField] private float movingDelta = 100f;
		[SerializeField] private float appearTime = 1f;
		[SerializeField] private float stayTime = 1f;

		private void Awake()
		{
			CacheComponents();
		}

		private void CacheComponents()
		{
			uiMoveBy = GetComponent<UiMoveBy>();
		}

		public void OnMileStone(GaldetroEventParameter galdetroEventParameter)
		{
			// An event value of 500 shows "500 m".
			mileStoneText.text = string.Format(displayPattern, galdetroEventParameter.Int);
			StartCoroutine(moving());
		}
		
		private IEnumerator moving()
		{
			MoveDown();
			// With the defaults, the label moves down over 1 s and starts moving up 2.2 s after
			// the call: 1 + 0.1 for appearing plus 1 + 0.1 for staying.
			yield return new WaitForSeconds(appearTime + correctTime);
			yield return new WaitForSeconds(stayTime + correctTime);
			MoveUp();
			yield return null;
		}

		private void MoveUp()
		{
			// Both directions take appearTime; stayTime affects only the wait between them.
			uiMoveBy.StartMoving(new Vector2(0, movingDelta ), appearTime);
		}

		private void MoveDown()
		{
			uiMoveBy.StartMoving(new Vector2(0, -movingDelta), appearTime);
		}
	}
}
