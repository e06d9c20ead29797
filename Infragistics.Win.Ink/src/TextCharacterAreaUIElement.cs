using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.Ink
{
	#region TextCharacterAreaUIElement Class

	/// <summary>
	/// <see cref="UIElement"/> that represents the standard character area of the <see cref="TextEditorUIElement"/> used to display and input ink as text.
	/// </summary>
	/// <remarks>
	/// <para class="body">The <b>TextCharacterAreaUIElement</b> is the area within the <see cref="TextEditorUIElement"/> drawn behind the <see cref="CharacterCellUIElement"/> objects.</para>
	/// <para class="body">The <b>TextCharacterAreaUIElement</b> automatically adjusts the number of <see cref="CharacterCellUIElement"/> elements, as needed, while drawing.</para>
	/// </remarks>
	public class TextCharacterAreaUIElement : UIElement
	{
		#region Private Vars

		private AccessibleObject accessibleObject;

		#endregion //Private Vars

		#region Constructor

		/// <summary>
		/// Creates an instance of the TextCharacterAreaUIElement
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public TextCharacterAreaUIElement( UIElement parent) : base(parent)
		{}

		#endregion Constructor

		#region Base Class Overrides

			#region DrawBackColor

		/// <summary>
		/// Draws the back color.
		/// </summary>
		/// <param name="drawParams">The UIElementDrawParams that provides drawing information.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// We don't want to draw the back color since the parent does already
			// (causes color to be double alpha'ed)
		}
			#endregion //DrawBackColor

			#region DrawImageBackground

		/// <summary>
		/// Called to enable an element to draw its background image
		/// </summary>
		/// <param name="drawParams">The UIElementDrawParams that provides drawing information.</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// We don't want to draw the back image since the parent does
			// already (causes image to be double alpha'ed)
		}
			#endregion //DrawImageBackground

			#region IsAccessibleElement
		/// <summary>
		/// Specifies whether the element will be hooked up to expose accessible features. An element for which this property returns true is required to have an implementation of the AccessibilityInstance property. A check if the removeForAccessibleChildElements flag is set to false.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get
			{
				return true;
			}
		}
			#endregion IsAccessibleElement

			#region AccessibilityInstance

		/// <summary>
		/// Gets the AccessibleObject assigned to the element.
		/// </summary>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				if ( accessibleObject == null )
				{
					accessibleObject = this.UltraPenInputPanel.CreateAccessibilityInstance( this );
				}

				return accessibleObject;
			}
		}

			#endregion //AccessibilityInstance

			#region PositionChildElements
		/// <summary>
		/// Called to position child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Position the CharacterCellUIElement elements
			// -----------------------------------------------------
			Rectangle rectInsideBorder		= this.RectInsideBorders;
			// Reused for every cell; only the fields set inside the loop change from one cell to
			// the next.
			Rectangle characterCellRect  = new Rectangle(0,0,0,0);
			// Holds the previous children, from which ExtractExistingElement recycles cells before
			// the collection is rebuilt.
			UIElementsCollection existingElements = this.ChildElements;

			// reset this variable so that it is recalculated at the end
			this.childElementsCollection = null;

			// Cells run left to right from the inner left edge with no gap, each one
			// CharacterSize.Width wide.
			int nextCharX = rectInsideBorder.Left;
			// Move down so that the caret of the next character doesnt overlap here
			int nextCharY = rectInsideBorder.Top + 8; 

			// create right number of character containers.  The number of character containers should be one more then the number of characters in order to provide a marker for the end of the text (for insertion purposes)
			for (int count=0; count <= this.TextEditor.Text.Length; count ++)
			{
				// extract an existing CharacterCellUIElement if one is available
				CharacterCellUIElement characterElement = (CharacterCellUIElement)ExtractExistingElement(
					existingElements, typeof( CharacterCellUIElement ), true );

				// A recycled cell is re-indexed through Initialize; a new one gets its index from
				// the constructor.
				if (null == characterElement)
				{
					// create a CharacterCellUIElement
					characterElement = new CharacterCellUIElement(this, count);
				}
				else
					characterElement.Initialize( count );

				// For example, with an inner rect at (0,0) and a 20x30 character size, cell 2
				// lands at (40,8) with size 20x31.
				characterCellRect.X = nextCharX;
				characterCellRect.Y = nextCharY;
				// Add one to the height so that the ink will pass through
				characterCellRect.Height = this.TextEditor.CharacterSize.Height + 1; 
				characterCellRect.Width = this.TextEditor.CharacterSize.Width;
				characterElement.Rect = characterCellRect; 
				// Adding to ChildElements builds a fresh collection, since childElementsCollection
				// was cleared above.
				this.ChildElements.Add( characterElement );

				// Position the next character
				nextCharX += characterCellRect.Width;
			}

		}
			#endregion //PositionChildElements

		#endregion //Base Class Overrides

		#region Properties

			#region Private Properties

		internal TextEditor TextEditor
		{
			get
			{
				return this.UltraPenInputPanel.TextEditor;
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

		#endregion //Properties
	}

	#endregion //TextCharacterAreaUIElement Class
}
