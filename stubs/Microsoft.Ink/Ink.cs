// Plain stand-in for the pen device API: ink, strokes, a collector that takes the mouse of a window as
// the pen, and a renderer. Written from its callers in this repository only.
// Ink space is HIMETRIC: 2540 units per inch, so 1 pixel at 96 dpi is 26.4583 units.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Microsoft.Ink
{
	#region DrawingAttributes

	/// <summary>How a stroke is drawn.</summary>
	public class DrawingAttributes
	{
		private Color color = Color.Black;
		private float width = 53f;

		/// <summary>The pen colour.</summary>
		public Color Color { get { return this.color; } set { this.color = value; } }

		/// <summary>The pen width in ink space units.</summary>
		public float Width { get { return this.width; } set { this.width = value; } }

		internal DrawingAttributes Clone()
		{
			DrawingAttributes da = new DrawingAttributes();
			da.color = this.color;
			da.width = this.width;
			return da;
		}
	}

	#endregion DrawingAttributes

	#region Stroke

	/// <summary>One pen stroke: its points in ink space.</summary>
	public class Stroke
	{
		private Point[] points;
		private DrawingAttributes drawingAttributes;

		internal Stroke( Point[] points, DrawingAttributes drawingAttributes )
		{
			this.points = (Point[])points.Clone();
			this.drawingAttributes = drawingAttributes.Clone();
		}

		/// <summary>How the stroke is drawn.</summary>
		public DrawingAttributes DrawingAttributes { get { return this.drawingAttributes; } }

		/// <summary>A copy of the points, in ink space.</summary>
		public Point[] GetPoints()
		{
			return (Point[])this.points.Clone();
		}

		/// <summary>The bounding box of the points, in ink space.</summary>
		public Rectangle GetBoundingBox()
		{
			int l = int.MaxValue, t = int.MaxValue, r = int.MinValue, b = int.MinValue;
			foreach ( Point p in this.points )
			{
				l = Math.Min( l, p.X ); t = Math.Min( t, p.Y );
				r = Math.Max( r, p.X ); b = Math.Max( b, p.Y );
			}
			return this.points.Length == 0 ? Rectangle.Empty : Rectangle.FromLTRB( l, t, r, b );
		}
	}

	#endregion Stroke

	#region Strokes

	/// <summary>A collection of strokes, which may carry a recognition result.</summary>
	public class Strokes : IEnumerable
	{
		private ArrayList list = new ArrayList();
		private RecognitionResult recognitionResult;

		/// <summary>Creates an empty collection.</summary>
		public Strokes() { }

		internal Strokes( ICollection strokes ) { this.list.AddRange( strokes ); }

		/// <summary>The number of strokes.</summary>
		public int Count { get { return this.list.Count; } }

		/// <summary>The stroke at the index.</summary>
		public Stroke this[ int index ] { get { return (Stroke)this.list[ index ]; } }

		/// <summary>The result set on these strokes by RecognitionResult.SetResultOnStrokes, or null.</summary>
		public RecognitionResult RecognitionResult
		{
			get { return this.recognitionResult; }
			internal set { this.recognitionResult = value; }
		}

		/// <summary>Adds a stroke to this collection.</summary>
		public void Add( Stroke stroke ) { this.list.Add( stroke ); }

		/// <summary>Empties this collection (the ink it came from keeps its strokes).</summary>
		public void Clear() { this.list.Clear(); }

		/// <summary>The union of the strokes' bounding boxes, in ink space.</summary>
		public Rectangle GetBoundingBox()
		{
			Rectangle r = Rectangle.Empty;
			for ( int i = 0; i < this.list.Count; i++ )
				r = i == 0 ? this[ i ].GetBoundingBox() : Rectangle.Union( r, this[ i ].GetBoundingBox() );
			return r;
		}

		/// <summary>Enumerates the strokes.</summary>
		public IEnumerator GetEnumerator() { return this.list.GetEnumerator(); }
	}

	#endregion Strokes

	#region CustomStrokes

	/// <summary>Named stroke collections kept by an ink object.</summary>
	public class CustomStrokes
	{
		private Hashtable table = new Hashtable();

		/// <summary>The strokes stored under the name, or null.</summary>
		public Strokes this[ string name ] { get { return (Strokes)this.table[ name ]; } }

		/// <summary>Stores the strokes (this instance) under the name.</summary>
		public void Add( string name, Strokes strokes ) { this.table[ name ] = strokes; }

		/// <summary>Removes every named collection.</summary>
		public void Clear() { this.table.Clear(); }
	}

	#endregion CustomStrokes

	#region Ink

	/// <summary>Holds strokes.</summary>
	public class Ink
	{
		private ArrayList strokes = new ArrayList();
		private CustomStrokes customStrokes = new CustomStrokes();

		/// <summary>A new collection holding the ink's current strokes (a snapshot).</summary>
		public Strokes Strokes { get { return new Strokes( this.strokes ); } }

		/// <summary>Named stroke collections.</summary>
		public CustomStrokes CustomStrokes { get { return this.customStrokes; } }

		/// <summary>Creates a stroke from ink space points and adds it to this ink.</summary>
		public Stroke CreateStroke( Point[] points )
		{
			return this.AddStroke( points, new DrawingAttributes() );
		}

		internal Stroke AddStroke( Point[] points, DrawingAttributes drawingAttributes )
		{
			Stroke s = new Stroke( points, drawingAttributes );
			this.strokes.Add( s );
			return s;
		}

		/// <summary>Deletes every stroke.</summary>
		public void DeleteStrokes() { this.strokes.Clear(); }

		/// <summary>Deletes the given strokes.</summary>
		public void DeleteStrokes( Strokes strokes )
		{
			foreach ( Stroke s in strokes )
				this.strokes.Remove( s );
		}
	}

	#endregion Ink

	#region Renderer

	/// <summary>Converts between pixels and ink space and draws strokes, through a view transform (Move, Scale).</summary>
	public class Renderer
	{
		private Matrix view = new Matrix();

		#region Conversion

		private static float DpiOf( IntPtr hdc, bool y )
		{
			try { using ( Graphics g = Graphics.FromHdc( hdc ) ) return y ? g.DpiY : g.DpiX; }
			catch { return 96f; }
		}

		private void ToInk( float dpiX, float dpiY, Point[] pts )
		{
			PointF[] f = new PointF[ pts.Length ];
			for ( int i = 0; i < pts.Length; i++ )
				f[ i ] = new PointF( pts[ i ].X * 2540f / dpiX, pts[ i ].Y * 2540f / dpiY );
			Matrix inv = this.view.Clone();
			inv.Invert();
			inv.TransformPoints( f );
			for ( int i = 0; i < pts.Length; i++ )
				pts[ i ] = Point.Round( f[ i ] );
		}

		private PointF[] ToPixelF( float dpiX, float dpiY, Point[] pts )
		{
			PointF[] f = new PointF[ pts.Length ];
			for ( int i = 0; i < pts.Length; i++ )
				f[ i ] = pts[ i ];
			this.view.TransformPoints( f );
			for ( int i = 0; i < f.Length; i++ )
				f[ i ] = new PointF( f[ i ].X * dpiX / 2540f, f[ i ].Y * dpiY / 2540f );
			return f;
		}

		private void ToPixel( float dpiX, float dpiY, Point[] pts )
		{
			PointF[] f = this.ToPixelF( dpiX, dpiY, pts );
			for ( int i = 0; i < pts.Length; i++ )
				pts[ i ] = Point.Round( f[ i ] );
		}

		/// <summary>Converts a pixel point to ink space at the Graphics' dpi.</summary>
		public void PixelToInkSpace( Graphics g, ref Point pt ) { Point[] a = { pt }; this.ToInk( g.DpiX, g.DpiY, a ); pt = a[ 0 ]; }

		/// <summary>Converts pixel points to ink space at the Graphics' dpi.</summary>
		public void PixelToInkSpace( Graphics g, ref Point[] pts ) { this.ToInk( g.DpiX, g.DpiY, pts ); }

		/// <summary>Converts a pixel point to ink space at the device context's dpi.</summary>
		public void PixelToInkSpace( IntPtr hdc, ref Point pt ) { Point[] a = { pt }; this.PixelToInkSpace( hdc, ref a ); pt = a[ 0 ]; }

		/// <summary>Converts pixel points to ink space at the device context's dpi.</summary>
		public void PixelToInkSpace( IntPtr hdc, ref Point[] pts ) { this.ToInk( DpiOf( hdc, false ), DpiOf( hdc, true ), pts ); }

		/// <summary>Converts an ink space point to pixels at the Graphics' dpi.</summary>
		public void InkSpaceToPixel( Graphics g, ref Point pt ) { Point[] a = { pt }; this.ToPixel( g.DpiX, g.DpiY, a ); pt = a[ 0 ]; }

		/// <summary>Converts ink space points to pixels at the Graphics' dpi.</summary>
		public void InkSpaceToPixel( Graphics g, ref Point[] pts ) { this.ToPixel( g.DpiX, g.DpiY, pts ); }

		/// <summary>Converts an ink space point to pixels at the device context's dpi.</summary>
		public void InkSpaceToPixel( IntPtr hdc, ref Point pt ) { Point[] a = { pt }; this.InkSpaceToPixel( hdc, ref a ); pt = a[ 0 ]; }

		/// <summary>Converts ink space points to pixels at the device context's dpi.</summary>
		public void InkSpaceToPixel( IntPtr hdc, ref Point[] pts ) { this.ToPixel( DpiOf( hdc, false ), DpiOf( hdc, true ), pts ); }

		#endregion Conversion

		/// <summary>Adds a translation (ink space units) to the view transform.</summary>
		public void Move( float offsetX, float offsetY ) { this.view.Translate( offsetX, offsetY, MatrixOrder.Append ); }

		/// <summary>Adds a scaling to the view transform.</summary>
		public void Scale( float scaleX, float scaleY ) { this.view.Scale( scaleX, scaleY, MatrixOrder.Append ); }

		/// <summary>Draws each stroke with its own drawing attributes.</summary>
		public void Draw( Graphics g, Strokes strokes )
		{
			foreach ( Stroke s in strokes )
				this.Draw( g, s, s.DrawingAttributes );
		}

		/// <summary>Draws the stroke with its own drawing attributes.</summary>
		public void Draw( Graphics g, Stroke stroke ) { this.Draw( g, stroke, stroke.DrawingAttributes ); }

		/// <summary>Draws the stroke with the given drawing attributes.</summary>
		public void Draw( Graphics g, Stroke stroke, DrawingAttributes da )
		{
			PointF[] f = this.ToPixelF( g.DpiX, g.DpiY, stroke.GetPoints() );
			float w = Math.Max( 1f, da.Width * g.DpiX / 2540f );
			if ( f.Length > 1 )
				using ( Pen pen = new Pen( da.Color, w ) )
				{
					pen.StartCap = pen.EndCap = LineCap.Round;
					pen.LineJoin = LineJoin.Round;
					g.DrawLines( pen, f );
				}
			else if ( f.Length == 1 )
				using ( Brush brush = new SolidBrush( da.Color ) )
					g.FillEllipse( brush, f[ 0 ].X - w / 2, f[ 0 ].Y - w / 2, w, w );
		}
	}

	#endregion Renderer

	#region Events

	/// <summary>Data of InkCollector.Stroke: the stroke just added.</summary>
	public class InkCollectorStrokeEventArgs : EventArgs
	{
		private Stroke stroke;
		internal InkCollectorStrokeEventArgs( Stroke stroke ) { this.stroke = stroke; }
		/// <summary>The stroke just added to the ink.</summary>
		public Stroke Stroke { get { return this.stroke; } }
	}

	/// <summary>Data of InkCollector.CursorDown.</summary>
	public class InkCollectorCursorDownEventArgs : EventArgs
	{
		private Point point;
		internal InkCollectorCursorDownEventArgs( Point point ) { this.point = point; }
		/// <summary>Where the pen went down, in client pixels.</summary>
		public Point Point { get { return this.point; } }
	}

	/// <summary>Handles InkCollector.Stroke.</summary>
	public delegate void InkCollectorStrokeEventHandler( object sender, InkCollectorStrokeEventArgs e );

	/// <summary>Handles InkCollector.CursorDown.</summary>
	public delegate void InkCollectorCursorDownEventHandler( object sender, InkCollectorCursorDownEventArgs e );

	#endregion Events

	#region InkCollector

	/// <summary>
	/// Collects ink on a window, using its mouse as the pen: while enabled, a left press inside the
	/// input rectangle starts a stroke, which is drawn live and added to Ink on release.
	/// </summary>
	public class InkCollector : IDisposable
	{
		private Control control;
		private Ink ink = new Ink();
		private Renderer renderer = new Renderer();
		private DrawingAttributes defaultDrawingAttributes = new DrawingAttributes();
		private Rectangle inputRect = Rectangle.Empty;
		private bool enabled;
		private ArrayList points;
		private Point lastPixel;

		/// <summary>Raised when the pen touches down inside the input rectangle.</summary>
		public event InkCollectorCursorDownEventHandler CursorDown;

		/// <summary>Raised when a stroke has been added to the ink.</summary>
		public event InkCollectorStrokeEventHandler Stroke;

		/// <summary>Collects ink on the window with this handle.</summary>
		public InkCollector( IntPtr handle )
		{
			this.control = Control.FromHandle( handle );
			if ( this.control == null )
				throw new ArgumentException( "No control has this window handle.", "handle" );
			this.control.MouseDown += new MouseEventHandler( this.OnMouseDown );
			this.control.MouseMove += new MouseEventHandler( this.OnMouseMove );
			this.control.MouseUp += new MouseEventHandler( this.OnMouseUp );
		}

		/// <summary>The collected ink.</summary>
		public Ink Ink { get { return this.ink; } }

		/// <summary>Converts and draws for this collector.</summary>
		public Renderer Renderer { get { return this.renderer; } }

		/// <summary>The attributes given to new strokes.</summary>
		public DrawingAttributes DefaultDrawingAttributes { get { return this.defaultDrawingAttributes; } }

		/// <summary>True from the press that starts a stroke until its release.</summary>
		public bool CollectingInk { get { return this.points != null; } }

		/// <summary>Whether the collector takes pen input (and draws its ink on the window).</summary>
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				if ( this.control == null )
					return;
				// Re-hooked on enabling so that the ink is drawn after what the window paints.
				this.control.Paint -= new PaintEventHandler( this.OnPaint );
				if ( value )
					this.control.Paint += new PaintEventHandler( this.OnPaint );
				else
					this.points = null;
				this.enabled = value;
			}
		}

		/// <summary>Gets the input rectangle in client pixels (empty: the whole client area).</summary>
		public void GetWindowInputRectangle( out Rectangle windowInputRectangle )
		{
			windowInputRectangle = this.inputRect;
		}

		/// <summary>Sets the input rectangle in client pixels (empty: the whole client area).</summary>
		public void SetWindowInputRectangle( Rectangle windowInputRectangle )
		{
			this.inputRect = windowInputRectangle;
		}

		private void OnMouseDown( object sender, MouseEventArgs e )
		{
			Rectangle r = this.inputRect.IsEmpty ? this.control.ClientRectangle : this.inputRect;
			if ( !this.enabled || e.Button != MouseButtons.Left || this.points != null || !r.Contains( e.Location ) )
				return;
			this.points = new ArrayList();
			this.AddPoint( e.Location );
			if ( this.CursorDown != null )
				this.CursorDown( this, new InkCollectorCursorDownEventArgs( e.Location ) );
		}

		private void OnMouseMove( object sender, MouseEventArgs e )
		{
			if ( this.points != null )
				this.AddPoint( e.Location );
		}

		private void OnMouseUp( object sender, MouseEventArgs e )
		{
			if ( this.points == null || e.Button != MouseButtons.Left )
				return;
			this.AddPoint( e.Location );
			Point[] pts = (Point[])this.points.ToArray( typeof( Point ) );
			this.points = null;
			using ( Graphics g = this.control.CreateGraphics() )
				this.renderer.PixelToInkSpace( g, ref pts );
			Stroke s = this.ink.AddStroke( pts, this.defaultDrawingAttributes );
			if ( this.Stroke != null )
				this.Stroke( this, new InkCollectorStrokeEventArgs( s ) );
		}

		private void AddPoint( Point p )
		{
			if ( this.points.Count > 0 && p == this.lastPixel )
				return;
			this.points.Add( p );
			this.lastPixel = p;
			using ( Graphics g = this.control.CreateGraphics() )
				this.DrawCollecting( g, this.points.Count - 2 );
		}

		/// <summary>Draws the stroke being collected, from point index first on.</summary>
		private void DrawCollecting( Graphics g, int first )
		{
			Point[] pts = (Point[])this.points.GetRange( Math.Max( 0, first ), this.points.Count - Math.Max( 0, first ) ).ToArray( typeof( Point ) );
			using ( Pen pen = new Pen( this.defaultDrawingAttributes.Color, Math.Max( 1f, this.defaultDrawingAttributes.Width * g.DpiX / 2540f ) ) )
			{
				pen.StartCap = pen.EndCap = LineCap.Round;
				if ( pts.Length > 1 )
					g.DrawLines( pen, pts );
			}
		}

		private void OnPaint( object sender, PaintEventArgs e )
		{
			this.renderer.Draw( e.Graphics, this.ink.Strokes );
			if ( this.points != null )
				this.DrawCollecting( e.Graphics, 0 );
		}

		/// <summary>Unhooks the collector from its window.</summary>
		public void Dispose()
		{
			if ( this.control == null )
				return;
			this.Enabled = false;
			this.control.MouseDown -= new MouseEventHandler( this.OnMouseDown );
			this.control.MouseMove -= new MouseEventHandler( this.OnMouseMove );
			this.control.MouseUp -= new MouseEventHandler( this.OnMouseUp );
			this.control.Paint -= new PaintEventHandler( this.OnPaint );
			this.control = null;
		}
	}

	#endregion InkCollector
}
