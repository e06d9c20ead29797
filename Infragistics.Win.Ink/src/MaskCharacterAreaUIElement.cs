using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Lays out one MaskCharacterCellUIElement for each display character of the mask and keeps
	/// each cell's ink input rectangle in line with its on-screen position.
	/// </summary>
	public class MaskCharacterAreaUIElement : TextCharacterAreaUIElement
	{
		public MaskCharacterAreaUIElement( UIElement parent ) : base( parent )
		{
		}

		protected override void PositionChildElements()
		{
			// Position the MaskCharacterCellUIElement elements
			// -----------------------------------------------------
			Rectangle rectInsideBorder		= this.RectInsideBorders;
			Rectangle characterCellRect  = new Rectangle(0,0,0,0);
			UIElementsCollection existingElements = this.ChildElements;

			// reset this variable so that it is recalculated at the end
			this.childElementsCollection = null;

			// Input rectangles are window coordinates owned by each ink collector, so when this
			// element moves they have to be shifted by the same amount or ink would land in the
			// wrong cell.
			if ( existingElements.Count > 0 )
			{
				// If there's a discrepency between the first char cell's location and the boundaries of this element, recalculate the top left
				int displacement = rectInsideBorder.Left - existingElements[0].RectInsideBorders.X;

				if ( displacement > 0 )
				{
					// The direction of iteration depends on the sign of the shift; both loops
					// offset every cell by the same displacement.
					for ( int charIndex = existingElements.Count - 1; charIndex >= 0; charIndex--)
					{
						OffsetCharacterCellInputRect( existingElements[charIndex] as MaskCharacterCellUIElement, displacement ); 
					}
				}
				else if ( displacement < 0 )
				{
					for ( int charIndex = 0; charIndex < existingElements.Count; charIndex++)
					{
						OffsetCharacterCellInputRect( existingElements[charIndex] as MaskCharacterCellUIElement, displacement ); 
					}
				}
			}

			// The top is one pixel below the inner rect, unlike the 8-pixel offset used by the
			// plain text area.
			int nextCharX = rectInsideBorder.Left;
			// One extra pixel down so that the caret of the next character doesnt overlap here
			int nextCharY = rectInsideBorder.Top + 1; 

			// create one character container for each display character
			for ( int index = 0; index < this.MaskEditor.Text.Length; index++ )
			{
				// extract an existing MaskCharacterCellUIElement if one is available for the next display char
				MaskCharacterCellUIElement characterElement = (MaskCharacterCellUIElement)ExtractExistingElement(
					existingElements, typeof( MaskCharacterCellUIElement ), true, this.MaskEditor.GetDisplayCharAt( index ) );

				if (null == characterElement)
				{
					// create a MaskCharacterCellUIElement
					characterElement = new MaskCharacterCellUIElement(this);
				}

				// For example, with a 30x40 cell size, cell 3 starts at Left + 90.
				characterCellRect.X = nextCharX;
				characterCellRect.Y = nextCharY;
				characterCellRect.Height = this.MaskEditor.CharacterCellSize.Height; 
				characterCellRect.Width = this.MaskEditor.CharacterCellSize.Width;
				characterElement.Rect = characterCellRect; 
				// Initialize runs after Rect is assigned because it sizes the ink input rectangle
				// from CellBorderRect, which derives from this rect.
				characterElement.Initialize( index );
				this.ChildElements.Add( characterElement );

				// Position the next character
				nextCharX += characterCellRect.Width;
			}

			// Finally discard the ink objects of the cells that are no longer used
			foreach ( UIElement element in existingElements )
			{
				MaskCharacterCellUIElement mcceElement = (MaskCharacterCellUIElement)element;
				if ( null != mcceElement )
					mcceElement.DiscardInkObjects();
			}

		}

		internal MaskEditor MaskEditor
		{
			get
			{
				return this.UltraPenInputPanel.MaskEditor;
			}
		}

		/// <summary>
		/// Releases the ink objects of every current cell, for example when the panel stops using
		/// mask input.
		/// </summary>
		internal void DiscardInkObjects()
		{
			foreach (UIElement uiElement in this.ChildElements)
			{
				MaskCharacterCellUIElement mcceElement = (MaskCharacterCellUIElement)uiElement;
				if ( mcceElement != null )
					mcceElement.DiscardInkObjects();
			}
		}

		/// <summary>
		/// Moves only the horizontal position of the collector's input rectangle; a null cell or
		/// one with no collector is ignored.
		/// </summary>
		private void OffsetCharacterCellInputRect( MaskCharacterCellUIElement maskCharacterCellElement, int xOffset )
		{
			if ( maskCharacterCellElement != null && maskCharacterCellElement.InkCollector != null )
			{
                System.Drawing.Rectangle tempRect;
                maskCharacterCellElement.InkCollector.GetWindowInputRectangle(out tempRect);

                // An empty rectangle is left as it is rather than being moved.
                if (tempRect != Rectangle.Empty)
				{
					// move the rectangle the offset amount
					tempRect.Offset( xOffset, 0 );
				
					// set the new input rectangle based on the changed rect
					maskCharacterCellElement.InkCollector.SetWindowInputRectangle( tempRect );		
				}
			}
		}

	}
}
