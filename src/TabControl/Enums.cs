namespace Galtaza.TabControl {
	using System;

	/// <summary>
	/// Predefined looks of a tab; None keeps the tab's own settings
	/// </summary>
	public enum TabStyle
	{
		None,
		VisualStudio,
		Excel,
		InterDev
	}

	/// <summary>
	/// Border sides of a tab
	/// </summary>
	[Flags]
	public enum TabBorders
	{
		None = 0,
		LeftOuter = 1,
		LeftInner = 2,
		TopOuter = 4,
		TopInner = 8,
		RightOuter = 16,
		RightInner = 32,
		BottomOuter = 64,
		BottomInner = 128,
		All = LeftOuter | LeftInner | TopOuter | TopInner | RightOuter | RightInner | BottomOuter | BottomInner
	}

	/// <summary>
	/// State of a tab
	/// </summary>
	[Flags]
	public enum TabState
	{
		Normal = 0,
		Active = 1,
		Hot = 2,
		Invisible = 4
	}

	/// <summary>
	/// Edge of the control the tabs are shown along
	/// </summary>
	public enum TabDirection
	{
		Top,
		Bottom
	}

	/// <summary>
	/// Scroll buttons of the tab strip
	/// </summary>
	public enum SB
	{
		Left,
		Right
	}
}
