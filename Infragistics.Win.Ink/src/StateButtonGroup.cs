using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// A group of state buttons of which exactly one is checked, like option buttons.
	/// </summary>
	internal class StateButtonGroup
	{
		#region Private Variables

		private ArrayList buttons = new ArrayList();
		private bool buttonSyncInProgress = false;

		#endregion // Private Variables

		#region Properties

		/// <summary>
		/// The buttons of the group.
		/// </summary>
		internal IList Buttons
		{
			get { return this.buttons; }
		}

		/// <summary>
		/// True while SyncButtons unchecks the other buttons.
		/// </summary>
		internal bool ButtonSyncInProgress
		{
			get { return this.buttonSyncInProgress; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Unchecks every button of the group but the one given.
		/// </summary>
		internal void SyncButtons( CommandButtonUIElement checkedButton )
		{
			this.buttonSyncInProgress = true;
			try
			{
				foreach ( CommandButtonUIElement button in this.buttons )
				{
					if ( button != checkedButton )
						button.CheckState = CheckState.Unchecked;
				}
			}
			finally
			{
				this.buttonSyncInProgress = false;
			}
		}

		/// <summary>
		/// The checked button of the group cannot be unchecked by clicking it.
		/// </summary>
		internal bool CanClickButton( CommandButtonUIElement button )
		{
			return button.CheckState != CheckState.Checked;
		}

		#endregion // Methods
	}
}
