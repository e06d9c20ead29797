using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.IGControls;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// The Symbols button: its click opens a pad of symbols under it; the picked symbol is typed at the caret.
	/// </summary>
	internal class SymbolPadPopupButtonUIElement : CommandButtonUIElement
	{
		internal SymbolPadPopupButtonUIElement( UIElement parentElement, CommandButtonFontSize fontSize,
			UIElementButtonType buttonType, CommandButtonDescriptor commandButtonDescriptor )
			: base( parentElement, fontSize, buttonType, commandButtonDescriptor )
		{
		}

		/// <summary>Opens the pad.</summary>
		protected override bool ButtonClick()
		{
			ShowPad( this, "!@#$%^&*()-_=+[]{}\\|;:'\",.<>/?~`", 8 );
			return true;
		}

		/// <summary>
		/// Shows the chars as a menu of columns with the given number of rows under the button;
		/// the pick is typed through the panel's editor.
		/// </summary>
		internal static void ShowPad( CommandButtonUIElement button, string chars, int rows )
		{
			ContextMenu menu = new IGContextMenu();
			for ( int i = 0; i < chars.Length; i++ )
			{
				string s = chars[i].ToString();
				MenuItem item = new MenuItem( s == "-" ? "- " : s.Replace( "&", "&&" ), delegate( object sender, EventArgs e )
				{
					button.TextEditorBase.SelText = (string)( (MenuItem)sender ).Tag;
				} );
				item.Tag = s;
				item.BarBreak = i > 0 && i % rows == 0;
				menu.MenuItems.Add( item );
			}
			menu.Show( button.Control, new Point( button.Rect.Left, button.Rect.Bottom ) );
		}
	}
}
