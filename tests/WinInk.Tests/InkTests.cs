/*
 * Tests that drive the pen input panel through a Host, mostly by dragging point strokes, clicking
 * its buttons and then checking the text, segments, caret, menus and mask cells. Recognition runs
 * after the strokes are drawn, so tests wait for the collector's strokes to clear, or click Send,
 * before reading the text. The INK_NO_RECOGNIZER environment variable is set before a Host is
 * built and restored in finally.
 */
namespace Infragistics.Win.Ink.Tests
{
	#region Using Directives

	using System;
	using System.Drawing;
	using System.Linq;
	using System.Reflection;
	using System.Windows.Forms;
	using Infragistics.Shared;
	using Xunit;

	#endregion

	/// <summary>
	/// Handwriting: strokes drawn on the panel and read by the stand-in recognizer by shape (tall
	/// thin "l", flat wide "-", closed loop "o").
	/// </summary>
	public class InkTests
	{
		#region Strokes

		/// <summary>
		/// Three points 2 pixels wide and 30 tall, so Tall( 40, 120 ) runs from (40,120) to
		/// (42,150).
		/// </summary>
		private static Point[] Tall( int x, int y ) { return new Point[] { new Point( x, y ), new Point( x + 1, y + 15 ), new Point( x + 2, y + 30 ) }; }

		/// <summary>
		/// Three points 30 wide and 2 tall, so Flat( 40, 140 ) runs from (40,140) to (70,142).
		/// </summary>
		private static Point[] Flat( int x, int y ) { return new Point[] { new Point( x, y ), new Point( x + 15, y + 1 ), new Point( x + 30, y + 2 ) }; }

		private static Point[] Loop( int x, int y )
		{
			// Thirteen points at 30 degree steps on a radius of 10, cast toward zero. Steps 0 and
			// 12 both land on (x, y+10), which closes the loop.
			return Enumerable.Range( 0, 13 ).Select( i => new Point( x + (int)( 10 * Math.Sin( i * Math.PI / 6 ) ), y + (int)( 10 * Math.Cos( i * Math.PI / 6 ) ) ) ).ToArray();
		}

		#endregion

		#region Helpers

		/// <summary>The mask cell at the index.</summary>
		private static MaskCharacterCellUIElement Cell( Host host, int index )
		{
			return (MaskCharacterCellUIElement)host.Find( e => e is MaskCharacterCellUIElement && ( (MaskCharacterCellUIElement)e ).CharacterIndex == index );
		}

		/// <summary>Draws a stroke in the ink input area of the mask cell at the index and waits for its recognition.</summary>
		private static void DrawInCell( Host host, int index, Point[] stroke )
		{
			MaskCharacterCellUIElement cell = Cell( host, index );
			// Each stroke point is shifted by the cell's border origin plus (8,3), in panel
			// coordinates, so Tall( 0, 0 ) spans 3 to 33 pixels below the cell's top.
			Rectangle r = cell.CellBorderRect;
			host.Drag( host.Panel, stroke.Select( p => new Point( p.X + r.X + 8, p.Y + r.Y + 3 ) ).ToArray() );
			// The wait's result is asserted, so a recognition that never finishes fails here and
			// not at a later text check.
			Assert.True( host.WaitFor( () => cell.InkCollector.Ink.Strokes.Count == 0 ) );
			host.Pump();
		}

		/// <summary>Clicks the segment's correction button and returns the menu it showed.</summary>
		private static ContextMenu OpenMenu( Host host, int segment )
		{
			// The segment object is the correction button's primary context, which is how its
			// button is found.
			object context = host.Panel.TextEditor.Segments[segment];
			Point shownAt;
			return (ContextMenu)host.OpenMenu( host.Find( e => e is CorrectionButtonUIElement && e.PrimaryContext == context ), out shownAt );
		}

		private static string[] Texts( ContextMenu menu )
		{
			// A separator item is read too and shows up as "-" in the list.
			return menu.MenuItems.Cast<MenuItem>().Select( m => m.Text ).ToArray();
		}

		private static void Pick( ContextMenu menu, string text )
		{
			// First throws if no item has the text, which fails the test.
			menu.MenuItems.Cast<MenuItem>().First( m => m.Text == text ).PerformClick();
		}

		#endregion

		#region Jobs

