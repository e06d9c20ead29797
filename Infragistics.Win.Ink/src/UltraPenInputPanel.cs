using System.ComponentModel;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Pen input panel control: text is entered by handwriting in its ink area or by its on-screen
	/// keyboard; with a mask it shows one box per mask character.
	/// </summary>
	public class UltraPenInputPanel : UltraPenInputPanelBase
	{
		/// <summary>
		/// Whether the ink area or the on-screen keyboard is shown.
		/// </summary>
		[DefaultValue( InputMode.Ink )]
		public InputMode InputMode
		{
			get { return this.InputMode_Protected; }
			set { this.InputMode_Protected = value; }
		}

		/// <summary>
		/// Whether the user can switch the input mode with the toggles of the top bar.
		/// </summary>
		[DefaultValue( true )]
		public bool InputModeSelectable
		{
			get { return this.InputModeSelectable_Protected; }
			set { this.InputModeSelectable_Protected = value; }
		}

		/// <summary>
		/// Whether the ink area shows the gesture box.
		/// </summary>
		[DefaultValue( true )]
		public bool ShowGesturePanel
		{
			get { return this.ShowGesturePanel_Protected; }
			set { this.ShowGesturePanel_Protected = value; }
		}

		/// <summary>
		/// The input mask (# digit, L letter, A letter or digit, other characters literal). While a
		/// mask is set the panel edits in Boxed mode with the keyboard.
		/// </summary>
		[DefaultValue( null )]
		public string Mask
		{
			get { return this.Mask_Protected; }
			set { this.Mask_Protected = value; }
		}

		/// <summary>
		/// The text of the editor in use.
		/// </summary>
		public override string Text
		{
			get { return this.TextEditorBase != null ? this.TextEditorBase.Text : string.Empty; }
			set
			{
				if ( this.TextEditorBase == null )
					return;
				this.TextEditorBase.Text = value == null ? string.Empty : value;
				this.OnTextEditorChanged();
			}
		}
	}
}
