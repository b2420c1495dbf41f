namespace AnimationOrTween
{ 
    /// <summary>
    /// What to do if the gameObject tweening the values is disabled.
    /// </summary>
	
	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, so it is the default when nothing is set.
		/// </summary>
		DoNothing,
		EnableThenPlay,
	}
}
