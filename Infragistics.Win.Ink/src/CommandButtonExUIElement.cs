/*
 * Two button elements for the pen input panel; each reads its CommandButtonDescriptor from
 * PrimaryContext, finds its panel by casting the owning Control, and passes clicks to the panel's
 * ProcessButtonClick. CommandButtonExUIElement paints its own captions over the base foreground or
 * theme. When the key is shifted it centers the shifted caption; otherwise it shows the shifted
 * caption toward the upper left and the unshifted one toward the lower right.
 * CommandButtonUIElement relies on its image-and-text base, setting Text and modifier-key
 * CheckState in OnBeforeDraw and enabling edit commands from the editor's state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Remoting;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.IGControls;
using Infragistics.Win.Ink;

namespace Infragistics.Win.Ink
{
	// Contains extended drawing code for a CommandButtonUIElement.
	internal class CommandButtonExUIElement : ButtonUIElementBase
	{
		/// <summary>Creates a new CommandButtonExUIElement object and initializes it.</summary>
		internal CommandButtonExUIElement(
			UIElement parentElement, UIElementButtonType buttonType,
			CommandButtonDescriptor commandButtonDescriptor)
			: base(parentElement)
		{			
			// The CommandButtonDescriptor property reads the descriptor back from PrimaryContext,
			// so it is null until this assignment has run.
			ButtonType = buttonType;
			PrimaryContext = commandButtonDescriptor;
		}

		protected override bool ButtonClick()
		{
			// The panel carries out whatever command the descriptor names; this element only
			// forwards the click.
			UltraPenInputPanel.ProcessButtonClick(CommandButtonDescriptor);

			return true;
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			base.DrawForeground(ref drawParams);

			// Captions are drawn after the base foreground so they lie on top of it.
			DrawButtonText(drawParams);
		}

		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
            bool success = base.DrawTheme(ref drawParams);

			// Captions are also drawn over the themed rendering, and the base result is passed
			// back unchanged.
			DrawButtonText(drawParams);

			return success;
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            // A default is applied only when the property is requested and not already set;
            // clearing its bit removes it from what the base call still has to resolve.
            if ((requestedProps & AppearancePropFlags.FontName) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontName))
			{
				appearance.FontData.Name = DEFAULT_FONTNAME;

                requestedProps &= ~AppearancePropFlags.FontName;
			}

            if ((requestedProps & AppearancePropFlags.FontSizeInPoints) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontSizeInPoints))
			{
				float fSize;
				// With fontSize at its Small default this yields 8 points; any other size yields
				// 10.
				if (fontSize == CommandButtonFontSize.Small)
					fSize = 8;
				else
					fSize = 10;

				appearance.FontData.SizeInPoints = fSize;

                requestedProps &= ~AppearancePropFlags.FontSizeInPoints;
			}

			base.InitAppearance(ref appearance, ref requestedProps);
        }

		public override bool IsAccessibleElement
		{
			get
			{
				return true;
			}
		}

		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				// The panel creates the accessible object on first request, and the same instance
				// is returned afterward.
				if (accessibleObject == null)
					accessibleObject = UltraPenInputPanel.CreateAccessibilityInstance(this);
				return accessibleObject;
			}
		}

		/// <summary>
		/// Measures both captions with the current font and places them inside the borders. In the
		/// shifted state only the shifted caption is drawn, centered; otherwise both captions are
		/// drawn, split around the container's center.
		/// </summary>
		private void DrawButtonText(UIElementDrawParams drawParams)
		{
            Size sTextShifted;
            Size sTextUnshifted;
            
            sTextShifted = drawParams.Graphics.MeasureString(
				CommandButtonDescriptor.TextShifted,
                drawParams.Font).ToSize();
            sTextUnshifted = drawParams.Graphics.MeasureString(
				CommandButtonDescriptor.TextUnshifted,
                drawParams.Font).ToSize();

            Rectangle rContainer = RectInsideBorders;
            RectangleF rTextForDraw;

			if (UltraPenInputPanel.IsKeyShifted(CommandButtonDescriptor.Key))
			{
                rTextForDraw = new RectangleF(rContainer.Location, sTextShifted);
                // Example: a 40x40 container at the origin with a 10x12 caption gives an offset of
                // (15,14), with integer division dropping halves.
                rTextForDraw.Offset((rContainer.Width - sTextShifted.Width) / 2, (rContainer.Height - sTextShifted.Height) / 2);
				drawParams.Graphics.DrawString(
					CommandButtonDescriptor.TextShifted,
					drawParams.Font,
					drawParams.TextBrush,
					rTextForDraw);
            }
            else
            {
                rTextForDraw = new RectangleF(new Point(0,0), sTextShifted);
                // The first caption's right edge ends at the horizontal center; with 40x40 and
                // 10x12 this gives X = 20 - 10 = 10, and Y likewise 20 - 12 = 8.
                rTextForDraw.X = rContainer.X + ((rContainer.Width / 2) - sTextShifted.Width);
                // On narrow buttons X falls left of the border; for example, width 16 gives 8 - 10
                // = -2, which is clamped to 1 px inside. Y is kept at least 2 px inside in the
                // same way.
                if (rTextForDraw.X < (rContainer.X + 1))
                    rTextForDraw.X = rContainer.X + 1;
                rTextForDraw.Y = rContainer.Y + ((rContainer.Height / 2) - sTextShifted.Height);
                if (rTextForDraw.Y < (rContainer.Y + 2))
                    rTextForDraw.Y = rContainer.Y + 2;

				drawParams.Graphics.DrawString(
					CommandButtonDescriptor.TextShifted,
					drawParams.Font,
					drawParams.TextBrush,
					rTextForDraw);

                rTextForDraw = new RectangleF(new Point(0, 0), sTextUnshifted);
                // The unshifted caption starts at the container's center; a 40x40 container at the
                // origin puts it at (20,20).
                rTextForDraw.X = rContainer.X + (rContainer.Width / 2);
                // Right and Bottom here use the unshifted size. A caption passing the right edge
                // is set flush right, and one passing the bottom is lifted to end 3 px above it.
                if (rTextForDraw.Right > rContainer.Right)
                    rTextForDraw.X = rContainer.Right - sTextUnshifted.Width;
                rTextForDraw.Y = rContainer.Y + (rContainer.Height / 2);
                if (rTextForDraw.Bottom > rContainer.Bottom)
                    rTextForDraw.Y = rContainer.Bottom - sTextUnshifted.Height - 3;
				drawParams.Graphics.DrawString(
					CommandButtonDescriptor.TextUnshifted,
					drawParams.Font,
					drawParams.TextBrush,
					rTextForDraw);
            }
		}

		/// <summary>
		/// Null when PrimaryContext holds something other than a CommandButtonDescriptor.
		/// </summary>
		internal CommandButtonDescriptor CommandButtonDescriptor
		{
			get
			{
				return PrimaryContext as CommandButtonDescriptor;
			}
		}

		/// <summary>
		/// Null when the owning control is not an UltraPenInputPanelBase.
		/// </summary>
		internal UltraPenInputPanelBase UltraPenInputPanel
		{
			get
			{
				return Control as UltraPenInputPanelBase;
			}
		}

		const CommandButtonFontSize DEFAULT_FONTSIZE = CommandButtonFontSize.Small;

        const string DEFAULT_FONTNAME = "Microsoft Sans Serif";

		private AccessibleObject accessibleObject;

		/// <summary>
		/// Read by InitAppearance to pick the point size.
		/// </summary>
		private CommandButtonFontSize fontSize = DEFAULT_FONTSIZE;
    }

    /// <summary>
	/// Derives from ImageAndTextButtonUIElement to allow for a specific set of functionality for the 
    /// pen input panel buttons.
	/// </summary>
    internal class CommandButtonUIElement : ImageAndTextButtonUIElement
	{		
		/// <summary>Creates a new CommandButtonUIElement object and initializes it.</summary>
		internal CommandButtonUIElement(
			UIElement parentElement,
			CommandButtonFontSize fontSize,
			HAlign textHAlign, 
			VAlign textVAlign,            			
			Image image,
			UIElementButtonType buttonType,
			CommandButtonDescriptor commandButtonDescriptor)
			: base(parentElement, buttonType)
		{
			// Each constructor delegates to one Initialize overload; overloads without font or
			// alignment arguments use the class defaults.
			Initialize(fontSize, textHAlign, textVAlign, image, commandButtonDescriptor);
		}

		internal CommandButtonUIElement(
			UIElement parentElement,
			CommandButtonFontSize fontSize,
			HAlign textHAlign, 
			VAlign textVAlign,            
			UIElementButtonType buttonType,
			CommandButtonDescriptor commandButtonDescriptor)
			: base(parentElement, buttonType)
		{
			Initialize(fontSize, textHAlign, textVAlign, commandButtonDescriptor);
		}

		internal CommandButtonUIElement(
			UIElement parentElement, UIElementButtonType buttonType,
			CommandButtonDescriptor commandButtonDescriptor)
			: base(parentElement, buttonType)
		{
			Initialize(DEFAULT_FONTSIZE, DEFAULT_TEXTHALIGN, DEFAULT_TEXTVALIGN, commandButtonDescriptor);
		}

		internal CommandButtonUIElement(
			UIElement parentElement, CommandButtonFontSize fontSize, UIElementButtonType buttonType,
			CommandButtonDescriptor commandButtonDescriptor)
			: base(parentElement, buttonType)
		{
			Initialize(fontSize, DEFAULT_TEXTHALIGN, DEFAULT_TEXTVALIGN, commandButtonDescriptor);
		}

		internal CommandButtonUIElement(
			UIElement parentElement, Image image, UIElementButtonType buttonType, 
			CommandButtonDescriptor commandButtonDescriptor)
			: base(parentElement, buttonType)
		{
			// Image-only buttons get an empty caption and do not use text placement.
			Initialize(image, commandButtonDescriptor);
		}

		protected override bool ButtonClick()
		{	
			// For state buttons the group synchronizes its buttons first, so the panel receives
			// this button's CheckState after that sync.
			if (ButtonType == UIElementButtonType.StateButton)
			{
				if (StateButtonGroup != null)
					StateButtonGroup.SyncButtons(this);

				UltraPenInputPanel.ProcessButtonClick(CommandButtonDescriptor, CheckState);
			}
			else
				UltraPenInputPanel.ProcessButtonClick(CommandButtonDescriptor);
			
			return true;
		}

		protected override bool CanClickButton
		{
			get
			{
				if (ButtonType == UIElementButtonType.StateButton)
				{					
					// Clicking is allowed with no group, and always while the group reports a sync
					// in progress; otherwise the group's CanClickButton decides.
					return (StateButtonGroup == null ||
						(StateButtonGroup != null && StateButtonGroup.ButtonSyncInProgress) ||
						stateButtonGroup.CanClickButton(this));
				}
				return base.CanClickButton;
			}
		}

		public override bool Enabled
		{
			get
			{
				// Undo and Redo follow the editor's CanUndo and CanRedo, Cut and Copy need at
				// least one selected character, Paste follows CanPaste, and Send needs ink
				// recognition; every case still requires base.Enabled.
				switch (CommandButtonDescriptor.Action)
				{
					case CommandButtonAction.Undo:
						return TextEditorBase.CanUndo && base.Enabled;
					case CommandButtonAction.Redo:
						return TextEditorBase.CanRedo && base.Enabled;
					case CommandButtonAction.Cut:
						return TextEditorBase.SelLength > 0 && base.Enabled;
					case CommandButtonAction.Copy:
						return TextEditorBase.SelLength > 0 && base.Enabled;
					case CommandButtonAction.Paste:
						return TextEditorBase.CanPaste && base.Enabled;
					case CommandButtonAction.Send:
						return UltraPenInputPanel.IsInkRecognitionAvailable && base.Enabled;
					default:
						return base.Enabled;
				}
			}
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The stored text alignments, the default font, and a centered image are supplied only
			// where requested and not already set.
			if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
			{
				appearance.TextHAlign = textHAlign;
				
                requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ((requestedProps & AppearancePropFlags.TextVAlign) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
			{
				appearance.TextVAlign = textVAlign;
				
                requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

            if ((requestedProps & AppearancePropFlags.FontName) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontName))
			{
				appearance.FontData.Name = DEFAULT_FONTNAME;

                requestedProps &= ~AppearancePropFlags.FontName;
			}

            if ((requestedProps & AppearancePropFlags.FontSizeInPoints) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontSizeInPoints))
			{
				float fSize;
				// Small maps to 8 points, and anything else maps to 10.
				if (fontSize == CommandButtonFontSize.Small)
					fSize = 8;
				else
					fSize = 10;

				appearance.FontData.SizeInPoints = fSize;
				
                requestedProps &= ~AppearancePropFlags.FontSizeInPoints;
			}

            if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
			{
				appearance.ImageHAlign = HAlign.Center;
				
                requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

            if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
			{
				appearance.ImageVAlign = VAlign.Middle;
				
                requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}

			base.InitAppearance(ref appearance, ref requestedProps);
		}

		protected override void OnBeforeDraw()
		{
			// Text is recomputed before each draw so the caption follows the panel's shift state;
			// only SimulateKey buttons can show the shifted caption.
			if (CommandButtonDescriptor.Role == CommandButtonRole.SimulateKey)
			{
				if (UltraPenInputPanel.IsKeyShifted(CommandButtonDescriptor.Key))
				{
					Text = CommandButtonDescriptor.TextShifted;
				}
				else
				{
					Text = CommandButtonDescriptor.TextUnshifted;
				}
			}
			else
			{
				Text = CommandButtonDescriptor.TextUnshifted;
			}

			if (ButtonType == UIElementButtonType.StateButton)
			{
				// State buttons for Shift, Control, Alt and CapsLock mirror the panel's key state;
				// state buttons for other keys keep their current CheckState.
				switch (CommandButtonDescriptor.Key)
				{
					case Keys.Shift:
						if (UltraPenInputPanel.IsShiftKeyPressed)
							CheckState = CheckState.Checked;
						else
							CheckState = CheckState.Unchecked;
						break;
					case Keys.Control:
						if (UltraPenInputPanel.IsCtrlKeyPressed)
							CheckState = CheckState.Checked;
						else
							CheckState = CheckState.Unchecked;
						break;
					case Keys.Alt:
						if (UltraPenInputPanel.IsAltKeyPressed)
							CheckState = CheckState.Checked;
						else
							CheckState = CheckState.Unchecked;
						break;
					case Keys.CapsLock:
						if (UltraPenInputPanel.IsCapsLockOn)
							CheckState = CheckState.Checked;
						else
							CheckState = CheckState.Unchecked;
						break;
				}
			}
		}

		protected override bool WantsMouseHoverNotification
		{
			get
			{
				return true;
			}
		}

		public override bool IsAccessibleElement
		{
			get
			{
				return true;
			}
		}

		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				if (accessibleObject == null)
					accessibleObject = UltraPenInputPanel.CreateAccessibilityInstance(this);
				return accessibleObject;
			}
		}

		internal CommandButtonDescriptor CommandButtonDescriptor
		{
			get
			{
				return PrimaryContext as CommandButtonDescriptor;
			}
		}

		internal StateButtonGroup StateButtonGroup
		{
			get
			{
				return stateButtonGroup;
			}
			set
			{
				// Assigning a group adds this button to that group's Buttons list; assigning null
				// removes it from the current group's list before the field is cleared.
				if (value == null)
				{
					if (stateButtonGroup != null)
						stateButtonGroup.Buttons.Remove(this);
				}
				else
					value.Buttons.Add(this);

				stateButtonGroup = value;		
			}
		}

		internal TextEditorBase TextEditorBase
		{
			get
			{
				// Read by Enabled to decide whether edit commands are available.
				return UltraPenInputPanel.TextEditorBase;
			}
		}

		internal UltraPenInputPanelBase UltraPenInputPanel
		{
			get
			{
				return Control as UltraPenInputPanelBase;
			}
		}

		/// <summary>Initializes the object.</summary>
		/// <param name="fontSize">Font size.</param>
		/// <param name="textHAlign">Text horizontal alignment.</param>
		/// <param name="textVAlign">Text vertical alignment.</param>
		/// <param name="image">Image.</param>
		/// <param name="commandButtonDescriptor">Command button descriptor.</param>
		public void Initialize(
			CommandButtonFontSize fontSize,
			HAlign textHAlign, 
			VAlign textVAlign, 
			Image image,
			CommandButtonDescriptor commandButtonDescriptor)
		{
			this.fontSize = fontSize;
			this.textHAlign = textHAlign;
			this.textVAlign = textVAlign;
			
			// The image is never scaled, and the panel is set as the button's tooltip item.
			this.Image = image;
			ScaleImage = ScaleImage.Never;
			UseTextPlacement = true;
			
			PrimaryContext = commandButtonDescriptor;
			ToolTipItem = UltraPenInputPanel;
		}

		/// <summary>Initializes the object.</summary>
		/// <param name="fontSize">Font size.</param>
		/// <param name="textHAlign">Text horizontal alignment.</param>
		/// <param name="textVAlign">Text vertical alignment.</param>
		/// <param name="commandButtonDescriptor">Command button descriptor.</param>
		public void Initialize(
			CommandButtonFontSize fontSize, HAlign textHAlign, VAlign textVAlign, 
			CommandButtonDescriptor commandButtonDescriptor)
		{
			this.fontSize = fontSize;
			this.textHAlign = textHAlign;
			this.textVAlign = textVAlign;

			// The text-only overload clears any image left from an earlier initialization.
			this.Image = null;
			UseTextPlacement = true;

			PrimaryContext = commandButtonDescriptor;
			ToolTipItem = UltraPenInputPanel;
		}

		/// <summary>Initializes the object.</summary>
		/// <param name="image">Image.</param>
		/// <param name="commandButtonDescriptor">Command button descriptor.</param>
		public void Initialize(Image image, CommandButtonDescriptor commandButtonDescriptor)
		{
			// The image-only overload clears the caption and turns off text placement.
			Text = string.Empty;
			this.Image = image;
			ScaleImage = ScaleImage.Never;
			UseTextPlacement = false;

			PrimaryContext = commandButtonDescriptor;
			ToolTipItem = UltraPenInputPanel;
		}

		private readonly static HAlign DEFAULT_TEXTHALIGN = HAlign.Center;

		private readonly static VAlign DEFAULT_TEXTVALIGN = VAlign.Middle;

		const CommandButtonFontSize DEFAULT_FONTSIZE = CommandButtonFontSize.Small;

        const string DEFAULT_FONTNAME = "Microsoft Sans Serif";

		private AccessibleObject accessibleObject;

		private HAlign textHAlign = DEFAULT_TEXTHALIGN;

		private VAlign textVAlign = DEFAULT_TEXTVALIGN;

		private CommandButtonFontSize fontSize = DEFAULT_FONTSIZE;

		/// <summary>
		/// Stays null until assigned through the StateButtonGroup setter.
		/// </summary>
		private StateButtonGroup stateButtonGroup = null;
	}
}
