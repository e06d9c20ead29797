using System.Drawing;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// The background strip of the top button bar, behind the ink and keyboard mode toggles.
	/// </summary>
	public class SystemButtonAreaUIElement : UIElement
	{
		/// <summary>
		/// Creates an instance of the SystemButtonAreaUIElement
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public SystemButtonAreaUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>Fills the strip with the system button area colour.</summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			using ( SolidBrush brush = new SolidBrush( PenInputPanelColors.SystemButtonAreaBackground ) )
				drawParams.Graphics.FillRectangle( brush, this.Rect );
		}
	}
}
