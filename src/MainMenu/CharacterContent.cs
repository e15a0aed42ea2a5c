/*
 * What the character screen shows for one character: whether it is unlocked and selected, what
 * unlocking it costs, and what its next upgrade costs. The upgrade cost is read from
 * CharacterProgress only when asked for, because CharacterProgress throws for a locked character.
 */
using GALDETRO.PlayerProgress;

namespace GALDETRO.MainMenu
{
    public class CharacterContent
    {
        public bool unlocked;
        public bool selected;
        public int unlockCost;

        private readonly int characterId;

        public CharacterContent(int characterId)
        {
            this.characterId = characterId;
        }

        public int UpgradeCost { get => CharacterProgress.Instance.GetCharacterNextUpgradeCost(characterId); }
    }
}
