/*
 * An element with no behavior of its own beyond the base UIElement.
 */
using System.Drawing.Drawing2D;

namespace Infragistics.Win.Ink
{
	public class DialogButtonAreaUIElement : UIElement
	{
		public DialogButtonAreaUIElement(UIElement parent)
			: base(parent)
		{
		}
	}
}
