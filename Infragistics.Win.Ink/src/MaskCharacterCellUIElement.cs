#region Using directives
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Ink;
using Infragistics.Win.UltraWinMaskedEdit;
#endregion

namespace Infragistics.Win.Ink
{	
	/// <summary>
	/// A single mask position: it owns its own ink collector, recognizer context and delay timer,
	/// recognizes written ink against what the mask allows at that position, and moves the
	/// selection on to the next cell.
	/// </summary>
	public class MaskCharacterCellUIElement : UIElement
	{
		#region Private Vars

		/// <summary>
		/// The bottom strip of the cell is left out of ink collection and serves as the click area
		/// that moves the selection.
		/// </summary>
		private static readonly int CARETAREA_HEIGHT = 13;
		/// <summary>
		/// Halved to find the apex of the caret triangle, so an odd value would place the apex
		/// off-center.
		/// </summary>
		private static readonly int CARET_WIDTH = 6;  // Must be an even number
		private static readonly int CARET_HEIGHT = 3; // Must be an even number

		internal static readonly int INTERCELL_SPACING = 5; // gap between input cells

		/// <summary>
		/// Time after the last stroke before recognition runs, so that characters drawn with more
		/// than one stroke are recognized as a whole.
		/// </summary>
		private static readonly int TEXT_RECOGNITION_DELAY = 300; // constant for timer tick interval, in milliseconds

		private AccessibleObject accessibleObject;

		/// <summary>
		/// -1 until Initialize is called, so the first Initialize always counts as a change of
		/// index.
		/// </summary>
		private int characterIndex = -1;

		// Fields for ink collection
		// ---
		private InkCollector inkCollector = null;
		private RecognizerContext recognizerContext = null;
		private bool recognizerContextCreationAttempted = false;
		private System.Windows.Forms.Timer recoTimer = null;
		// ---
		#endregion //Private Vars

		#region Constructor

		public MaskCharacterCellUIElement( UIElement parent) : base(parent)
		{}

		#endregion Constructor

		#region Base Class Overrides

			#region OnDispose

		/// <summary>
		/// Called when the element is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// The ink objects hold the panel's window handle and event hooks, so they are released
			// before the base dispose.
			this.DiscardInkObjects();
			base.OnDispose();
		}
			#endregion //OnDispose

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

			#region DrawForeground

		/// <summary>
		/// Draws the foreground.
		/// </summary>
		/// <param name="drawParams">The UIElementDrawParams that provides drawing information.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			base.DrawForeground (ref drawParams);

