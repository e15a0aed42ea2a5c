/*
 * Rewrites the label with the live score every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using GALDETRO.GamePlay.Progress;

namespace GALDETRO.GamePlay.UI
{
	[RequireComponent(typeof(Text))]
	public class ScoreDisplay : MonoBehaviour
	{
		private Text displayText;
		[SerializeField] private ScoreProgress scoreProgress;

		private void Awake()
		{
			Cachecomponent();
		}

		private void Cachecomponent()
		{
			displayText = GetComponent<Text>();
		}

		// Update is called once per frame
		private void Update()
		{
			// The text is reset each frame even if the score has not changed.
			displayText.text = scoreProgress.Score.ToString();
		}
	}
}
