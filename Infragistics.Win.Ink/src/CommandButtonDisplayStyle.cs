namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Specifies how a button of the pen input panel is drawn.
	/// </summary>
	internal enum CommandButtonDisplayStyle
	{
		/// <summary>
		/// Only text is drawn.
		/// </summary>
		DisplayTextOnly,
		/// <summary>
		/// Only the image associated with the button, if any, is drawn.
		/// </summary>
		DisplayImageOnly,
		/// <summary>
		/// The primary text and indicator glyphs are drawn.
		/// </summary>
		DisplayKeycode,
		/// <summary>
		/// The primary, shifted, and indicator glyphs are drawn.
		/// </summary>
		DisplayKeycodeEnhanced,
	}
}
