/*
 * The states a game can be in: playing, paused, over or stopped.
 */
namespace GALDETRO.GamePlay
{
    public enum GameState
    {
        Playing,
        Paused,
        Over,
        Stopped
    }
}
