// Stand-in for the outside UI element framework that Infragistics.Win.Ink builds on, written from its
// callers only: button elements and the text element.
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Infragistics.Win
{
	#region Enums

	/// <summary>Behaviour of a button element.</summary>
	public enum UIElementButtonType
	{
		Normal = 0, PushButton = 1,
		/// <summary>A click flips the CheckState; StateButton is another name of it.</summary>
		ToggleButton = 2, StateButton = ToggleButton
	}

	/// <summary>Look of a button element.</summary>
	public enum UIElementButtonStyle
	{
		/// <summary>A raised 3D button, sunken while pressed or checked.</summary>
		Default,
		/// <summary>A face with a one-pixel border.</summary>
		Flat,
		/// <summary>A toolbar button: no face or border until hot, pressed or checked.</summary>
		NextWinXPToolbarButton
	}

	#endregion Enums

	#region ButtonUIElementBase

	/// <summary>
	/// A button: a left click on an enabled button that CanClickButton allows flips a toggle's CheckState and
	/// then calls ButtonClick. It draws a face by ButtonStyle (or the visual-style theme), pressed and checked.
	/// </summary>
	public abstract class ButtonUIElementBase : UIElement
	{
		private UIElementButtonType buttonType = UIElementButtonType.Normal;
		private CheckState checkState = CheckState.Unchecked;
		private bool pressed;

		/// <summary>Creates the button under the parent.</summary>
		protected ButtonUIElementBase( UIElement parent ) : base( parent )
		{
		}

		/// <summary>Behaviour of the button.</summary>
		public UIElementButtonType ButtonType
		{
			get { return this.buttonType; }
			set { this.buttonType = value; }
		}

		/// <summary>Check state (a toggle's click flips it); a change redraws the button.</summary>
		public CheckState CheckState
		{
			get { return this.checkState; }
			set
			{
				if ( value == this.checkState )
					return;
				this.checkState = value;
				this.Invalidate();
			}
		}

		/// <summary>Look of the button.</summary>
		public virtual UIElementButtonStyle ButtonStyle
		{
			get { return UIElementButtonStyle.Default; }
		}

		/// <summary>The border the button style draws.</summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementButtonStyle.Default == this.ButtonStyle ? UIElementBorderStyle.Raised : UIElementBorderStyle.Solid; }
		}

		/// <summary>Sets the check state without a click.</summary>
		public void InitializeCheckState( CheckState state )
		{
			this.CheckState = state;
		}

		/// <summary>Called on a click (after a toggle flipped); true when handled.</summary>
		protected virtual bool ButtonClick()
		{
			return false;
		}

		/// <summary>False refuses the click.</summary>
		protected virtual bool CanClickButton
		{
			get { return true; }
		}

		/// <summary>True while the mouse is pressed on the button and over it.</summary>
		protected bool IsButtonDown
		{
			get
			{
				ControlUIElementBase root = this.Root;
				return this.pressed && null != root && this.IsSelfOrAncestorOf( root.HotElement );
			}
		}

		/// <summary>True while the mouse is over the button.</summary>
		protected bool IsHot
		{
			get
			{
				ControlUIElementBase root = this.Root;
				return null != root && this.IsSelfOrAncestorOf( root.HotElement );
			}
		}

		private bool IsSunken
		{
			get { return this.IsButtonDown || CheckState.Unchecked != this.checkState; }
		}

		/// <summary>Draws the themed button face; false when visual styles are off (then the plain layers are drawn).</summary>
		protected virtual bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			if ( !XPThemes.IsAppThemed )
				return false;
			if ( Alpha.Transparent == drawParams.AppearanceData.ThemedElementAlpha && !this.IsHot && !this.IsSunken )
				return true;
			PushButtonState state = !this.Enabled ? PushButtonState.Disabled :
				this.IsSunken ? PushButtonState.Pressed : this.IsHot ? PushButtonState.Hot : PushButtonState.Normal;
			try { ButtonRenderer.DrawButton( drawParams.Graphics, this.Rect, state ); }
			catch ( InvalidOperationException ) { return false; }
			return true;
		}

		/// <summary>Defaults: Control back colour, ControlText (GrayText when disabled), ControlDark border.</summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				appearance.BackColor = SystemColors.Control;
			if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				appearance.ForeColor = this.Enabled ? SystemColors.ControlText : SystemColors.GrayText;
			if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
				appearance.BorderColor = SystemColors.ControlDark;
			requestedProps &= ~( AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.BorderColor );
		}

		/// <summary>Fills the face: darker while pressed, tinted while checked; a toolbar button only when hot or sunken.</summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			if ( UIElementButtonStyle.NextWinXPToolbarButton == this.ButtonStyle && !this.IsHot && !this.IsSunken )
				return;
			Color color = drawParams.AppearanceData.BackColor;
			if ( this.IsButtonDown )
				color = Blend( color, SystemColors.ControlDark, 0.4f );
			else if ( CheckState.Unchecked != this.checkState )
				color = Blend( color, SystemColors.Highlight, 0.3f );
			DrawUtility.FillBackground( ref drawParams, this.Rect, color );
		}

		/// <summary>Draws the border of the button style, sunken while pressed or checked.</summary>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			if ( UIElementButtonStyle.NextWinXPToolbarButton == this.ButtonStyle && !this.IsHot && !this.IsSunken )
				return;
			DrawUtility.DrawBorder( ref drawParams, this.Rect, this.BorderStyle, this.IsSunken );
		}

		internal override void DrawLayers( ref UIElementDrawParams drawParams )
		{
			if ( !this.DrawTheme( ref drawParams ) )
				base.DrawLayers( ref drawParams );
		}

		/// <summary>Presses an enabled button (left mouse) and takes the mouse.</summary>
		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			if ( 0 != ( e.Button & MouseButtons.Left ) && this.Enabled )
			{
				this.pressed = true;
				captureMouseForElement = this;
				this.Invalidate();
			}
			return true;
		}

		internal override void OnMouseReleased()
		{
			this.pressed = false;
			this.Invalidate();
		}

		/// <summary>Flips a toggle's check state and calls ButtonClick, when enabled and CanClickButton allows.</summary>
		protected override void OnClick()
		{
			if ( !this.Enabled || !this.CanClickButton )
				return;
			if ( UIElementButtonType.ToggleButton == this.buttonType )
				this.CheckState = CheckState.Checked == this.checkState ? CheckState.Unchecked : CheckState.Checked;
			this.ButtonClick();
		}

		private static Color Blend( Color color, Color with, float amount )
		{
			if ( color.IsEmpty )
				color = SystemColors.Control;
			return Color.FromArgb( color.A,
				(int)( color.R + ( with.R - color.R ) * amount ),
				(int)( color.G + ( with.G - color.G ) * amount ),
				(int)( color.B + ( with.B - color.B ) * amount ) );
		}
	}

	#endregion ButtonUIElementBase

	#region ImageAndTextButtonUIElement

	/// <summary>A button that draws its Image and Text by the appearance's alignment.</summary>
	public class ImageAndTextButtonUIElement : ButtonUIElementBase
	{
		/// <summary>Creates the button under the parent.</summary>
		public ImageAndTextButtonUIElement( UIElement parent, UIElementButtonType buttonType ) : base( parent )
		{
			this.ButtonType = buttonType;
			this.Text = string.Empty;
		}

		/// <summary>The text.</summary>
		public string Text { get; set; }

		/// <summary>The image (null: none).</summary>
		public Image Image { get; set; }

		/// <summary>When the image is scaled to the button.</summary>
		public ScaleImage ScaleImage { get; set; }

		/// <summary>True places image and text together as one block by the text alignment; false places each by its own alignment.</summary>
		public bool UseTextPlacement { get; set; }

		/// <summary>Draws the image and text.</summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			base.DrawForeground( ref drawParams );
			this.DrawImageAndText( ref drawParams );
		}

		/// <summary>Draws the themed face, then the image and text.</summary>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			if ( !base.DrawTheme( ref drawParams ) )
				return false;
			this.DrawImageAndText( ref drawParams );
			return true;
		}

		private void DrawImageAndText( ref UIElementDrawParams drawParams )
		{
			AppearanceData a = drawParams.AppearanceData;
			Rectangle area = this.RectInsideBorders;
			area.Inflate( -1, -1 );
			if ( this.IsButtonDown )
				area.Offset( 1, 1 );
			Image image = this.Image;
			string text = this.Text ?? string.Empty;
			Size imageSize = null == image ? Size.Empty : this.GetImageSize( image.Size, area.Size );

			if ( this.UseTextPlacement && null != image )
			{
				Size textSize = 0 == text.Length ? Size.Empty : Size.Ceiling( drawParams.Graphics.MeasureString( text, drawParams.Font ) );
				int gap = 0 == text.Length ? 0 : 2;
				Size block = new Size( imageSize.Width + gap + textSize.Width, Math.Max( imageSize.Height, textSize.Height ) );
				Rectangle blockRect = DrawUtility.Align( area, block, a.TextHAlign, a.TextVAlign, HAlign.Center, VAlign.Middle );
				this.DrawImage( ref drawParams, image, DrawUtility.Align( blockRect, imageSize, HAlign.Left, VAlign.Middle, HAlign.Left, VAlign.Middle ) );
				Rectangle textRect = new Rectangle( blockRect.X + imageSize.Width + gap, blockRect.Y, textSize.Width + 1, blockRect.Height );
				DrawUtility.DrawText( ref drawParams, text, textRect, HAlign.Left, VAlign.Middle, HAlign.Left, VAlign.Middle );
				return;
			}
			if ( null != image )
				this.DrawImage( ref drawParams, image, DrawUtility.Align( area, imageSize, a.ImageHAlign, a.ImageVAlign, HAlign.Center, VAlign.Middle ) );
			DrawUtility.DrawText( ref drawParams, text, area, a.TextHAlign, a.TextVAlign, HAlign.Center, VAlign.Middle );
		}

		private Size GetImageSize( Size size, Size space )
		{
			if ( ScaleImage.Never == this.ScaleImage || size.Width <= 0 || size.Height <= 0 ||
				( ScaleImage.OnlyWhenNeeded == this.ScaleImage && size.Width <= space.Width && size.Height <= space.Height ) )
				return size;
			float scale = Math.Min( (float)space.Width / size.Width, (float)space.Height / size.Height );
			return new Size( Math.Max( 1, (int)( size.Width * scale ) ), Math.Max( 1, (int)( size.Height * scale ) ) );
		}

		private void DrawImage( ref UIElementDrawParams drawParams, Image image, Rectangle rect )
		{
			if ( this.Enabled )
				drawParams.Graphics.DrawImage( image, rect );
			else
				ControlPaint.DrawImageDisabled( drawParams.Graphics, image, rect.X, rect.Y, drawParams.AppearanceData.BackColor );
		}
	}

	#endregion ImageAndTextButtonUIElement

	#region TextUIElement

	/// <summary>An element that draws a text (wrapped) in its rectangle.</summary>
	public class TextUIElement : UIElement
	{
		/// <summary>Creates the text element under the parent.</summary>
		public TextUIElement( UIElement parent, string text ) : base( parent )
		{
			this.Text = text;
		}

		/// <summary>The text.</summary>
		public string Text { get; set; }

		/// <summary>Horizontal alignment (Default: the appearance's, else left).</summary>
		public HAlign TextHAlign { get; set; }

		/// <summary>Vertical alignment (Default: the appearance's, else top).</summary>
		public VAlign TextVAlign { get; set; }

		/// <summary>Draws the text.</summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			AppearanceData a = drawParams.AppearanceData;
			HAlign h = HAlign.Default != this.TextHAlign ? this.TextHAlign : a.TextHAlign;
			VAlign v = VAlign.Default != this.TextVAlign ? this.TextVAlign : a.TextVAlign;
			DrawUtility.DrawText( ref drawParams, this.Text, this.RectInsideBorders, h, v, HAlign.Left, VAlign.Top );
		}
	}

	#endregion TextUIElement
}
