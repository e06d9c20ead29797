namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Represents the method that handles the PenInputPanelDroppingDown event.
	/// </summary>
	public delegate void PenInputPanelDroppingDownEventHandler( object sender, PenInputPanelDroppingDownEventArgs e );
}
