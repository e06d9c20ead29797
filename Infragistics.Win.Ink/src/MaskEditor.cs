using System;
using System.Drawing;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// The Boxed-mode editor: one display char per mask char (<c>#</c> digit, <c>L</c> letter,
	/// <c>A</c> letter or digit, anything else a literal). Its text is the display text, with
	/// <see cref="PROMPT_CHAR"/> in editable positions not yet filled.
	/// </summary>
	public class MaskEditor : TextEditorBase
	{
		#region Private Vars

		internal const char PROMPT_CHAR = '_';
		private DisplayCharBase[] displayChars;
		private string mask;

		#endregion //Private Vars

		#region Constructor

		internal MaskEditor( UltraPenInputPanelBase panel, string mask ) : base( panel )
		{
			this.mask = mask == null ? string.Empty : mask;
			this.displayChars = new DisplayCharBase[ this.mask.Length ];
			char[] chars = new char[ this.mask.Length ];
			for ( int i = 0; i < this.mask.Length; i++ )
			{
				char c = this.mask[i];
				this.displayChars[i] = c == '#' ? new DigitChar() : c == 'L' ? new AlphaChar() : c == 'A' ? (DisplayCharBase)new AlphaNumericChar() : new LiteralChar( c );
				chars[i] = this.IsDisplayCharEditable( i ) ? PROMPT_CHAR : c;
			}
			this.text = new string( chars );
			this.SetSelection( this.NextEditable( 0 ), 0 );
		}

		#endregion //Constructor

		#region Display chars

		/// <summary>The display char at the index, the same instance on every call.</summary>
		internal DisplayCharBase GetDisplayCharAt( int index )
		{
			return index >= 0 && index < this.displayChars.Length ? this.displayChars[index] : null;
		}

		/// <summary>True when the position takes input (not a literal).</summary>
		internal bool IsDisplayCharEditable( int index )
		{
			DisplayCharBase dc = this.GetDisplayCharAt( index );
			return dc != null && !( dc is LiteralChar );
		}

		/// <summary>True for a literal, an empty position or one holding a char its mask char accepts.</summary>
		internal bool GetIsDisplayCharAtIndexValid( int index )
		{
			return !this.IsDisplayCharEditable( index ) || this.text[index] == PROMPT_CHAR || this.displayChars[index].MatchChar( this.text[index] );
		}

		/// <summary>Puts the char into the position if its mask char accepts it (an undoable step).</summary>
		internal bool UpdateDisplayCharText( char c, int index )
		{
			if ( !this.IsDisplayCharEditable( index ) || !this.displayChars[index].MatchChar( c ) )
				return false;
			char[] chars = this.text.ToCharArray();
			chars[index] = c;
			this.SetText( new string( chars ) );
			this.OnChanged();
			return true;
		}

		/// <summary>Sets the display text as one undoable step when it differs.</summary>
		private void SetText( string value )
		{
			if ( value == this.text )
				return;
			this.RecordUndo();
			this.text = value;
		}

		private int NextEditable( int index )
		{
			while ( index < this.text.Length && !this.IsDisplayCharEditable( index ) )
				index++;
			return index;
		}

		/// <summary>An empty editable position draws nothing.</summary>
		public override string GetCharacterAt( int index )
		{
			return this.IsDisplayCharEditable( index ) && this.text[index] == PROMPT_CHAR ? string.Empty : base.GetCharacterAt( index );
		}

		#endregion //Display chars

		#region Base Class Overrides

		/// <summary>
		/// The display text; setting it fills the editable positions in order from the value's
		/// accepted chars (literals in the value are skipped).
		/// </summary>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				string s = value == null ? string.Empty : value;
				char[] chars = new char[ this.mask.Length ];
				int j = 0;
				for ( int i = 0; i < chars.Length; i++ )
				{
					if ( !this.IsDisplayCharEditable( i ) )
					{
						chars[i] = this.mask[i];
						if ( j < s.Length && s[j] == this.mask[i] )
							j++;
						continue;
					}
					while ( j < s.Length && !this.displayChars[i].MatchChar( s[j] ) && s[j] != PROMPT_CHAR && s[j] != ' ' )
						j++;
					chars[i] = j < s.Length && s[j] != ' ' ? s[j] : PROMPT_CHAR;
					j++;
				}
				base.Text = new string( chars );
				this.SetSelection( this.NextEditable( 0 ), 0 );
			}
		}

		/// <summary>
		/// Clears the selected positions, then types each char into the next editable position
		/// that accepts it (literals are skipped, a refused char stops the typing); the caret moves on.
		/// </summary>
		public override string SelText
		{
			get { return base.SelText; }
			set
			{
				string s = value == null ? string.Empty : value;
				char[] chars = this.text.ToCharArray();
				int pos = this.SelStart;
				for ( int i = pos; i < pos + this.SelLength; i++ )
				{
					if ( this.IsDisplayCharEditable( i ) )
						chars[i] = PROMPT_CHAR;
				}
				foreach ( char c in s )
				{
					if ( pos < chars.Length && !this.IsDisplayCharEditable( pos ) && chars[pos] == c )
					{
						pos++;
						continue;
					}
					pos = this.NextEditable( pos );
					if ( pos >= chars.Length || !this.displayChars[pos].MatchChar( c ) )
						break;
					chars[pos++] = c;
				}
				this.SetText( new string( chars ) );
				this.SetSelection( s.Length > 0 ? this.NextEditable( pos ) : pos, 0 );
			}
		}

		/// <summary>Mask cells have no cell for the end of the text.</summary>
		protected override int CellCount
		{
			get { return Math.Max( 1, this.text.Length ); }
		}

		/// <summary>Size of a mask cell: room for a char written by hand, the caret strip and the gap.</summary>
		internal Size CharacterCellSize
		{
			get
			{
				int h = UltraPenInputPanelBase.MASKTEXTEDITOR_SIZE.Height - 2;
				return new Size( Math.Max( this.CharacterSize.Width * 3 / 2, h * 2 / 3 ) + MaskCharacterCellUIElement.INTERCELL_SPACING, h );
			}
		}

		/// <summary>Number of mask cells that fit in the strip.</summary>
		public override int MaxVisibleCharacterCells
		{
			get { return UltraPenInputPanelBase.MASKTEXTEDITOR_SIZE.Width / this.CharacterCellSize.Width; }
		}

		#endregion //Base Class Overrides

		#region Selection

		/// <summary>Selects the char at the index and scrolls it into view.</summary>
		internal void SelectCharacter( int index )
		{
			this.SetSelection( index, 1 );
		}

		/// <summary>Scrolls so the caret's cell is shown.</summary>
		internal void EnsureInsertionPointInView()
		{
			this.EnsureCaretInView();
			this.OnChanged();
		}

		#endregion //Selection
	}
}
