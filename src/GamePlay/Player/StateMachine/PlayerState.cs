namespace GALDETRO.GamePlay.Player.StateMachine
{
    /// <summary>
    /// Enumeration of player's states.
    /// </summary>
    public enum PlayerState
    {
        Zero = 0,       // For uninitialized values
        Run,
        Jump,
        DoubleJump,
        Fall,
        Die,
        Dive,
        Flip,
        Mount,
        Powerup,
        Stop
    }
}
