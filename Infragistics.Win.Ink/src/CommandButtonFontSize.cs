namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Specifies the size of the font that is used when drawing the primary and shifted glyphs.
	/// </summary>
	internal enum CommandButtonFontSize
	{
		/// <summary>
		/// Use small glyphs.
		/// </summary>
		Small,
		/// <summary>
		/// Use large glyphs.
		/// </summary>
		Large,
	}
}
