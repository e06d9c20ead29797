// Plain stand-in for the handwriting recognizer API, written from its callers in this repository only.
// It does no real handwriting recognition. It reads each stroke by its shape, left to right (strokes
// sorted by the left edge of their bounding boxes), one character per stroke:
//   - tall thin (height >= 2 x width): "l", alternates "1", "I", "|";
//   - flat wide (width >= 2 x height): "-", alternates "_", "~";
//   - closed loop (start and end points no further apart than a quarter of the larger side): "o",
//     alternates "0", "O";
//   - any other stroke is read as the nearest by aspect: height >= 1.41 x width "l",
//     width >= 1.41 x height "-", otherwise "o" (a single tap is thus "o").
// Guide, Factoid and WordList are kept but not used. The machine "has no recognizer" when the
// environment variable INK_NO_RECOGNIZER is 1: GetDefaultRecognizer then throws.
using System;
using System.Collections;
using System.Drawing;
using System.Text;

namespace Microsoft.Ink
{
	#region Enums

	/// <summary>The outcome of a recognition (SetStrokesFailed: the context holds no strokes).</summary>
	public enum RecognitionStatus { NoError = 0, Interrupted = 1, ProcessFailed = 2, SetStrokesFailed = 32 }

	/// <summary>What a recognizer can do.</summary>
	[Flags]
	public enum RecognizerCapabilities { DontCare = 1, Object = 2, FreeInput = 4, LinedInput = 8, BoxedInput = 16 }

	#endregion Enums

	#region Recognizers

	/// <summary>The recognizers installed on the machine (the stand-in has one).</summary>
	public class Recognizers
	{
		/// <summary>The default recognizer; throws when the machine has none (INK_NO_RECOGNIZER=1).</summary>
		public Recognizer GetDefaultRecognizer()
		{
			if ( Environment.GetEnvironmentVariable( "INK_NO_RECOGNIZER" ) == "1" )
				throw new InvalidOperationException( "No handwriting recognizer is installed." );
			return new Recognizer();
		}
	}

	/// <summary>A recognizer: the shape reader described at the top of this file.</summary>
	public class Recognizer
	{
		internal Recognizer() { }

		/// <summary>What the recognizer can do.</summary>
		public RecognizerCapabilities Capabilities { get { return RecognizerCapabilities.FreeInput; } }

		/// <summary>Creates a context bound to this recognizer.</summary>
		public RecognizerContext CreateRecognizerContext() { return new RecognizerContext( this ); }
	}

	#endregion Recognizers

	#region RecognizerGuide, WordList

	/// <summary>The writing area given to a recognizer (kept, not used).</summary>
	public struct RecognizerGuide
	{
		private int rows, columns, midline;
		private Rectangle writingBox, drawnBox;

		/// <summary>Creates a guide: boxes, midline and the writing and drawn boxes in ink space.</summary>
		public RecognizerGuide( int rows, int columns, int midline, Rectangle writingBox, Rectangle drawnBox )
		{
			this.rows = rows; this.columns = columns; this.midline = midline;
			this.writingBox = writingBox; this.drawnBox = drawnBox;
		}
	}

	/// <summary>Words a recognizer may be limited to (kept, not used).</summary>
	public class WordList
	{
		private ArrayList words = new ArrayList();

		/// <summary>Adds a word.</summary>
		public void Add( string word ) { this.words.Add( word ); }
	}

	#endregion RecognizerGuide, WordList

	#region RecognizerContext

	/// <summary>Recognizes a set of strokes.</summary>
	public class RecognizerContext : IDisposable
	{
		private Recognizer recognizer;
		private Strokes strokes;
		private RecognizerGuide guide;
		private string factoid = "DEFAULT";
		private WordList wordList;

		/// <summary>A context of the default recognizer (throws when there is none).</summary>
		public RecognizerContext() : this( new Recognizers().GetDefaultRecognizer() ) { }

		internal RecognizerContext( Recognizer recognizer ) { this.recognizer = recognizer; }

		/// <summary>The recognizer of this context.</summary>
		public Recognizer Recognizer { get { return this.recognizer; } }

		/// <summary>The strokes to recognize (this instance is kept).</summary>
		public Strokes Strokes { get { return this.strokes; } set { this.strokes = value; } }

		/// <summary>The writing guide (kept, not used).</summary>
		public RecognizerGuide Guide { get { return this.guide; } set { this.guide = value; } }

		/// <summary>The factoid (kept, not used).</summary>
		public string Factoid { get { return this.factoid; } set { this.factoid = value; } }

		/// <summary>The word list (kept, not used).</summary>
		public WordList WordList { get { return this.wordList; } set { this.wordList = value; } }

