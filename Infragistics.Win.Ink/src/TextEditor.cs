using System;
using System.Collections;
using Microsoft.Ink;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// The free-form text of the pen input panel. Recognized ink is typed as a <see cref="Segment"/>
	/// that keeps its range while the text around it changes and goes away when its text is deleted.
	/// </summary>
	public class TextEditor : TextEditorBase
	{
		#region Private Vars

		private ArrayList segments = new ArrayList();

		#endregion //Private Vars

		#region Constructor

		internal TextEditor( UltraPenInputPanelBase panel ) : base( panel )
		{
		}

		#endregion //Constructor

		#region Segments

		/// <summary>The segments in text order.</summary>
		public IList Segments
		{
			get { return ArrayList.ReadOnly( this.segments ); }
		}

		/// <summary>
		/// Types the text at the caret as one segment whose ink holds the recognized strokes.
		/// </summary>
		public void InsertSegment( string text, Strokes strokes )
		{
			this.SelText = text;
			this.AddSegment( new Segment( this, strokes ), text );
		}

		/// <summary>Replaces the segment's text with the alternate; the segment keeps its ink.</summary>
		public void AssignAlternateTextToSegment( Segment segment, string text )
		{
			segment.Select();
			this.SelText = text;
			this.AddSegment( segment, text );
		}

		private void AddSegment( Segment segment, string text )
		{
			if ( string.IsNullOrEmpty( text ) )
				return;
			segment.Start = this.SelStart - text.Length;
			segment.Length = text.Length;
			int i = 0;
			while ( i < this.segments.Count && ( (Segment)this.segments[i] ).Start < segment.Start )
				i++;
			this.segments.Insert( i, segment );
			this.OnChanged();
		}

		#endregion //Segments

		#region Base Class Overrides

		/// <summary>
		/// Moves, shrinks, grows or drops the segments after a range of the text was replaced.
		/// </summary>
		protected override void OnTextReplaced( int start, int length, int insertedLength )
		{
			int end = length == int.MaxValue ? int.MaxValue : start + length;
			for ( int i = this.segments.Count - 1; i >= 0; i-- )
			{
				Segment s = (Segment)this.segments[i];
				int a = s.Start, b = s.Start + s.Length;
				if ( b <= start )
					continue;
				if ( a >= end )
					s.Start += insertedLength - length;
				else if ( start <= a && end >= b )
					this.segments.RemoveAt( i );
				else if ( a <= start && end <= b )
					s.Length += insertedLength - length;
				else if ( a < start )
					s.Length = start - a;
				else
				{
					s.Start = start + insertedLength;
					s.Length = b - end;
				}
			}
		}

		/// <summary>Saves copies of the segments with the undo step.</summary>
		protected override object SaveExtraState()
		{
			ArrayList copy = new ArrayList();
			foreach ( Segment s in this.segments )
				copy.Add( s.Clone() );
			return copy;
		}

		/// <summary>Restores the segments saved with the undo step.</summary>
		protected override void RestoreExtraState( object state )
		{
			this.segments.Clear();
			foreach ( Segment s in (ArrayList)state )
				this.segments.Add( s.Clone() );
		}

		#endregion //Base Class Overrides
	}
}
