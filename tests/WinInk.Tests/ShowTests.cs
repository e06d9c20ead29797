namespace Infragistics.Win.Ink.Tests
{
	#region Using Directives

	using System;
	using System.Drawing;
	using System.Linq;
	using System.Reflection;
	using System.Windows.Forms;
	using Infragistics.Win;
	using Xunit;

	#endregion

	/// <summary>
	/// What the panel shows (issue 3): ink mode, keyboard mode, Boxed mode, the gesture box and the
	/// recognizer notices, tooltips; then the rules of the mode toggles and the tooltip texts.
	/// </summary>
	public class ShowTests
	{
		#region Helpers

		private static CheckState State( UIElement button )
		{
			Assert.NotNull( button );
			return ( (ButtonUIElementBase)button ).CheckState;
		}

		private static UIElement[] Children<T>( Host host )
		{
			return host.Find( e => e is T ).ChildElements.Cast<UIElement>().ToArray();
		}

		/// <summary>The panel as it is drawn.</summary>
		private static Bitmap Shot( Host host )
		{
			Bitmap bitmap = new Bitmap( host.Panel.Width, host.Panel.Height );
			host.Panel.DrawToBitmap( bitmap, new Rectangle( Point.Empty, bitmap.Size ) );
			return bitmap;
		}

		#endregion

		#region Jobs

		/// <summary>Job 1: ink mode shows the toggles (ink checked), text strip, ink box, gesture box and the eight buttons.</summary>
		[Fact]
		public void InkModeShowsInkArea()
		{
			using ( Host host = new Host() )
			{
				Assert.Equal( CheckState.Checked, State( host.Action( CommandButtonAction.InkMode ) ) );
				Assert.Equal( CheckState.Unchecked, State( host.Action( CommandButtonAction.KeyboardMode ) ) );
				Assert.NotNull( host.Find( e => e is CharacterCellUIElement ) );
				Assert.Equal( 6, Children<ToolbarAreaUIElement>( host ).Length );
				Assert.NotNull( host.Find( e => e is InkCollectorUIElement ) );
				Assert.NotNull( host.Find( e => e is GesturePanelUIElement ) );
				Assert.True( host.Panel.GesturePanelControl.Visible );
				foreach ( Keys key in new[] { Keys.Enter, Keys.Space, Keys.Back, Keys.Delete, Keys.Left, Keys.Right } )
					Assert.True( host.Key( key ).Parent is InkAreaUIElement, key.ToString() );
				Assert.NotNull( host.Action( CommandButtonAction.Symbols ) );
				Assert.NotNull( host.Action( CommandButtonAction.Numbers ) );
				Assert.Null( host.Find( e => e is KeyboardAreaUIElement ) );

				using ( Bitmap shot = Shot( host ) )
				{
					// The mid-line in the box's border colour, the divider in Control, the main area's own colour.
					Point mid = UltraPenInputPanelBase.INKCOLLECTOR_TEXTMIDLINE_START, divider = UltraPenInputPanelBase.INKAREA_VERTDIVIDER_START;
					Assert.Equal( shot.GetPixel( UltraPenInputPanelBase.INKCOLLECTOR_LOCATION.X, mid.Y ), shot.GetPixel( mid.X + 50, mid.Y ) );
					Assert.NotEqual( shot.GetPixel( mid.X + 50, mid.Y - 4 ), shot.GetPixel( mid.X + 50, mid.Y ) );
					Assert.Equal( SystemColors.Control.ToArgb(), shot.GetPixel( divider.X, divider.Y + 50 ).ToArgb() );
					Assert.Equal( PenInputPanelColors.MainAreaBackground.ToArgb(), shot.GetPixel( 6, 97 ).ToArgb() );
				}
			}
		}

		/// <summary>Job 2: the keyboard toggle shows the five-row keyboard, the ink toggle the ink area; a checked toggle stays checked; not selectable: no toggles.</summary>
		[Fact]
		public void KeyboardToggleSwitchesModes()
		{
			using ( Host host = new Host() )
			{
				host.Click( host.Action( CommandButtonAction.KeyboardMode ) );
				Assert.Equal( InputMode.Keyboard, host.Panel.InputMode );
				Assert.Equal( CheckState.Unchecked, State( host.Action( CommandButtonAction.InkMode ) ) );
				Assert.Equal( 5, Children<KeyboardAreaUIElement>( host ).Select( e => e.Rect.Y ).Distinct().Count() );
				Assert.NotNull( ( (ImageAndTextButtonUIElement)host.Key( Keys.Enter ) ).Image );
				Assert.Null( host.Find( e => e is InkAreaUIElement ) );

				host.Click( host.Action( CommandButtonAction.KeyboardMode ) );
				Assert.Equal( InputMode.Keyboard, host.Panel.InputMode );
				Assert.Equal( CheckState.Checked, State( host.Action( CommandButtonAction.KeyboardMode ) ) );

				host.Click( host.Action( CommandButtonAction.InkMode ) );
				Assert.Equal( InputMode.Ink, host.Panel.InputMode );
				Assert.Equal( CheckState.Unchecked, State( host.Action( CommandButtonAction.KeyboardMode ) ) );
				Assert.NotNull( host.Find( e => e is InkAreaUIElement ) );
			}
			using ( Host host = new Host( setup: p => p.InputModeSelectable = false ) )
			{
				Assert.Null( host.Action( CommandButtonAction.InkMode ) );
				Assert.Null( host.Action( CommandButtonAction.KeyboardMode ) );
			}
		}

		/// <summary>Job 3: a mask opens Boxed mode: one cell per display char, literals unboxed, the keyboard, no toggles.</summary>
		[Fact]
		public void MaskShowsBoxedCells()
		{
			using ( Host host = new Host( "###-LL" ) )
			{
				UIElement[] cells = Children<MaskCharacterAreaUIElement>( host );
				Assert.Equal( new[] { 0, 1, 2, 3, 4, 5 }, cells.Select( c => ( (MaskCharacterCellUIElement)c ).CharacterIndex ) );
				Assert.NotNull( host.Find( e => e is KeyboardAreaUIElement ) );
				Assert.Null( host.Find( e => e is InkAreaUIElement ) );
				Assert.Null( host.Action( CommandButtonAction.InkMode ) );
				Assert.Null( host.Action( CommandButtonAction.KeyboardMode ) );

				// The box of an editable cell is drawn in ControlDark; the literal '-' has none.
				using ( Bitmap shot = Shot( host ) )
				{
					Func<int, int> leftEdge = i => { Rectangle r = cells[i].ChildElements[0].Rect; return shot.GetPixel( r.Left, r.Top + r.Height / 2 ).ToArgb(); };
					Assert.Equal( SystemColors.ControlDark.ToArgb(), leftEdge( 1 ) );
					Assert.NotEqual( SystemColors.ControlDark.ToArgb(), leftEdge( 3 ) );
				}
			}
		}

		/// <summary>Job 4: ShowGesturePanel false hides the gesture box and control; without a recognizer both boxes show their notices.</summary>
		[Fact]
		public void GestureBoxAndNotices()
		{
			using ( Host host = new Host( setup: p => p.ShowGesturePanel = false ) )
			{
				Assert.Null( host.Find( e => e is GesturePanelUIElement ) );
				Assert.False( host.Panel.GesturePanelControl.Visible );
				Assert.NotNull( host.Find( e => e is InkCollectorUIElement ) );
			}

			int withRecognizer;
			using ( Host host = new Host() )
				withRecognizer = Ink( host );
			string old = Environment.GetEnvironmentVariable( "INK_NO_RECOGNIZER" );
			try
			{
				Environment.SetEnvironmentVariable( "INK_NO_RECOGNIZER", "1" );
				using ( Host host = new Host() )
				{
					TextUIElement notice = (TextUIElement)host.Find( e => e is TextUIElement && e.Parent is InkCollectorUIElement );
					Assert.Equal( "Recognition Not Available", notice.Text );
					// The gesture box's notice is longer than its usual caption: more text pixels.
					Assert.True( Ink( host ) > withRecognizer + 20 );
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable( "INK_NO_RECOGNIZER", old );
			}
		}

		/// <summary>Pixels of the gesture box's text (not its back colour).</summary>
		private static int Ink( Host host )
		{
			Rectangle r = host.Find( e => e is GesturePanelUIElement ).RectInsideBorders;
			r.Inflate( -3, -3 );
			int count = 0;
			using ( Bitmap shot = Shot( host ) )
			{
				int back = shot.GetPixel( r.Left, r.Top ).ToArgb();
				for ( int x = r.Left; x < r.Right; x++ )
					for ( int y = r.Top; y < r.Bottom; y++ )
						if ( shot.GetPixel( x, y ).ToArgb() != back )
							count++;
			}
			return count;
		}

		/// <summary>Job 5: resting the mouse on a command button shows the panel's tooltip for it.</summary>
		[Fact]
		public void HoverShowsToolTip()
		{
			using ( Host host = new Host() )
			{
				Rectangle r = host.Action( CommandButtonAction.Undo ).Rect;
				typeof( Control ).GetMethod( "OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( host.Panel,
					new object[] { new MouseEventArgs( MouseButtons.None, 0, r.X + r.Width / 2, r.Y + r.Height / 2, 0 ) } );
				// The root's ToolTip, and Mono's window of it (no public way to read a shown tip).
				Func<Control> tip = () =>
				{
					object toolTip = Field( host.Root, typeof( ControlUIElementBase ), "toolTip" );
					return toolTip == null ? null : (Control)Field( toolTip, typeof( ToolTip ), "tooltip_window" );
				};
				Assert.True( host.WaitFor( () => tip() != null && tip().Visible ) );
				Assert.Equal( "Undo", tip().Text );
			}
		}

		private static object Field( object target, Type type, string name )
		{
			return type.GetField( name, BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( target );
		}

		#endregion

		#region Rules

		/// <summary>Toggles follow a mode set by code and come back checked for the mode; the group's checked toggle cannot be clicked and syncing unchecks the other; a cleared mask brings back the text strip.</summary>
		[Fact]
		public void TogglesFollowMode()
		{
			using ( Host host = new Host() )
			{
				host.Panel.InputMode = InputMode.Keyboard;
				Assert.Equal( CheckState.Checked, State( host.Action( CommandButtonAction.KeyboardMode ) ) );
				Assert.Equal( CheckState.Unchecked, State( host.Action( CommandButtonAction.InkMode ) ) );

				host.Panel.InputModeSelectable = false;
				host.Pump();
				host.Panel.InputModeSelectable = true;
				Assert.Equal( CheckState.Checked, State( host.Action( CommandButtonAction.KeyboardMode ) ) );
				Assert.Equal( CheckState.Unchecked, State( host.Action( CommandButtonAction.InkMode ) ) );
				StateButtonGroup group = host.Panel.InputModeStateButtonGroup;
				CommandButtonUIElement ink = (CommandButtonUIElement)host.Action( CommandButtonAction.InkMode ), keyboard = (CommandButtonUIElement)host.Action( CommandButtonAction.KeyboardMode );
				Assert.Equal( new[] { ink, keyboard }, group.Buttons.Cast<CommandButtonUIElement>().OrderBy( b => b.Rect.X ) );
				Assert.False( group.CanClickButton( keyboard ) );
				Assert.True( group.CanClickButton( ink ) );
				ink.CheckState = CheckState.Checked;
				group.SyncButtons( ink );
				Assert.Equal( CheckState.Unchecked, keyboard.CheckState );
				Assert.Equal( CheckState.Checked, ink.CheckState );
				Assert.False( group.ButtonSyncInProgress );

				host.Panel.Mask = "LL";
				Assert.Null( host.Find( e => e is TextAreaUIElement && !( e is MaskAreaUIElement ) ) );
				host.Panel.Mask = null;
				Assert.NotNull( host.Find( e => e is CharacterCellUIElement ) );
				Assert.Null( host.Find( e => e is MaskAreaUIElement ) );
				Assert.NotNull( host.Action( CommandButtonAction.InkMode ) );
			}
		}

		/// <summary>The tooltip text: a key's caption (shifted while Shift is down), else the key's or action's name.</summary>
		[Fact]
		public void ToolTipTexts()
		{
			using ( Host host = new Host() )
			{
				Assert.Equal( "Left", host.Panel.GetToolTipText( host.Key( Keys.Left ) ) );
				Assert.Equal( "Numbers", host.Panel.GetToolTipText( host.Action( CommandButtonAction.Numbers ) ) );
				Assert.Null( host.Panel.GetToolTipText( host.Find( e => e is InkCollectorUIElement ) ) );
				host.Panel.InputMode = InputMode.Keyboard;
				Assert.Equal( "1", host.Panel.GetToolTipText( host.Key( Keys.D1 ) ) );
				host.Click( host.Key( Keys.Shift ) );
				Assert.Equal( "!", host.Panel.GetToolTipText( host.Key( Keys.D1 ) ) );
			}
		}

		#endregion
	}
}