		/// <summary>Job 1: ink box strokes are typed at the caret as one segment; the keyboard drops the ink.</summary>
		[Fact]
		public void InkBoxTypesSegmentAtCaret()
		{
			using ( Host host = new Host() )
			{
				host.Drag( host.Panel, Tall( 40, 120 ) );
				host.Drag( host.Panel, Loop( 80, 140 ) );
				// Text is still empty right after the drags, because recognition has not yet run.
				Assert.Equal( "", host.Panel.Text );
				Assert.True( host.WaitFor( () => host.Panel.Text == "lo" ) );
				Assert.Single( host.Panel.TextEditor.Segments );
				Assert.Equal( 0, host.Panel.InkCollector.Ink.Strokes.Count );

				// Two Left presses move the caret before "lo", so the flat stroke sent next is
				// inserted at the start and makes "-lo".
				host.Click( host.Key( Keys.Left ) );
				host.Click( host.Key( Keys.Left ) );
				host.Drag( host.Panel, Flat( 40, 140 ) );
				host.Click( host.Action( CommandButtonAction.Send ) );
				Assert.Equal( "-lo", host.Panel.Text );
				Assert.Equal( 2, host.Panel.TextEditor.Segments.Count );

				host.Drag( host.Panel, Tall( 40, 120 ) );
				// Switching to keyboard mode drops the pending stroke and disables the collector.
				// The 1300 ms wait with a false condition then shows that no late recognition
				// types it.
				host.Click( host.Action( CommandButtonAction.KeyboardMode ) );
				Assert.Equal( 0, host.Panel.InkCollector.Ink.Strokes.Count );
				Assert.False( host.Panel.InkCollector.Enabled );
				host.WaitFor( () => false, 1300 );
				Assert.Equal( "-lo", host.Panel.Text );

				host.Click( host.Action( CommandButtonAction.InkMode ) );
				Assert.True( host.Panel.InkCollector.Enabled );
				host.Drag( host.Panel, Tall( 40, 120 ) );
				host.Click( host.Action( CommandButtonAction.Send ) );
				// After Send put "-" at index 0 the caret is at 1, so the new "l" goes there:
				// "-lo" becomes "-llo".
				Assert.Equal( "-llo", host.Panel.Text );
			}
		}

		/// <summary>Job 2: the correction menu lists the readings and picks, deletes or closes.</summary>
		[Fact]
		public void CorrectionMenu()
		{
			using ( Host host = new Host() )
			{
				host.Drag( host.Panel, Tall( 40, 120 ) );
				host.Drag( host.Panel, Loop( 80, 140 ) );
				host.Click( host.Action( CommandButtonAction.Send ) );
				ContextMenu menu = OpenMenu( host, 0 );
				// The list is five readings, then the separator at index 5 (owner-drawn), then
				// Delete and Rewrite.
				Assert.Equal( new[] { "Lo", "1o", "Io", "|o", "l0", "-", SR.GetString( "CorrectionMenu_Delete" ), SR.GetString( "CorrectionMenu_Rewrite" ) }, Texts( menu ) );
				Assert.True( menu.MenuItems[5].OwnerDraw );

				Pick( menu, "1o" );
				Assert.Equal( "1o", host.Panel.Text );
				menu = OpenMenu( host, 0 );
				// The picked "1o" moves to the top and the earlier text comes second as "lo".
				Assert.Equal( new[] { "1o", "lo", "Io", "|o", "l0" }, Texts( menu ).Take( 5 ) );

				Pick( menu, SR.GetString( "CorrectionMenu_Rewrite" ) );
				// Rewrite leaves the text as it was.
				Assert.Equal( "1o", host.Panel.Text );
				Pick( OpenMenu( host, 0 ), SR.GetString( "CorrectionMenu_Delete" ) );
				Assert.Equal( "", host.Panel.Text );
				Assert.Empty( host.Panel.TextEditor.Segments );
			}
		}

