namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Specifies whether the receiving ink object displays lines or displays a box for each character.
	/// </summary>
	internal enum EditingMode
	{
		/// <summary>
		/// The ink object displays lines where text is to be entered.
		/// </summary>
		FreeForm,
		/// <summary>
		/// The ink object displays a box for each character.
		/// </summary>
		Boxed,
	}
}
