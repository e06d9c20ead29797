using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Microsoft.Ink;
using Infragistics.Shared;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Base class of the pen input panel: a control whose UI elements show a top button bar and a main
	/// area with a text strip (or mask cells) above an ink area or an on-screen keyboard.
	/// </summary>
	public abstract class UltraPenInputPanelBase : Control, IToolTipItem
	{
		#region Layout Constants

		// All rectangles are in client coordinates of the panel.
		internal static readonly Size		PANEL_SIZE						= new Size( 561, 246 );
		internal static readonly Rectangle	BUTTONAREA_RECT					= new Rectangle( 2, 2, 557, 27 );
		internal static readonly Rectangle	MAINAREA_RECT					= new Rectangle( 2, 30, 557, 214 );

		internal static readonly Point		SYSTEMBUTTONAREA_LOCATION		= new Point( 2, 2 );
		internal static readonly Size		SYSTEMBUTTONAREA_SIZE			= new Size( 557, 27 );
		internal static readonly Size		TOOLBAR_BUTTON_SIZE				= new Size( 24, 24 );
		internal static readonly Point		INKMODEBUTTON_LOCATION			= new Point( 6, 3 );
		internal static readonly Point		KEYBOARDMODEBUTTON_LOCATION		= new Point( 32, 3 );

		internal static readonly Point		TEXTAREA_LOCATION				= new Point( 8, 35 );
		internal static readonly Size		TEXTAREA_SIZE					= new Size( 545, 60 );
		internal static readonly Point		TEXTEDITOR_LOCATION				= new Point( 12, 38 );
		internal static readonly Size		TEXTEDITOR_SIZE					= new Size( 370, 54 );
		internal static readonly Point		MASKTEXTEDITOR_LOCATION			= new Point( 12, 38 );
		internal static readonly Size		MASKTEXTEDITOR_SIZE				= new Size( 537, 54 );
		internal static readonly Point		TOOLBARAREA_LOCATION			= new Point( 381, 41 );
		internal static readonly Size		TOOLBARAREA_SIZE				= new Size( 168, 48 );

		internal static readonly Point		INKAREA_LOCATION				= new Point( 8, 99 );
		internal static readonly Size		INKAREA_SIZE					= new Size( 545, 143 );
		internal static readonly Point		INKCOLLECTOR_LOCATION			= new Point( 12, 102 );
		internal static readonly Size		INKCOLLECTOR_SIZE				= new Size( 360, 100 );
		internal static readonly Point		INKCOLLECTOR_TEXTMIDLINE_START	= new Point( 20, 152 );
		internal static readonly Point		INKCOLLECTOR_TEXTMIDLINE_END	= new Point( 364, 152 );
		internal static readonly Point		INKAREA_HORZDIVIDER_START		= new Point( 12, 206 );
		internal static readonly Point		INKAREA_HORZDIVIDER_END			= new Point( 372, 206 );
		internal static readonly Point		INKAREA_VERTDIVIDER_START		= new Point( 378, 102 );
		internal static readonly Point		INKAREA_VERTDIVIDER_END			= new Point( 378, 239 );
		internal static readonly Point		GESTUREPANEL_LOCATION			= new Point( 12, 210 );
		internal static readonly Size		GESTUREPANEL_SIZE				= new Size( 360, 29 );

		// Ink area buttons: two columns of four right of the vertical divider.
		internal static readonly Point		INKAREABUTTON_BKSP_LOCATION			= new Point( 384, 102 );
		internal static readonly Size		INKAREABUTTON_BKSP_SIZE				= new Size( 81, 31 );
		internal static readonly Point		INKAREABUTTON_DEL_LOCATION			= new Point( 469, 102 );
		internal static readonly Size		INKAREABUTTON_DEL_SIZE				= new Size( 80, 31 );
		internal static readonly Point		INKAREABUTTON_LEFTARROW_LOCATION	= new Point( 384, 137 );
		internal static readonly Size		INKAREABUTTON_LEFTARROW_SIZE		= new Size( 81, 31 );
		internal static readonly Point		INKAREABUTTON_RIGHTARROW_LOCATION	= new Point( 469, 137 );
		internal static readonly Size		INKAREABUTTON_RIGHTARROW_SIZE		= new Size( 80, 31 );
		internal static readonly Point		INKAREABUTTON_SPACE_LOCATION		= new Point( 384, 172 );
		internal static readonly Size		INKAREABUTTON_SPACE_SIZE			= new Size( 81, 31 );
		internal static readonly Point		INKAREABUTTON_ENTER_LOCATION		= new Point( 469, 172 );
		internal static readonly Size		INKAREABUTTON_ENTER_SIZE			= new Size( 80, 31 );
		internal static readonly Point		INKAREABUTTON_SYMBOLS_LOCATION		= new Point( 384, 207 );
		internal static readonly Size		INKAREABUTTON_SYMBOLS_SIZE			= new Size( 81, 31 );
		internal static readonly Point		INKAREABUTTON_NUMBERS_LOCATION		= new Point( 469, 207 );
		internal static readonly Size		INKAREABUTTON_NUMBERS_SIZE			= new Size( 80, 31 );

		// Keyboard: five rows of 27 pixel high keys, 2 pixels apart; each row is 544 or 545 pixels wide.
		internal static readonly Point		KEYBOARDAREA_LOCATION				= new Point( 8, 99 );
		internal static readonly Size		KEYBOARDAREA_SIZE					= new Size( 545, 143 );
		internal const int					KEYBOARDBUTTON_INTERBUTTON_SPACING	= 2;
		internal static readonly Size		KEYBOARDBUTTON_INNER_SIZE			= new Size( 26, 27 );
		internal static readonly Size		KEYBOARDBUTTON_MISC_SIZE			= new Size( 46, 27 );
		internal static readonly Size		KEYBOARDBUTTON_SPACEBAR_SIZE		= new Size( 305, 27 );
		internal static readonly Size		KEYBOARDBUTTON_ROW1_OUTER_SIZE		= new Size( 66, 27 );
		internal static readonly Size		KEYBOARDBUTTON_ROW2_OUTER_SIZE		= new Size( 83, 27 );
		internal static readonly Size		KEYBOARDBUTTON_ROW3_OUTER_SIZE		= new Size( 92, 27 );
		internal static readonly Size		KEYBOARDBUTTON_ROW4_OUTER_SIZE		= new Size( 107, 27 );

		/// <summary>
		/// Pause after the last stroke in the ink box before the ink is recognized, in milliseconds.
		/// </summary>
		private const int TEXT_RECOGNITION_DELAY = 1000;

		#endregion // Layout Constants

		#region Private Variables

		private static Hashtable images = new Hashtable();

		private PenInputPanelUIElement	rootElement;
		private TextEditor				textEditor;
		private MaskEditor				maskEditor;
		private string					mask;
		private InputMode				inputMode = InputMode.Ink;
		private bool					inputModeSelectable = true;
		private bool					showGesturePanel = true;
		private bool					shiftKeyPressed, ctrlKeyPressed, altKeyPressed, capsLockOn;
		private object					recognitionAvailable;
		private bool					rebuildMainArea;
		private string					lastText = string.Empty;
		private StateButtonGroup		inputModeStateButtonGroup = new StateButtonGroup();
		private InkCollector			inkCollector;
		private InkCollector			gestureInkCollector;
		private GesturePanelHost		gesturePanelControl;
		private Timer					recoTimer;

		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Creates the panel with an empty text, in ink input mode.
		/// </summary>
		protected UltraPenInputPanelBase()
		{
			this.SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true );

			this.textEditor = new TextEditor( this );

			this.recoTimer = new Timer();
			this.recoTimer.Interval = TEXT_RECOGNITION_DELAY;
			this.recoTimer.Tick += new EventHandler( this.OnRecoTimerTick );

			this.gesturePanelControl = new GesturePanelHost();
			this.gesturePanelControl.Bounds = new Rectangle( GESTUREPANEL_LOCATION, GESTUREPANEL_SIZE );
			this.gesturePanelControl.Visible = false;
			this.Controls.Add( this.gesturePanelControl );

			this.rootElement = new PenInputPanelUIElement( this );
		}

		#endregion // Constructor

		#region Base Class Overrides

		/// <summary>
		/// The panel's size fits its fixed layout.
		/// </summary>
		protected override Size DefaultSize
		{
			get { return PANEL_SIZE; }
		}

		/// <summary>
		/// Sets the ink collectors up once the window exists.
		/// </summary>
		protected override void OnHandleCreated( EventArgs e )
		{
			base.OnHandleCreated( e );
			this.UpdateInkState();
		}

		/// <summary>
		/// Returns the accessible object of the panel; its children are those of the root element.
		/// </summary>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new PanelAccessibleObject( this );
		}

		/// <summary>
		/// Releases the timer, the ink collectors and the elements.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				this.recoTimer.Dispose();
				if ( this.inkCollector != null )
					this.inkCollector.Dispose();
				if ( this.gestureInkCollector != null )
					this.gestureInkCollector.Dispose();
				this.inkCollector = this.gestureInkCollector = null;
				this.rootElement.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion // Base Class Overrides

		#region Modes

		/// <summary>
		/// Whether the ink area (Ink) or the on-screen keyboard (Keyboard) is shown.
		/// </summary>
		internal InputMode InputMode_Protected
		{
			get { return this.inputMode; }
			set
			{
				if ( this.inputMode == value )
					return;

				this.inputMode = value;

				// Keep the mode toggles in step when the mode is set by code.
				foreach ( CommandButtonUIElement button in this.inputModeStateButtonGroup.Buttons )
				{
					bool inkButton = button.CommandButtonDescriptor.Action == CommandButtonAction.InkMode;
					button.InitializeCheckState( inkButton == ( value == InputMode.Ink ) ? CheckState.Checked : CheckState.Unchecked );
				}

				this.UpdateInkState();
				this.OnTextEditorChanged();
			}
		}

		/// <summary>
		/// Whether the top bar shows the ink/keyboard toggles.
		/// </summary>
		internal bool InputModeSelectable_Protected
		{
			get { return this.inputModeSelectable; }
			set
			{
				this.inputModeSelectable = value;
				this.OnTextEditorChanged();
			}
		}

		/// <summary>
		/// Whether the ink area shows the gesture box.
		/// </summary>
		internal bool ShowGesturePanel_Protected
		{
			get { return this.showGesturePanel; }
			set
			{
				this.showGesturePanel = value;
				this.UpdateInkState();
				this.OnTextEditorChanged();
			}
		}

		/// <summary>
		/// The mask of the boxed editor (# digit, L letter, A letter or digit, others literal); null or
		/// empty for free-form text.
		/// </summary>
		internal string Mask_Protected
		{
			get { return this.mask; }
			set
			{
				if ( value != null && value.Length == 0 )
					value = null;
				if ( value == this.mask )
					return;

				this.mask = value;
				this.maskEditor = value == null ? null : new MaskEditor( this, value );
				this.rebuildMainArea = true;
				this.UpdateInkState();
				this.OnTextEditorChanged();
			}
		}

		/// <summary>
		/// Boxed while a mask is set, else FreeForm.
		/// </summary>
		internal EditingMode EditingMode
		{
			get { return this.maskEditor != null ? EditingMode.Boxed : EditingMode.FreeForm; }
		}

		/// <summary>
		/// The group of the ink and keyboard mode toggles.
		/// </summary>
		internal StateButtonGroup InputModeStateButtonGroup
		{
			get { return this.inputModeStateButtonGroup; }
		}

		#endregion // Modes

		#region Editors

		/// <summary>
		/// The free-form text editor.
		/// </summary>
		internal TextEditor TextEditor
		{
			get { return this.textEditor; }
		}

		/// <summary>
		/// The boxed editor of the mask, or null when there is no mask.
		/// </summary>
		internal MaskEditor MaskEditor
		{
			get { return this.maskEditor; }
		}

		/// <summary>
		/// The editor in use: the mask editor in Boxed mode, else the text editor.
		/// </summary>
		internal TextEditorBase TextEditorBase
		{
			get { return this.maskEditor != null ? (TextEditorBase)this.maskEditor : this.textEditor; }
		}

		/// <summary>
		/// Called by the editors after every change of text or selection: lays the elements out
		/// again and repaints.
		/// </summary>
		internal void OnTextEditorChanged()
		{
			if ( this.rootElement != null )
				this.rootElement.DirtyChildElements();
			this.Invalidate();

			TextEditorBase editor = this.TextEditorBase;
			string text = editor != null ? editor.Text : null;
			if ( text != null && text != this.lastText )
			{
				this.lastText = text;
				this.OnTextChanged( EventArgs.Empty );
			}
		}

		/// <summary>
		/// Lays the mask cells out again, e.g. after a cell recognized its ink.
		/// </summary>
		internal void DirtyMaskAreaElement( bool invalidate )
		{
			if ( this.rootElement != null )
				this.rootElement.DirtyChildElements();
			if ( invalidate )
				this.Invalidate();
		}

		/// <summary>
		/// Index of the character cell that has the accessible focus: the caret position.
		/// </summary>
		internal int GetFocusedAccessibleCharacterIndex()
		{
			return this.TextEditorBase.SelStart;
		}

		#endregion // Editors

		#region Ink

		/// <summary>
		/// True when a handwriting recognizer is installed.
		/// </summary>
		internal bool IsInkRecognitionAvailable
		{
			get
			{
				if ( this.recognitionAvailable == null )
				{
					try
					{
						this.recognitionAvailable = ( new Recognizers() ).GetDefaultRecognizer() != null;
					}
					catch
					{
						this.recognitionAvailable = false;
					}
				}
				return (bool)this.recognitionAvailable;
			}
		}

		/// <summary>
		/// The collector of the ink box.
		/// </summary>
		internal InkCollector InkCollector
		{
			get
			{
				if ( this.inkCollector == null )
				{
					this.inkCollector = new InkCollector( this.Handle );
					this.inkCollector.SetWindowInputRectangle( new Rectangle( INKCOLLECTOR_LOCATION, INKCOLLECTOR_SIZE ) );
					this.inkCollector.DefaultDrawingAttributes.Color = this.InkColor;
					this.inkCollector.Stroke += new InkCollectorStrokeEventHandler( this.OnInkCollectorStroke );
					this.inkCollector.CursorDown += new InkCollectorCursorDownEventHandler( this.OnInkCollectorCursorDown );
				}
				return this.inkCollector;
			}
		}

		/// <summary>
		/// The collector of the gesture box, on GesturePanelControl.
		/// </summary>
		internal InkCollector GestureInkCollector
		{
			get
			{
				if ( this.gestureInkCollector == null )
				{
					this.gestureInkCollector = new InkCollector( this.gesturePanelControl.Handle );
					this.gestureInkCollector.DefaultDrawingAttributes.Color = this.InkColor;
					this.gestureInkCollector.Stroke += new InkCollectorStrokeEventHandler( this.OnGestureInkCollectorStroke );
				}
				return this.gestureInkCollector;
			}
		}

		/// <summary>
		/// The child control over the gesture box.
		/// </summary>
		internal Control GesturePanelControl
		{
			get { return this.gesturePanelControl; }
		}

		private Color InkColor
		{
			get
			{
				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.ForeColor;
				this.ResolveInkCollectorAppearance( ref appearance, ref flags );
				return appearance.ForeColor;
			}
		}

		/// <summary>
		/// Enables the ink box only in ink mode where a recognizer is available, and shows the
		/// gesture box only when it is asked for in ink mode; leaving ink mode drops the ink.
		/// </summary>
		private void UpdateInkState()
		{
			if ( !this.IsHandleCreated )
				return;

			bool inkMode = this.inputMode == InputMode.Ink && this.EditingMode == EditingMode.FreeForm;
			if ( !inkMode )
			{
				this.recoTimer.Stop();
				this.InkCollector.Ink.DeleteStrokes();
			}
			this.InkCollector.Enabled = inkMode && this.IsInkRecognitionAvailable;

			bool gesture = inkMode && this.showGesturePanel;
			this.gesturePanelControl.Visible = gesture;
			this.GestureInkCollector.Enabled = gesture && this.IsInkRecognitionAvailable;
			this.Invalidate( true );
		}

		/// <summary>
		/// Recognizes the strokes of the ink box, types the result at the caret as one segment and
		/// clears the ink box.
		/// </summary>
		internal void RecognizeInk()
		{
			this.recoTimer.Stop();
			if ( this.inkCollector == null || !this.IsInkRecognitionAvailable || this.EditingMode == EditingMode.Boxed )
				return;

			Strokes strokes = this.inkCollector.Ink.Strokes;
			if ( strokes.Count == 0 )
				return;

			RecognizerContext context = ( new Recognizers() ).GetDefaultRecognizer().CreateRecognizerContext();
			try
			{
				context.Strokes = strokes;
				RecognitionStatus status;
				RecognitionResult result = context.Recognize( out status );
				if ( status == RecognitionStatus.NoError && result != null && result.TopString.Length > 0 )
				{
					result.SetResultOnStrokes();
					this.textEditor.InsertSegment( result.TopString, strokes );
				}
			}
			finally
			{
				context.Dispose();
			}

			this.inkCollector.Ink.DeleteStrokes();
			this.OnTextEditorChanged();
		}

		private void OnInkCollectorCursorDown( object sender, InkCollectorCursorDownEventArgs e )
		{
			this.recoTimer.Stop();
		}

		private void OnInkCollectorStroke( object sender, InkCollectorStrokeEventArgs e )
		{
			this.recoTimer.Stop();
			this.recoTimer.Start();
		}

		private void OnRecoTimerTick( object sender, EventArgs e )
		{
			this.recoTimer.Stop();
			if ( this.inkCollector != null && this.inkCollector.CollectingInk )
				return;
			this.RecognizeInk();
		}

		/// <summary>
		/// Gestures are not read: a stroke in the gesture box is dropped.
		/// </summary>
		private void OnGestureInkCollectorStroke( object sender, InkCollectorStrokeEventArgs e )
		{
			this.gestureInkCollector.Ink.DeleteStrokes();
			this.gesturePanelControl.Invalidate();
		}

		/// <summary>
		/// Converts a rectangle in client pixels to ink space.
		/// </summary>
		internal Rectangle PixelRectToInkSpaceRect( Rectangle rect )
		{
			return this.ConvertRect( rect, true );
		}

		/// <summary>
		/// Converts a rectangle in ink space to client pixels.
		/// </summary>
		internal Rectangle InkSpaceRectToPixelRect( Rectangle rect )
		{
			return this.ConvertRect( rect, false );
		}

		private Rectangle ConvertRect( Rectangle rect, bool toInkSpace )
		{
			Point[] points = new Point[] { rect.Location, new Point( rect.Right, rect.Bottom ) };
			using ( Graphics g = this.CreateGraphics() )
			{
				if ( toInkSpace )
					this.InkCollector.Renderer.PixelToInkSpace( g, ref points );
				else
					this.InkCollector.Renderer.InkSpaceToPixel( g, ref points );
			}
			return Rectangle.FromLTRB( points[0].X, points[0].Y, points[1].X, points[1].Y );
		}

		/// <summary>
		/// Word list of the letters a mask position accepts.
		/// </summary>
		internal WordList GetAlphaWordList( AlphaChar displayChar )
		{
			return CreateWordList( displayChar );
		}

		/// <summary>
		/// Word list of the letters and digits a mask position accepts.
		/// </summary>
		internal WordList GetAlphaNumericWordList( AlphaNumericChar displayChar )
		{
			return CreateWordList( displayChar );
		}

		/// <summary>
		/// Word list of the digits a mask position accepts.
		/// </summary>
		internal WordList GetNumericWordList( DigitChar displayChar )
		{
			return CreateWordList( displayChar );
		}

		private static WordList CreateWordList( DisplayCharBase displayChar )
		{
			WordList list = new WordList();
			for ( char c = '!'; c <= '~'; c++ )
			{
				if ( displayChar.MatchChar( c ) )
					list.Add( c.ToString() );
			}
			return list;
		}

		#endregion // Ink

		#region Keys

		/// <summary>
		/// True when the key shows and types its shifted caption: Shift, or for letters Shift xor
		/// Caps Lock.
		/// </summary>
		internal bool IsKeyShifted( Keys key )
		{
			if ( key >= Keys.A && key <= Keys.Z )
				return this.shiftKeyPressed != this.capsLockOn;
			return this.shiftKeyPressed;
		}

		internal bool IsShiftKeyPressed
		{
			get { return this.shiftKeyPressed; }
		}

		internal bool IsCtrlKeyPressed
		{
			get { return this.ctrlKeyPressed; }
		}

		internal bool IsAltKeyPressed
		{
			get { return this.altKeyPressed; }
		}

		internal bool IsCapsLockOn
		{
			get { return this.capsLockOn; }
		}

		/// <summary>
		/// Does what a click on a command button means.
		/// </summary>
		internal void ProcessButtonClick( CommandButtonDescriptor descriptor )
		{
			this.ProcessButtonClick( descriptor, CheckState.Unchecked );
		}

		/// <summary>
		/// Does what a click on a command button means; checkState is the new state of a toggle.
		/// </summary>
		internal void ProcessButtonClick( CommandButtonDescriptor descriptor, CheckState checkState )
		{
			if ( descriptor == null )
				return;

			bool isChecked = checkState == CheckState.Checked;
			if ( descriptor.Role == CommandButtonRole.PerformAction )
			{
				switch ( descriptor.Action )
				{
					case CommandButtonAction.InkMode:
						if ( isChecked )
							this.InputMode_Protected = InputMode.Ink;
						break;
					case CommandButtonAction.KeyboardMode:
						if ( isChecked )
							this.InputMode_Protected = InputMode.Keyboard;
						break;
					case CommandButtonAction.Send:
						this.RecognizeInk();
						break;
					default:
						this.PerformCommand( descriptor.Action );
						break;
				}
			}
			else
			{
				switch ( descriptor.Key )
				{
					case Keys.Shift:
						this.shiftKeyPressed = isChecked;
						break;
					case Keys.Control:
						this.ctrlKeyPressed = isChecked;
						break;
					case Keys.Alt:
						this.altKeyPressed = isChecked;
						break;
					case Keys.CapsLock:
						this.capsLockOn = isChecked;
						break;
					default:
						// Shift, Ctrl and Alt apply to this key only; Caps Lock stays.
						this.ProcessKey( descriptor );
						this.shiftKeyPressed = this.ctrlKeyPressed = this.altKeyPressed = false;
						break;
				}
			}

			this.OnTextEditorChanged();
		}

		private void PerformCommand( CommandButtonAction action )
		{
			TextEditorBase editor = this.TextEditorBase;
			switch ( action )
			{
				case CommandButtonAction.Undo:
					if ( editor.CanUndo )
						editor.Undo();
					break;
				case CommandButtonAction.Redo:
					if ( editor.CanRedo )
						editor.Redo();
					break;
				case CommandButtonAction.Cut:
					if ( editor.SelLength > 0 )
						editor.Cut();
					break;
				case CommandButtonAction.Copy:
					if ( editor.SelLength > 0 )
						editor.Copy();
					break;
				case CommandButtonAction.Paste:
					if ( editor.CanPaste )
						editor.Paste();
					break;
			}
		}

		/// <summary>
		/// Does to the text what the key does in a text box; all editing goes through SelText.
		/// </summary>
		private void ProcessKey( CommandButtonDescriptor descriptor )
		{
			TextEditorBase editor = this.TextEditorBase;
			Keys key = descriptor.Key;

			if ( this.ctrlKeyPressed )
			{
				switch ( key )
				{
					case Keys.A:
						editor.SelStart = 0;
						editor.SelLength = editor.Text.Length;
						return;
					case Keys.C:
						this.PerformCommand( CommandButtonAction.Copy );
						return;
					case Keys.X:
						this.PerformCommand( CommandButtonAction.Cut );
						return;
					case Keys.V:
						this.PerformCommand( CommandButtonAction.Paste );
						return;
					case Keys.Z:
						this.PerformCommand( CommandButtonAction.Undo );
						return;
					case Keys.Y:
						this.PerformCommand( CommandButtonAction.Redo );
						return;
				}
			}

			int start = editor.SelStart;
			int length = editor.SelLength;
			string text;
			switch ( key )
			{
				case Keys.Back:
					if ( length == 0 && start > 0 )
					{
						editor.SelStart = start - 1;
						editor.SelLength = 1;
					}
					if ( editor.SelLength > 0 )
						editor.SelText = string.Empty;
					return;
				case Keys.Delete:
					if ( length == 0 && start < editor.Text.Length )
						editor.SelLength = 1;
					if ( editor.SelLength > 0 )
						editor.SelText = string.Empty;
					return;
				case Keys.Left:
					this.MoveCaret( length > 0 ? start : start - 1 );
					return;
				case Keys.Right:
					this.MoveCaret( length > 0 ? start + length : start + 1 );
					return;
				case Keys.Home:
					this.MoveCaret( 0 );
					return;
				case Keys.End:
					this.MoveCaret( editor.Text.Length );
					return;
				case Keys.Space:
					text = " ";
					break;
				case Keys.Enter:
					text = "\r";
					break;
				case Keys.Tab:
					text = "\t";
					break;
				default:
					text = this.IsKeyShifted( key ) ? descriptor.TextShifted : descriptor.TextUnshifted;
					if ( text == null || text.Length != 1 )
						return;
					break;
			}

			// Ctrl or Alt with a character types nothing.
			if ( !this.ctrlKeyPressed && !this.altKeyPressed )
				editor.SelText = text;
		}

		private void MoveCaret( int position )
		{
			TextEditorBase editor = this.TextEditorBase;
			editor.SelLength = 0;
			editor.SelStart = Math.Max( 0, Math.Min( position, editor.Text.Length ) );
		}

		#endregion // Keys

		#region Appearance

		/// <summary>
		/// Sets the requested colours that are given; a border the same colour as the back colour is
		/// darkened so the outline shows.
		/// </summary>
		private static void ResolveColors( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Color backColor, Color foreColor, Color borderColor )
		{
			if ( borderColor == backColor && !borderColor.IsEmpty )
				borderColor = ControlPaint.Dark( borderColor );

			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && !backColor.IsEmpty )
			{
				appearance.BackColor = backColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 && !foreColor.IsEmpty )
			{
				appearance.ForeColor = foreColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 && !borderColor.IsEmpty )
			{
				appearance.BorderColor = borderColor;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		internal void ResolveControlAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ResolveColors( ref appearance, ref requestedProps, PenInputPanelColors.ControlBackground, SystemColors.ControlText, PenInputPanelColors.ControlBorderLeftInner );
		}

		internal void ResolveSystemButtonAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ResolveColors( ref appearance, ref requestedProps, PenInputPanelColors.SystemButtonAreaBackground, SystemColors.ControlText, Color.Empty );
		}

		internal void ResolveMainAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ResolveColors( ref appearance, ref requestedProps, PenInputPanelColors.MainAreaBackground, SystemColors.ControlText, PenInputPanelColors.ControlBorderLeftInner );
		}

		internal void ResolveTextAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ResolveColors( ref appearance, ref requestedProps, PenInputPanelColors.TextAreaBackground, SystemColors.WindowText, PenInputPanelColors.TextAreaBorder );
		}

		internal void ResolveKeyboardAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ResolveColors( ref appearance, ref requestedProps, PenInputPanelColors.KeyboardAreaBackground, SystemColors.ControlText, Color.Empty );
		}

		internal void ResolveInkAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ResolveColors( ref appearance, ref requestedProps, PenInputPanelColors.InkAreaBackground, SystemColors.ControlText, Color.Empty );
		}

		internal void ResolveInkCollectorAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ResolveColors( ref appearance, ref requestedProps, PenInputPanelColors.InkCollectorGradientLight, SystemColors.WindowText, PenInputPanelColors.InkCollectorBorder );
			if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
			{
				appearance.BackColor2 = PenInputPanelColors.InkCollectorGradientDark;
				appearance.BackGradientStyle = GradientStyle.Vertical;
				requestedProps &= ~( AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle );
			}
		}

		internal void ResolveGesturePanelAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ResolveColors( ref appearance, ref requestedProps, PenInputPanelColors.InkCollectorGradientDark, SystemColors.GrayText, PenInputPanelColors.InkCollectorBorder );
		}

		/// <summary>
		/// Colours of a character cell: selected cells highlighted, invalid mask chars red, editable
		/// mask cells on the window colour with a border that is highlighted at the caret.
		/// </summary>
		internal void ResolveCharacterCellAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool selected, bool valid, bool caret, bool editable )
		{
			Color back = selected ? SystemColors.Highlight : ( editable ? SystemColors.Window : PenInputPanelColors.TextAreaBackground );
			Color fore = selected ? SystemColors.HighlightText : ( valid ? SystemColors.WindowText : Color.Red );
			ResolveColors( ref appearance, ref requestedProps, back, fore, caret ? SystemColors.Highlight : SystemColors.ControlDark );
		}

		#endregion // Appearance

		#region Images

		private static Image GetImage( string name )
		{
			lock ( images )
			{
				Image image = (Image)images[name];
				if ( image == null )
				{
					using ( Stream stream = typeof( UltraPenInputPanelBase ).Assembly.GetManifestResourceStream( "Infragistics.Win.Ink.Images." + name + ".png" ) )
					using ( Image loaded = Image.FromStream( stream ) )
						image = new Bitmap( loaded );
					images[name] = image;
				}
				return image;
			}
		}

		internal Image GetInkImage() { return GetImage( "Ink" ); }
		internal Image GetKeyboardImage() { return GetImage( "Keyboard" ); }
		internal Image GetEnterImage() { return GetImage( "Enter" ); }
		internal Image GetLeftArrowImage() { return GetImage( "LeftArrow" ); }
		internal Image GetRightArrowImage() { return GetImage( "RightArrow" ); }

		#endregion // Images

		#region Accessibility and ToolTips

		/// <summary>
		/// Creates the accessible object of an element: the cells' own kinds, else a plain one named
		/// after the element.
		/// </summary>
		internal AccessibleObject CreateAccessibilityInstance( UIElement element )
		{
			if ( element is MaskCharacterCellUIElement )
				return new MaskCharacterCellUIElement.MaskCharacterCellAccessibleObject( (MaskCharacterCellUIElement)element );
			if ( element is CharacterCellUIElement )
				return new CharacterCellUIElement.CharacterCellAccessibleObject( (CharacterCellUIElement)element );

			bool button = element is ButtonUIElementBase;
			string name = button ? this.GetToolTipText( element ) : null;
			if ( name == null || name.Length == 0 )
				name = element.GetType().Name.Replace( "UIElement", string.Empty );
			return new UIElementAccessibleObject( element, button ? AccessibleRole.PushButton : AccessibleRole.Grouping, name );
		}

		/// <summary>
		/// Tooltip of a command or correction button, from the strings resource.
		/// </summary>
		public string GetToolTipText( UIElement element )
		{
			if ( element is CorrectionButtonUIElement )
				return SR.GetString( "ToolTip_CorrectionButton" );

			CommandButtonDescriptor descriptor = element == null ? null : element.PrimaryContext as CommandButtonDescriptor;
			if ( descriptor == null )
				return null;
			if ( descriptor.Role == CommandButtonRole.PerformAction )
				return SR.GetString( "ToolTip_" + descriptor.Action.ToString() );

			string text = this.IsKeyShifted( descriptor.Key ) ? descriptor.TextShifted : descriptor.TextUnshifted;
			return text != null && text.Length > 0 ? text : SR.GetString( "ToolTip_" + descriptor.Key.ToString() );
		}

		/// <summary>
		/// The panel's accessible object; its children are the accessible elements.
		/// </summary>
		private class PanelAccessibleObject : ControlAccessibleObject
		{
			private UltraPenInputPanelBase panel;

			public PanelAccessibleObject( UltraPenInputPanelBase panel ) : base( panel )
			{
				this.panel = panel;
			}

			public override int GetChildCount()
			{
				this.panel.rootElement.VerifyChildElements();
				return this.panel.rootElement.AccessibilityInstance.GetChildCount();
			}

			public override AccessibleObject GetChild( int index )
			{
				this.panel.rootElement.VerifyChildElements();
				return this.panel.rootElement.AccessibilityInstance.GetChild( index );
			}
		}

		#endregion // Accessibility and ToolTips

		#region Nested Classes

		/// <summary>
		/// Root element: draws the control border and lays out the button bar and the main area.
		/// </summary>
		private class PenInputPanelUIElement : ControlUIElementBase
		{
			private AccessibleObject accessibleObject;

			public PenInputPanelUIElement( UltraPenInputPanelBase panel ) : base( panel )
			{
			}

			private UltraPenInputPanelBase Panel
			{
				get { return (UltraPenInputPanelBase)this.Control; }
			}

			protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
			{
				this.Panel.ResolveControlAppearance( ref appearance, ref requestedProps );
			}

			public override AccessibleObject AccessibilityInstance
			{
				get
				{
					if ( this.accessibleObject == null )
						this.accessibleObject = new UIElementAccessibleObject( this, AccessibleRole.Client, this.Panel.Name );
					return this.accessibleObject;
				}
			}

			/// <summary>
			/// Draws the two pixel control border in the theme's colours.
			/// </summary>
			protected override void DrawBorders( ref UIElementDrawParams drawParams )
			{
				Rectangle r = this.Rect;
				Graphics g = drawParams.Graphics;
				Color[] colors = new Color[] {
					PenInputPanelColors.ControlBorderLeftOuter, PenInputPanelColors.ControlBorderTopOuter, PenInputPanelColors.ControlBorderRightOuter, PenInputPanelColors.ControlBorderBottomOuter,
					PenInputPanelColors.ControlBorderLeftInner, PenInputPanelColors.ControlBorderTopInner, PenInputPanelColors.ControlBorderRightInner, PenInputPanelColors.ControlBorderBottomInner };
				for ( int i = 0; i < 2; i++, r.Inflate( -1, -1 ) )
				{
					g.DrawLine( drawParams.GetPen( DrawCache.PenType.Default, colors[i * 4] ), r.Left, r.Top, r.Left, r.Bottom - 1 );
					g.DrawLine( drawParams.GetPen( DrawCache.PenType.Default, colors[i * 4 + 1] ), r.Left, r.Top, r.Right - 1, r.Top );
					g.DrawLine( drawParams.GetPen( DrawCache.PenType.Default, colors[i * 4 + 2] ), r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1 );
					g.DrawLine( drawParams.GetPen( DrawCache.PenType.Default, colors[i * 4 + 3] ), r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1 );
				}
			}

			protected override void PositionChildElements()
			{
				UltraPenInputPanelBase panel = this.Panel;
				ButtonAreaUIElement buttonArea = (ButtonAreaUIElement)ExtractExistingElement( this.childElementsCollection, typeof( ButtonAreaUIElement ), true );
				MainAreaUIElement mainArea = (MainAreaUIElement)ExtractExistingElement( this.childElementsCollection, typeof( MainAreaUIElement ), true );

				// A new mask needs new mask cells: the main area is built again.
				if ( mainArea != null && panel.rebuildMainArea )
				{
					this.ChildElements.Remove( mainArea );
					mainArea.Dispose();
					mainArea = null;
				}
				panel.rebuildMainArea = false;

				if ( buttonArea == null )
					buttonArea = new ButtonAreaUIElement( this );
				buttonArea.Rect = BUTTONAREA_RECT;
				buttonArea.DirtyChildElements();
				this.ChildElements.Add( buttonArea );

				if ( mainArea == null )
					mainArea = new MainAreaUIElement( this );
				mainArea.Rect = MAINAREA_RECT;
				mainArea.DirtyChildElements();
				this.ChildElements.Add( mainArea );
			}
		}

		/// <summary>
		/// Child control over the gesture box, the window of the gesture collector; it shows the
		/// panel's drawing beneath it.
		/// </summary>
		private class GesturePanelHost : Control
		{
			public GesturePanelHost()
			{
				this.SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true );
			}

			protected override void OnPaintBackground( PaintEventArgs e )
			{
			}

			protected override void OnPaint( PaintEventArgs e )
			{
				if ( this.Parent == null )
					return;

				GraphicsState state = e.Graphics.Save();
				e.Graphics.TranslateTransform( -this.Left, -this.Top );
				Rectangle clip = e.ClipRectangle;
				clip.Offset( this.Location );
				PaintEventArgs parentArgs = new PaintEventArgs( e.Graphics, clip );
				this.InvokePaintBackground( this.Parent, parentArgs );
				this.InvokePaint( this.Parent, parentArgs );
				e.Graphics.Restore( state );
				base.OnPaint( e );
			}
		}

		#endregion // Nested Classes
	}
}
