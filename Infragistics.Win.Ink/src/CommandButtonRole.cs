namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Specifies the type of input that is generated when a button of the pen input panel is selected.
	/// </summary>
	internal enum CommandButtonRole
	{
		/// <summary>
		/// Generate mouse actions.
		/// </summary>
		PerformAction,
		/// <summary>
		/// Generate Windows virtual keys.
		/// </summary>
		SimulateKey,
	}
}
