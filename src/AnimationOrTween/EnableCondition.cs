namespace AnimationOrTween
{
	/// <summary>
	/// Used with the .enabled property of an object - whether to automatically re-enable the object before playing or not.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Zero is the enum default, so unset fields do nothing.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
