/*
 * What an item reports when the player hits it; summoner posts report None.
 */
namespace GALDETRO.GamePlay.Player
{
    public enum PlayerCollisionEvent
    {
        None,
        HitDeadlyObstacle,
        HitSemiDeadlyObstacle,
        HitPowerUp,
        HitCoin
    }
}