		/// <summary>Job 3: each mask cell in view collects its own ink; the caret strip selects; scrolling drops ink objects.</summary>
		[Fact]
		public void MaskCellsCollectOwnInk()
		{
			// A 20-digit mask, so each empty cell shows "_".
			using ( Host host = new Host( new string( '#', 20 ) ) )
			{
				DrawInCell( host, 2, Tall( 0, 0 ) );
				// The digit cell takes "1" for the tall stroke, and the caret moves past it to 3.
				Assert.Equal( "__1_________________", host.Panel.Text );
				Assert.Equal( 3, host.Panel.MaskEditor.SelStart );

				// With the (8,3) shift, the loop is centred 18 pixels right of and 15 pixels below
				// the cell's border corner.
				DrawInCell( host, 0, Loop( 10, 12 ) );
				Assert.Equal( "0_1_________________", host.Panel.Text );
				Assert.Equal( 1, host.Panel.MaskEditor.SelStart );

				Rectangle r = Cell( host, 5 ).RectInsideBorders;
				// This point is 4 pixels above the cell's inner bottom edge, in the caret strip.
				Point strip = new Point( r.X + 10, r.Bottom - 4 );
				// The screen cursor is moved onto the same point before the click and set back in
				// finally, even if the click throws.
				Cursor.Position = host.Panel.PointToScreen( strip );
				try
				{
					host.Click( strip );
				}
				finally
				{
					Cursor.Position = Point.Empty;
				}
				Assert.Equal( 5, host.Panel.MaskEditor.SelStart );

				// This private field shows whether a cell currently holds an ink object.
				FieldInfo collector = typeof( MaskCharacterCellUIElement ).GetField( "inkCollector", BindingFlags.NonPublic | BindingFlags.Instance );
				MaskCharacterCellUIElement first = Cell( host, 0 );
				int last = host.Panel.MaskEditor.MaxVisibleCharacterCells - 1;
				DrawInCell( host, last, Tall( 0, 0 ) );
				// Drawing in the last visible cell puts the caret one past it; for 10 visible
				// cells that is 10, which scrolls the view by one.
				Assert.Equal( last + 1, host.Panel.MaskEditor.SelStart );
				Assert.Equal( 1, host.Panel.MaskEditor.FirstVisibleCharacterIndex );
				// Cell 0 has scrolled out of view and has dropped its ink object; Home scrolls it
				// back and it gets one again.
				Assert.Null( collector.GetValue( first ) );
				host.Click( host.Key( Keys.Home ) );
				Assert.NotNull( collector.GetValue( first ) );
				DrawInCell( host, 0, Tall( 0, 0 ) );
				Assert.Equal( "1", host.Panel.Text.Substring( 0, 1 ) );
			}
		}

		/// <summary>Job 4: a mask cell's accessible value, role, states and focus.</summary>
		[Fact]
		public void MaskCellAccessibility()
		{
			using ( Host host = new Host( "#-L" ) )
			{
				DrawInCell( host, 0, Tall( 0, 0 ) );
				AccessibleObject digit = Cell( host, 0 ).AccessibilityInstance, literal = Cell( host, 1 ).AccessibilityInstance, letter = Cell( host, 2 ).AccessibilityInstance;
				AccessibleStates all = AccessibleStates.Focusable | AccessibleStates.Selectable | AccessibleStates.Focused | AccessibleStates.Selected;
				// An empty cell reports an empty value, not the "_" prompt.
				Assert.Equal( new[] { "1", "-", "" }, new[] { digit.Value, literal.Value, letter.Value } );
				Assert.Equal( new[] { AccessibleRole.Text, AccessibleRole.StaticText }, new[] { digit.Role, literal.Role } );
				Assert.Equal( AccessibleStates.Focusable | AccessibleStates.Selectable, digit.State & all );
				Assert.Equal( AccessibleStates.None, literal.State & AccessibleStates.Selectable );

				letter.Select( AccessibleSelection.TakeFocus );
				Assert.Equal( all, letter.State & all );
				literal.Select( AccessibleSelection.TakeFocus );
				// Focusing the literal at index 1 leaves the caret at 2.
				Assert.Equal( 2, host.Panel.MaskEditor.SelStart );
			}
		}

