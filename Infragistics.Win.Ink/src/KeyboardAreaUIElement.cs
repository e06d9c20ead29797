/*
 * Builds an on-screen keyboard element made of five rows of key buttons. Each key is laid out left
 * to right from the rectangle inside the borders. Every row is described by parallel arrays that
 * share one index per key, and each loop pass hands one index to AddButtonElement. That method
 * creates the button and advances a shared X cursor, while the row code resets X and moves Y
 * between rows. Appearance, accessibility and visibility are all taken from the owning pen input
 * panel.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// The UIElement that represents the keyboard.
	/// </summary>
	public class KeyboardAreaUIElement: UIElement
	{
		#region Private Variables

		/// <summary>
		/// Created on the first AccessibilityInstance read and returned unchanged on every later
		/// read, since nothing here resets it.
		/// </summary>
		private AccessibleObject accessibleObject = null;

		#endregion // Private Variables

		#region Constructor


		// Constructor
		public KeyboardAreaUIElement( UIElement parent ) : base( parent )
		{
		}
	

		#endregion // Constructor

		#region Base Class Overrides

			#region DrawBackColor

		/// <summary>
		/// Override the DrawBackColor method since the keyboard area has no BackColor.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

			#endregion // DrawBackColor

			#region DrawImageBackground

		/// <summary>
		/// Override the DrawImageBackground method since the keyboard area is never anything but the default background.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
		}

			#endregion // DrawImageBackground

			#region InitAppearance

		/// <summary>
		/// Resolves the appearance of the keyboard area.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Control is read with an "as" cast, so it is null when the owning control is not an
			// UltraPenInputPanelBase; the appearance is then left as passed in.
			if ( this.UltraPenInputPanel == null )
				return;

			// The panel fills in whichever appearance properties requestedProps asks for.
			this.UltraPenInputPanel.ResolveKeyboardAreaAppearance( ref appearance, ref requestedProps );
		}

			#endregion // InitAppearance

			#region IsElementDrawn

		/// <summary>
		/// The keyboard area is drawn when the InputMode is Keyboard or the EditingMode is Boxed.
		/// </summary>
		public override bool IsElementDrawn
		{ 
			get
			{
				// This is the same condition MainAreaUIElement.PositionChildElements tests before
				// adding this element and disabling ink collection. Unlike InitAppearance, it does
				// not check the panel for null.
				return this.UltraPenInputPanel.InputMode_Protected == InputMode.Keyboard ||
					this.UltraPenInputPanel.EditingMode == EditingMode.Boxed;
			}
		}

			#endregion // IsElementDrawn	
	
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
					// The panel builds the object for this element, so the panel controls what
					// accessibility clients see for the keyboard area.
					accessibleObject = this.UltraPenInputPanel.CreateAccessibilityInstance( this );
				}
				return accessibleObject;
			}
		}

			#endregion // AccessibilityInstance	
	
			#region PositionChildElements

		/// <summary>
		/// Override - used to create or position the button elements.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// Any existing CommandButtonUIElement, or one derived from it, means the keys were
			// already built.
			CommandButtonUIElement existingButtonElement = (CommandButtonUIElement)UIElement.ExtractExistingElement( this.childElementsCollection, typeof( CommandButtonUIElement ), false );

			// If a button element exists, do nothing since the button elements are static.
			if ( existingButtonElement != null )
				return;

			//	Loop through an create the buttons and position the elements.
			Rectangle rangeRect = this.RectInsideBorders;
			// startX is passed by ref to AddButtonElement, which moves it right after each key;
			// startY stays fixed within a row.
			int startX = rangeRect.X;
			int startY = rangeRect.Y;
			// This is the base gap placed after each key; the per-row spacing arrays use it,
			// sometimes one unit more or less.
			int spacing = UltraPenInputPanelBase.KEYBOARDBUTTON_INTERBUTTON_SPACING;
			Size miscSize = UltraPenInputPanelBase.KEYBOARDBUTTON_MISC_SIZE;
			Size regSize = UltraPenInputPanelBase.KEYBOARDBUTTON_INNER_SIZE;

			// These are shorthands for the display-style arrays; the three arrow and Enter keys
			// that show images use imageOnly.
			CommandButtonDisplayStyle textOnly = CommandButtonDisplayStyle.DisplayTextOnly;
			CommandButtonDisplayStyle imageOnly = CommandButtonDisplayStyle.DisplayImageOnly;

			// Row1
			bool[] buttonEx1 = new bool[]{false, true, true, true, true, true, true, true, true, true, true, true, true, true, false, false};
			// No key in row 1 is a toggle, so every one becomes a push button. The ex flags above
			// are true for the backtick through equals keys, which show a different symbol when
			// shifted.
			bool[] toggleButton1 = new bool[]{false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false};
			// Only the outer keys in the first row (Escape and Backspace) take the row-specific
			// outer size; Home takes the misc size.
			Size[] size1 = new Size[]{UltraPenInputPanelBase.KEYBOARDBUTTON_ROW1_OUTER_SIZE, regSize , regSize, regSize, regSize, 
										 regSize , regSize , regSize , regSize , regSize , regSize , regSize, regSize, regSize, 
										 UltraPenInputPanelBase.KEYBOARDBUTTON_ROW1_OUTER_SIZE, miscSize};
			// Each position here must line up with the same position in the text, size, image,
			// style and spacing arrays; Home is the sixteenth key.
			Keys[] keys1 = new Keys[]{Keys.Escape, Keys.Oemtilde, Keys.D1, Keys.D2, Keys.D3,
										 Keys.D4 , Keys.D5, Keys.D6, Keys.D7, Keys.D8,
										 Keys.D9, Keys.D0, Keys.OemMinus, Keys.Oemplus, Keys.Back, Keys.Home };
			// Named keys get localized labels from SR; character keys use literal strings.
			string[] unshifted1 = new string[]{SR.GetString("Keyboard_Button_Escape"),"`","1","2","3",
												  "4","5","6","7","8",
												  "9","0","-","=",SR.GetString("Keyboard_Button_Backspace"),
												  SR.GetString("Keyboard_Button_Home")};
			// Named keys show the same label shifted and unshifted; only the character keys
			// change.
			string[] shifted1 = new string[]{SR.GetString("Keyboard_Button_Escape"),"~","!","@","#",
												"$","%","^","&","*",
												"(", ")","_","+",SR.GetString("Keyboard_Button_Backspace"),
												SR.GetString("Keyboard_Button_Home")};
			
			// With no image and no ex flag, AddButtonElement takes its text-only constructor path.
			Image[] images1 = new Image[]{null,null,null,null,null,
											 null,null,null,null,null,
											 null,null,null,null,null,null};

			CommandButtonDisplayStyle[] displayStyle1 = new CommandButtonDisplayStyle[]{textOnly,textOnly,textOnly,textOnly,textOnly,
														   textOnly,textOnly,textOnly,textOnly,textOnly,
														   textOnly,textOnly,textOnly,textOnly,textOnly,textOnly};


			// The gap after the minus key is one unit smaller than the rest.
			int[] buttonSpacing1 = new int[]{spacing, spacing, spacing, spacing, spacing, 
											  spacing, spacing, spacing, spacing, spacing, 
											  spacing, spacing, spacing-1, spacing, spacing, spacing,};

			// The count of 16 must match the row arrays, because an index past an array's end
			// throws IndexOutOfRangeException.
			for ( int i = 0; i < 16; i++ )
				this.AddButtonElement( ref startX, startY, buttonEx1[i], 
										toggleButton1[i], keys1[i], 
											unshifted1[i], shifted1[i], size1[i], 
												images1[i], buttonSpacing1[i], displayStyle1[i] );

			// Row2
			startY += UltraPenInputPanelBase.KEYBOARDBUTTON_INNER_SIZE.Height + UltraPenInputPanelBase.KEYBOARDBUTTON_INTERBUTTON_SPACING;
			// Each new row starts back at the left edge, one inner-key height plus one gap lower,
			// whatever size that row's keys use.
			startX = rangeRect.X;
		
			// Only the bracket and backslash keys, at indexes 11 to 13, use the ex element; letter
			// keys show their case through the shifted text.
			bool[] buttonEx2 = new bool[]{false, false, false, false, false, 
											false, false, false, false, false, 
											false, true, true, true, false};
			bool[] toggleButton2 = new bool[]{false, false, false, false, false, 
												false, false, false, false, false, 
												false, false, false, false, false};
			// Tab and the backslash key take the row-2 outer size, and End takes the misc size.
			Size[] size2 = new Size[]{UltraPenInputPanelBase.KEYBOARDBUTTON_ROW2_OUTER_SIZE, regSize, regSize, regSize, regSize, 
										 regSize , regSize , regSize , regSize , regSize , 
										 regSize , regSize , regSize , UltraPenInputPanelBase.KEYBOARDBUTTON_ROW2_OUTER_SIZE , miscSize};
			Keys[] keys2 = new Keys[]{Keys.Tab, Keys.Q, Keys.W, Keys.E, Keys.R,
										 Keys.T , Keys.Y, Keys.U, Keys.I, Keys.O,
										 Keys.P, Keys.OemOpenBrackets, Keys.Oem6, Keys.Oem5, Keys.End };
			// "\\" is a single backslash character, matching Keys.Oem5.
			string[] unshifted2 = new string[]{SR.GetString("Keyboard_Button_Tab"),"q","w","e","r",
												  "t","y","u","i","o",
												  "p","[","]","\\",SR.GetString("Keyboard_Button_End")};
			string[] shifted2 = new string[]{SR.GetString("Keyboard_Button_Tab"),"Q","W","E","R",
												"T","Y","U","I","O",
												"P","{","}","|", SR.GetString("Keyboard_Button_End")};

			Image[] images2 = new Image[]{null,null,null,null,null,
											 null,null,null,null,null,
											 null,null,null,null,null};

			CommandButtonDisplayStyle[] displayStyle2 = new CommandButtonDisplayStyle[]{textOnly,textOnly,textOnly,textOnly,textOnly,
														   textOnly,textOnly,textOnly,textOnly,textOnly,
														   textOnly,textOnly,textOnly,textOnly,textOnly};


			// Gaps alternate between spacing and spacing-1 across this row.
			int[] buttonSpacing2 = new int[]{spacing-1, spacing, spacing-1, spacing, spacing-1, 
											 spacing, spacing-1, spacing-1, spacing, spacing-1,
											 spacing, spacing-1, spacing, spacing, spacing,};

			// Row 2 has 15 keys, so all 15-entry arrays are read in full.
			for ( int i = 0; i < 15; i++ )
				this.AddButtonElement( ref startX, startY, buttonEx2[i], 
					toggleButton2[i], keys2[i], 
					unshifted2[i], shifted2[i], size2[i], 
					images2[i], buttonSpacing2[i], displayStyle2[i] );


			// Row3
			startY += UltraPenInputPanelBase.KEYBOARDBUTTON_INNER_SIZE.Height + UltraPenInputPanelBase.KEYBOARDBUTTON_INTERBUTTON_SPACING;
			startX = rangeRect.X;
		
			// The semicolon and quote keys are the ex keys in this row.
			bool[] buttonEx3 = new bool[]{false, false, false, false, false, 
										false, false, false, false, false, 
										true, true, false, false};
			// CapsLock is the only toggle in this row, so it becomes a ToggleButton-type element.
			bool[] toggleButton3 = new bool[]{true, false, false, false, false, 
										false, false, false, false, false, 
										false, false, false, false,};
			// CapsLock and Enter take the row-3 outer size, and Delete takes the misc size.
			Size[] size3 = new Size[]{UltraPenInputPanelBase.KEYBOARDBUTTON_ROW3_OUTER_SIZE, regSize, regSize, regSize, regSize, 
										 regSize , regSize , regSize , regSize , regSize , 
										 regSize , regSize , UltraPenInputPanelBase.KEYBOARDBUTTON_ROW3_OUTER_SIZE , miscSize};
			Keys[] keys3 = new Keys[]{Keys.CapsLock, Keys.A, Keys.S, Keys.D, Keys.F,
										 Keys.G , Keys.H, Keys.J, Keys.K, Keys.L,
										 Keys.OemSemicolon, Keys.OemQuotes, Keys.Enter, Keys.Delete };
			// Enter has empty text because it is drawn from its image.
			string[] unshifted3 = new string[]{SR.GetString("Keyboard_Button_CapsLock"),"a","s","d","f",
												  "g","h","j","k","l",
												  ";","'","",SR.GetString("Keyboard_Button_Delete") };
			string[] shifted3 = new string[]{SR.GetString("Keyboard_Button_CapsLock"),"A","S","D","F",
												"G","H","J","K","L",
												":","\"","",SR.GetString("Keyboard_Button_Delete")};

			Image[] images3 = new Image[]{null,null,null,null,null,
											 null,null,null,null,null,
											 null,null,null,null};
			// Setting a non-null image at index 12 sends Enter down AddButtonElement's image
			// constructor path, paired with imageOnly at the same index.
			images3[12] = UltraPenInputPanel.GetEnterImage( );

			CommandButtonDisplayStyle[] displayStyle3 = new CommandButtonDisplayStyle[]{textOnly,textOnly,textOnly,textOnly,textOnly,
														   textOnly,textOnly,textOnly,textOnly,textOnly,
														   textOnly,textOnly,imageOnly,textOnly};


			// The gaps after the D and G keys are one unit wider.
			int[] buttonSpacing3 = new int[]{spacing, spacing, spacing+1, spacing, spacing,
												spacing+1, spacing, spacing, spacing, spacing,
												spacing, spacing, spacing, spacing,};

			// Row 3 has 14 keys.
			for ( int i = 0; i < 14; i++ )
				this.AddButtonElement( ref startX, startY, buttonEx3[i], 
					toggleButton3[i], keys3[i], 
					unshifted3[i], shifted3[i], size3[i], 
					images3[i], buttonSpacing3[i], displayStyle3[i] );

			// Row4
			startY += UltraPenInputPanelBase.KEYBOARDBUTTON_INNER_SIZE.Height + UltraPenInputPanelBase.KEYBOARDBUTTON_INTERBUTTON_SPACING;
			startX = rangeRect.X;
		
			// The comma, period and slash keys, at indexes 8 to 10, are the ex keys here.
			bool[] buttonEx4 = new bool[]{false, false, false, false, false, 
											 false, false, false, true, true, 
											 true, false, false};
			// Both Shift keys are toggles; they carry the same Keys.Shift value.
			bool[] toggleButton4 = new bool[]{true, false, false, false, false, 
												 false, false, false, false, false, 
												 false, true, false};
			// The two Shift keys take the row-4 outer size, and the left arrow takes the misc
			// size.
			Size[] size4 = new Size[]{UltraPenInputPanelBase.KEYBOARDBUTTON_ROW4_OUTER_SIZE, regSize, regSize, regSize, regSize, 
										 regSize , regSize , regSize , regSize , regSize , 
										 regSize, UltraPenInputPanelBase.KEYBOARDBUTTON_ROW4_OUTER_SIZE , miscSize};
			Keys[] keys4 = new Keys[]{Keys.Shift, Keys.Z, Keys.X, Keys.C, Keys.V,
										 Keys.B , Keys.N, Keys.M, Keys.Oemcomma, Keys.OemPeriod,
										 Keys.OemQuestion, Keys.Shift, Keys.Left };
			string[] unshifted4 = new string[]{SR.GetString("Keyboard_Button_Shift"),"z","x","c","v",
												  "b","n","m",",",".",
												  "/",SR.GetString("Keyboard_Button_Shift"),""};
			string[] shifted4 = new string[]{SR.GetString("Keyboard_Button_Shift"),"Z","X","C","V",
												"B","N","M","<",">",
												"?",SR.GetString("Keyboard_Button_Shift"),""};

			Image[] images4 = new Image[]{null,null,null,null,null,
											 null,null,null,null,null,
											 null,null,null};
			// The left arrow shows only an image, so its text entries are empty.
			images4[12] = this.UltraPenInputPanel.GetLeftArrowImage();

			CommandButtonDisplayStyle[] displayStyle4 = new CommandButtonDisplayStyle[]{textOnly,textOnly,textOnly,textOnly,textOnly,
														   textOnly,textOnly,textOnly,textOnly,textOnly,
														   textOnly,textOnly,imageOnly};


			// Only the gap after the B key is one unit wider.
			int[] buttonSpacing4 = new int[]{spacing, spacing, spacing, spacing, spacing,
												spacing+1, spacing, spacing, spacing, spacing,
												spacing, spacing, spacing,};

			// Row 4 has 13 keys.
			for ( int i = 0; i < 13; i++ )
				this.AddButtonElement( ref startX, startY, buttonEx4[i], 
					toggleButton4[i], keys4[i], 
					unshifted4[i], shifted4[i], size4[i], 
					images4[i], buttonSpacing4[i], displayStyle4[i] );

			// Row5
			startY += UltraPenInputPanelBase.KEYBOARDBUTTON_INNER_SIZE.Height + UltraPenInputPanelBase.KEYBOARDBUTTON_INTERBUTTON_SPACING;
			startX = rangeRect.X;

			// Every key in row 5 uses the base gap.
			int[] buttonSpacing5 = new int[]{spacing, spacing, spacing, spacing, spacing,
												spacing};
			// No key in this row uses the ex element.
			bool[] buttonEx5 = new bool[]{false, false, false, false, false, 
											 false};
			// Both Ctrl keys and both Alt keys are toggles, while the space bar and the right
			// arrow are push buttons.
			bool[] toggleButton5 = new bool[]{true,true,false,true,true,
													  false};

			// Only the space bar uses the spacebar size.
			Size[] size5 = new Size[]{miscSize, miscSize, UltraPenInputPanelBase.KEYBOARDBUTTON_SPACEBAR_SIZE , miscSize, 
										 miscSize, miscSize};
			Keys[] keys5 = new Keys[]{Keys.Control, Keys.Alt, Keys.Space, Keys.Alt, 
										 Keys.Control, Keys.Right};
			string[] unshifted5 = new string[]{SR.GetString("Keyboard_Button_Ctrl"),SR.GetString("Keyboard_Button_Alt"),"",SR.GetString("Keyboard_Button_Alt"),
												  SR.GetString("Keyboard_Button_Ctrl"),""};
			string[] shifted5 = new string[]{ SR.GetString("Keyboard_Button_Ctrl"), SR.GetString("Keyboard_Button_Alt"), "", SR.GetString("Keyboard_Button_Alt"),
												SR.GetString("Keyboard_Button_Ctrl"), ""};

			Image[] images5 = new Image[]{null,null,null,null,null,
											 null};
			// The right arrow at index 5 is the only image in row 5 and uses imageOnly.
			images5[5] = this.UltraPenInputPanel.GetRightArrowImage();

			CommandButtonDisplayStyle[] displayStyle5 = new CommandButtonDisplayStyle[]{textOnly,textOnly,textOnly,textOnly,textOnly,
														   imageOnly};


			// Row 5 has 6 keys.
			for ( int i = 0; i < 6; i++ )
				this.AddButtonElement( ref startX, startY, buttonEx5[i], 
					toggleButton5[i], keys5[i], 
					unshifted5[i], shifted5[i], size5[i], 
					images5[i], buttonSpacing5[i], displayStyle5[i] );
		}
			
			#endregion // PositionChildElements

		#endregion // Base Class Overrides

		#region Private Properties

		/// <summary>
		/// This returns null when the element's control is not an UltraPenInputPanelBase; only
		/// InitAppearance guards against that.
		/// </summary>
		internal UltraPenInputPanelBase UltraPenInputPanel
		{
			get 
			{ 
				return this.Control as UltraPenInputPanelBase; 
			}
		}

		#endregion // Private Properties

		#region Private Methods

		/// <summary>
		/// Creates one key, places it at the current cursor with the given size, adds it as a child
		/// and advances currentX past it. The caller's X is updated through the ref parameter.
		/// </summary>
		private void AddButtonElement( ref int currentX, int currentY, bool buttonEx, bool toggleButton, Keys key, string unshiftedText, string shiftedText, System.Drawing.Size size, System.Drawing.Image image, int btnSpacingAfter, CommandButtonDisplayStyle displayStyle )
		{
			UIElement buttonElement = null;
			// The toggle flag only chooses between the ToggleButton and PushButton types; the Keys
			// value and texts go into a CommandButtonDescriptor.
			UIElementButtonType buttonType = toggleButton ? UIElementButtonType.ToggleButton : UIElementButtonType.PushButton;

			// The ex flag is checked first, so a key marked both ex and with an image becomes a
			// CommandButtonExUIElement and its image goes unused.
			if ( buttonEx )
				buttonElement = new CommandButtonExUIElement( this, buttonType, new CommandButtonDescriptor( key, unshiftedText, shiftedText, displayStyle ) );
			else if ( image != null )
				buttonElement = new CommandButtonUIElement( this, image, buttonType, new CommandButtonDescriptor( key, unshiftedText, shiftedText, displayStyle ) );
			else
				buttonElement = new CommandButtonUIElement( this, buttonType, new CommandButtonDescriptor( key, unshiftedText, shiftedText, displayStyle ) );

			// The top-left corner comes from the cursor, and the size comes from the row's size
			// array unchanged.
			buttonElement.Rect = new Rectangle( new Point( currentX, currentY ), size );

			// Add the child element
			this.ChildElements.Add( buttonElement );

			// For example, with currentX at 5, a key 30 wide and a gap of 2, currentX becomes 37,
			// so the next key starts 2 units after this one ends.
			currentX += ( buttonElement.Rect.Width + btnSpacingAfter );
		}

		#endregion // Private Methods
		
	}
}
