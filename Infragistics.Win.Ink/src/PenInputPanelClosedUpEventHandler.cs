namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Represents the method that handles the PenInputPanelClosedUp event.
	/// </summary>
	public delegate void PenInputPanelClosedUpEventHandler( object sender, PenInputPanelClosedUpEventArgs e );
}