		/// <summary>Job 5: the gesture box collects exactly while it shows, and its strokes do nothing.</summary>
		[Fact]
		public void GestureBoxCollectsWhileShown()
		{
			using ( Host host = new Host() )
			{
				Assert.True( host.Panel.GestureInkCollector.Enabled );
				Assert.True( host.Panel.GesturePanelControl.Visible );
				host.Drag( host.Panel.GesturePanelControl, Flat( 20, 10 ) );
				// Gesture strokes are cleared at once, and even after the wait no text is typed.
				Assert.Equal( 0, host.Panel.GestureInkCollector.Ink.Strokes.Count );
				host.WaitFor( () => false, 1300 );
				Assert.Equal( "", host.Panel.Text );

				host.Panel.ShowGesturePanel = false;
				host.Pump();
				Assert.False( host.Panel.GestureInkCollector.Enabled );
				host.Panel.ShowGesturePanel = true;
				host.Click( host.Action( CommandButtonAction.KeyboardMode ) );
				Assert.False( host.Panel.GestureInkCollector.Enabled );
				host.Click( host.Action( CommandButtonAction.InkMode ) );
				Assert.True( host.Panel.GestureInkCollector.Enabled );
			}
		}

		/// <summary>Job 6: without a recognizer nothing collects ink, Send is off and the notices show.</summary>
		[Fact]
		public void NoRecognizer()
		{
			// The previous value is kept so that finally can restore it for other tests.
			string old = Environment.GetEnvironmentVariable( "INK_NO_RECOGNIZER" );
			Environment.SetEnvironmentVariable( "INK_NO_RECOGNIZER", "1" );
			try
			{
				using ( Host host = new Host() )
				{
					host.Drag( host.Panel, Tall( 40, 120 ) );
					Assert.Equal( 0, host.Panel.InkCollector.Ink.Strokes.Count );
					Assert.False( host.Panel.GestureInkCollector.Enabled );
					Assert.False( host.Action( CommandButtonAction.Send ).Enabled );
					Assert.NotNull( host.Find( e => e is TextUIElement && ( (TextUIElement)e ).Text == SR.GetString( "InkCollector_RecognitionNotAvailable" ) ) );
				}
				using ( Host host = new Host( "##" ) )
				{
					// With no recognizer, no mask cell gets an ink collector.
					Assert.Null( Cell( host, 0 ).InkCollector );
					Assert.Null( Cell( host, 1 ).InkCollector );
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable( "INK_NO_RECOGNIZER", old );
			}
		}

		#endregion

		#region Rules

		/// <summary>A cell takes the top reading its mask char accepts, else the first accepted alternate, else nothing.</summary>
		[Fact]
		public void CellReadingRules()
		{
			using ( Host host = new Host( "#L#" ) )
			{
				DrawInCell( host, 0, Tall( 0, 0 ) );
				DrawInCell( host, 1, Tall( 0, 0 ) );
				// The same tall stroke reads "1" in a digit cell and "l" in a letter cell.
				Assert.Equal( "1l_", host.Panel.Text );
				Assert.Equal( 2, host.Panel.MaskEditor.SelStart );
				// A flat stroke has no reading that a digit accepts, so both the text and the
				// caret stay as they were.
				DrawInCell( host, 2, Flat( 0, 12 ) );
				Assert.Equal( "1l_", host.Panel.Text );
				Assert.Equal( 2, host.Panel.MaskEditor.SelStart );
			}
		}

		/// <summary>Menu readings are listed once, none equal to the text ignoring case; a lone "-" survives the escaping.</summary>
		[Fact]
		public void CorrectionMenuRules()
		{
			using ( Host host = new Host() )
			{
				host.Drag( host.Panel, Loop( 80, 140 ) );
				host.Click( host.Action( CommandButtonAction.Send ) );
				Assert.Equal( new[] { "O", "0", "-" }, Texts( OpenMenu( host, 0 ) ).Take( 3 ) );

				host.Panel.Text = "";
				host.Drag( host.Panel, Flat( 40, 140 ) );
				host.Click( host.Action( CommandButtonAction.Send ) );
				ContextMenu menu = OpenMenu( host, 0 );
				// The dash reading is listed as "- " and the lone "-" item after "~" survives as a
				// reading. Picking "- " later sets the text to plain "-".
				Assert.Equal( new[] { "- ", "_", "~", "-" }, Texts( menu ).Take( 4 ) );
				Pick( menu, "_" );
				menu = OpenMenu( host, 0 );
				// The picked "_" now heads the list, followed by the other readings.
				Assert.Equal( new[] { "_", "- ", "~" }, Texts( menu ).Take( 3 ) );
				Pick( menu, "- " );
				Assert.Equal( "-", host.Panel.Text );
			}
		}

		#endregion
	}
}
