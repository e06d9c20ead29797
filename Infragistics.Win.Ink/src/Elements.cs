#region Using directives

using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

using Infragistics.Win;
using Infragistics.Shared;

#endregion	// Using directives

namespace Infragistics.Win.Ink
{
	#region Class InkAreaUIElement
	/// <summary>UI element to draw simulated ink.</summary>
	/// <remarks>
	/// <para class="body">The UltraPenInputPanel's main element heirarchy consists of different UIElements to be 
	/// drawn, containing information about how to position, draw, and respond to user actions such as clicking, 
	/// hovering, rolling off the view, etc.</para>
	/// </remarks>
	public class InkAreaUIElement : UIElement
	{
		#region Private Members

		private System.Windows.Forms.AccessibleObject accessibleObject;

		private GesturePanelUIElement cachedGesturePanelElement = null;

		#endregion	// Private Members

		#region Constructor

		internal InkAreaUIElement( UIElement parent ) : base( parent ) 
		{
		}

		#endregion	// Constructor

		#region DrawBackColor

		/// <summary>
		/// UIElement to draw simulated ink.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		#endregion DrawBackColor

		#region DrawForeground

		/// <summary>
		/// UIElement to draw simulated ink.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			// The base is called because UIElement's method will also call any 
			// registered draw filters.
			// 
			base.DrawForeground( ref drawParams );

			// Both divider lines use the system Control color rather than any resolved appearance
			// color, so they do not follow the ink area's appearance settings.
			Pen controlPen = drawParams.GetPen( DrawCache.PenType.EdgeColor, SystemColors.Control );
			// The divider endpoints are fixed points taken from UltraPenInputPanelBase, so the
			// lines do not scale with the element's rect.
			drawParams.Graphics.DrawLine( controlPen, UltraPenInputPanelBase.INKAREA_HORZDIVIDER_START, UltraPenInputPanelBase.INKAREA_HORZDIVIDER_END );
			drawParams.Graphics.DrawLine( controlPen, UltraPenInputPanelBase.INKAREA_VERTDIVIDER_START, UltraPenInputPanelBase.INKAREA_VERTDIVIDER_END );
		}

		#endregion DrawForeground

		#region DrawImageBackground

