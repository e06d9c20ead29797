using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Element for the top button area that contains the system buttons.
	/// </summary>
	public class ButtonAreaUIElement : UIElement
	{
		#region Private Variables
		// The input mode elements are cached by button rather than by the input mode
		// they represent, so that their accessible roles and toggle states stay stable
		// when the mode is switched.
		private CommandButtonUIElement  cachedInkModeElement = null;
		/// <summary>
		/// Both mode buttons are created together and removed together, so either both fields are
		/// set or both are null once PositionChildElements has run.
		/// </summary>
		private CommandButtonUIElement  cachedKeyboardModeElement = null;

		/// <summary>
		/// Created lazily on first access and reused after that, so accessibility clients see the
		/// same object for the lifetime of this element.
		/// </summary>
		private AccessibleObject		accessibleObject;
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		public ButtonAreaUIElement( UIElement parent ) : base( parent )
		{
		}

		#region DrawBackColor

		/// <summary>
		/// Skip normal back color drawing.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}
		#endregion  // DrawBackColor
		
		#region DrawImageBackground

		/// <summary>
		/// Skip normal image background drawing.
		/// </summary>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
		}
		#endregion  // DrawImageBackground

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
		/// Returns an AccessibleObject which represents the button bar.
		/// </summary>
		public override AccessibleObject	AccessibilityInstance
		{
			get
			{
				if ( this.accessibleObject == null )
					this.accessibleObject = this.UltraPenInputPanel.CreateAccessibilityInstance( this );

				return this.accessibleObject;
			}
		}
		#endregion  // AccessibilityInstance

		#region PositionChildElements

		/// <summary>
		/// Creates child elements for the system buttons.
		/// </summary>
		protected override void PositionChildElements()
		{
			// An existing system button area is reused rather than recreated, so its state
			// survives repositioning; only a new one gets its fixed rectangle.
			SystemButtonAreaUIElement systemButtonAreaElement = (SystemButtonAreaUIElement)UIElement.ExtractExistingElement( ChildElements, typeof( SystemButtonAreaUIElement ), false );

			if ( null == systemButtonAreaElement )
			{
				systemButtonAreaElement = new SystemButtonAreaUIElement( this );
				systemButtonAreaElement.Rect = new Rectangle( UltraPenInputPanelBase.SYSTEMBUTTONAREA_LOCATION, UltraPenInputPanelBase.SYSTEMBUTTONAREA_SIZE );
				this.ChildElements.Add( systemButtonAreaElement );
			}
			else
			{
				// On later passes the child is only marked dirty; its rectangle is never reset
				// here, so a size assigned elsewhere is kept.
				systemButtonAreaElement.DirtyChildElements();
			}

			// Create the switch buttons
			if ( ! UltraPenInputPanel.InputModeSelectable_Protected || UltraPenInputPanel.EditingMode == EditingMode.Boxed )
			{
				// Since no mode is selectable, just remove both elements.
				//
				if ( null != this.cachedInkModeElement )
				{
					// The element is removed from the children before it leaves the state button
					// group, so a detached button is not left in the group.
					this.ChildElements.Remove( this.cachedInkModeElement );
					this.cachedInkModeElement.StateButtonGroup = null;
					this.cachedInkModeElement = null;
				}

				if ( null != this.cachedKeyboardModeElement )
				{
					this.ChildElements.Remove( this.cachedKeyboardModeElement );
					this.cachedKeyboardModeElement.StateButtonGroup = null;
					this.cachedKeyboardModeElement = null;
				}

				// Returning here skips the keyboard button creation below, so in Boxed editing
				// mode, or when the mode is not selectable, neither toggle button exists.
				return;
			}
			else if ( null == this.cachedInkModeElement )
			{
				this.cachedInkModeElement = new CommandButtonUIElement( this, UltraPenInputPanel.GetInkImage(), UIElementButtonType.ToggleButton, new CommandButtonDescriptor( CommandButtonAction.InkMode, String.Empty, String.Empty, CommandButtonDisplayStyle.DisplayImageOnly ) );
				this.cachedInkModeElement.Rect = new Rectangle( UltraPenInputPanelBase.INKMODEBUTTON_LOCATION, UltraPenInputPanelBase.TOOLBAR_BUTTON_SIZE );
				this.ChildElements.Add( this.cachedInkModeElement );
				// The button joins the shared state group after it is added to the children; the
				// check state is then initialized, not set, so no mode switch is raised at
				// creation.
				this.cachedInkModeElement.StateButtonGroup = UltraPenInputPanel.InputModeStateButtonGroup;

				// If the initial state is ink mode, set the checked state
				// of the corresponding toggle button.
				// 
				if ( UltraPenInputPanel.InputMode_Protected == InputMode.Ink )
					this.cachedInkModeElement.InitializeCheckState( CheckState.Checked );							
			}
			else
			{
				this.cachedInkModeElement.DirtyChildElements();
			}


			// Checked separately from the ink button, so if only one cached element was cleared,
			// the other is still rebuilt here.
			if ( null == this.cachedKeyboardModeElement )
			{
				this.cachedKeyboardModeElement = new CommandButtonUIElement( this, UltraPenInputPanel.GetKeyboardImage(), UIElementButtonType.ToggleButton, new CommandButtonDescriptor( CommandButtonAction.KeyboardMode, String.Empty, String.Empty, CommandButtonDisplayStyle.DisplayImageOnly ) );
				this.cachedKeyboardModeElement.Rect = new Rectangle( UltraPenInputPanelBase.KEYBOARDMODEBUTTON_LOCATION, UltraPenInputPanelBase.TOOLBAR_BUTTON_SIZE );
				this.ChildElements.Add( this.cachedKeyboardModeElement );
				this.cachedKeyboardModeElement.StateButtonGroup = UltraPenInputPanel.InputModeStateButtonGroup;
				
				// If the initial state is keyboard mode, set the checked state
				// of the corresponding toggle button.
				// 
				if ( UltraPenInputPanel.InputMode_Protected == InputMode.Keyboard )
					this.cachedKeyboardModeElement.InitializeCheckState( CheckState.Checked );
			}
			else
			{
				this.cachedKeyboardModeElement.DirtyChildElements();
			}
		}
		#endregion  // PositionChildElements

		#region UltraPenInputPanel

		/// <summary>
		/// Returns the UltraPenInputPanel control containing the elements.
		/// </summary>
		internal UltraPenInputPanelBase UltraPenInputPanel
		{
			get
			{
				// Null when the element is not hosted by an UltraPenInputPanelBase; callers above
				// dereference it without checking.
				return this.Control as UltraPenInputPanelBase;
			}
		}
		#endregion //UltraPenInputPanel
	}
}
