// Stand-in for the outside UI element framework that part 002 builds on, written from that part's
// callers only: its context menu control.
using System.Windows.Forms;

namespace Infragistics.Win.IGControls
{
	/// <summary>A context menu (the correction menu of a segment).</summary>
	public class IGContextMenu : ContextMenu
	{
	}
}
