using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Text, selection, scrolling and undo shared by the text strip and the mask cells of the pen
	/// input panel. Every edit goes through <see cref="SelText"/>; every change is reported to the panel.
	/// </summary>
	public class TextEditorBase
	{
		#region Private Vars

		private UltraPenInputPanelBase panel;
		/// <summary>The current text; the mask editor keeps its display text here.</summary>
		protected string text = string.Empty;
		private int selStart, selLength, firstVisible;
		private Stack undoStack = new Stack(), redoStack = new Stack();
		private static Font font;

		#endregion //Private Vars

		#region Constructor

		internal TextEditorBase( UltraPenInputPanelBase panel )
		{
			this.panel = panel;
		}

		#endregion //Constructor

		#region Text and selection

		/// <summary>
		/// The text. Setting it replaces everything, puts the caret at the end and clears the undo history.
		/// </summary>
		public virtual string Text
		{
			get { return this.text; }
			set
			{
				this.text = value == null ? string.Empty : value;
				this.undoStack.Clear();
				this.redoStack.Clear();
				this.OnTextReplaced( 0, int.MaxValue, this.text.Length );
				this.SetSelection( this.text.Length, 0 );
			}
		}

		/// <summary>Start of the selection, i.e. the caret position (0 to Text.Length).</summary>
		public int SelStart
		{
			get { return this.selStart; }
			set { this.SetSelection( value, this.selLength ); }
		}

		/// <summary>Length of the selection.</summary>
		public int SelLength
		{
			get { return this.selLength; }
			set { this.SetSelection( this.selStart, value ); }
		}

		/// <summary>
		/// The selected text. Setting it replaces the selection (an undoable step) and leaves the
		/// caret after the new text with nothing selected.
		/// </summary>
		public virtual string SelText
		{
			get { return this.text.Substring( this.selStart, this.selLength ); }
			set { this.Replace( this.selStart, this.selLength, value ); }
		}

		/// <summary>
		/// Sets the selection, clamped to the text, scrolls the caret into view and notifies the panel.
		/// </summary>
		internal void SetSelection( int start, int length )
		{
			this.selStart = Math.Max( 0, Math.Min( start, this.text.Length ) );
			this.selLength = Math.Max( 0, Math.Min( length, this.text.Length - this.selStart ) );
			this.EnsureCaretInView();
			this.OnChanged();
		}

		/// <summary>Returns the character at the index as a string, or an empty string past the end.</summary>
		public virtual string GetCharacterAt( int index )
		{
			return index >= 0 && index < this.text.Length ? this.text[index].ToString() : string.Empty;
		}

		/// <summary>True when the character at the index lies inside a non-empty selection.</summary>
		public bool GetIsCharacterInSelection( int index )
		{
			return this.selLength > 0 && index >= this.selStart && index < this.selStart + this.selLength;
		}

		/// <summary>Replaces a range of the text as one undoable step, caret after the new text.</summary>
		protected void Replace( int start, int length, string value )
		{
			if ( value == null )
				value = string.Empty;
			if ( length == 0 && value.Length == 0 )
				return;
			this.RecordUndo();
			this.text = this.text.Remove( start, length ).Insert( start, value );
			this.OnTextReplaced( start, length, value.Length );
			this.SetSelection( start + value.Length, 0 );
		}

		/// <summary>Called after a range of the text was replaced (length int.MaxValue: all of it).</summary>
		protected virtual void OnTextReplaced( int start, int length, int insertedLength )
		{
		}

		/// <summary>Tells the panel that the text or selection changed.</summary>
		protected void OnChanged()
		{
			if ( this.panel != null )
				this.panel.OnTextEditorChanged();
		}

		#endregion //Text and selection

		#region Scrolling

		/// <summary>Index of the first character cell shown.</summary>
		public int FirstVisibleCharacterIndex
		{
			get { return this.firstVisible; }
		}

		/// <summary>Number of cells the text occupies (the text strip has one more for the end).</summary>
		protected virtual int CellCount
		{
			get { return this.text.Length + 1; }
		}

		/// <summary>Scrolls so the cell at the caret is shown and no room is wasted at the end.</summary>
		protected void EnsureCaretInView()
		{
			int max = Math.Max( 1, this.MaxVisibleCharacterCells );
			int caret = Math.Min( this.selStart, this.CellCount - 1 );
			if ( caret < this.firstVisible )
				this.firstVisible = caret;
			else if ( caret >= this.firstVisible + max )
				this.firstVisible = caret - max + 1;
			this.firstVisible = Math.Max( 0, Math.Min( this.firstVisible, this.CellCount - max ) );
		}

		/// <summary>True when the cell at the index is inside the shown part of the strip.</summary>
		internal bool GetIsCharacterInView( int index )
		{
			return index >= this.firstVisible && index < this.firstVisible + this.MaxVisibleCharacterCells;
		}

		#endregion //Scrolling

		#region Undo, Redo and Clipboard

		private object[] SaveState()
		{
			return new object[] { this.text, this.selStart, this.selLength, this.SaveExtraState() };
		}

		/// <summary>Saves derived state (e.g. segments) with each undo step.</summary>
		protected virtual object SaveExtraState() { return null; }

		/// <summary>Restores what <see cref="SaveExtraState"/> saved.</summary>
		protected virtual void RestoreExtraState( object state ) { }

		private void RestoreState( object[] state )
		{
			this.text = (string)state[0];
			this.RestoreExtraState( state[3] );
			this.SetSelection( (int)state[1], (int)state[2] );
		}

		/// <summary>Records the current state as an undo step and clears the redo steps.</summary>
		protected void RecordUndo()
		{
			this.undoStack.Push( this.SaveState() );
			this.redoStack.Clear();
		}

		/// <summary>True when there is an edit to undo.</summary>
		public bool CanUndo { get { return this.undoStack.Count > 0; } }

		/// <summary>True when there is an undone edit to redo.</summary>
		public bool CanRedo { get { return this.redoStack.Count > 0; } }

		/// <summary>True when the clipboard holds text.</summary>
		public bool CanPaste
		{
			get
			{
				try { return Clipboard.ContainsText(); }
				catch { return false; }
			}
		}

		/// <summary>Undoes the last edit.</summary>
		public void Undo()
		{
			if ( !this.CanUndo )
				return;
			this.redoStack.Push( this.SaveState() );
			this.RestoreState( (object[])this.undoStack.Pop() );
		}

		/// <summary>Redoes the last undone edit.</summary>
		public void Redo()
		{
			if ( !this.CanRedo )
				return;
			this.undoStack.Push( this.SaveState() );
			this.RestoreState( (object[])this.redoStack.Pop() );
		}

		/// <summary>Copies the selection to the clipboard and deletes it.</summary>
		public void Cut()
		{
			if ( this.selLength == 0 )
				return;
			this.Copy();
			this.SelText = string.Empty;
		}

		/// <summary>Copies the selection to the clipboard.</summary>
		public void Copy()
		{
			if ( this.selLength > 0 )
			{
				try { Clipboard.SetDataObject( this.SelText, true ); }
				catch { }
			}
		}

		/// <summary>Types the clipboard's text at the caret, replacing the selection.</summary>
		public void Paste()
		{
			string s = null;
			try { s = Clipboard.GetText(); }
			catch { }
			if ( !string.IsNullOrEmpty( s ) )
				this.SelText = s;
		}

		#endregion //Undo, Redo and Clipboard

		#region Metrics

		/// <summary>The font the characters are drawn with.</summary>
		public Font Font
		{
			get
			{
				if ( font == null )
					font = new Font( "Microsoft Sans Serif", 14f );
				return font;
			}
		}

		/// <summary>Size of one character cell of the text strip.</summary>
		public Size CharacterSize
		{
			get { return new Size( 20, 32 ); }
		}

		/// <summary>Number of character cells that fit in the strip.</summary>
		public virtual int MaxVisibleCharacterCells
		{
			get { return UltraPenInputPanelBase.TEXTEDITOR_SIZE.Width / this.CharacterSize.Width; }
		}

		#endregion //Metrics
	}
}
