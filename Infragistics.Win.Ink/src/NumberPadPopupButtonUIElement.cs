namespace Infragistics.Win.Ink
{
	/// <summary>
	/// The Numbers button: its click opens a pad of digits under it; the picked digit is typed at the caret.
	/// </summary>
	internal class NumberPadPopupButtonUIElement : CommandButtonUIElement
	{
		internal NumberPadPopupButtonUIElement( UIElement parentElement, CommandButtonFontSize fontSize,
			UIElementButtonType buttonType, CommandButtonDescriptor commandButtonDescriptor )
			: base( parentElement, fontSize, buttonType, commandButtonDescriptor )
		{
		}

		/// <summary>Opens the pad: rows 1 2 3, 4 5 6, 7 8 9, . 0 -.</summary>
		protected override bool ButtonClick()
		{
			SymbolPadPopupButtonUIElement.ShowPad( this, "147.2580369-", 4 );
			return true;
		}
	}
}
