namespace Infragistics.Win.Ink.Tests
{
	#region Using Directives

	using System;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using Infragistics.Win;
	using Xunit;

	#endregion

	/// <summary>
	/// Typing and editing through the panel's buttons: keyboard, ink area keys, pads, toolbar,
	/// character and mask cells, and the cells' accessible objects.
	/// </summary>
	public class TypingTests
	{
		#region Helpers

		private static Host Keyboard( string text = "" )
		{
			return new Host( null, p => { p.InputMode = InputMode.Keyboard; p.Text = text; } );
		}

		/// <summary>The text with the selection in brackets, else a bar at the caret.</summary>
		private static string Caret( Host host )
		{
			TextEditorBase t = host.Panel.TextEditorBase;
			return t.SelLength > 0 ? t.Text.Insert( t.SelStart + t.SelLength, "]" ).Insert( t.SelStart, "[" ) : t.Text.Insert( t.SelStart, "|" );
		}

		private static CheckState Check( Host host, Keys key )
		{
			return ( (ButtonUIElementBase)host.Key( key ) ).CheckState;
		}

		private static UIElement Cell( Host host, int index )
		{
			return host.Find( e => e is CharacterCellUIElement && ( (CharacterCellUIElement)e ).CharacterIndex == index );
		}

		/// <summary>A character cell's accessible object, searched from the panel's down.</summary>
		private static AccessibleObject Accessible( Host host, int index, AccessibleObject parent = null )
		{
			parent = parent ?? host.Panel.AccessibilityObject;
			for ( int i = 0; i < parent.GetChildCount(); i++ )
			{
				AccessibleObject child = parent.GetChild( i );
				UIElementAccessibleObject a = child as UIElementAccessibleObject;
				if ( a != null && a.UIElement is CharacterCellUIElement && ( (CharacterCellUIElement)a.UIElement ).CharacterIndex == index )
					return child;
				if ( ( child = Accessible( host, index, child ) ) != null )
					return child;
			}
			return null;
		}

		/// <summary>Clicks a pad button and performs the pad's item of a char; returns where the pad showed.</summary>
		private static Point Pick( Host host, CommandButtonAction pad, string item )
		{
			Point shownAt;
			host.OpenMenu( host.Action( pad ), out shownAt ).MenuItems.Cast<MenuItem>().First( m => (string)m.Tag == item ).PerformClick();
			return shownAt;
		}

		/// <summary>The pixels an element shows, as an image file.</summary>
		private static byte[] Snap( Host host, UIElement element )
		{
			using ( Bitmap all = new Bitmap( host.Panel.Width, host.Panel.Height ) )
			{
				host.Panel.DrawToBitmap( all, new Rectangle( Point.Empty, all.Size ) );
				using ( Bitmap part = all.Clone( element.Rect, all.PixelFormat ) )
					return (byte[])new ImageConverter().ConvertTo( part, typeof( byte[] ) );
			}
		}

		/// <summary>The actions of the enabled toolbar buttons.</summary>
		private static string Enabled( Host host )
		{
			return string.Join( " ", host.Find( e => e is ToolbarAreaUIElement ).ChildElements.Cast<UIElement>().Where( e => e.Enabled ).Select( e => ( (CommandButtonDescriptor)e.PrimaryContext ).Action ) );
		}

		#endregion

		#region Jobs

		/// <summary>Job 1: keys type their caption; Shift (either), Caps Lock, Ctrl and Alt act as on a keyboard; toggles follow the key state.</summary>
		[Fact]
		public void KeyboardTyping()
		{
			using ( Host host = Keyboard() )
			{
				host.Type( Keys.A, Keys.Shift, Keys.D1 );
				Assert.Equal( CheckState.Unchecked, Check( host, Keys.Shift ) );
				host.Click( host.Find( e => e.PrimaryContext is CommandButtonDescriptor d && d.Key == Keys.Shift && e.Rect.X > 300 ) );
				Assert.Equal( CheckState.Checked, Check( host, Keys.Shift ) );
				host.Type( Keys.B, Keys.CapsLock, Keys.C, Keys.D2 );
				Assert.Equal( CheckState.Checked, Check( host, Keys.CapsLock ) );
				Assert.Equal( "C", ( (ImageAndTextButtonUIElement)host.Key( Keys.C ) ).Text );
				host.Type( Keys.Shift, Keys.D, Keys.CapsLock, Keys.Control, Keys.E, Keys.Alt, Keys.F, Keys.G );
				Assert.Equal( "a!BC2dg", host.Panel.Text );
				Assert.Equal( CheckState.Unchecked, Check( host, Keys.Control ) | Check( host, Keys.Alt ) );
			}
		}

