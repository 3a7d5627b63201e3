namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the animation will play in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The sign of each value matches the direction it names.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
