using Microsoft.Ink;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// A range of the <see cref="TextEditor"/>'s text typed from one recognition, with the ink it
	/// was read from (<c>Ink.CustomStrokes["Main"]</c>, carrying the recognition result).
	/// </summary>
	public class Segment
	{
		#region Private Vars

		private TextEditor textEditor;
		private Microsoft.Ink.Ink ink;

		#endregion //Private Vars

		#region Constructor

		internal Segment( TextEditor textEditor, Strokes strokes )
		{
			this.textEditor = textEditor;
			this.ink = new Microsoft.Ink.Ink();
			if ( strokes != null )
				this.ink.CustomStrokes.Add( "Main", strokes );
		}

		#endregion //Constructor

		#region Properties

		/// <summary>Index of the segment's first character in the text.</summary>
		internal int Start;

		/// <summary>Number of characters of the segment.</summary>
		internal int Length;

		/// <summary>The segment's current text.</summary>
		public string Text
		{
			get { return this.textEditor.Text.Substring( this.Start, this.Length ); }
		}

		/// <summary>The ink the segment was recognized from.</summary>
		public Microsoft.Ink.Ink Ink
		{
			get { return this.ink; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>Selects the segment's text in the editor.</summary>
		public void Select()
		{
			this.textEditor.SetSelection( this.Start, this.Length );
		}

		internal Segment Clone()
		{
			return (Segment)this.MemberwiseClone();
		}

		#endregion //Methods
	}
}
