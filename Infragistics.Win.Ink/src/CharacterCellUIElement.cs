using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using System.ComponentModel;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Element used to display the characters in the UltraPenInputPanel "Type mode"
	/// Accessibility issues - Each character is represented by an AccessibleObject
	/// </summary>
	public class CharacterCellUIElement : UIElement, ISelectableItem
	{
		#region Private Variables

		/// <summary>
		/// -1 until the constructor or Initialize assigns an index; every text editor lookup uses
		/// this value as given.
		/// </summary>
		private int characterIndex = -1;

		private AccessibleObject		accessibleObject;

		#endregion Private Variables

		#region Constructor

		/// <summary>
		/// Default constructor - initialize the index of the character to be displayed
		/// </summary>
		/// <param name="parent">Parent element</param>
		/// <param name="characterIndex">Index of the character to be displayed</param>
		public CharacterCellUIElement( UIElement parent, int characterIndex ) : base( parent )
		{
			this.characterIndex = characterIndex;
		}

		#endregion Constructor

		#region DrawForeground

		/// <summary>
		/// DrawForeground override - draws the character and the caret triangle
		/// </summary>
		/// <param name="drawParams">DrawParams</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			base.DrawForeground( ref drawParams );

			Rectangle rectInsideBorders = this.RectInsideBorders;

			// draw the character if there is one
			//--------------------------------------------------------------
			string displayText = this.TextEditor.GetCharacterAt( characterIndex );		
			// Only the first character of the returned string is examined, so a longer string is
			// treated by its first char.
			if ( displayText != String.Empty )
			{
				char[] charVal = displayText.ToCharArray(0, 1);

				// Characters below 0x20 are control characters; they are drawn as a narrow
				// outlined bar rather than as text.
				if ( charVal[0] < 0x20 )
				{
					// Control character: draw a rectangle instead of the character
					Pen displayPen = drawParams.GetPen( DrawCache.PenType.Default, drawParams.AppearanceData.ForeColor );
					
					Rectangle rectToDraw = rectInsideBorders;
					// Centers a 4-pixel-wide bar, two thirds of the cell height. Example: X=10,
					// Width=20 gives X=18, Width=4; Height 30 gives 20.
					rectToDraw.X = ( rectToDraw.X + rectToDraw.Width / 2 ) - 2;
					rectToDraw.Width = 4;
					rectToDraw.Height = rectToDraw.Height *2 / 3;

					drawParams.Graphics.DrawRectangle( displayPen, rectToDraw );
				}
				else
				{
					drawParams.Graphics.DrawString( displayText, this.TextEditor.Font, drawParams.TextBrush, rectInsideBorders.X + 2, rectInsideBorders.Y );
				}
			}

			// Now draw the carot triangle at the bottom

			int leftPadding = RectInsideBorders.X;
			// The triangle sits 2 pixels above the bottom edge: base from X to X+6, apex at X+3, 3
			// pixels up.
			int vOffset = RectInsideBorders.Bottom-2;
			Point[] points = new Point[]{
				new Point(leftPadding, vOffset),
				new Point(leftPadding+6, vOffset),
				new Point(leftPadding+3, vOffset-3)};
			
			DrawCaretTriangle(points, this.characterIndex, this.TextEditor, drawParams);
		}

		#endregion DrawForeground

		#region InitAppearance

		/// <summary>
		/// InitAppearance override - determines whether characters are enabled
		/// </summary>
		/// <param name="appearance">AppearanceData</param>
		/// <param name="requestedProps">AppearancePropFlags</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The caret flag is true only for the cell whose index equals SelStart, whether or not
			// a selection exists.
			UltraPenInputPanel.ResolveCharacterCellAppearance( ref appearance, ref requestedProps, this.Selected, true, this.CharacterIndex == this.TextEditor.SelStart, false );		
		}

		#endregion InitAppearance

		#region OnMouseDown

		/// <summary>
		/// OnMouseDown override - allows element to retrieve the characters clicked on by the user
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		/// <param name="adjustableArea">whether the mouse point falls on a resizable element</param>
		/// <param name="captureMouseForElement">A UIElement that should own the mouse capture</param>
		/// <returns>Whether the element gets a chance to handle the event</returns>
		protected override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool  adjustableArea, ref UIElement captureMouseForElement )
		{
			bool baseResult = base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );			

			// Only handle left clicks
			if (0 != ( e.Button & MouseButtons.Left ) )
			{
				// A left click moves the caret to this cell and clears any selection; the base
				// result is still returned unchanged.
				TextEditor.SelStart = this.characterIndex;
				TextEditor.SelLength = 0;
			}

			return baseResult;
		}

		#endregion OnMouseDown

		#region SelectableItem

		/// <summary>
		/// UIElement.SelectableItem override. Returns the object that represents the 
		/// object for selection.
		/// </summary>
		public override ISelectableItem SelectableItem
		{
			get { return this; }
		}
		#endregion  // SelectableItem

		#region IsAccessibleElement

		/// <summary>
		/// IsAccessibleElement override.
		/// </summary>
		public override System.Boolean IsAccessibleElement
		{
			get { return true; }
		}
		#endregion  // IsAccessibleElement

		#region AccessibilityInstance

		/// <summary>
		/// Returns an AccessibleObject which represents this character.
		/// </summary>
		public override AccessibleObject	AccessibilityInstance
		{
			get
			{
				if ( null == this.accessibleObject )
					this.accessibleObject = UltraPenInputPanel.CreateAccessibilityInstance( this );

				return this.accessibleObject;
			}
		}
		#endregion  // AccessibilityInstance

		#region GetContext

		/// <summary>
		/// Returns element context of the specified type
		/// </summary>
		/// <param name="type">The type of context to return. Type may be the actual type of the context instance being requested or a base type of that instance.</param>
		/// <param name="checkParentElementContexts">If false, contexts of ancestor elements are not checked</param>
		/// <returns>An element context</returns>
		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			// Both int and long requests return the boxed int index, so a caller asking for long
			// gets an int back.
			if (typeof(int) == type || typeof(long) == type)
				return this.characterIndex;

			return base.GetContext(type, checkParentElementContexts);
		}
		#endregion //GetContext

		#region Initialize
		internal void Initialize(int characterIndex)
		{
			// Lets a cached cell be reused for another character position without recreating the
			// element.
			this.characterIndex = characterIndex;
		}

		#endregion //Initialize

		#region DrawCaretTriangle
		internal static void DrawCaretTriangle(Point[] points, int characterIndex, TextEditorBase textEditor, UIElementDrawParams drawParams)
		{
			Brush triangleBrush = null;
			// With a selection, only selected cells are filled red and the caret cell gets no
			// green; the green fill appears only when nothing is selected.
			if (textEditor.SelLength > 0)
			{
				// if the character is part of the selection
				if (textEditor.GetIsCharacterInSelection(characterIndex))
					triangleBrush = Brushes.Red;
			}
			else if (characterIndex == textEditor.SelStart)
			{
				triangleBrush = Brushes.LightGreen;
			}
				
			if (triangleBrush != null)
				drawParams.Graphics.FillPolygon(triangleBrush, points);

			Pen pen = null;
			// Unfilled triangles get a gray outline, filled ones a window text outline, so every
			// cell always shows an outline.
			if (triangleBrush == null)
				pen = drawParams.GetPen(DrawCache.PenType.Default, SystemColors.GrayText);
			else
				pen = drawParams.GetPen(DrawCache.PenType.Default, SystemColors.WindowText);

			drawParams.Graphics.DrawPolygon(pen, points);
		}
		#endregion DrawCaretTriangle




		#region AccessibleObject Class
		
		/// <summary>
		/// Custom AccessibleObject class
		/// </summary>
		protected internal class CharacterCellAccessibleObject : UIElementAccessibleObject
		{
			#region Constructor

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="character">CharacterCellUIElement represented by the object</param>
			public CharacterCellAccessibleObject( CharacterCellUIElement character )
				: base( character, AccessibleRole.Text, SR.GetString( "AccessibleNameTextCharacter" ) )
			{
			}

			#endregion Constructor
			
			#region Value

			/// <summary>
			/// Value override
			/// </summary>
			public override string Value
			{
				get
				{
					CharacterCellUIElement element = this.UIElement as CharacterCellUIElement;
					// Reads the current character on each request, so the value follows edits
					// without refreshing the accessible object.
					return element.TextEditor.GetCharacterAt( element.characterIndex );
				}
				set
				{
					// Cannot set single character
				}
			}
			#endregion Value

			#region Select

			/// <summary>
			/// Select override
			/// </summary>
			/// <param name="flags">AccessibleSelection representing selection flag</param>
			public override void Select(AccessibleSelection flags)
			{
				CharacterCellUIElement uiElement = this.UIElement as CharacterCellUIElement;

				// The checks run in a fixed order, so when several flags are combined only the
				// first matching branch applies; TakeSelection wins over ExtendSelection.
				if ((flags & AccessibleSelection.TakeSelection) != 0)
				{
					// Select character
					uiElement.TextEditor.SelStart = uiElement.characterIndex;
					uiElement.TextEditor.SelLength = 1;
				}
				else if ((flags & AccessibleSelection.ExtendSelection) != 0)
				{
					// Extend selection
					int selStart = uiElement.TextEditor.SelStart;
					// Extends from SelStart to this cell. Example: SelStart=5 and cell 2 gives
					// SelStart=2, SelLength=3; cell 8 gives SelLength=3 from 5.
					int clickPoint = uiElement.characterIndex;
					if (clickPoint < selStart)
					{
						uiElement.TextEditor.SelStart = clickPoint;
						uiElement.TextEditor.SelLength = selStart - clickPoint;
					}
					else
					{
						uiElement.TextEditor.SelLength = clickPoint - selStart;
					}
				}
				else if ((flags & AccessibleSelection.RemoveSelection) != 0)
				{
					// Unselect selection
					uiElement.TextEditor.SelLength = 0;
				}
				else if ((flags & AccessibleSelection.TakeFocus) != 0)
				{
					// Select character
					uiElement.TextEditor.SelStart = uiElement.characterIndex;
					uiElement.TextEditor.SelLength = 1;
				}
			}
			#endregion Select

			#region State

			/// <summary>
			/// State override
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates states = base.State;
					states |= AccessibleStates.MultiSelectable;

					CharacterCellUIElement element = this.UIElement as CharacterCellUIElement;
					// Handle Selected state
					if (element.Selected)
						states |= AccessibleStates.Selected;

					// All Character elements are Focusable
					states |= AccessibleStates.Focusable;

					// Handle Focused state
					if (element.characterIndex == element.UltraPenInputPanel.GetFocusedAccessibleCharacterIndex())
						states |= AccessibleStates.Focused;

					return states;
				}
			}
			#endregion State
		}
		#endregion AccessibleObject Class

		#region Properties

		#region CharacterIndex

		/// <summary>
		/// Character index for position in collection
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int CharacterIndex
		{
			get { return characterIndex; }
		}
		#endregion CharacterIndex

		#region Selected

		/// <summary>
		/// Selected property.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public virtual bool Selected
		{
			get
			{
				return this.TextEditor.GetIsCharacterInSelection( this.characterIndex );
			}
		}
		#endregion Selected

		#region TextEditor

		/// <summary>
		/// TextEditor property.
		/// </summary>
		internal TextEditor TextEditor
		{
			get { return this.UltraPenInputPanel.TextEditor; }
		}
		#endregion TextEditor

		#region UltraPenInputPanel

		/// <summary>
		/// UltraPenInputPanel property.
		/// </summary>
		internal UltraPenInputPanelBase UltraPenInputPanel
		{
			get{ return this.Control as UltraPenInputPanelBase; }
		}
		#endregion UltraPenInputPanel

		#endregion Properties

		#region ISelectableItem
		/// <summary>
		/// Returns true since all text elements are selectable
		/// </summary>
		bool ISelectableItem.IsSelectable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns true if the text element is selected
		/// </summary>
		bool ISelectableItem.IsSelected
		{
			get
			{
				return this.Selected;
			}
		}

		/// <summary>
		/// Returns false, there is no drag support for
		/// text elements
		/// </summary>
		bool ISelectableItem.IsDraggable
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Return false since text elements have caret
		/// logic associated with them
		/// </summary>
		bool ISelectableItem.IsTabStop
		{
			get
			{
				return false;
			}
		}
		#endregion ISelectableItem
	}
}
