using System;
using System.Windows.Forms;


namespace Infragistics.Win.Ink
{
	/// <summary>
	/// CommandButtonDescriptor - stores information about a button on the UltraPenInputPanel
	/// </summary>
	internal class CommandButtonDescriptor
	{
		#region Private Variables
		/// <summary>
		/// The field defaults are overwritten by every constructor, since each one assigns all six
		/// fields.
		/// </summary>
		private CommandButtonRole		role			= CommandButtonRole.PerformAction;
		private CommandButtonAction		action			= CommandButtonAction.None;
		private Keys					key				= System.Windows.Forms.Keys.None;
		private string					textUnshifted	= String.Empty;
		private string					textShifted		= String.Empty;
		private CommandButtonDisplayStyle displayStyle	= CommandButtonDisplayStyle.DisplayTextOnly;
		#endregion Private Variables

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="role">Role</param>
		/// <param name="action">Action</param>
		/// <param name="key">Key</param>
		/// <param name="textUnshifted">Display text - not shifted</param>
		/// <param name="textShifted">Display text - shifted</param>
		/// <param name="displayStyle">Display Style</param>
		internal CommandButtonDescriptor( CommandButtonRole role, CommandButtonAction action, Keys key, string textUnshifted, string textShifted, CommandButtonDisplayStyle displayStyle )
		{
			this.role = role;
			this.action = action;
			this.key = key;
			// The text is stored as passed; a null argument is kept as null, not replaced with
			// String.Empty.
			this.textUnshifted = textUnshifted;
			this.textShifted = textShifted;
			this.displayStyle = displayStyle;
		}

		/// <summary>
		/// Constructor for SimulateKey role commands
		/// </summary>
		/// <param name="key">Key</param>
		/// <param name="textUnshifted">Display text - not shifted</param>
		/// <param name="textShifted">Display text - shifted</param>
		/// <param name="displayStyle">Display Style</param>
		internal CommandButtonDescriptor( Keys key, string textUnshifted, string textShifted, CommandButtonDisplayStyle displayStyle )
		{
			// Key-simulating buttons always carry CommandButtonAction.None; only Role and Key
			// decide their behavior.
			this.role = CommandButtonRole.SimulateKey;
			this.action = CommandButtonAction.None;
			this.key = key;
			this.textUnshifted = textUnshifted;
			this.textShifted = textShifted;
			this.displayStyle = displayStyle;
		}


		/// <summary>
		/// Constructor for PerformAction role commands
		/// </summary>
		/// <param name="action">Action</param>
		/// <param name="textUnshifted">Display text - not shifted</param>
		/// <param name="textShifted">Display text - shifted</param>
		/// <param name="displayStyle">Display Style</param>
		internal CommandButtonDescriptor( CommandButtonAction action, string textUnshifted, string textShifted, CommandButtonDisplayStyle displayStyle )
		{
			// Action buttons always carry Keys.None, so Key is meaningful only when Role is
			// SimulateKey.
			this.role = CommandButtonRole.PerformAction;
			this.action = action;
			this.key = Keys.None;
			this.textUnshifted = textUnshifted;
			this.textShifted = textShifted;
			this.displayStyle = displayStyle;
		}
		#endregion Constructor

		#region Properties

		#region Action
		
		/// <summary>
		/// Action for button - determines button behavior
		/// </summary>
		internal CommandButtonAction Action
		{
			get { return action; }
		}
		#endregion Action

		#region DisplayStyle

		/// <summary>
		/// DisplayStyle property.
		/// </summary>
		internal CommandButtonDisplayStyle DisplayStyle
		{
			get { return displayStyle; }
		}
		#endregion DisplayStyle

		#region Key

		/// <summary>
		/// Key for button
		/// </summary>
		internal Keys Key
		{
			get { return key; }
		}
		#endregion Key

		#region Role

		/// <summary>
		/// Role for button
		/// </summary>
		internal CommandButtonRole Role
		{
			get { return role; }
		}
		#endregion Role

		#region TextShifted

		/// <summary>
		/// Text to be displayed on the button - shifted version
		/// </summary>
		internal string TextShifted
		{
			get { return textShifted; }
		}
		#endregion TextShifted

		#region TextUnShifted

		/// <summary>
		/// Text to be displayed on the button - unshifted version
		/// </summary>
		internal string TextUnshifted
		{
			get { return textUnshifted; }
		}
		#endregion TextUnShifted

		#endregion Properties
	}
}
