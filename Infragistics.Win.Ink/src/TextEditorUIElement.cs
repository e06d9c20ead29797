using System.Drawing;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// The text strip: holds the <see cref="TextCharacterAreaUIElement"/>, shifted left so the
	/// first visible char is at the left edge, and a <see cref="CorrectionButtonUIElement"/> over
	/// the cells of each segment in view.
	/// </summary>
	public class TextEditorUIElement : UIElement
	{
		#region Constructor

		/// <summary>
		/// Creates an instance of the TextEditorUIElement
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public TextEditorUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion Constructor

		#region Base Class Overrides

		/// <summary>Cells scrolled out of the strip are not drawn.</summary>
		protected override bool ClipSelf
		{
			get { return true; }
		}

		/// <summary>The parent draws the background.</summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Positions the character area and the correction buttons.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection existingElements = this.ChildElements;
			this.childElementsCollection = null;

			TextCharacterAreaUIElement area = (TextCharacterAreaUIElement)ExtractExistingElement( existingElements, this.CharacterAreaType, true );
			if ( area == null )
				area = this.CreateCharacterArea();

			Rectangle rect = this.RectInsideBorders;
			int shift = this.Editor.FirstVisibleCharacterIndex * this.CellWidth;
			area.Rect = new Rectangle( rect.X - shift, rect.Y, rect.Width + shift, rect.Height );
			area.DirtyChildElements();
			this.ChildElements.Add( area );

			this.PositionCorrectionButtons( existingElements, rect, shift );
		}

		#endregion //Base Class Overrides

		#region Methods

		/// <summary>Type of the character area this strip holds.</summary>
		internal virtual System.Type CharacterAreaType
		{
			get { return typeof( TextCharacterAreaUIElement ); }
		}

		/// <summary>Creates the character area this strip holds.</summary>
		internal virtual TextCharacterAreaUIElement CreateCharacterArea()
		{
			return new TextCharacterAreaUIElement( this );
		}

		/// <summary>The editor whose text this strip shows.</summary>
		internal virtual TextEditorBase Editor
		{
			get { return this.UltraPenInputPanel.TextEditor; }
		}

		/// <summary>Width of one character cell.</summary>
		internal virtual int CellWidth
		{
			get { return this.Editor.CharacterSize.Width; }
		}

		/// <summary>
		/// Places one correction button over each segment's cells, in the strip above the cells' tops.
		/// </summary>
		internal virtual void PositionCorrectionButtons( UIElementsCollection existingElements, Rectangle rect, int shift )
		{
			int cw = this.CellWidth;
			foreach ( Segment segment in this.UltraPenInputPanel.TextEditor.Segments )
			{
				Rectangle buttonRect = Rectangle.Intersect( rect, new Rectangle( rect.X - shift + segment.Start * cw, rect.Y, segment.Length * cw, 8 ) );
				if ( buttonRect.Width <= 0 )
					continue;
				CorrectionButtonUIElement button = (CorrectionButtonUIElement)ExtractExistingElement( existingElements, typeof( CorrectionButtonUIElement ), true );
				if ( button == null )
					button = new CorrectionButtonUIElement( this, CorrectionImage, UIElementButtonType.Normal, segment );
				else
					button.Initialize( segment );
				button.Rect = buttonRect;
				this.ChildElements.Add( button );
			}
		}

		/// <summary>A small down arrow marking a segment's correction button.</summary>
		private static Image CorrectionImage
		{
			get
			{
				if ( correctionImage == null )
				{
					Bitmap bitmap = new Bitmap( 7, 4 );
					using ( Graphics g = Graphics.FromImage( bitmap ) )
						g.FillPolygon( Brushes.DimGray, new Point[] { new Point( 0, 0 ), new Point( 6, 0 ), new Point( 3, 3 ) } );
					correctionImage = bitmap;
				}
				return correctionImage;
			}
		}

		private static Image correctionImage;

		#endregion //Methods

		#region Properties

		internal UltraPenInputPanelBase UltraPenInputPanel
		{
			get { return this.Control as UltraPenInputPanelBase; }
		}

		#endregion //Properties
	}
}
