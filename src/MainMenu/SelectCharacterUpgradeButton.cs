/*
 * For the character the content provider currently shows, turns on one of three buttons and fills
 * in the active button's cost text. The unlock button shows when the character is locked, the
 * upgrade button when it is the selected character, and the select button otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.MainMenu
{
    /// <summary>
    /// Set up the control on select character scene
    /// to show the right button for each character, 
    /// do ::
    ///    - Sets activeness of button based on the 
    ///        CharacterContent
    ///        
    /// </summary>
    public class SelectCharacterUpgradeButton : GALDETRO.UI.ContentSetter
    {
        [SerializeField]
        private CharacterContentProvider characterContentProvider;

        [SerializeField, Space]
        private GameObject upgradeButton;

        [SerializeField]
        private GameObject selectButton, unlockButton;

        [SerializeField, Space]
        private Text textUpgradeCost;

        [SerializeField]
        private Text textUnlockCost;

        protected override void OnSetContent()
        {
            CharacterContent content = characterContentProvider.CurrentCharacterContent;
            SetActiveButton(content);

            // Cost texts are filled only after SetActiveButton, because activeSelf decides which
            // text to update; the text of a hidden button keeps its old value.
            if (upgradeButton.activeSelf)
                SetUpgradeButtonContent(content);

            if (unlockButton.activeSelf)
                SetUnlockButtonContent(content);
        }

        /* ================================================ */
        /* Enable the right button on character is selected */
        /* ================================================ */
        private void SetActiveButton(CharacterContent content)
        {
            // All three are hidden first so that only the one chosen below ends up active.
            upgradeButton.SetActive(false);
            selectButton.SetActive(false);
            unlockButton.SetActive(false);

            // The lock state is checked first, so a locked character shows the unlock button even
            // if it is marked selected.
            if (content.unlocked == false)
            {
                unlockButton.SetActive(true);
            }
            else if (content.selected == true)
            {
                upgradeButton.SetActive(true);
            }
            else
            {
                selectButton.SetActive(true);
            }
        }

        private void SetUpgradeButtonContent(CharacterContent content)
        {
            // The max-level check looks up the provider's current character id in
            // CharacterProgress rather than reading the content passed in.
            if (IsCharacterAtMaxLevel(content))
            {
                textUpgradeCost.text = "Max";
            }
            else
            {
                textUpgradeCost.text = content.UpgradeCost.ToString();
            }
        }

        private bool IsCharacterAtMaxLevel(CharacterContent content)
        {
            return GALDETRO.PlayerProgress.CharacterProgress.Instance.IsAtMaxLevel(characterContentProvider.CurrentCharacterId);
        }

        private void SetUnlockButtonContent(CharacterContent content)
        {
            textUnlockCost.text = content.unlockCost.ToString();
        }
    }
}
