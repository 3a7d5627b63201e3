namespace AnimationOrTween
{
	/// <summary>
	/// Used with the .enabled property of an object - whether to disable the game object when animation completes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Sign matches the Direction whose completion triggers disabling the object.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