		/// <summary>Job 2: the editing keys of the ink area and the keyboard edit and move as in a text box.</summary>
		[Fact]
		public void EditingKeys()
		{
			using ( Host host = new Host( null, p => p.Text = "abcd" ) )
			{
				host.Type( Keys.Left, Keys.Back, Keys.Left, Keys.Delete, Keys.Space, Keys.Right, Keys.Enter );
				Assert.Equal( "a d\r|", Caret( host ) );
				host.Click( host.Action( CommandButtonAction.KeyboardMode ) );
				host.Type( Keys.Home, Keys.Tab, Keys.End, Keys.Back, Keys.Left, Keys.Space );
				Assert.Equal( "\ta  |d", Caret( host ) );
				host.Type( Keys.Control, Keys.A, Keys.Left );
				Assert.Equal( "|\ta  d", Caret( host ) );
				host.Type( Keys.Control, Keys.A, Keys.Right, Keys.Left, Keys.Control, Keys.A, Keys.Delete );
				Assert.Equal( "|", Caret( host ) );
			}
		}

		/// <summary>Job 3: the Symbols and Numbers pads open under their button; the pick is typed at the caret.</summary>
		[Fact]
		public void SymbolAndNumberPads()
		{
			using ( Host host = new Host( null, p => p.Text = "ab" ) )
			{
				host.Type( Keys.Left );
				Rectangle r = host.Action( CommandButtonAction.Symbols ).Rect;
				Assert.Equal( host.Panel.PointToScreen( new Point( r.Left, r.Bottom ) ), Pick( host, CommandButtonAction.Symbols, "&" ) );
				Pick( host, CommandButtonAction.Numbers, "7" );
				Assert.Equal( "a&7|b", Caret( host ) );
			}
		}

		/// <summary>Job 4: Undo, Redo, Cut, Copy and Paste from the toolbar and as Ctrl with Z, Y, X, C, V (A selects all).</summary>
		[Fact]
		public void ToolbarAndCtrlCommands()
		{
			using ( Host host = Keyboard() )
			{
				host.Type( Keys.A, Keys.B, Keys.Control, Keys.A );
				foreach ( CommandButtonAction action in new[] { CommandButtonAction.Copy, CommandButtonAction.Cut, CommandButtonAction.Paste, CommandButtonAction.Paste, CommandButtonAction.Undo } )
					host.Click( host.Action( action ) );
				Assert.Equal( "ab|", Caret( host ) );
				host.Click( host.Action( CommandButtonAction.Redo ) );
				host.Type( Keys.Control, Keys.Z );
				Assert.Equal( "ab|", Caret( host ) );
				host.Type( Keys.Control, Keys.Y, Keys.C, Keys.Control, Keys.A, Keys.Control, Keys.C );
				Assert.Equal( "ababc", Clipboard.GetText() );
				host.Type( Keys.Control, Keys.X, Keys.Control, Keys.V, Keys.Control, Keys.V );
				Assert.Equal( "ababcababc|", Caret( host ) );
			}
		}

		/// <summary>Job 5: a cell per char and one for the end; a click puts the caret there; the caret stays in view.</summary>
		[Fact]
		public void CharacterCells()
		{
			using ( Host host = Keyboard( "abc" ) )
			{
				Assert.Equal( 4, host.Find( e => e is TextCharacterAreaUIElement ).ChildElements.Count );
				host.Type( Keys.Control, Keys.A );
				host.Click( Cell( host, 1 ) );
				Assert.Equal( "a|bc", Caret( host ) );
				host.Panel.Text = new string( 'x', 30 );
				Rectangle strip = host.Find( e => e is TextEditorUIElement ).Rect;
				Rectangle caret = Cell( host, 30 ).Rect;
				Assert.True( caret.Left >= strip.Left && caret.Right <= strip.Right );
				host.Type( Keys.Home );
				Assert.Equal( strip.Left, Cell( host, 0 ).Rect.Left );
			}
		}

		/// <summary>Job 6: in Boxed mode a key fills the caret's mask cell; literals are skipped.</summary>
		[Fact]
		public void BoxedTyping()
		{
			using ( Host host = new Host( "##-LL", p => p.InputMode = InputMode.Keyboard ) )
			{
				host.Type( Keys.D1, Keys.D2 );
				Assert.Equal( "12-|__", Caret( host ) );
				host.Type( Keys.X );
				Assert.Equal( "12-x|_", Caret( host ) );
			}
		}

		/// <summary>Job 7: the panel's accessible object reaches a cell: its char, states and selection.</summary>
		[Fact]
		public void CellAccessibility()
		{
			using ( Host host = new Host( null, p => p.Text = "abc" ) )
			{
				AccessibleObject b = Accessible( host, 1 );
				Assert.Equal( "b", b.Value );
				Assert.Equal( AccessibleStates.Focusable | AccessibleStates.MultiSelectable, b.State & ~AccessibleStates.Selectable );
				b.Select( AccessibleSelection.TakeSelection );
				Assert.Equal( "a[b]c", Caret( host ) );
				Assert.Equal( AccessibleStates.Selected | AccessibleStates.Focused, b.State & ( AccessibleStates.Selected | AccessibleStates.Focused ) );
				b.Select( AccessibleSelection.RemoveSelection );
				Assert.Equal( "a|bc", Caret( host ) );
				Accessible( host, 2 ).Select( AccessibleSelection.TakeFocus );
				Assert.Equal( "ab[c]", Caret( host ) );
			}
		}

