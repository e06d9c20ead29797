// Stand-in for the outside UI element framework that Infragistics.Win.Ink builds on, written from its
// callers only: its context menu control.
using System.Windows.Forms;

namespace Infragistics.Win.IGControls
{
	/// <summary>A context menu (the correction menu of a segment).</summary>
	public class IGContextMenu : ContextMenu
	{
	}
}
