using System.Drawing;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// The toolbar beside the text strip: Undo, Redo, Cut, Copy, Paste and Send command buttons,
	/// enabled as <see cref="CommandButtonUIElement"/>.Enabled says for their action.
	/// </summary>
	public class ToolbarAreaUIElement : UIElement
	{
		private static readonly CommandButtonAction[] ACTIONS = {
			CommandButtonAction.Undo, CommandButtonAction.Redo, CommandButtonAction.Cut,
			CommandButtonAction.Copy, CommandButtonAction.Paste, CommandButtonAction.Send };

		/// <summary>
		/// Creates an instance of the ToolbarAreaUIElement
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public ToolbarAreaUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>The parent draws the background.</summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Creates the buttons once and lays them out in a grid filling the area (as many columns
		/// as fit at 40 pixels each).
		/// </summary>
		protected override void PositionChildElements()
		{
			Rectangle rect = this.RectInsideBorders;
			int columns = System.Math.Max( 1, System.Math.Min( ACTIONS.Length, rect.Width / 40 ) );
			int rows = ( ACTIONS.Length + columns - 1 ) / columns;
			UIElementsCollection existingElements = this.ChildElements;
			this.childElementsCollection = null;

			for ( int i = 0; i < ACTIONS.Length; i++ )
			{
				CommandButtonUIElement button = (CommandButtonUIElement)ExtractExistingElement( existingElements, typeof( CommandButtonUIElement ), true );
				if ( button == null )
				{
					string text = ACTIONS[i].ToString();
					button = new CommandButtonUIElement( this, CommandButtonFontSize.Small, UIElementButtonType.Normal,
						new CommandButtonDescriptor( ACTIONS[i], text, text, CommandButtonDisplayStyle.DisplayTextOnly ) );
				}
				int x = rect.Width * ( i % columns ) / columns, y = rect.Height * ( i / columns ) / rows;
				button.Rect = new Rectangle( rect.X + x, rect.Y + y,
					rect.Width * ( i % columns + 1 ) / columns - x, rect.Height * ( i / columns + 1 ) / rows - y );
				this.ChildElements.Add( button );
			}
		}
	}
}
