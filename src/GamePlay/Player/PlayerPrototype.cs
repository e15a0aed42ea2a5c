/*
 * Asset that defines a playable character: its Spine skeleton, name, description, level cap,
 * ability, avatar, scarf prefab and offset, and tuning values. Each Vector2 is a linear rule in
 * level, with x as the base and y as the step, used for item durations and for the score and coin
 * multipliers. The upgrade cost is also linear. Prototypes are loaded from Resources by numeric
 * id.
 */
using GALDETRO.GamePlay.Powerup;
using Spine.Unity;
using UnityEngine;

namespace GALDETRO.GamePlay.Player
{
    [CreateAssetMenu]
    public class PlayerPrototype : ScriptableObject
    {
        /// <summary>
        /// Levels cycle through this many items; each full cycle boosts every item's duration once.
        /// </summary>
        private const int NumberOfUpgradableItems = 5;

        /// <summary>
        /// The {0} placeholder is replaced by the prototype id.
        /// </summary>
        private const string PlayerPrototypeByIdResourcePathPattern = "ScriptableObjects/PlayerPrototypes/Player{0}";

        [SerializeField]
        private SkeletonDataAsset skeletonDataAsset;

        public SkeletonDataAsset SkeletonDataAsset
        {
            get
            {
                return skeletonDataAsset;
            }
        }
        
        [SerializeField]
        [Space]
        private string characterName;

        public string CharacterName
        {
            get
            {
                return characterName;
            }
        }

        [SerializeField]
        [Space]
        private int maxLevel;

        public int MaxLevel
        {
            get
            {
                return maxLevel;
            }
        }
        
        [SerializeField]
        [Space]
        [Header("Ability")]
        private PowerupKind ability;
        public PowerupKind Ability
        {
            get
            {
                return ability;
            }
        }

        [SerializeField]
        [Multiline]
        private string description;
        public string Description
        {
            get
            {
                return description;
            }
        }

        [SerializeField]
        [Space]
        [Header("Item effective time")]
        private Vector2 windEffectiveTime;

        [SerializeField]
        private Vector2 fireEffectiveTime;

        [SerializeField]
        private Vector2 thunderEffectiveTime;

        [SerializeField]
        private Vector2 waterEffectiveTime;

        [SerializeField]
        private Vector2 sandEffectiveTime;

        [SerializeField]
        private Vector2 abilityEffectiveTime;

        public float GetItemEffectiveTime(PowerupKind powerupKind, int level)
        {
            Vector2 effectiveTimeVector;
            // The item's place in the upgrade cycle (1 to 5); the item gains a boost in the
            // unfinished cycle once level % 5 reaches this value.
            int levelOffset = 0;
            switch (powerupKind)
            {
                case PowerupKind.Wind:
                    effectiveTimeVector = windEffectiveTime;
                    levelOffset = 1;
                    break;
                case PowerupKind.Thunder:
                    effectiveTimeVector = thunderEffectiveTime;
                    levelOffset = 3;
                    break;
                case PowerupKind.Fire:
                    effectiveTimeVector = fireEffectiveTime;
                    levelOffset = 2;
                    break;
                case PowerupKind.Water:
                    effectiveTimeVector = waterEffectiveTime;
                    levelOffset = 4;
                    break;
                case PowerupKind.Sand:
                    effectiveTimeVector = sandEffectiveTime;
                    levelOffset = 5;
                    break;
                case PowerupKind.AbilityWater:
                case PowerupKind.AbilityThunder:
                case PowerupKind.AbililtyWind:
                     // All ability kinds share one vector and the last place in the cycle.
                     effectiveTimeVector = abilityEffectiveTime;
                     levelOffset = 5;
                     break;
                default:
                    // Thrown for any kind not listed above.
                    throw new System.ArgumentOutOfRangeException(
                        "PlayerProtype.GetItemEffectiveTime does not cover all PowerupKind"
                    );
            }
            
            // Worked example at level 7 with Fire (offset 2): 7 / 5 = 1 full cycle, and 7 % 5 = 2
            // ≥ 2 adds 1, giving 2 boosts and a duration of x + 2y.
            int numberOfUpgradeableOfferedForFree = level / NumberOfUpgradableItems;
            // A remainder mod 5 is at most 4, so items at offset 5 (Sand and abilities) never get
            // a partial boost; at level 7, Sand gets only x + 1y.
            int upgradeableItemOfferedPartially = level % NumberOfUpgradableItems >= levelOffset ? 1 : 0;
            int numberOfUpgradesThatBoostDuration = numberOfUpgradeableOfferedForFree + upgradeableItemOfferedPartially;

            return effectiveTimeVector.x + effectiveTimeVector.y * numberOfUpgradesThatBoostDuration;
        }

        public float GetAbilityEffectiveTime(int level)
        {
            // Uses the character's own ability kind, so an ability outside the handled kinds
            // throws.
            return GetItemEffectiveTime(Ability, level);
        }

        [SerializeField]
        [Space]
        [Header("Bonus")]
        private Vector2 scoreBonus;

        [SerializeField]
        private Vector2 coinBonus;

        public int GetBonusScore(int originalScore, int level)
        {
            // For example, x = 1, y = 0.1, level 3 and a score of 1000 give a multiplier of 1.3
            // and a result of 1300; the cast truncates any fraction.
            float multiplier = scoreBonus.x + level * scoreBonus.y;
            return (int)(originalScore * multiplier);
        }

        public int GetBonusCoins(int originalCoin, int level)
        {
            float multiplier = coinBonus.x + level * coinBonus.y;
            return (int)(originalCoin * multiplier);
        }

        [SerializeField]
        [Header("Cost")]
        [Space]
        private int characterCost;

        public int CharacterCost
        {
            get
            {
                return characterCost;
            }
        }

        [SerializeField]
        private int firstUpgradeCost;

        [SerializeField]
        private int nextUpgradeIncreamentalCost;

        public int GetUpgradeCost(int level)
        {
            // Level 0 costs firstUpgradeCost; for example, 100 + 50 × 2 = 200 at level 2.
            return firstUpgradeCost + nextUpgradeIncreamentalCost * level;
        }

        [SerializeField]
        private Sprite avatar;

        public Sprite Avatar
        {
            get
            {
                return avatar;
            }
        }
        
        [Space]
        [Header("Scarf")]
        [SerializeField]
        private GameObject scarfObject;

        public GameObject ScarfObject
        {
            get
            {
                return scarfObject;
            }
        }

        [SerializeField]
        private Vector2 scarfPositionCorrection;

        public Vector2 ScarfPositionCorrection
        {
            get
            {
                return scarfPositionCorrection;
            }
        }

        public static PlayerPrototype GetPlayerPrototypeById(int prototypeId)
        {
            // Resources.Load returns null when no prototype exists at the formatted path.
            return Resources.Load<PlayerPrototype>(
                string.Format(
                    PlayerPrototypeByIdResourcePathPattern,
                    prototypeId
                )
            );
        }
    }
}
