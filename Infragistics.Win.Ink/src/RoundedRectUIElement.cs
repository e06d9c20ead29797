/*
 * An abstract base that fills the background through the base element, then strokes an antialiased
 * rounded border. It reports the same rounded path as its Region, with ClipSelf on. Subclasses may
 * change the corner radius and border color, or turn the border off.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// Draws a rounded rect surface.
	/// </summary>
	public abstract class RoundedRectUIElement : UIElement
	{
		public RoundedRectUIElement(UIElement parent)
			: base(parent)
		{
		}

		protected override bool ClipSelf
		{
			get
			{
				return true;
			}
		}

		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			base.DrawBackColor(ref drawParams);

			if (DrawRoundedBorders)
			{
				Rectangle rect = Rect;
				// Shrinking by 1 keeps the path's right and bottom edges on the last pixel inside
				// Rect.
				rect.Width -= 1;
				rect.Height -= 1;

                GraphicsPath drawBorderPath = DrawUtility.GetRoundedRectPath(rect, CornerRadius);

				SmoothingMode saveSmoothing = drawParams.Graphics.SmoothingMode;
				drawParams.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

				Color borderColor = BorderColor;
				// The border color falls back from the override to the appearance border color,
				// then to the back color.
				if (borderColor == Color.Empty)
					borderColor = drawParams.AppearanceData.BorderColor;
				if (borderColor == Color.Empty)
					borderColor = drawParams.AppearanceData.BackColor;
				Pen p = drawParams.GetPen(DrawCache.PenType.Default, borderColor);

				// Clip outside our rect to avoid drawing the outer left and top borders.
				Region saveRegion = drawParams.Graphics.Clip;
				drawParams.Graphics.SetClip(Rect);
				drawParams.Graphics.DrawPath(p, drawBorderPath);
			
				// Restores the clip and smoothing so later drawing in the same Graphics is
				// unaffected.
				drawParams.Graphics.Clip = saveRegion;
				saveRegion.Dispose();
				drawParams.Graphics.SmoothingMode = saveSmoothing;
				drawBorderPath.Dispose();
			}
		}

		public override Region Region
		{
			get
			{
				Rectangle rect = Rect;
				rect.Width -= 1;
				rect.Height -= 1;

                GraphicsPath drawBorderPath = DrawUtility.GetRoundedRectPath(rect, CornerRadius);

				// A new Region is built on each call and handed to the caller; the path is
				// disposed once the region exists.
				Region region = new Region(drawBorderPath);
				drawBorderPath.Dispose();

				return region;
			}
		}

		protected virtual Color BorderColor
		{
			get
			{
				return Color.Empty;
			}
		}

		protected virtual int CornerRadius
		{
			get
			{
				return 7;
			}
		}

		protected virtual bool DrawRoundedBorders
		{
			get
			{
				return true;
			}
		}
	}
}
