namespace AnimationOrTween
{
	/// <summary>
	/// Whether a value should be enabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0 and is therefore the default value.
		/// </summary>
		DoNothing,
		EnableThenPlay,
	}

	/// <summary>
	/// Whether a game object should be disabled when it's done playing.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The signs line up with Direction: -1 is tied to the reverse direction and 1 to forward,
		/// and 0 means the object is never disabled.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Direction that a tween is currently playing in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Toggle is 0 between the two signed directions, so the magnitude 1 always means a
		/// concrete direction and the sign gives which one.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Trigger used to activate a tween.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// OnClick is 0, so a Trigger that is never set defaults to a click.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