		/// <summary>Reads the strokes by shape; null (status SetStrokesFailed) when there are none.</summary>
		public RecognitionResult Recognize( out RecognitionStatus status )
		{
			if ( this.strokes == null || this.strokes.Count == 0 )
			{
				status = RecognitionStatus.SetStrokesFailed;
				return null;
			}
			// Stable sort by the left edge of the bounding box.
			int n = this.strokes.Count;
			int[] lefts = new int[ n ], order = new int[ n ];
			for ( int i = 0; i < n; i++ )
			{
				lefts[ i ] = this.strokes[ i ].GetBoundingBox().Left;
				order[ i ] = i;
			}
			Array.Sort( order, delegate( int a, int b ) { return lefts[ a ] != lefts[ b ] ? lefts[ a ].CompareTo( lefts[ b ] ) : a.CompareTo( b ); } );
			string[] positions = new string[ n ];
			for ( int i = 0; i < n; i++ )
				positions[ i ] = ReadShape( this.strokes[ order[ i ] ] );
			status = RecognitionStatus.NoError;
			return new RecognitionResult( this.strokes, positions );
		}

		/// <summary>Gives the characters a stroke may be, the reading first.</summary>
		private static string ReadShape( Stroke stroke )
		{
			Rectangle box = stroke.GetBoundingBox();
			double w = Math.Max( 1, box.Width ), h = Math.Max( 1, box.Height );
			if ( h >= 2 * w )
				return "l1I|";
			if ( w >= 2 * h )
				return "-_~";
			Point[] pts = stroke.GetPoints();
			Point a = pts[ 0 ], b = pts[ pts.Length - 1 ];
			double gap = Math.Sqrt( (double)( a.X - b.X ) * ( a.X - b.X ) + (double)( a.Y - b.Y ) * ( a.Y - b.Y ) );
			if ( gap <= Math.Max( w, h ) / 4 )
				return "o0O";
			if ( h >= 1.41 * w )
				return "l1I|";
			if ( w >= 1.41 * h )
				return "-_~";
			return "o0O";
		}

		/// <summary>Releases the context.</summary>
		public void Dispose() { this.strokes = null; }
	}

	#endregion RecognizerContext

	#region RecognitionResult

	/// <summary>The reading of a set of strokes.</summary>
	public class RecognitionResult
	{
		private Strokes strokes;
		private string[] positions;

		internal RecognitionResult( Strokes strokes, string[] positions )
		{
			this.strokes = strokes;
			this.positions = positions;
		}

		/// <summary>The best reading: one character per stroke, left to right.</summary>
		public string TopString
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach ( string p in this.positions )
					sb.Append( p[ 0 ] );
				return sb.ToString();
			}
		}

		/// <summary>The strokes that were recognized.</summary>
		public Strokes Strokes { get { return this.strokes; } }

		/// <summary>
		/// Up to maximumAlternates readings of the selected characters: the top reading first, then,
		/// for each selected position in turn, the top reading with that character replaced by each
		/// of its alternates.
		/// </summary>
		public RecognitionAlternates GetAlternatesFromSelection( int selectionStart, int selectionLength, int maximumAlternates )
		{
			int start = Math.Max( 0, Math.Min( selectionStart, this.positions.Length ) );
			int length = Math.Max( 0, Math.Min( selectionLength, this.positions.Length - start ) );
			string top = this.TopString.Substring( start, length );
			ArrayList list = new ArrayList();
			if ( length > 0 && maximumAlternates > 0 )
				list.Add( top );
			for ( int i = 0; i < length; i++ )
			{
				string p = this.positions[ start + i ];
				for ( int j = 1; j < p.Length; j++ )
				{
					if ( list.Count >= maximumAlternates )
						return new RecognitionAlternates( list );
					char[] c = top.ToCharArray();
					c[ i ] = p[ j ];
					list.Add( new string( c ) );
				}
			}
			return new RecognitionAlternates( list );
		}

		/// <summary>Sets this result on the recognized strokes (Strokes.RecognitionResult).</summary>
		public void SetResultOnStrokes()
		{
			if ( this.strokes != null )
				this.strokes.RecognitionResult = this;
		}
	}

	/// <summary>One reading of the selected strokes.</summary>
	public class RecognitionAlternate
	{
		private string text;
		internal RecognitionAlternate( string text ) { this.text = text; }
		/// <summary>The reading.</summary>
		public override string ToString() { return this.text; }
	}

	/// <summary>Readings of the selected strokes, best first.</summary>
	public class RecognitionAlternates : IEnumerable
	{
		private ArrayList list = new ArrayList();

		internal RecognitionAlternates( ArrayList strings )
		{
			foreach ( string s in strings )
				this.list.Add( new RecognitionAlternate( s ) );
		}

		/// <summary>The number of readings.</summary>
		public int Count { get { return this.list.Count; } }

		/// <summary>The reading at the index.</summary>
		public RecognitionAlternate this[ int index ] { get { return (RecognitionAlternate)this.list[ index ]; } }

		/// <summary>Enumerates the readings.</summary>
		public IEnumerator GetEnumerator() { return this.list.GetEnumerator(); }
	}

	#endregion RecognitionResult
}
