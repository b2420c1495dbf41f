namespace AnimationOrTween
{ 
    /// <summary>
    /// Direction to animate the values to.
    /// </summary>

    public enum Direction
    {
        /// <summary>
        /// Values are symmetric, so negating the int turns Forward into Reverse and back, while
        /// Toggle stays 0.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