			// If the character is editable, we need to draw a caret.
			if ( this.MaskEditor.IsDisplayCharEditable( this.CharacterIndex ) )
			{
				Rectangle rect   = this.RectInsideBorders;
				// Centers the caret within the part of the cell not taken by the spacing, e.g. a
				// width of 31 gives X + 10.
				int x = rect.X + (( rect.Width - CARET_WIDTH - INTERCELL_SPACING ) / 2);
				int y = rect.Bottom;

				Point[] drawPoints = new Point[ 3 ] {
					new Point( x, y ),
					new Point( x + CARET_WIDTH, y ),
					new Point( x + CARET_WIDTH / 2, y - CARET_HEIGHT)
				};
				
				CharacterCellUIElement.DrawCaretTriangle( drawPoints, this.CharacterIndex, this.MaskEditor, drawParams );
			}
		}

		#endregion DrawForeground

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

		#region InitAppearance

		/// <summary>
		/// Called to resolve the appearance for an element.
		/// </summary>
		/// <param name="appearance">Appearance structure to be initialized</param>
		/// <param name="requestedProps">Bitflags indicating which properties are required.</param>
		protected override void InitAppearance(
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.UltraPenInputPanel.ResolveCharacterCellAppearance( ref appearance, ref requestedProps, false, this.MaskEditor.GetIsDisplayCharAtIndexValid( this.CharacterIndex ), this.CharacterIndex == this.MaskEditor.SelStart, this.MaskEditor.IsDisplayCharEditable( this.CharacterIndex) );
		}

		#endregion //InitAppearance

			#region OnClick
		protected override void OnClick()
		{
			// Perform the base operation
			base.OnClick();

			Point mousePos = this.UltraPenInputPanel.PointToClient( Control.MousePosition );

			// Check the box under the click area that is a click specific area
			Rectangle toolbarRect = this.RectInsideBorders;
			// The click area is the strip between the bottom of the ink input rect and the bottom
			// of the cell, which is the CARETAREA_HEIGHT footer.
			toolbarRect.Y = this.CellBorderRect.Bottom + 1;
			toolbarRect.Height = this.RectInsideBorders.Bottom - toolbarRect.Top;

			// check if click is inside click area
			if ( toolbarRect.Contains( mousePos ) )
			{
				// if this cell doesnt have the selInput go ahead and give it to it
				if( this.MaskEditor.SelStart != this.CharacterIndex )
					this.MaskEditor.SelStart = this.CharacterIndex;
			}
		}
			#endregion //OnClick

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

		#region GetContext

		/// <summary>
		/// Returns the desired context object.
		/// </summary>
		/// <param name="type">Type of result requested</param>
		/// <param name="checkParentElementContexts">Indicates whether the parents element contexts should be checked for the result.</param>
		/// <returns>Return null if the context requested is not available.</returns>
		/// <remarks>
		/// <para class="body">This method allows an element to return a reference to itself as it would appear in the UI and the context it represents in the data layout/source.  Or any other context an element cares to make avialable.</para>
		/// <para class="body">UIElement.TypeofChildContextsRetrieved property can be used to provide a boost in performance.</para>
		/// </remarks>
		public override object GetContext(System.Type type, bool checkParentElementContexts)
		{
			// Both int and long requests return the character index boxed as an int.
			if ( typeof( int ) == type || typeof( long ) == type )
				return this.characterIndex;

			return base.GetContext( type, checkParentElementContexts);
		}

		#endregion //GetContext

		#region PositionChildElements
		/// <summary>
		/// PositionChildElements
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection existingElements = this.ChildElements;

			// reset this variable so that it is recalculated at the end
			this.childElementsCollection = null;

			MaskCharacterCellInnerUIElement innerCellElement = (MaskCharacterCellInnerUIElement)ExtractExistingElement(
				existingElements, typeof( MaskCharacterCellInnerUIElement ), true );

			if (null == innerCellElement)
				// create a CharacterCellInnerUIElement
				innerCellElement = new MaskCharacterCellInnerUIElement(this);

			// The inner element covers exactly the ink input area, without the caret footer and
			// the intercell gap.
			innerCellElement.Rect = this.CellBorderRect;

			this.ChildElements.Add( innerCellElement );
		}

		#endregion //PositionChildElements

		#endregion //Base Class Overrides

		#region Methods

		/// <summary>
		/// Discards the ink objects so that any ink from the previous recognition is removed.
		/// </summary>
		internal void DiscardInkObjects()
		{
			// Each Discard call is a no-op when its object is null, so this can be called
			// repeatedly.
			this.DiscardInkCollector();
			this.DiscardRecognizerContext();
			this.DiscardRecoTimer();
		}

		internal void Initialize( int characterCellIndex )
		{
			// When the cell is reused for another position, its context changes to the new display
			// char and any pending recognition from the old position is cancelled.
			if ( characterCellIndex != this.characterIndex )
			{
				this.characterIndex = characterCellIndex;
				this.PrimaryContext = this.DisplayChar;
				this.RecoTimer.Stop();
			}

			// Cells scrolled out of view release their ink objects; they are recreated lazily when
			// they come back into view.
			if ( !this.MaskEditor.GetIsCharacterInView( this.CharacterIndex ) )
				this.DiscardInkObjects();
			else
			{
				// Before layout has sized the cell there is no rectangle to set as the input area.
				if ( this.RectInsideBorders.IsEmpty )
					return;

				// The input rectangle is left alone while the pen is writing, and nothing is done
				// when ink is not available.
				if (this.InkCollector == null || this.InkCollector.CollectingInk)
					return;

				// Setup the Input Rectangle		
				this.InkCollector.SetWindowInputRectangle( this.CellBorderRect );			

				// A new enabled state is needed to process the new input rectangle correctly since
				// we've changed the input rectangle.
				if ( this.InkCollector != null && this.InkCollector.Enabled == false )
					this.InkCollector.Enabled = true; 
			}

		}
		/// <summary>
		/// Performs instance initialization or resetting when an element is disposed or recycled.
		/// </summary>
		private void DiscardInkCollector()
		{
			// Disabled and unhooked before disposal so that no events arrive while it is being
			// torn down.
			if (this.inkCollector != null)
			{
				this.inkCollector.Enabled = false;
				this.inkCollector.Stroke -= new Microsoft.Ink.InkCollectorStrokeEventHandler( OnInkCollectorStroke );
				this.inkCollector.CursorDown -= new Microsoft.Ink.InkCollectorCursorDownEventHandler( OnInkCollectorCursorDown );
				this.inkCollector.Dispose();
				this.inkCollector = null;
			}
		}
		private void DiscardRecognizerContext()
		{
			if ( this.recognizerContext != null )
			{
				this.recognizerContext.Dispose();
				this.recognizerContext = null;
				this.recognizerContextCreationAttempted = false;
			}
		}		
		private void DiscardRecoTimer()
		{
			if ( this.recoTimer != null )
			{
				this.recoTimer.Stop();
				this.recoTimer.Tick -= new EventHandler( OnRecoTimerTick );
				this.recoTimer.Dispose();
				this.recoTimer = null;
			}
		}
		#endregion //Methods

		#region Properties

			#region Public Properties

		internal Rectangle CellBorderRect
		{
			get
			{
				// We want the ink collection to occur in the whole input cell
				// except for the CARETAREA_HEIGHT so that it is always an invalid click.
				Rectangle cellRect = this.RectInsideBorders;
				// For example, a 40x60 inner rect gives a 35x47 input area.
				cellRect.Height -= CARETAREA_HEIGHT; // Omit the caret footer area
				cellRect.Width -= INTERCELL_SPACING; // Allow the characters-gap for  the edge of the input cell to provide room for the next character
				return cellRect;
			}
		}

		/// <summary>
		/// The index can be -1 before Initialize has been called.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int CharacterIndex
		{
			get
			{
				return this.characterIndex;
			}
		}

		internal Infragistics.Win.UltraWinMaskedEdit.DisplayCharBase DisplayChar
		{
			get
			{
				return this.MaskEditor.GetDisplayCharAt( this.CharacterIndex );
			}
		}

		internal InkCollector InkCollector
		{
			get
			{
				// Created lazily and only when recognition is available; otherwise this returns
				// null and callers have to check.
				if ( this.inkCollector == null && this.UltraPenInputPanel.IsInkRecognitionAvailable )
				{
					// Collects on the panel's window; the input rectangle set in Initialize limits
					// it to this cell.
					this.inkCollector = new InkCollector( this.UltraPenInputPanel.Handle ); 
					// Created disabled, and enabled only after Initialize has set the input
					// rectangle.
					this.inkCollector.Enabled = false;
					this.inkCollector.Stroke += new InkCollectorStrokeEventHandler( OnInkCollectorStroke );
					this.inkCollector.CursorDown += new InkCollectorCursorDownEventHandler( OnInkCollectorCursorDown );

					// Since MouseMove and MouseUp events aren't processed they don't overrid the default color
                    AppearanceData appData = new AppearanceData();
                    AppearancePropFlags requestedProps = AppearancePropFlags.ForeColor;
					this.UltraPenInputPanel.ResolveInkCollectorAppearance( ref appData, ref requestedProps );
					this.inkCollector.DefaultDrawingAttributes.Color = appData.ForeColor;
				}
			
				return this.inkCollector;
			}
		}
		
		internal MaskEditor MaskEditor
		{
			get
			{
				return this.UltraPenInputPanel.MaskEditor;
			}
		}
		internal Microsoft.Ink.RecognizerContext RecognizerContext
		{
			get
			{
				// Only one creation attempt is made; if it fails the property stays null for the
				// lifetime of this cell, and recognition is skipped.
				if ( this.recognizerContext == null && this.UltraPenInputPanel.IsInkRecognitionAvailable && !this.recognizerContextCreationAttempted )
				{
					try
					{
						this.recognizerContext = (new Microsoft.Ink.Recognizers()).GetDefaultRecognizer().CreateRecognizerContext();
					}
					catch { }
					finally { this.recognizerContextCreationAttempted = true /* so that we don't try it again*/; }
				}
				
				return this.recognizerContext;
			}
		}
		internal UltraPenInputPanelBase UltraPenInputPanel
		{
			get
			{
				return this.Control as UltraPenInputPanelBase;
			}
		}

			#endregion //Public Properties

			#region Private Properties

		internal System.Windows.Forms.Timer RecoTimer
		{
			get
			{
				// Created on first access; UI thread WinForms timer, so ticks run on the same
				// thread as the ink events.
				if ( this.recoTimer == null )
				{
					this.recoTimer = new System.Windows.Forms.Timer();
					this.recoTimer.Interval = TEXT_RECOGNITION_DELAY;
					this.recoTimer.Tick += new EventHandler( OnRecoTimerTick ); 
				}
				return this.recoTimer;
			}
		}		

			#endregion //Private Properties

		#endregion //Properties

		#region Event Handlers

		/// <summary>
		/// Notification received when the pen touches the collector surface.
		/// </summary>
		private void OnInkCollectorCursorDown( object sender, InkCollectorCursorDownEventArgs e )
		{
			// A new stroke starting cancels recognition of the ink that is still pending.
			this.RecoTimer.Stop();

			// if this cell doesnt have the selInput go ahead and give it to it
			if( this.MaskEditor.SelStart != this.CharacterIndex )
				this.MaskEditor.SelStart = this.CharacterIndex;
		}


		/// <summary>
		/// Handles the Ink collection stroke event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnInkCollectorStroke( object sender, InkCollectorStrokeEventArgs e )
		{
			// Each stroke restarts the full delay, so recognition runs 300 ms after the last
			// stroke.
			this.RecoTimer.Interval = TEXT_RECOGNITION_DELAY;
			this.RecoTimer.Start();
		}

		/// <summary>
		/// Notification received when the tick time has occured.
		/// </summary>
		private void OnRecoTimerTick( object sender, System.EventArgs e )
		{	
			this.RecoTimer.Stop();
			
			// Stop the timer first, so the recognition runs a single time per pause in the
			// writing.
			if ( !this.UltraPenInputPanel.IsInkRecognitionAvailable ) 
				return;

			// Wait for any ink collection in progress to finish
			while (this.InkCollector.CollectingInk)
				System.Windows.Forms.Application.DoEvents(); // So that ui remains responsive

			// Disabled during recognition so that no new strokes are added to the ink being
			// recognized.
			this.InkCollector.Enabled = false;
    
			try 
			{ 
				// Returning here still runs the finally block, which re-enables the collector.
				if ( this.InkCollector.Ink.Strokes.Count < 1 )
					return;

				if (this.RecognizerContext != null)
				{
					try 
					{
						// Clear the strokes of the recognizer context.
						this.RecognizerContext.Strokes = null;

						// Guide input for the recognition context.
						// With boxed-input recognizers, the guide is set up as one row and one
						// column, so one character is expected per box.
						int alphabet = 0; int charOffset = 0;
						if( (this.RecognizerContext.Recognizer.Capabilities & RecognizerCapabilities.BoxedInput) != 0 )
						{
							alphabet = 1;
							charOffset = 1;
						}

						System.Drawing.Rectangle inputBoxRect;
						this.InkCollector.GetWindowInputRectangle(out inputBoxRect);

						// The guide works in ink-space units, so the pixel input rectangle is
						// converted first.
						Rectangle inkSpaceInputRect = this.UltraPenInputPanel.PixelRectToInkSpaceRect(inputBoxRect);

						RecognizerGuide guide = new RecognizerGuide( alphabet, charOffset, inkSpaceInputRect.Height / 2,//baseLine select the middle of the input box
							inkSpaceInputRect, inkSpaceInputRect ); // recog and screen area
						this.RecognizerContext.Guide = guide;

						// We need to set the word lists on the context - do it here
						// It doesn't do this for us.

						// Make use of wordlists for the character types
						if( this.DisplayChar is AlphaChar )
						{
							// Alpha, alphanumeric and digit mask characters limit recognition to
							// the word list the panel builds for that character type.
							this.RecognizerContext.Factoid = "WORDLIST";
							this.RecognizerContext.WordList = this.UltraPenInputPanel.GetAlphaWordList( this.DisplayChar as AlphaChar );
						}
						else if( this.DisplayChar is AlphaNumericChar )
						{
							this.RecognizerContext.Factoid = "WORDLIST";
							this.RecognizerContext.WordList = this.UltraPenInputPanel.GetAlphaNumericWordList( this.DisplayChar as AlphaNumericChar );
						}
						else if( this.DisplayChar is DigitChar )
						{
							this.RecognizerContext.Factoid = "WORDLIST";
							this.RecognizerContext.WordList = this.UltraPenInputPanel.GetNumericWordList( this.DisplayChar as DigitChar );
						}
						else 
						{
							this.RecognizerContext.Factoid = "NONE";
							// Must clear wordlist otherwise previous state remains in context
							this.RecognizerContext.WordList = new WordList();
						} 

						this.RecognizerContext.Strokes = this.InkCollector.Ink.Strokes;

						RecognitionStatus status;
						RecognitionResult results = this.RecognizerContext.Recognize( out status );

						#region System Recognition Results
						// Any other status leaves the cell text as it was; the strokes are still
						// cleared in finally.
						if ( RecognitionStatus.NoError == status )
						{
							// Check if the top recognized string is valid
							System.Char matchChar = results.TopString.ToCharArray(0,1)[0];

							// The top string's first character is used only if the mask position
							// accepts it; otherwise the alternates are tried.
							if( this.DisplayChar.MatchChar( matchChar ) )
							{
								if ( this.MaskEditor.UpdateDisplayCharText( matchChar, this.characterIndex ) )
								{
									// If the current character being processed is the selInput, move it to the next cell
									if( this.characterIndex == this.MaskEditor.SelStart ) 
									{
										// The selection moves on only when this cell held it, so
										// ink written into another cell does not move the caret.
										this.MaskEditor.SetSelection( this.characterIndex + 1, 0 );

										// SetSelection only updates selstart and selend, we need to figure out where to scroll the selection into view
										// to, which we'll do in the EnsureInsertionPointInView function
										this.MaskEditor.EnsureInsertionPointInView();
									}

								} // end if valid
							}
							else
							{
								// Try the alternates

								// Get the alternates list from the highlighted recognition.
								// Check each one to see if it is a valid hit 
								RecognitionAlternates alternates = results.GetAlternatesFromSelection( 0, 1, 10 );
								foreach( RecognitionAlternate altChar in alternates )
								{
									matchChar = altChar.ToString().ToCharArray(0,1)[0]; // Trim off the junk!!
									if( this.DisplayChar.MatchChar( matchChar ) )
									{
										if ( this.MaskEditor.UpdateDisplayCharText( matchChar, this.characterIndex ) )
										{
											if( this.characterIndex == this.MaskEditor.SelStart ) // Only if we changed the current selcell
											{
												this.MaskEditor.SetSelection( this.characterIndex + 1, 0 );

												// SetSelection only updates selstart and selend, we need to figure out where to scroll the selection into view
												// to, which we'll do in the EnsureInsertionPointInView function
												this.MaskEditor.EnsureInsertionPointInView();
											}
										}
										break; // Exit Now!, we found a match
									}

								} // end foreach alternate
							}
						}
						#endregion system Recognition Results
					}
					catch {}
				}
			}
			finally
			{
				// Discard the ink collected. We just want the inkCollector to collect for the duration as it is - not store anything
				if ( this.InkCollector.Ink.Strokes.Count > 0 )
				{
					// Strokes are deleted after each recognition so the next character starts from
					// empty ink.
					this.InkCollector.Ink.DeleteStrokes();
				}

				// The collector is re-enabled only when recognition is still available.
				this.InkCollector.Enabled = this.UltraPenInputPanel.IsInkRecognitionAvailable;
				
				// Repaints the mask area to show the new character and caret.
				this.UltraPenInputPanel.DirtyMaskAreaElement( true );
			}
		}

		#endregion //Event Handlers

		#region Nested Classes

		/// <summary>
		/// Accessible object representing a <see cref="MaskCharacterCellUIElement"/>.
		/// </summary>
		protected internal class MaskCharacterCellAccessibleObject : UIElementAccessibleObject
		{
			public MaskCharacterCellAccessibleObject( MaskCharacterCellUIElement character )
				: base( character, AccessibleRole.Default, Infragistics.Shared.SR.GetString( "AccessibleNameMaskCharacter" ) )
			{
			}

			public override string Value
			{
				get
				{
					MaskCharacterCellUIElement element = this.UIElement as MaskCharacterCellUIElement;
					// The setter is empty, so accessibility tools can read the value but cannot
					// set it.
					return element.MaskEditor.GetCharacterAt( element.CharacterIndex );
				}
				set
				{
				}
			}

			public override void Select( AccessibleSelection flags )
			{
				MaskCharacterCellUIElement element = this.UIElement as MaskCharacterCellUIElement;

				// Only editable positions can take focus; requests for literal characters are
				// ignored.
				if ( ( flags & AccessibleSelection.TakeFocus ) != 0 && element.MaskEditor.IsDisplayCharEditable( element.CharacterIndex ) )
					element.MaskEditor.SelectCharacter( element.CharacterIndex );
			}

			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = base.State;
					MaskCharacterCellUIElement element = this.UIElement as MaskCharacterCellUIElement;

					// Literal positions are not selectable; editable ones are focusable and
					// selectable, and report focused and selected from the panel and editor state.
					if ( !element.MaskEditor.IsDisplayCharEditable( element.CharacterIndex ) )
						state &= ~AccessibleStates.Selectable;
					else
					{
						state |= AccessibleStates.Focusable;

						if ( element.characterIndex == element.UltraPenInputPanel.GetFocusedAccessibleCharacterIndex() )
							state |= AccessibleStates.Focused;

						state |= AccessibleStates.Selectable;

						if ( element.MaskEditor.GetIsCharacterInSelection( element.CharacterIndex ) )
							state |= AccessibleStates.Selected;
					}

					return state;
				}
			}

			public override AccessibleRole Role
			{
				get
				{
					MaskCharacterCellUIElement element = this.UIElement as MaskCharacterCellUIElement;

					// Editable positions are reported as text and literals as static text.
					if ( element.MaskEditor.IsDisplayCharEditable( element.CharacterIndex ) )
						return AccessibleRole.Text;

					return AccessibleRole.StaticText;
				}
			}
		}

		#endregion //Nested Classes
	}
}
