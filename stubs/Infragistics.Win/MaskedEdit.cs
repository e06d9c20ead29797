// Stand-in for the outside UI element framework that Infragistics.Win.Ink builds on, written from its
// callers only: the kinds of mask position.
namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>One position of a mask.</summary>
	public abstract class DisplayCharBase
	{
		/// <summary>True when the position accepts the character.</summary>
		public abstract bool MatchChar( char c );
	}

	/// <summary>A position that takes a digit (mask '#').</summary>
	public class DigitChar : DisplayCharBase
	{
		/// <summary>True for a decimal digit.</summary>
		public override bool MatchChar( char c )
		{
			return char.IsDigit( c );
		}
	}

	/// <summary>A position that takes a letter (mask 'L').</summary>
	public class AlphaChar : DisplayCharBase
	{
		/// <summary>True for a letter.</summary>
		public override bool MatchChar( char c )
		{
			return char.IsLetter( c );
		}
	}

	/// <summary>A position that takes a letter or a digit (mask 'A').</summary>
	public class AlphaNumericChar : DisplayCharBase
	{
		/// <summary>True for a letter or a digit.</summary>
		public override bool MatchChar( char c )
		{
			return char.IsLetterOrDigit( c );
		}
	}

	/// <summary>A fixed character of the mask: it takes no input.</summary>
	public class LiteralChar : DisplayCharBase
	{
		/// <summary>Creates the literal position.</summary>
		public LiteralChar( char literal )
		{
			this.Char = literal;
		}

		/// <summary>The literal character shown.</summary>
		public char Char { get; private set; }

		/// <summary>False: a literal matches nothing.</summary>
		public override bool MatchChar( char c )
		{
			return false;
		}
	}
}
