namespace AnimationOrTween
{
    /// <summary>
    /// Optionally disable the game object after the tween finishes.
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// Numbers match Direction: DisableAfterForward is 1 like Forward, and DisableAfterReverse
        /// is -1 like Reverse.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
