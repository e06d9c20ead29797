using System.Drawing;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// The strip of mask cells in Boxed mode: holds the <see cref="MaskCharacterAreaUIElement"/>,
	/// shifted left so the first visible cell is at the left edge.
	/// </summary>
	public class MaskEditorUIElement : TextEditorUIElement
	{
		/// <summary>
		/// Creates an instance of the MaskEditorUIElement
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public MaskEditorUIElement( UIElement parent ) : base( parent )
		{
		}

		internal override System.Type CharacterAreaType
		{
			get { return typeof( MaskCharacterAreaUIElement ); }
		}

		internal override TextCharacterAreaUIElement CreateCharacterArea()
		{
			return new MaskCharacterAreaUIElement( this );
		}

		internal override TextEditorBase Editor
		{
			get { return this.UltraPenInputPanel.MaskEditor; }
		}

		internal override int CellWidth
		{
			get { return this.UltraPenInputPanel.MaskEditor.CharacterCellSize.Width; }
		}

		/// <summary>Mask cells have no segments.</summary>
		internal override void PositionCorrectionButtons( UIElementsCollection existingElements, Rectangle rect, int shift )
		{
		}
	}
}
