using System.ComponentModel;
using Infragistics.Win;


namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Event arguments for the PenInputPanelClosedUp event.
	/// </summary>
	public class PenInputPanelClosedUpEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// Holds the element passed to the constructor. It is never reassigned, so handlers of the
		/// cancelable event always see the same element.
		/// </summary>
		private UIElement element;

		/// <summary>
		/// Initializes a new instance of the PenInputPanelClosedUpEventArgs class with the specified arguments.
		/// </summary>
		/// <param name="element">Identifies the element whose GotFocus event for the control will be performed.</param>
		public PenInputPanelClosedUpEventArgs( UIElement element )
		{
			// A null element is stored as given, without a check.
			this.element = element;
		}

		/// <summary>
		/// UIElement whose containing control will have its GotFocus event performed.
		/// </summary>
		public UIElement Element
		{
			get { return this.element; }
		}
	}
}
