/*
 * Gives the character screen the content of the character it shows, built afresh from
 * CharacterProgress and the character's PlayerPrototype on each request.
 */
using GALDETRO.GamePlay.Player;
using GALDETRO.PlayerProgress;
using UnityEngine;

namespace GALDETRO.MainMenu
{
    public class CharacterContentProvider : MonoBehaviour
    {
        [SerializeField]
        private int characterId;

        public int CurrentCharacterId { get => characterId; }

        public CharacterContent CurrentCharacterContent { get => BuildCharacterContent(characterId); }

        private CharacterContent BuildCharacterContent(int characterId)
        {
            CharacterProgress characterProgress = CharacterProgress.Instance;
            PlayerPrototype playerPrototype = PlayerPrototype.GetPlayerPrototypeById(characterId);

            CharacterContent content = new CharacterContent(characterId);
            content.unlocked = characterProgress.IsCharacterUnlocked(characterId);
            content.selected = characterProgress.CurrentPrototypeId == characterId;
            content.unlockCost = playerPrototype.CharacterCost;

            return content;
        }
    }
}