		#endregion

		#region Rules

		/// <summary>Letters take Shift xor Caps Lock as their caption; an Ex key draws its shifted caption for Shift only.</summary>
		[Fact]
		public void ShiftedCaptionPerKeyKind()
		{
			using ( Host host = Keyboard() )
			{
				ImageAndTextButtonUIElement q = (ImageAndTextButtonUIElement)host.Key( Keys.Q );
				UIElement one = host.Key( Keys.D1 );
				byte[] plain = Snap( host, one );
				host.Type( Keys.CapsLock );
				Assert.Equal( "Q", q.Text );
				Assert.Equal( plain, Snap( host, one ) );
				host.Type( Keys.Shift );
				Assert.Equal( "q", q.Text );
				Assert.NotEqual( plain, Snap( host, one ) );
			}
		}

		/// <summary>ExtendSelection reaches from the selection start to a cell after or before it; TakeSelection wins over it.</summary>
		[Fact]
		public void SelectionExtendsBothWays()
		{
			using ( Host host = new Host( null, p => p.Text = "abcdef" ) )
			{
				Accessible( host, 2 ).Select( AccessibleSelection.TakeSelection );
				Accessible( host, 5 ).Select( AccessibleSelection.ExtendSelection );
				Assert.Equal( "ab[cde]f", Caret( host ) );
				Accessible( host, 0 ).Select( AccessibleSelection.ExtendSelection );
				Assert.Equal( "[ab]cdef", Caret( host ) );
				Accessible( host, 4 ).Select( AccessibleSelection.TakeSelection | AccessibleSelection.ExtendSelection );
				Assert.Equal( "abcd[e]f", Caret( host ) );
			}
		}

		/// <summary>Undo and Redo need a step, Cut and Copy a selection, Paste clipboard text, Send a recognizer.</summary>
		[Fact]
		public void EnabledPerAction()
		{
			Clipboard.Clear();
			using ( Host host = Keyboard( "ab" ) )
			{
				Assert.Equal( "Send", Enabled( host ) );
				host.Type( Keys.Back );
				Assert.Equal( "Undo Send", Enabled( host ) );
				host.Click( host.Action( CommandButtonAction.Undo ) );
				Assert.Equal( "a[b]", Caret( host ) );
				Assert.Equal( "Redo Cut Copy Send", Enabled( host ) );
				host.Click( host.Action( CommandButtonAction.Copy ) );
				host.Type( Keys.Right );
				Assert.Equal( "Redo Paste Send", Enabled( host ) );
			}
			Environment.SetEnvironmentVariable( "INK_NO_RECOGNIZER", "1" );
			try
			{
				using ( Host host = new Host() )
					Assert.Equal( "Paste", Enabled( host ) );
			}
			finally
			{
				Environment.SetEnvironmentVariable( "INK_NO_RECOGNIZER", null );
			}
		}

		/// <summary>A key its mask cell does not accept, or one past the last cell, changes nothing.</summary>
		[Fact]
		public void KeyRefusedByMask()
		{
			using ( Host host = new Host( "#L-A", p => p.InputMode = InputMode.Keyboard ) )
			{
				host.Type( Keys.X );
				Assert.Equal( "|__-_", Caret( host ) );
				host.Type( Keys.D1, Keys.D2 );
				Assert.Equal( "1|_-_", Caret( host ) );
				host.Type( Keys.Y, Keys.D3, Keys.D4 );
				Assert.Equal( "1y-3|", Caret( host ) );
			}
		}

		/// <summary>Backspace or Left at the start, Delete or Right at the end, Cut, Copy or Undo with nothing to do: no change.</summary>
		[Fact]
		public void HarmlessMistakes()
		{
			Clipboard.SetDataObject( "kept", true );
			using ( Host host = Keyboard( "ab" ) )
			{
				host.Type( Keys.Home, Keys.Back, Keys.Left );
				Assert.Equal( "|ab", Caret( host ) );
				host.Type( Keys.End, Keys.Delete, Keys.Right, Keys.Control, Keys.X, Keys.Control, Keys.C, Keys.Control, Keys.Z );
				host.Click( host.Action( CommandButtonAction.Cut ) );
				Assert.Equal( "ab|", Caret( host ) );
				Assert.Equal( "kept", Clipboard.GetText() );
				Assert.False( host.Panel.TextEditor.CanUndo );
			}
		}

		#endregion
	}
}
