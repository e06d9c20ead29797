namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Specifies the action that is performed when a button of the pen input panel is selected.
	/// </summary>
	internal enum CommandButtonAction
	{
		/// <summary>
		/// No action is performed.
		/// </summary>
		None,
		/// <summary>
		/// Undo performed.
		/// </summary>
		Undo,
		/// <summary>
		/// Redo performed.
		/// </summary>
		Redo,
		/// <summary>
		/// Cut performed.
		/// </summary>
		Cut,
		/// <summary>
		/// Copy performed.
		/// </summary>
		Copy,
		/// <summary>
		/// Paste performed.
		/// </summary>
		Paste,
		/// <summary>
		/// Commit performed.
		/// </summary>
		Commit,
		/// <summary>
		/// Cancel performed.
		/// </summary>
		Cancel,
		/// <summary>
		/// Ink mode enabled.
		/// </summary>
		InkMode,
		/// <summary>
		/// Keyboard mode enabled.
		/// </summary>
		KeyboardMode,
		/// <summary>
		/// Send performed.
		/// </summary>
		Send,
		/// <summary>
		/// Number mode enabled.
		/// </summary>
		Numbers,
		/// <summary>
		/// Symbol mode enabled.
		/// </summary>
		Symbols,
	}
}
