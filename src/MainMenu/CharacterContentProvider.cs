/*
 * Gives the character screen the content of the character it shows, built afresh from
 * CharacterProgress and the character's PlayerPrototype on each request, and buys, upgrades and
 * selects that character with the player's coins at the prototype's costs.
 */
using GALDETRO.GamePlay.Player;
using GALDETRO.PlayerProgress;
using UnityEngine;

namespace GALDETRO.MainMenu
{
    public class CharacterContentProvider : MonoBehaviour
    {
        /// <summary>
        /// Set in the Inspector; each action and the content below use this one character.
        /// </summary>
        [SerializeField]
        private int characterId;

        public int CurrentCharacterId { get => characterId; }

        /// <summary>
        /// Built afresh on each read, so it is a snapshot: read it again after an unlock, upgrade
        /// or selection to see the change.
        /// </summary>
        public CharacterContent CurrentCharacterContent { get => BuildCharacterContent(characterId); }

        public void UnlockCurrentCharacter()
        {
            // Coins are taken first, and the character is unlocked only when that succeeds; with
            // too few coins nothing changes.
            if (CoinsProgress.Instance.TryToConsumeCoins(PlayerPrototype.GetPlayerPrototypeById(characterId).CharacterCost))
                CharacterProgress.Instance.UnlockCharacter(characterId);
        }

        public void UpgradeCurrentCharacter()
        {
            CharacterProgress characterProgress = CharacterProgress.Instance;

            // The max-level check comes first and && stops there, so at max level the next upgrade
            // cost is not read and no coins are taken.
            if (!characterProgress.IsAtMaxLevel(characterId)
                && CoinsProgress.Instance.TryToConsumeCoins(characterProgress.GetCharacterNextUpgradeCost(characterId)))
                characterProgress.UpgradeCharacter(characterId);
        }

        public void SelectCurrentCharacter()
        {
            CharacterProgress.Instance.SetCurrentCharacter(characterId);
        }

        private CharacterContent BuildCharacterContent(int characterId)
        {
            CharacterProgress characterProgress = CharacterProgress.Instance;
            PlayerPrototype playerPrototype = PlayerPrototype.GetPlayerPrototypeById(characterId);

            CharacterContent content = new CharacterContent(characterId);
            content.unlocked = characterProgress.IsCharacterUnlocked(characterId);
            // True only when this character is the one CharacterProgress holds as current.
            content.selected = characterProgress.CurrentPrototypeId == characterId;
            content.unlockCost = playerPrototype.CharacterCost;

            return content;
        }
    }
}
