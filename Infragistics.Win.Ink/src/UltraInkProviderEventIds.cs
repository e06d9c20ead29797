using System.ComponentModel;


namespace Infragistics.Win.Ink
{
	/// <summary>
	///	Used to reference the events available when using ultra ink providers.
	/// </summary>
	public enum UltraInkProviderEventIds
	{
		/// <summary>
		/// The pointer is over an element.
		/// </summary>
		MouseEnterElement = 0,

		/// <summary>
		/// The pointer has left an element.
		/// </summary>
		MouseLeaveElement = 1,

		/// <summary>
		/// About to display the pen input panel.
		/// </summary>
		PenInputPanelDroppingDown = 2,

		/// <summary>
		/// About to hide the pen input panel.
		/// </summary>
		PenInputPanelClosedUp = 3,

		/// <summary>
		/// The last event ID (used internally).
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]		
		LastEventId = UltraInkProviderEventIds.PenInputPanelClosedUp
	}
}
