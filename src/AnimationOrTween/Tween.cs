namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the animation should play in.
	/// </summary>
	[DoNotObfuscateNGUI]
	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are negatives of each other, with Toggle at zero.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do with the game object with the animation when the animation finishes.
	/// </summary>
	[DoNotObfuscateNGUI]
	public enum DisableCondition
	{
		/// <summary>
		/// Uses the same -1/0/1 layout as Direction: disable after reverse, never, or after
		/// forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Condition using which an inactive game object will be enabled (or not) at the start of the animation.
	/// </summary>
	[DoNotObfuscateNGUI]
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// How the animation should react to clicks or hovers.
	/// </summary>
	[DoNotObfuscateNGUI]
	public enum Trigger
	{
		/// <summary>
		/// Unity stores enum fields by integer value, so renumbering these changes triggers already
		/// set on components in scenes.
		/// </summary>
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,
        OnDoubleClick = 10,
        OnSelect = 11,
        OnSelectTrue = 12,
        OnSelectFalse= 13,
    }
}
