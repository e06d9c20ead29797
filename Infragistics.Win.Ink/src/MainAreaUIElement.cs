using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// The UIElement that represents the main area of the pen input panel.
	/// </summary>
	public class MainAreaUIElement: RoundedRectUIElement
	{
		#region Private Variables

		private AccessibleObject accessibleObject = null;
		/// <summary>
		/// The ink and keyboard elements are cached, so switching modes re-adds the same instances;
		/// the keyboard keeps its buttons that way instead of rebuilding them.
		/// </summary>
		private InkAreaUIElement cachedInkAreaElement = null;
		private KeyboardAreaUIElement cachedKeyboardAreaElement = null;

		#endregion // Private Variables

		#region Constructor

		// Constructor
		public MainAreaUIElement( UIElement parent ) : base( parent )
		{
		}
		

		#endregion // Constructor

		#region CornerRadius

		/// <summary>
		/// Used to draw the rounded corners.
		/// </summary>
		protected override int CornerRadius
		{
			get
			{
				return 3;
			}
		}

		#endregion // CornerRadius

		#region InitAppearance

		/// <summary>
		/// Initializes the appearance.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( this.UltraPenInputPanel == null )
				return;

			this.UltraPenInputPanel.ResolveMainAreaAppearance( ref appearance, ref requestedProps );
		}

		#endregion // InitAppearance

		#region IsAccessibleElement

		/// <summary>
		/// True since we do want this element accessible.
		/// </summary>
		public override bool IsAccessibleElement{ get{ return true; } }

		#endregion // IsAccessibleElement	
		
		#region AccessibilityInstance

		/// <summary>
		/// Exposes the AccessibleObject for this UIElement.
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

		#endregion // AccessibilityInstance	
	
		#region PositionChildElements

		/// <summary>
		/// Override - used to create or position the ink collector and input panel elements.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// The TextArea only shows in Normal EditingMode.
			if ( this.UltraPenInputPanel.EditingMode == EditingMode.FreeForm )
			{
				// Normal editing mode shows the text strip and removes the mask; Boxed mode does
				// the reverse, so only one of the two is present at any time.
				TextAreaUIElement existingTextElement = (TextAreaUIElement)UIElement.ExtractExistingElement( this.childElementsCollection, typeof( TextAreaUIElement ), true );

				if ( existingTextElement == null )
				{					
					existingTextElement = new TextAreaUIElement( this );
					existingTextElement.Rect = new Rectangle( UltraPenInputPanelBase.TEXTAREA_LOCATION, UltraPenInputPanelBase.TEXTAREA_SIZE );
					// Add the child element
					this.ChildElements.Add( existingTextElement );
				}
				else
				{
					// Make certain the existing TextArea element invalidates its height
					// (as is done now after the TextArea element is recreated after 
					// changing between Boxed and Normal mode)
					existingTextElement.DirtyChildElements();
				}

				// Remove the MaskAreaUIElement if it exists
				MaskAreaUIElement maskElement = (MaskAreaUIElement)UIElement.ExtractExistingElement( this.childElementsCollection, typeof( MaskAreaUIElement ), false );
				if ( maskElement != null )
				{
					// The mask is disposed because a new one is created the next time Boxed mode
					// is entered, whereas the removed text area is not disposed.
					maskElement.Dispose();
					this.ChildElements.Remove( maskElement );
				}
			}
			else
			{
				// Get the existing MaskAreaUIElement or create it if it doesn't exist
				MaskAreaUIElement maskElement = (MaskAreaUIElement)UIElement.ExtractExistingElement( this.childElementsCollection, typeof( MaskAreaUIElement ), false );

				if ( maskElement == null )
				{
					maskElement = new MaskAreaUIElement( this );
					maskElement.Rect = new Rectangle( UltraPenInputPanelBase.TEXTAREA_LOCATION, UltraPenInputPanelBase.TEXTAREA_SIZE );
					// Add the child element
					this.ChildElements.Add( maskElement );
				}
				else
				{
					maskElement.DirtyChildElements();
				}

				// Make certain the TextAreaUIElement is NOT in the childElementsCollection
				// since it is not used in Boxed editing mode
				TextAreaUIElement existingTextElement = (TextAreaUIElement)UIElement.ExtractExistingElement( this.childElementsCollection, typeof( TextAreaUIElement ), true );
				if ( existingTextElement != null )
				{
					this.ChildElements.Remove( existingTextElement );
				}
			}
			
			// This uses the same condition as KeyboardAreaUIElement.IsElementDrawn, so the
			// keyboard is placed exactly when it would be drawn; Boxed mode always uses the
			// keyboard even when the input mode is handwriting.
			if ( this.UltraPenInputPanel.InputMode_Protected == InputMode.Keyboard ||
				this.UltraPenInputPanel.EditingMode == EditingMode.Boxed)
			{
				KeyboardAreaUIElement existingKeyboardElement = (KeyboardAreaUIElement)UIElement.ExtractExistingElement( this.childElementsCollection, typeof( KeyboardAreaUIElement ), false );

				if ( existingKeyboardElement == null )
				{					
					if ( this.cachedKeyboardAreaElement == null )
						this.cachedKeyboardAreaElement = new KeyboardAreaUIElement( this );

					cachedKeyboardAreaElement.Rect = new Rectangle( UltraPenInputPanelBase.KEYBOARDAREA_LOCATION, UltraPenInputPanelBase.KEYBOARDAREA_SIZE );
					// Add the child element
					this.ChildElements.Add( this.cachedKeyboardAreaElement );
				}
				else
					existingKeyboardElement.DirtyChildElements();

				// Clear the ink collector and turn of gesture and ink collection.
				this.UltraPenInputPanel.InkCollector.Ink.Strokes.Clear();
				// Ink and gesture collection are switched off so that pen strokes over the
				// keyboard are not collected as ink, and the gesture panel is hidden along with
				// them.
				this.UltraPenInputPanel.InkCollector.Enabled = false;
				this.UltraPenInputPanel.GestureInkCollector.Enabled = false;
				this.UltraPenInputPanel.GesturePanelControl.Visible = false;

				// Removes only the cached instance, which is the only ink area this element ever
				// adds.
				if ( this.cachedInkAreaElement != null )
					this.ChildElements.Remove( this.cachedInkAreaElement );
			}
			else
			{
				InkAreaUIElement existingInkAreaElement = (InkAreaUIElement)UIElement.ExtractExistingElement( this.childElementsCollection, typeof( InkAreaUIElement ), false );
				
				if ( existingInkAreaElement == null )
				{
					if ( this.cachedInkAreaElement == null )
						this.cachedInkAreaElement = new InkAreaUIElement( this );

					cachedInkAreaElement.Rect = new Rectangle( UltraPenInputPanelBase.INKAREA_LOCATION, UltraPenInputPanelBase.INKAREA_SIZE );
					// Add the child element
					this.ChildElements.Add( this.cachedInkAreaElement );
				}
				else
					existingInkAreaElement.DirtyChildElements();

				// Clear the ink collector and verify the InkCollector state.
				this.UltraPenInputPanel.InkCollector.Ink.Strokes.Clear();
				// Collection is turned back on only when recognition is available, so the ink area
				// stays inactive on systems without it; the gesture collector and panel are not
				// re-enabled here.
				this.UltraPenInputPanel.InkCollector.Enabled = this.UltraPenInputPanel.IsInkRecognitionAvailable;

				if ( this.cachedKeyboardAreaElement != null )
					this.ChildElements.Remove( this.cachedKeyboardAreaElement );
			}
		}
			
		#endregion // PositionChildElements

		#region Private Properties

		internal UltraPenInputPanelBase UltraPenInputPanel
		{
			get 
			{ 
				return this.Control as UltraPenInputPanelBase; 
			}
		}

		#endregion // Private Properties
	}
}
