namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Used to identify properties of a UIElement. It is generally used when handling the PropertyChanged events of the various element implementations.
	/// </summary>	
	public enum PropertyIds
	{
		/// <summary>
		/// Indicates the appearance for the ultra ink provider.
		/// </summary>
		Appearance = 1,
		/// <summary>
		/// Indicates the appearances for the features of the ultra ink provider.
		/// </summary>
		Appearances = 2,
		/// <summary>
		/// Indicates the input mode of the ultra ink provider.
		/// </summary>
		InputMode = 3,
		/// <summary>
		/// Inidcates whether the input mode can be selected by the user through the pen input panel.
		/// </summary>
		InputModeSelectable = 4,
		/// <summary>
		/// Indicates whether the pen input panel show the gesture panel.
		/// </summary>
		ShowGesturePanel = 5,
		/// <summary>
		/// Indicates the appearance of the gesture panel.
		/// </summary>
		GesturePanelAppearance = 6,
		/// <summary>
		/// Indicates the appearance of the ink area.
		/// </summary>
		InkAreaAppearance = 7,
		/// <summary>
		/// Indicates the appearance of the text area.
		/// </summary>
		TextAreaAppearance = 8,
		/// <summary>
		/// Indicates the amount of time in milliseconds between ink strokes when the ink is considered to be one input.
		/// </summary>
		TextRecognitionDelay = 9,
		/// <summary>
		/// Indicates the width of the ink strokes.
		/// </summary>
		PenThickness = 10,
		/// <summary>
		/// Indicates whether pen pressure is ignored.
		/// </summary>
		PenPressureIgnored = 11,
		/// <summary>
		/// Indicates the appearance of the mask characters.
		/// </summary>
		MaskCharacterAppearance = 12,
		/// <summary>
		/// Indicates the appearance of the current mask character that will be modified next.
		/// </summary>
		ActiveMaskCharacterAppearance = 13,
		/// <summary>
		/// Indicates the appearance of a mask character that is invalid.
		/// </summary>
		InvalidMaskCharacterAppearance = 14,
		/// <summary>
		/// Indicates whether the ink button is shown on the control.
		/// </summary>
		ShowInkButton = 15
	}
}
