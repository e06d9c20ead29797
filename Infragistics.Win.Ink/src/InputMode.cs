using System.Windows.Forms;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Specifies whether ink objects recognize ink input or route keyboard input.
	/// </summary>
	public enum InputMode
	{
		/// <summary>
		/// When an ink provider's input mode is set to this value, the UIElement object recognizes ink input.
		/// </summary>
		Ink,
		/// <summary>
		/// When an ink provider's input mode is set to this value, the UIElement object routes keyboard input.
		/// </summary>
		Keyboard,
	}
}
