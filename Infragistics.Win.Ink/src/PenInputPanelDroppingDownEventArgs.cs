using System.ComponentModel;
using Infragistics.Win;


namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Event arguments for the PenInputPanelDroppingDown event.
	/// </summary>
	public class PenInputPanelDroppingDownEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// Holds the element passed to the constructor. It is set only here, so every handler of
		/// this cancelable event reads the same element.
		/// </summary>
		private UIElement element;

		/// <summary>
		/// Initializes a new instance of the PenInputPanelDroppingDownEventArgs class with the specified arguments.
		/// </summary>
		/// <param name="element">Identifies the element whose LostFocus event for the control will be performed.</param>
		public PenInputPanelDroppingDownEventArgs( UIElement element )
		{
			// The element is stored without a null check, so Element returns null when null is
			// passed.
			this.element = element;
		}

		/// <summary>
		/// UIElement whose containing control will have its LostFocus event performed.
		/// </summary>
		public UIElement Element
		{
			get { return this.element; }
		}
	}
}
