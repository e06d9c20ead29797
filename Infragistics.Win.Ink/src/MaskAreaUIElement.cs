/*
 * Lays out the mask editor area: the first layout creates one MaskEditorUIElement sized to the
 * panel's visible character cells, and later layouts reuse it and only mark its children for
 * repositioning.
 */
using System.Drawing;

namespace Infragistics.Win.Ink
{
	public class MaskAreaUIElement : TextAreaUIElement
	{
		public MaskAreaUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Replaces the base layout without calling it, so only the mask editor child is placed
		/// here.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Position the MaskEditorUIElement
			// -----------------------------------------------------
			MaskEditorUIElement maskEditorUIElement = (MaskEditorUIElement)ExtractExistingElement( 
				this.ChildElements, typeof( MaskEditorUIElement ), false );

			if (null == maskEditorUIElement)
			{
				maskEditorUIElement = new MaskEditorUIElement( this );
				// Width is visible cells times cell width, e.g. 10 cells of 20 pixels give 200;
				// height comes from the panel's fixed mask editor size.
				Size clientVisibleCharsSize = new Size( this.MaskEditor.MaxVisibleCharacterCells * this.MaskEditor.CharacterCellSize.Width, UltraPenInputPanelBase.MASKTEXTEDITOR_SIZE.Height );
				maskEditorUIElement.Rect = new Rectangle( UltraPenInputPanelBase.MASKTEXTEDITOR_LOCATION, clientVisibleCharsSize );
				this.ChildElements.Add( maskEditorUIElement );
			}
			else
				// make sure its positioned correctly the rect is already set to something
				maskEditorUIElement.DirtyChildElements();
		}

		#region Private Properties

		internal MaskEditor MaskEditor
		{
			get
			{
				return this.UltraPenInputPanel.MaskEditor;
			}
		}

		#endregion //Private Properties

	}
}
