/*
 * A rounded gesture area that draws a centered, localized prompt, or a not-available message when
 * ink recognition is unavailable. Its appearance is resolved entirely by the owning panel.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Remoting;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.Ink;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// UI Element for gesture recognition.
	/// </summary>
	public class GesturePanelUIElement : RoundedRectUIElement
	{
		public GesturePanelUIElement(UIElement parent)
			: base(parent)
		{
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			base.DrawForeground(ref drawParams);

			Rectangle rText = RectInsideBorders;

			string sText;
            if (UltraPenInputPanel.IsInkRecognitionAvailable)
                sText = SR.GetString("InkArea_GesturePanel");
            else
                sText = SR.GetString("GesturePanel_RecognitionNotAvailable");
            
			// Centering example: in a 100 px wide area, 40 px of text starts 30 px in.
			Size szText = drawParams.Graphics.MeasureString(sText, drawParams.Font).ToSize();
			drawParams.Graphics.DrawString(sText, drawParams.Font, drawParams.TextBrush,
				rText.X + ((rText.Width - szText.Width) / 2),
				rText.Y + ((rText.Height - szText.Height) / 2));
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Without a panel nothing is resolved; the base resolution is not called in either
			// branch.
			if (UltraPenInputPanel == null)
				return;

			UltraPenInputPanel.ResolveGesturePanelAppearance(ref appearance, ref requestedProps);
		}

		internal UltraPenInputPanelBase UltraPenInputPanel
		{
			get
			{
				return Control as UltraPenInputPanelBase;
			}
		}
	}
}
