namespace GALDETRO.GamePlay.Powerup
{
    /// <summary>
    /// The names are the Resources names of the powerup information, keep their spelling.
    /// </summary>
    public enum PowerupKind
    {
        Wind,
        Thunder,
        Fire,
        Water,
        Sand,
        AbilityWater,
        AbilityThunder,
        AbililtyWind
    }
}
