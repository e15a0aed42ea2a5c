/*
 * Holds the tutorial UI: the message text, the input buttons, the ability lock, the fog overlay
 * and the pause button. It exists only in Tutorial mode, and the first instance becomes Current.
 * Highlighting shows a button with a message, turns the fog on and sets Time.timeScale to 0. When
 * the highlighted TutorialInputItem is tapped, it calls EndHighlightingControl, which clears the
 * text, hides the fog and restores the saved time scale.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.GamePlay.Tutorial
{
	public class TutorialGlobal : MonoBehaviour
	{
		[SerializeField, Header("Controlled elements")] private Text tutorialText;
		[SerializeField] private GameObject tutorialTextBackground;

		[SerializeField] private TutorialInputItem abilityButton;
		[SerializeField] private GameObject abilityLock;
		[SerializeField] private TutorialInputItem upButton;
		[SerializeField] private TutorialInputItem downButton;

		[SerializeField] private Image tutorialFog;
		[SerializeField] private Button pauseButton;

		private float timeScaleBeforeHighlighting;

		private static TutorialGlobal current = null;

		public static TutorialGlobal Current
		{
			get { return current; }
			private set { current = value; }
		}

		private void Awake()
		{
			// Outside Tutorial mode the object removes itself, so Current stays null there.
			if (GameSetting.CurrentSetting.GameMode != GameMode.Tutorial)
			{
				Destroy(gameObject);
				return;
			}

			// A later instance is kept but neither registered nor initialized.
			if (Current == null)
			{
				Current = this;
				Initialize();
			}
		}

		public void OnDestroy()
		{
			if (Current == this) Current = null;
		}

		#region Basic control
		/// <summary>
		/// Set displaying tutorial text.
		/// </summary>
		public void SetTutorialText(string text)
		{
			tutorialText.text = text;
			// The background is shown only for non-empty text.
			tutorialTextBackground.SetActive(text != string.Empty);
		}

		private void Initialize()
		{
			tutorialText.gameObject.SetActive(true);
			SetTutorialText(string.Empty);
			// The tutorial starts with all three buttons hidden and the ability lock shown.
			SetActiveInput(false, false, false,true);
			
			// Pausing is allowed only if the tutorial was passed before.
			pauseButton.interactable = PlayerProgress.TutorialProgress.Instance.Passed;
		}

		/// <summary>
		/// Config if buttons are available to use.
		/// </summary>
		public void SetActiveInput(bool abilityButtonActive, bool upButtonActive, bool downButtonActive, bool abilityLockActive)
		{
			abilityButton.SetActive(abilityButtonActive);
			upButton.SetActive(upButtonActive);
			downButton.SetActive(downButtonActive);
			abilityLock.SetActive(abilityLockActive);
		}
		#endregion
		
		#region Highlighting

		private void StartHighlightingControl(TutorialInputItem tutorialInputItem, string text)
		{
			tutorialInputItem.SetActive(true);
			SetTutorialText(text);

			tutorialFog.enabled = true;
			// Time stops after the text and fog are set, so the scene is frozen while the message
			// is shown.
			FreezeTime();

			tutorialInputItem.StartHighlighting();
		}

		public void StartHighlightAbilityButton(string text)
		{
			StartHighlightingControl(abilityButton, text);
		}

		public void StartHighlightUpButton(string text)
		{
			StartHighlightingControl(upButton, text);
		}

		public void StartHighlightDownButton(string text)
		{
			StartHighlightingControl(downButton, text);
		}

		private void FreezeTime()
		{
			// Each start must be followed by EndHighlightingControl before the next start, or the
			// saved value would be the already-zero scale.
			timeScaleBeforeHighlighting = Time.timeScale;
			Time.timeScale = 0;
		}

		private void UnfreezeTime()
		{
			// Restores whatever scale was saved at the last freeze, not necessarily 1.
			Time.timeScale = timeScaleBeforeHighlighting;
		}

		public void EndHighlightingControl()
		{
			SetTutorialText(string.Empty);
			tutorialFog.enabled = false;
			
			UnfreezeTime();
		}
		#endregion
	}
}
