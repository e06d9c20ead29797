using System.Drawing;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Provides the theme dependent colors used by the pen input panel.
	/// </summary>
	public class PenInputPanelColors
	{
		#region Private Variables

		/// <summary>
		/// Compared against the current theme name with exact, case sensitive string equality.
		/// </summary>
		private const string SILVER_COLOR_SCHEME	= "Metallic";
		private const string GREEN_COLOR_SCHEME		= "HomeStead";
		private const string BLUE_COLOR_SCHEME		= "NormalColor";

		/// <summary>
		/// Every color array is indexed by theme: 0 blue, 1 green, 2 silver, per the constants
		/// below. A new theme needs an entry in each array, in the same order.
		/// </summary>
		private static Color[] controlBorderLeftOuter = new Color[] { Color.FromArgb( 8, 49, 217 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };
		private static Color[] controlBorderLeftInner = new Color[] { Color.FromArgb( 8, 85, 221 ), Color.FromArgb( 183, 198, 145 ), Color.FromArgb( 153, 151, 181 ) };
		private static Color[] controlBorderTopOuter = new Color[] { Color.FromArgb( 0, 92, 233 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };
		private static Color[] controlBorderTopInner = new Color[] { Color.FromArgb( 61, 149, 255 ), Color.FromArgb( 183, 198, 145 ), Color.FromArgb( 153, 151, 181 ) };
		private static Color[] controlBorderRightOuter = new Color[] { Color.FromArgb( 97, 110, 187 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };
		private static Color[] controlBorderRightInner = new Color[] { Color.FromArgb( 0, 42, 183 ), Color.FromArgb( 183, 198, 145 ), Color.FromArgb( 153, 151, 181 ) };
		private static Color[] controlBorderBottomOuter = new Color[] { Color.FromArgb( 0, 30, 161 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };
		private static Color[] controlBorderBottomInner = new Color[] { Color.FromArgb( 0, 72, 241 ), Color.FromArgb( 183, 198, 145 ), Color.FromArgb( 153, 151, 181 ) };
		private static Color[] controlBackground = new Color[] { Color.FromArgb( 203, 218, 240 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };

		private static Color[] mainAreaBackground = new Color[] { Color.FromArgb( 255, 255, 255 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };
		private static Color[] textAreaBackground = new Color[] { Color.FromArgb( 255, 255, 255 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };
		private static Color[] keyboardAreaBackground = new Color[] { Color.FromArgb( 255, 255, 255 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };
		
		private static Color[] inkAreaBackground = new Color[] { Color.FromArgb( 255, 255, 255 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };
		private static Color[] systemButtonAreaBackground = new Color[] { Color.FromArgb( 0, 77, 227 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };
		private static Color[] textAreaBorder = new Color[] { Color.FromArgb( 49, 106, 197 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };
		private static Color[] inkCollectorBorder = new Color[] { Color.FromArgb( 49, 106, 197 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };

		private static Color[] inkCollectorGradientLight = new Color[] { Color.FromArgb( 249, 249, 249 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };
		private static Color[] inkCollectorGradientDark = new Color[] { Color.FromArgb( 203, 218, 240 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };
		private static Color[] inkCollectorGradientDark2 = new Color[] { Color.FromArgb( 189, 208, 236 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };
		private static Color[] inkCollectorGradientDark3 = new Color[] { Color.FromArgb( 177, 200, 233 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };

		/// <summary>
		/// These values must stay within the bounds of the three-entry color arrays above, or every
		/// color getter will throw.
		/// </summary>
		private static readonly int BLUE_THEME = 0;
		private static readonly int GREEN_THEME = 1; 
		private static readonly int SILVER_THEME = 2;

		#endregion Private Variables

		#region Constructor
		/// <summary>
		/// Private Constructor - color values are static
		/// </summary>
		private PenInputPanelColors()
		{
		}
		#endregion Constructor

		#region CurrentThemeIndex

		/// <summary>
		/// Evaluated on every color access with no caching, so a theme change at run time is picked
		/// up on the next paint.
		/// </summary>
		private static int CurrentThemeIndex
		{
			get
			{
				// The name must be non-null and non-empty before comparing; otherwise the silver
				// palette is used.
				if ( XPThemes.IsAppThemed &&
					 XPThemes.AppControlsThemeThemed &&
					 null != XPThemes.CurrentThemeName &&
					 0 < XPThemes.CurrentThemeName.Length )
				{
					string currentThemeName = XPThemes.CurrentThemeName;

					if ( currentThemeName == GREEN_COLOR_SCHEME )
						return GREEN_THEME;
					else if ( currentThemeName == SILVER_COLOR_SCHEME )
						return SILVER_THEME;
					else
						return BLUE_THEME;
				}

				// Without visual styles the silver palette is used, not blue.
				return SILVER_THEME;
			}
		}
		#endregion //CurrentThemeIndex

		#region ControlBackground
		
		/// <summary>
		/// Returns the background color for controls
		/// </summary>
		internal static Color ControlBackground
		{
			get{ return controlBackground[CurrentThemeIndex]; }
		}
		#endregion ControlBackground

		#region ControlBorderLeftOuter
		
		/// <summary>
		/// Returns the outer left border color for controls
		/// </summary>
		internal static Color ControlBorderLeftOuter
		{
			get{ return controlBorderLeftOuter[CurrentThemeIndex]; }
		}
		#endregion ControlBorderLeftOuter

		#region ControlBorderLeftInner
		/// <summary>
		/// Returns the inner left border color for controls
		/// </summary>
		internal static Color ControlBorderLeftInner
		{
			get{ return controlBorderLeftInner[CurrentThemeIndex]; }
		}
		#endregion ControlBorderLeftInner

		#region ControlBorderTopOuter

		/// <summary>
		/// Returns the outer top border color for controls
		/// </summary>
		internal static Color ControlBorderTopOuter
		{
			get{ return controlBorderTopOuter[CurrentThemeIndex]; }
		}
		#endregion ControlBorderTopOuter

		#region ControlBorderTopInner

		/// <summary>
		/// Returns the inner top border color for controls
		/// </summary>
		internal static Color ControlBorderTopInner
		{
			get{ return controlBorderTopInner[CurrentThemeIndex]; }
		}
		#endregion ControlBorderTopInner

		#region ControlBorderRightOuter

		/// <summary>
		/// Returns the outer right border color for controls
		/// </summary>
		internal static Color ControlBorderRightOuter
		{
			get{ return controlBorderRightOuter[CurrentThemeIndex]; }
		}
		#endregion ControlBorderRightOuter

		#region ControlBorderRightInner

		/// <summary>
		/// Returns the inner right border color for controls
		/// </summary>
		internal static Color ControlBorderRightInner
		{
			get{ return controlBorderRightInner[CurrentThemeIndex]; }
		}
		#endregion ControlBorderRightInner

		#region ControlBorderBottomOuter

		/// <summary>
		/// Returns the outer bottom border color for controls
		/// </summary>
		internal static Color ControlBorderBottomOuter
		{
			get{ return controlBorderBottomOuter[CurrentThemeIndex]; }
		}
		#endregion ControlBorderBottomOuter

		#region ControlBorderBottomInner

		/// <summary>
		/// Returns the inner bottom border color for controls
		/// </summary>
		internal static Color ControlBorderBottomInner
		{
			get{ return controlBorderBottomInner[CurrentThemeIndex]; }
		}
		#endregion ControlBorderBottomInner

		#region MainAreaBackground

		/// <summary>
		/// Returns the background color for Main area
		/// </summary>
		internal static Color MainAreaBackground
		{
			get{ return mainAreaBackground[CurrentThemeIndex]; }
		}
		#endregion MainAreaBackground

		#region TextAreaBackground

		/// <summary>
		/// Returns the background color for text area
		/// </summary>
		internal static Color TextAreaBackground
		{
			get{ return textAreaBackground[CurrentThemeIndex]; }
		}
		#endregion TextAreaBackground

		#region KeyboardAreaBackground

		/// <summary>
		/// Returns the background color for keyboard area
		/// </summary>
		internal static Color KeyboardAreaBackground
		{
			get{ return keyboardAreaBackground[CurrentThemeIndex]; }
		}
		#endregion KeyboardAreaBackground

		#region InkAreaBackground

		/// <summary>
		/// Returns the background color for ink area
		/// </summary>
		internal static Color InkAreaBackground
		{
			get{ return inkAreaBackground[CurrentThemeIndex]; }
		}
		#endregion InkAreaBackground

		#region SystemButtonAreaBackground

		/// <summary>
		/// Returns the background color for system button area
		/// </summary>
		internal static Color SystemButtonAreaBackground
		{
			get{ return systemButtonAreaBackground[CurrentThemeIndex]; }
		}
		#endregion SystemButtonAreaBackground

		#region TextAreaBorder

		/// <summary>
		/// Returns the border color for TextArea
		/// </summary>
		internal static Color TextAreaBorder
		{
			get{ return textAreaBorder[CurrentThemeIndex]; }
		}
		#endregion TextAreaBorder

		#region InkCollectorBorder

		/// <summary>
		/// Returns the border color for ink collector
		/// </summary>
		internal static Color InkCollectorBorder
		{
			get{ return inkCollectorBorder[CurrentThemeIndex]; }
		}
		#endregion InkCollectorBorder

		#region InkCollectorGradientLight

		/// <summary>
		/// Returns the lightest gradient color for ink collector
		/// </summary>
		internal static Color InkCollectorGradientLight
		{
			get{ return inkCollectorGradientLight[CurrentThemeIndex]; }
		}
		#endregion InkCollectorGradientLight

		#region InkCollectorGradientDark

		/// <summary>
		/// Returns the dark gradient color for ink collector
		/// </summary>
		internal static Color InkCollectorGradientDark
		{
			get{ return inkCollectorGradientDark[CurrentThemeIndex]; }
		}
		#endregion InkCollectorGradientDark

		#region InkCollectorGradientDark2

		/// <summary>
		/// Returns the second dark gradient color for ink collector
		/// </summary>
		internal static Color InkCollectorGradientDark2
		{
			get{ return inkCollectorGradientDark2[CurrentThemeIndex]; }
		}
		#endregion InkCollectorGradientDark2

		#region InkCollectorGradientDark3

		/// <summary>
		/// Returns the third dark gradient color for ink collector
		/// </summary>
		internal static Color InkCollectorGradientDark3
		{
			get{ return inkCollectorGradientDark3[CurrentThemeIndex]; }
		}


		#endregion InkCollectorGradientDark3
	}
}
