// Every test makes its own form on its own thread's message queue: one at a time.
[assembly: Xunit.CollectionBehavior( DisableTestParallelization = true )]

namespace Infragistics.Win.Ink.Tests
{
	#region Using Directives

	using System;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;
	using Infragistics.Win;
	using Xunit;

	#endregion

	/// <summary>
	/// A form holding an UltraPenInputPanel as a program puts it, and a user's clicks and strokes sent
	/// to the panel's mouse handling.
	/// </summary>
	internal sealed class Host : IDisposable
	{
		#region Members

		public readonly Form Form = new Form();
		public readonly UltraPenInputPanel Panel = new UltraPenInputPanel();

		#endregion

		#region Constructor

		public Host( string mask = null, Action<UltraPenInputPanel> setup = null )
		{
			if ( mask != null )
				this.Panel.Mask = mask;
			if ( setup != null )
				setup( this.Panel );
			this.Form.ClientSize = this.Panel.Size;
			this.Form.Controls.Add( this.Panel );
			this.Form.Show();
			this.Pump();
		}

		#endregion

		#region Elements

		/// <summary>The panel's root element.</summary>
		public UIElement Root
		{
			get { return (UIElement)typeof( UltraPenInputPanelBase ).GetField( "rootElement", BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( this.Panel ); }
		}

		/// <summary>The first drawn element that matches, depth first; null when none does.</summary>
		public UIElement Find( Func<UIElement, bool> match )
		{
			this.Pump();
			return Find( this.Root, match );
		}

		private static UIElement Find( UIElement element, Func<UIElement, bool> match )
		{
			if ( !element.IsElementDrawn )
				return null;
			if ( match( element ) )
				return element;
			foreach ( UIElement child in element.ChildElements )
			{
				UIElement found = Find( child, match );
				if ( found != null )
					return found;
			}
			return null;
		}

		/// <summary>The drawn button for a key.</summary>
		public UIElement Key( Keys key )
		{
			return this.Find( e => e is ButtonUIElementBase && e.PrimaryContext is CommandButtonDescriptor && ( (CommandButtonDescriptor)e.PrimaryContext ).Key == key );
		}

		/// <summary>The drawn button for an action.</summary>
		public UIElement Action( CommandButtonAction action )
		{
			return this.Find( e => e is ButtonUIElementBase && e.PrimaryContext is CommandButtonDescriptor && ( (CommandButtonDescriptor)e.PrimaryContext ).Action == action );
		}

		#endregion

		#region Mouse

		/// <summary>Clicks the middle of an element.</summary>
		public void Click( UIElement element )
		{
			Assert.NotNull( element );
			Rectangle r = element.Rect;
			this.Click( new Point( r.X + r.Width / 2, r.Y + r.Height / 2 ) );
		}

		/// <summary>Presses and releases the left button at a point of the panel.</summary>
		public void Click( Point p )
		{
			this.Drag( this.Panel, p );
		}

		/// <summary>Presses at the first point, moves through the others and releases at the last.</summary>
		public void Drag( Control control, params Point[] points )
		{
			Send( control, "OnMouseDown", points[0] );
			for ( int i = 1; i < points.Length; i++ )
				Send( control, "OnMouseMove", points[i] );
			Send( control, "OnMouseUp", points[points.Length - 1] );
			this.Pump();
		}

		/// <summary>Types keys by clicking their buttons on the on-screen keyboard.</summary>
		public void Type( params Keys[] keys )
		{
			foreach ( Keys key in keys )
				this.Click( this.Key( key ) );
		}

		private static void Send( Control control, string method, Point p )
		{
			typeof( Control ).GetMethod( method, BindingFlags.NonPublic | BindingFlags.Instance )
				.Invoke( control, new object[] { new MouseEventArgs( MouseButtons.Left, 1, p.X, p.Y, 0 ) } );
		}

		/// <summary>
		/// Clicks a button that shows a menu; returns the menu, closed again, and where it showed. Mono's
		/// menu loop runs posted calls (not timers): one reads the menu from the form's tracker and closes it.
		/// </summary>
		public Menu OpenMenu( UIElement button, out Point shownAt )
		{
			Menu menu = null;
			Point at = Point.Empty;
			int tries = 0;
			MethodInvoker read = null;
			read = delegate
			{
				BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
				object tracker = typeof( Control ).GetProperty( "ActiveTracker", flags ).GetValue( this.Form, null );
				if ( tracker == null )
				{
					if ( tries++ < 100 )
						this.Form.BeginInvoke( read );
					return;
				}
				menu = (Menu)tracker.GetType().GetField( "TopMenu", flags ).GetValue( tracker );
				at = ( (Control)typeof( Menu ).GetField( "Wnd", flags ).GetValue( menu ) ).Location;
				tracker.GetType().GetMethod( "Deactivate", flags ).Invoke( tracker, null );
			};
			this.Form.BeginInvoke( read );
			this.Click( button );
			Assert.NotNull( menu );
			shownAt = at;
			return menu;
		}

		/// <summary>Lets the panel paint (and so lay out) and handle its pending messages.</summary>
		public void Pump()
		{
			this.Panel.Refresh();
			Application.DoEvents();
		}

		/// <summary>Pumps messages until the condition holds or the time runs out.</summary>
		public bool WaitFor( Func<bool> condition, int milliseconds = 3000 )
		{
			DateTime end = DateTime.Now.AddMilliseconds( milliseconds );
			while ( !condition() && DateTime.Now < end )
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep( 20 );
			}
			return condition();
		}

		public void Dispose()
		{
			this.Form.Dispose();
		}

		#endregion
	}
}
