using Infragistics.Win.UltraWinMaskedEdit;
using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Inner box of a mask cell: it draws the character, the cell border and the selection caret
	/// lines.
	/// </summary>
	public class MaskCharacterCellInnerUIElement : UIElement
	{
		public MaskCharacterCellInnerUIElement( UIElement parent ) : base( parent )
		{
		}

		public override UIElementBorderStyle BorderStyle
		{
			get
			{ 
				return UIElementBorderStyle.Solid;
			}
		}

		#region DrawBorders
		/// <summary>
		/// Overriden. Draws the borders.
		/// </summary>
		/// <param name="drawParams">Draw params.</param>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			// Only editable positions get a border, so literal characters of the mask appear
			// without a box.
			if ( this.MaskEditor.IsDisplayCharEditable( this.CharacterCellElement.CharacterIndex ) )
				base.DrawBorders( ref drawParams );

			// draw a caret at the selection start
			if ( this.MaskEditor.SelStart == this.CharacterCellElement.CharacterIndex )
			{
				Rectangle rect = this.RectInsideBorders;
				// The caret is drawn just outside the right and bottom edges, offset by 1 and 2
				// pixels to make two-pixel-thick lines.
				Point startPoint = new Point( rect.Right + 1, rect.Top  + 1 );
				Point endPoint   = new Point( rect.Right + 1, rect.Bottom + 1 );

				// Draw two lines to create the effect of a wider caret.
				drawParams.Graphics.DrawLine( drawParams.GetPen(DrawCache.PenType.Solid, SystemColors.ControlDark ),
					startPoint, endPoint);
				
				startPoint = new Point( rect.Right + 2, rect.Top + 2 );
				endPoint   = new Point( rect.Right + 2, rect.Bottom + 2);

				drawParams.Graphics.DrawLine( drawParams.GetPen( DrawCache.PenType.Solid, SystemColors.ControlDark ),
					startPoint, endPoint);

				// Also draw a line on the bottom to  indicate where the ink should be written.
				startPoint = new Point( rect.Left + 1, rect.Bottom + 1 );
				endPoint   = new Point( rect.Right + 1, rect.Bottom + 1);

				drawParams.Graphics.DrawLine( drawParams.GetPen( DrawCache.PenType.Solid, SystemColors.ControlDark ),
					startPoint, endPoint);

				startPoint = new Point( rect.Left + 2, rect.Bottom + 2 );
				endPoint   = new Point( rect.Right + 2, rect.Bottom + 2);

				drawParams.Graphics.DrawLine( drawParams.GetPen( DrawCache.PenType.Solid, SystemColors.ControlDark ),
					startPoint, endPoint);
			}
		}
		#endregion DrawBorders

		#region DrawForeground
		/// <summary>
		/// Draws the foreground.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{			
			base.DrawForeground (ref drawParams);

			Rectangle rectInsideBorder = this.RectInsideBorders;
			string displayText = this.MaskEditor.GetCharacterAt( this.CharacterCellElement.CharacterIndex );
			// An empty string means no character to draw; only the first character of the text is
			// used.
			if ( displayText != string.Empty )
			{
				char[] characters = displayText.ToCharArray( 0, 1 );

				// Control characters have no visible glyph, so a narrow 4-pixel-wide box
				// two-thirds of the height, centered in the cell, is drawn in its place.
				if ( characters[0] < ' ' ) // Control character
				{
					Pen pen = drawParams.GetPen( DrawCache.PenType.Solid, drawParams.AppearanceData.ForeColor );
					rectInsideBorder.X = rectInsideBorder.X + rectInsideBorder.Width / 2 - 2;
					rectInsideBorder.Width = 4;
					rectInsideBorder.Height = rectInsideBorder.Height * 2 / 3;
					drawParams.Graphics.DrawRectangle(pen, rectInsideBorder );
				}
				else
				{
					// Text is inset a quarter of the character size from the top-left; for
					// example, a 20x28 size gives an inset of 5 across and 7 - 2 = 5 down.
					drawParams.Graphics.DrawString( displayText, this.MaskEditor.Font , drawParams.TextBrush, 
						rectInsideBorder.X + (this.MaskEditor.CharacterSize.Width / 4), rectInsideBorder.Y + (this.MaskEditor.CharacterSize.Height / 4) - 2); // 2 is inset for border so that the cursor below has room to draw
				}
			}
		}
		#endregion DrawForeground

		#region InitAppearance

		/// <summary>
		/// Called to resolve the appearance for an element.
		/// </summary>
		/// <param name="appearance">Appearance structure to be initialized</param>
		/// <param name="requestedProps">Bitflags indicating which properties are required.</param>
		protected override void InitAppearance(
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Validity, caret position and editability are passed in so that the panel can style
			// each cell by its state.
			this.UltraPenInputPanel.ResolveCharacterCellAppearance( ref appearance, ref requestedProps, false, this.MaskEditor.GetIsDisplayCharAtIndexValid( this.CharacterCellElement.CharacterIndex ), this.CharacterCellElement.CharacterIndex == this.MaskEditor.SelStart, this.MaskEditor.IsDisplayCharEditable( this.CharacterCellElement.CharacterIndex) );
		}

		#endregion //InitAppearance
	
		#region Private Properties 
		internal MaskCharacterCellUIElement CharacterCellElement
		{
			get
			{
				// Null if the parent is not a MaskCharacterCellUIElement; the drawing code here
				// assumes it is one.
				return this.parentElement as MaskCharacterCellUIElement;
			}
		}
		internal MaskEditor MaskEditor
		{
			get
			{
				return this.UltraPenInputPanel.MaskEditor;
			}
		}
		internal UltraPenInputPanelBase UltraPenInputPanel
		{
			get
			{
				return this.Control as UltraPenInputPanelBase;
			}
		}

		#endregion //Private Properties 
	}
}
