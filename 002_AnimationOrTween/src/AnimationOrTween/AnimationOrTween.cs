namespace AnimationOrTween
{
	/// <summary>
	/// What to do when the ActiveAnimation's animations are finished playing.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}

	/// <summary>
	/// What to do when the ActiveAnimation's animations are finished playing.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The nonzero values match the Direction values below.
		/// </summary>
		DoNotDisable = 0,
		DisableAfterForward = 1,
		DisableAfterReverse = -1,
	}

	/// <summary>
	/// Tween's playback direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are signed so the value can serve as a sign.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