		/// <summary>
		/// Overriden. Called to draw the background image. Does nothing.
		/// </summary>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
		}

		#endregion //DrawImageBackround

		#region InitAppearance
		
		/// <summary>
		/// UI elements that are drawn should override this to provide the appearance.
		/// Current, render related, resolved appearance will be initialized with
		/// transparent character alpha so any property, such as ForeColor, that
		/// wasn't specified or resolved from the appearance and left transparent
		/// would be alpha blended with the background. At the end of an InitAppearance
		/// call this property on the appearance is checked to see if the ForeColor
		/// property or ForeColorAlpha property (or both) were set by the implementer
		/// or any of the resolvers. If not, they will be resolved using the key mappings
		/// </summary>
		/// <example>
		/// <code>
		/// protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps) 
		/// {
		///    appearance.ResolveAppearance(this.AppearanceHolder.Appearance, ref requestedProps);
		///    if (0 != (requestedProps & AppearancePropFlags.BackColor))
		///       appearance.Resolve(ref appearance.backColor, SystemColors.Window);
		///    if (0 != (requestedProps & AppearancePropFlags.BorderColor))
		///       appearance.Resolve(ref appearance.backColor, SystemColors.WindowFrame);
		///    if (0 != (requestedProps & AppearancePropFlags.ForeColor))
		///       appearance.Resolve(ref appearance.foreColor, existingResolver, SystemColors.WindowText);
		/// }
		/// </code>
		/// </example>
		/// <param name="appearance">An AppearanceData structure to be initialized with values.</param>
		/// <param name="requestedProps">Requested properties that need to be resolved.</param>
		/// <seealso cref="AppearanceData"/>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps ) 
		{
			// UltraPenInputPanel is null when the host control is not an UltraPenInputPanelBase.
			// In that case the appearance is left as the base resolution gave it.
			if ( null == this.UltraPenInputPanel )
				return;

			// The code that resolves appearance for the InkArea element is in a 
			// common method in UltraPenInputPanelBase.
			// 
			this.UltraPenInputPanel.ResolveInkAreaAppearance( ref appearance, ref requestedProps );
		}

		#endregion InitAppearance

		#region IsElementDrawn

		/// <summary>
		/// Overridden. Returns true when the panel is in ink input mode.
		/// </summary>
		public override bool IsElementDrawn
		{
			get
			{
				// This is read with no null check on the control, unlike InitAppearance, so the
				// element must be hosted by an UltraPenInputPanelBase whenever it is asked whether
				// it is drawn.
				return InputMode.Ink == this.UltraPenInputPanel.InputMode_Protected;
			}
		}

		#endregion // IsElementDrawn

		#region IsAccessibleElement

		/// <summary>
		/// Overridden. Returns true.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get
			{
				// The ink area is always exposed to accessibility clients, whatever the input
				// mode.
				return true;
			}
		}

		#endregion // IsAccessibleElement

		#region AccessibilityInstance

		/// <summary>
		/// Overridden. Returns the main control's AccessibilityInstance.
		/// </summary>
		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			get
			{
				// The accessible object is created lazily on first request and then reused, so the
				// same instance is returned for the life of the element.
				if ( null == this.accessibleObject )
					this.accessibleObject = this.UltraPenInputPanel.CreateAccessibilityInstance( this );

				return this.accessibleObject;
			}
		}

		#endregion // AccessibilityInstance

		#region PositionChildElements

		/// <summary>
		/// UIElement to draw simulated ink.
		/// </summary>
		protected override void PositionChildElements() 
		{
			// First Draw the InkCollectorUIElement
			//
			InkCollectorUIElement inkCollector = (InkCollectorUIElement)UIElement.ExtractExistingElement( 
				this.ChildElements, typeof(InkCollectorUIElement), false );

			// create the inkcollector element if doesn't exist
			//
			if ( null == inkCollector )
				inkCollector = new InkCollectorUIElement( this );

			// position it
			//
			inkCollector.Rect = new Rectangle( UltraPenInputPanelBase.INKCOLLECTOR_LOCATION, UltraPenInputPanelBase.INKCOLLECTOR_SIZE );

			// add it to the collection (if not there - it will check)
			//
			this.ChildElements.Add( inkCollector );



			// Draw the gesture control (or not)
			//
			if ( this.UltraPenInputPanel.ShowGesturePanel_Protected )
			{	
				// First Draw the GesturePanelUIElement
				//
				GesturePanelUIElement gestureElement = (GesturePanelUIElement)UIElement.ExtractExistingElement( 
					this.ChildElements, typeof(GesturePanelUIElement), false );

				// create the GesturePanel element if doesn't exist
				//
				if ( null == gestureElement )
				{
					// The gesture panel element is cached so that hiding and re-showing the panel
					// reuses the same element instead of building a new one each time.
					// ExtractExistingElement removes the found element from the list, so the
					// cached copy is what gets added back.
					if ( null == this.cachedGesturePanelElement )
						this.cachedGesturePanelElement = new GesturePanelUIElement( this );

					// position it
					//
					this.cachedGesturePanelElement.Rect = new Rectangle( UltraPenInputPanelBase.GESTUREPANEL_LOCATION, UltraPenInputPanelBase.GESTUREPANEL_SIZE );

					// add it to the collection (if not there - it will check)
					//
					this.ChildElements.Add( this.cachedGesturePanelElement );
				}

				// Gesture ink is collected only when recognition is available. The collector and
				// the hosted gesture control are kept in step with the element here, so the
				// element and the control are shown or hidden together.
				this.UltraPenInputPanel.GestureInkCollector.Enabled = this.UltraPenInputPanel.IsInkRecognitionAvailable;
				this.UltraPenInputPanel.GesturePanelControl.Visible = true;
			}
			else
			{
				// Without this removal the gesture element would stay in the child list after the
				// panel is hidden and would still be drawn and hit-tested.
				if ( null != this.cachedGesturePanelElement )
					this.ChildElements.Remove( this.cachedGesturePanelElement );

				// When the panel is hidden the collector is disabled as well, so strokes drawn
				// over the hidden area are not gathered as gestures.
				this.UltraPenInputPanel.GestureInkCollector.Enabled = false;
				this.UltraPenInputPanel.GesturePanelControl.Visible = false;
			}



			// Draw the command buttons
			//
			// First Draw the InkAreaButtons
			//
			CommandButtonUIElement element = (CommandButtonUIElement)UIElement.ExtractExistingElement( this.ChildElements, typeof(CommandButtonUIElement), false );

			// The buttons are built only once: if any command button is already a child, all of
			// them are assumed present and keep their earlier rects. Adding or moving a button
			// later needs the panel's child elements cleared, or this early return skips the
			// change.
			if ( null != element )
				return;

			// create the buttons since they don't exist
			// draw each button and set its rect
			//
			// Draw the Enter Key
			element = new CommandButtonUIElement( this,
				CommandButtonFontSize.Large,
				UIElementButtonType.Normal,
				new CommandButtonDescriptor( 
					System.Windows.Forms.Keys.Enter,
					SR.GetString("InkArea_Button_Enter"),
					SR.GetString("InkArea_Button_Enter"),
					CommandButtonDisplayStyle.DisplayTextOnly )
				);
			// Each button rect is a fixed location and size from UltraPenInputPanelBase, not one
			// derived from the ink area's own rect.
			element.Rect = new Rectangle( UltraPenInputPanelBase.INKAREABUTTON_ENTER_LOCATION,
				UltraPenInputPanelBase.INKAREABUTTON_ENTER_SIZE );
			this.ChildElements.Add( element );

			// Draw the Space Key
			element = new CommandButtonUIElement( this,
				CommandButtonFontSize.Large,
				UIElementButtonType.Normal,
				new CommandButtonDescriptor( 
				System.Windows.Forms.Keys.Space,
				SR.GetString("InkArea_Button_Space"),
				SR.GetString("InkArea_Button_Space"),
				CommandButtonDisplayStyle.DisplayTextOnly )
				);
			element.Rect = new Rectangle( UltraPenInputPanelBase.INKAREABUTTON_SPACE_LOCATION,
				UltraPenInputPanelBase.INKAREABUTTON_SPACE_SIZE );
			this.ChildElements.Add( element );

			// Draw the Backspace Key
			element = new CommandButtonUIElement( this,
				CommandButtonFontSize.Large,
				UIElementButtonType.Normal,
				new CommandButtonDescriptor( 
				System.Windows.Forms.Keys.Back,
				SR.GetString("InkArea_Button_Backspace"),
				SR.GetString("InkArea_Button_Backspace"),
				CommandButtonDisplayStyle.DisplayTextOnly )
				);
			element.Rect = new Rectangle( UltraPenInputPanelBase.INKAREABUTTON_BKSP_LOCATION,
				UltraPenInputPanelBase.INKAREABUTTON_BKSP_SIZE );
			this.ChildElements.Add( element );

			// Draw the Delete Key
			element = new CommandButtonUIElement( this,
				CommandButtonFontSize.Large,
				UIElementButtonType.Normal,
				new CommandButtonDescriptor( 
				System.Windows.Forms.Keys.Delete,
				SR.GetString("InkArea_Button_Delete"),
				SR.GetString("InkArea_Button_Delete"),
				CommandButtonDisplayStyle.DisplayTextOnly )
				);
			element.Rect = new Rectangle( UltraPenInputPanelBase.INKAREABUTTON_DEL_LOCATION,
				UltraPenInputPanelBase.INKAREABUTTON_DEL_SIZE );
			this.ChildElements.Add( element );

			// Draw the Left Arrow Key
			element = new CommandButtonUIElement( this,
				this.UltraPenInputPanel.GetLeftArrowImage(),
				UIElementButtonType.Normal,
				new CommandButtonDescriptor( 
				System.Windows.Forms.Keys.Left,
				string.Empty,
				string.Empty,
				CommandButtonDisplayStyle.DisplayImageOnly )
				);
			// The arrow keys show an image only, so their text and tooltip are empty strings.
			element.Rect = new Rectangle( UltraPenInputPanelBase.INKAREABUTTON_LEFTARROW_LOCATION,
				UltraPenInputPanelBase.INKAREABUTTON_LEFTARROW_SIZE );
			this.ChildElements.Add( element );

			// Draw the Right Arrow Key
			element = new CommandButtonUIElement( this,
				this.UltraPenInputPanel.GetRightArrowImage(),
				UIElementButtonType.Normal,
				new CommandButtonDescriptor( 
				System.Windows.Forms.Keys.Right,
				string.Empty,
				string.Empty,
				CommandButtonDisplayStyle.DisplayImageOnly )
				);
			element.Rect = new Rectangle(UltraPenInputPanelBase.INKAREABUTTON_RIGHTARROW_LOCATION,
				UltraPenInputPanelBase.INKAREABUTTON_RIGHTARROW_SIZE);
			this.ChildElements.Add( element );

			// Draw the Symbol Popup Button
			SymbolPadPopupButtonUIElement symbolElement = new SymbolPadPopupButtonUIElement( this,
				CommandButtonFontSize.Small,
				UIElementButtonType.Normal,
				new CommandButtonDescriptor( 
				CommandButtonAction.Symbols,
				SR.GetString("InkArea_Button_Symbols"),
				SR.GetString("InkArea_Button_Symbols"),
				CommandButtonDisplayStyle.DisplayTextOnly )
				);
			// The symbol and number buttons are distinct element types that carry a
			// CommandButtonAction instead of a key, so pressing them opens a pad instead of
			// sending a keystroke.
			symbolElement.Rect = new Rectangle( UltraPenInputPanelBase.INKAREABUTTON_SYMBOLS_LOCATION,
				UltraPenInputPanelBase.INKAREABUTTON_SYMBOLS_SIZE );
			this.ChildElements.Add( symbolElement );

			// Draw the Number Popup Button
			NumberPadPopupButtonUIElement numberElement = new NumberPadPopupButtonUIElement( this,
				CommandButtonFontSize.Small,
				UIElementButtonType.Normal,
				new CommandButtonDescriptor( 
				CommandButtonAction.Numbers,
				SR.GetString("InkArea_Button_Numbers"),
				SR.GetString("InkArea_Button_Numbers"),
				CommandButtonDisplayStyle.DisplayTextOnly )
				);
			numberElement.Rect = new Rectangle(UltraPenInputPanelBase.INKAREABUTTON_NUMBERS_LOCATION,
				UltraPenInputPanelBase.INKAREABUTTON_NUMBERS_SIZE );
			this.ChildElements.Add( numberElement );
		}

		#endregion	// PositionChildElements

		#region UltraPenInputPanel

		/// <summary>
		/// This returns null when the hosting control is not an UltraPenInputPanelBase. Callers
		/// that dereference it without a check rely on the element always being hosted by the
		/// panel.
		/// </summary>
		internal UltraPenInputPanelBase UltraPenInputPanel
		{
			get
			{
				// Return null if the control is not an UltraPenInputPanel.
				// 
				// ----------------------------------------------------------------------------
				return this.Control as UltraPenInputPanelBase;
				// ----------------------------------------------------------------------------
			}
		}

		#endregion	// UltraPenInputPanel
	}

	#endregion
	
	#region Class InkCollectorUIElement

	/// <summary>
	/// UI element to draw simulated ink.
	/// </summary>
	/// <remarks>
	/// <para class="body">The UltraPenInputPanel's main element heirarchy consists of different UIElements to be 
	/// drawn, containing information about how to position, draw, and respond to user actions such as clicking, 
	/// hovering, rolling off the view, etc.</para>
	/// </remarks>
	public class InkCollectorUIElement : RoundedRectUIElement
	{
		#region Constructor

		internal InkCollectorUIElement( UIElement parent ) : base( parent ) 
		{
		}

		#endregion	// Constructor

		#region DrawForeground

		/// <summary>
		/// UIElement to draw simulated ink.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			// The base call draws the rounded rectangle first, and the guide line is drawn over
			// it.
			base.DrawForeground( ref drawParams );

			// The guide line uses the resolved border color, so it always matches the box outline.
			Pen borderPen = drawParams.GetPen(
				DrawCache.PenType.EdgeColor,
				drawParams.AppearanceData.BorderColor);

			//Draw Mid-Line of Top
			drawParams.Graphics.DrawLine(borderPen, UltraPenInputPanelBase.INKCOLLECTOR_TEXTMIDLINE_START, UltraPenInputPanelBase.INKCOLLECTOR_TEXTMIDLINE_END);
		}

		#endregion DrawForeground

		#region InitAppearance
		
		/// <summary>
		/// UIElement to draw simulated ink.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps ) 
		{
			// With no UltraPenInputPanelBase host there is nothing to resolve against, and the
			// base appearance is kept.
			if ( null == this.UltraPenInputPanel )
				return;

			this.UltraPenInputPanel.ResolveInkCollectorAppearance( ref appearance, ref requestedProps );
		}

		#endregion InitAppearance

		#region PositionChildElements

		/// <summary>
		/// UIElement to draw simulated ink.
		/// </summary>
		protected override void PositionChildElements() 
		{
			// The notice appears only while recognition is unavailable. Once the element exists it
			// is not removed here when recognition becomes available again.
			if ( false == this.UltraPenInputPanel.IsInkRecognitionAvailable )
			{
				// First Draw the recognition notice
				//
				TextUIElement recognitionElement = (TextUIElement)( UIElement.ExtractExistingElement( 
					this.ChildElements, typeof(TextUIElement), false ) );

				// create the notice element if doesn't exist
				//
				if ( null == recognitionElement )
				{
					recognitionElement = new TextUIElement( this, SR.GetString("InkCollector_RecognitionNotAvailable") );

					// position it
					//
					recognitionElement.Rect = this.RectInsideBorders;
					recognitionElement.TextHAlign = HAlign.Center;
					recognitionElement.TextVAlign = VAlign.Middle;

					// add it to the collection (if not there - it will check)
					//
					this.ChildElements.Add( recognitionElement );
				}
			}

			// The result of this call is discarded, so it only removes any CommandButtonUIElement
			// from this element's child list.
			UIElement.ExtractExistingElement( this.ChildElements, typeof(CommandButtonUIElement), false );
		}

		#endregion	// PositionChildElements

		#region UltraPenInputPanel

		internal UltraPenInputPanelBase UltraPenInputPanel
		{
			get
			{
				// Return null if the control is not an UltraPenInputPanel.
				// 
				// ----------------------------------------------------------------------------
				return this.Control as UltraPenInputPanelBase;
				// ----------------------------------------------------------------------------
			}
		}

		#endregion	// UltraPenInputPanel
	}

	#endregion
}
