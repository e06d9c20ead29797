/*
 * A toolbar-style button for one recognized Segment. On click, it selects the segment and opens a
 * correction menu. The menu lists a case-toggled form of the text, the ink's top recognition
 * string, and up to five recognizer alternates. Next comes an owner-drawn preview of the segment's
 * ink when the panel has a renderer, then Delete and Rewrite. Each item's MergeOrder tags its
 * kind, and OnMenuItemClick dispatches on that tag.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Remoting;
using System.Security.Permissions;
using System.Windows.Forms;
using Microsoft.Ink;
using Infragistics.Shared;
using Infragistics.Win.Ink;
using Infragistics.Win.IGControls;

namespace Infragistics.Win.Ink
{
	/// <summary>
	/// UI Element created by UltraPenInputPanel for a segment.
	/// </summary>
	public class CorrectionButtonUIElement : ImageAndTextButtonUIElement
	{
		/// <summary>
		/// These values are stored in MenuItem.MergeOrder as item-kind tags and read back in
		/// OnMenuItemClick.
		/// </summary>
		internal const int MENUITEM_ALTERNATE				= 1;
		internal const int MENUITEM_REWRITE_RESPEAK			= 2;
		internal const int MENUITEM_DELETE					= 3;
		/// <summary>
		/// The maximum number of alternates requested from the recognizer.
		/// </summary>
		internal const int NUMBER_OF_ALTERNATES_TO_DISPLAY	= 5;

		private AccessibleObject accessibleObject;
		/// <summary>
		/// The menu from the latest click, kept so the next click can dispose it.
		/// </summary>
		private ContextMenu correctionMenu;

		internal CorrectionButtonUIElement(
			UIElement parentElement, Image image, UIElementButtonType buttonType, Segment segment)
			: base(parentElement, buttonType)
		{
			Text = string.Empty;
			Image = image;
			ScaleImage = ScaleImage.Never;
			UseTextPlacement = false;

			PrimaryContext = segment;
			ToolTipItem = UltraPenInputPanel;
		}

		protected override bool ButtonClick()
		{
			// position of the cursor in text has to be set to the segment position,
			// so that we don't get intersecting selections when we set selection for
			// this segment.
			Segment.Select();
		
			MenuItem menuItem;
			// The previous click's menu has closed by now; it and its items are released here.
			if (correctionMenu != null)
				correctionMenu.Dispose();
			ContextMenu menu = correctionMenu = new IGContextMenu();
			// Records strings already shown so each appears once; Hashtable.Add throws on a
			// duplicate key, which the ContainsKey checks below prevent.
			Hashtable menuStrings = new Hashtable(6);

			string sAlternateString;
			// Toggles the case of the first character: "hello" gives "Hello" and "Hello" gives
			// "hello". A caseless first character, as in "1abc", leaves the text unchanged.
			if (Segment.Text.Substring(0, 1).ToUpper() != Segment.Text.Substring(0, 1))
				sAlternateString = Segment.Text.Substring(0, 1).ToUpper() + Segment.Text.Substring(1);
			else
				sAlternateString = Segment.Text.Substring(0, 1).ToLower() + Segment.Text.Substring(1);
			menuItem = new MenuItem(CleanText(sAlternateString));
			menuItem.MergeOrder = MENUITEM_ALTERNATE;
			menuItem.Click += new EventHandler(OnMenuItemClick);
			menu.MenuItems.Add(menuItem);
			menuStrings.Add(sAlternateString, null);

			// Start with the original recognition result of the segment.
			if ((Segment.Ink != null) &&
				(Segment.Ink.CustomStrokes["Main"] != null) &&
				(Segment.Ink.CustomStrokes["Main"].RecognitionResult != null))
			{
				string s = Segment.Ink.CustomStrokes["Main"].RecognitionResult.TopString;
				// Strings equal to the segment text ignoring case are skipped, as are strings
				// already listed; that second check is case-sensitive.
				if (string.Compare(s, Segment.Text, true) != 0 &&
					menuStrings.ContainsKey(s) == false)
				{
					// add a menuitem
					menuItem = new MenuItem(CleanText(s));
					menuItem.MergeOrder = MENUITEM_ALTERNATE;
					menuItem.Click += new EventHandler(OnMenuItemClick);
					menu.MenuItems.Add(menuItem);
					menuStrings.Add(s, null);
				}				

				// Add the top alternate up to NUMBER_OF_ALTERNATES_TO_DISPLAY
				// on the segment strokes		
				Microsoft.Ink.Strokes strokes = Segment.Ink.CustomStrokes["Main"];
				// The alternates span the whole top string, from index 0 through its length.
				RecognitionAlternates alternates = strokes.RecognitionResult.GetAlternatesFromSelection(
					0, strokes.RecognitionResult.TopString.Length, NUMBER_OF_ALTERNATES_TO_DISPLAY);
				if (alternates != null && alternates.Count > 0)
				{
					foreach (Microsoft.Ink.RecognitionAlternate a in alternates)
					{
						if (string.Compare(a.ToString(), Segment.Text, true) != 0 &&
							menuStrings.ContainsKey(a.ToString()) == false)
						{
							// add a menuitem
							menuItem = new MenuItem(CleanText(a.ToString()));
							menuItem.MergeOrder = MENUITEM_ALTERNATE;
							menuItem.Click += new EventHandler(OnMenuItemClick);
							menu.MenuItems.Add(menuItem);
							menuStrings.Add(a.ToString(), null);
						}
					}
				}
			}

			// The preview needs the panel's collector and renderer and at least one stroke in the
			// "Main" collection.
			if (UltraPenInputPanel.InkCollector != null &&
				UltraPenInputPanel.InkCollector.Renderer != null &&
				Segment.Ink != null &&
				Segment.Ink.CustomStrokes["Main"] != null &&
				Segment.Ink.CustomStrokes["Main"].Count > 0)
			{
				// add an owner-drawn item showing the segment's ink
				menuItem = new MenuItem("-");

				// The handlers size and paint this item. It gets no Click handler and keeps
				// MergeOrder 0, which OnMenuItemClick does not handle.
				menuItem.OwnerDraw = true;
				menuItem.MeasureItem += new MeasureItemEventHandler(OnMeasureInkMenuItem);
				menuItem.DrawItem += new DrawItemEventHandler(OnDrawInkMenuItem);
				menu.MenuItems.Add(menuItem);
			}

			// Delete and Rewrite
			menuItem = new MenuItem(SR.GetString("CorrectionMenu_Delete"));
			menuItem.MergeOrder = MENUITEM_DELETE;
			menuItem.Click += new EventHandler(OnMenuItemClick);
			menu.MenuItems.Add(menuItem);

			menuItem = new MenuItem(SR.GetString("CorrectionMenu_Rewrite"));
			menuItem.MergeOrder = MENUITEM_REWRITE_RESPEAK;
			menuItem.Click += new EventHandler(OnMenuItemClick);
			menu.MenuItems.Add(menuItem);

			menuStrings.Clear();

			// The menu opens at the button's bottom-right corner, in panel coordinates.
			menu.Show(UltraPenInputPanel, new Point(Rect.Right, Rect.Bottom));

			return true;
		}

		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				return UIElementButtonStyle.NextWinXPToolbarButton;
			}
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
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

			// Don't alpha blend the themed element.
			appearance.ThemedElementAlpha = Alpha.Transparent;

			// The image background is only resolved when it has been set explicitly.
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageBackground))
				requestedProps &= ~AppearancePropFlags.ImageBackground;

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
				if (accessibleObject == null)
					accessibleObject = UltraPenInputPanel.CreateAccessibilityInstance(this);
				return accessibleObject;
			}
		}


		internal void Initialize(Segment segment)
		{
			PrimaryContext = segment;
		}

		/// <summary>
		/// Windows Forms shows a MenuItem whose text is exactly "-" as a separator, so a lone
		/// hyphen gets a trailing space; OnMenuItemClick strips it back.
		/// </summary>
		private string CleanText(string text)
		{
			if (string.Compare(text, "-", true) == 0)
				return "- ";
			else
				return text;
		}

		internal Segment Segment
		{
			get
			{
				return PrimaryContext as Segment;
			}
		}

		internal TextEditor TextEditor
		{
			get
			{
				return UltraPenInputPanel.TextEditor;
			}
		}

		internal UltraPenInputPanelBase UltraPenInputPanel
		{
			get
			{
				return Control as UltraPenInputPanelBase;
			}
		}

		private void OnDrawInkMenuItem(object sender, DrawItemEventArgs e)
		{
			// background
			e.Graphics.FillRectangle(SystemBrushes.Menu, e.Bounds);

			// Top and Bottom borders
			e.Graphics.DrawLine(
				SystemPens.ControlDark,
				new Point(e.Bounds.Left, e.Bounds.Top), new Point(e.Bounds.Right, e.Bounds.Top));
			e.Graphics.DrawLine(
				SystemPens.ControlDark,
				new Point(e.Bounds.Left, e.Bounds.Bottom - 1), new Point(e.Bounds.Right, e.Bounds.Bottom - 1));

			// OK, time to actually draw.
			Rectangle rInkBounds = UltraPenInputPanel.InkSpaceRectToPixelRect(
				Segment.Ink.CustomStrokes["Main"].GetBoundingBox());
			// The factors fit the ink into the item with 20 px horizontal and 6 px vertical slack;
			// for example, 200x24 bounds and 90x18 px ink give 2 and 1.
			float fXFactor = (float)(e.Bounds.Width - 20) / rInkBounds.Width;
			float fYFactor = (float)(e.Bounds.Height - 6) / rInkBounds.Height;
			Renderer renderer = new Renderer();

			// The ink's top-left goes 5 px right of and 3 px below the item's corner, converted to
			// ink space for the renderer.
			Point pNewOrigin = new Point(e.Bounds.X+5, e.Bounds.Y+3);
			renderer.PixelToInkSpace(e.Graphics, ref pNewOrigin);

			// Translate by the existing offset
			Point pExistingOffset = new Point(-rInkBounds.X, -rInkBounds.Y);
			renderer.PixelToInkSpace(e.Graphics, ref pExistingOffset);
			// The move cancels the ink's own offset, then adds the new origin divided by each
			// factor so that it lands at the inset once scaled.
			renderer.Move(pExistingOffset.X + (pNewOrigin.X / fXFactor), pExistingOffset.Y + (pNewOrigin.Y / fYFactor));

			renderer.Scale(fXFactor, fYFactor);

			DrawingAttributes menuAttributes = new DrawingAttributes();
			foreach (Stroke stroke in Segment.Ink.CustomStrokes["Main"]) 
			{
				renderer.Draw(e.Graphics, stroke, menuAttributes);
			}
		}

		private void OnMeasureInkMenuItem(object sender, MeasureItemEventArgs e)
		{
			// The preview row is 4 px taller than one editor character.
			e.ItemHeight = TextEditor.CharacterSize.Height + 4;
		}


		private void OnMenuItemClick(object sender, System.EventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			if (menuItem != null)
			{
				switch (menuItem.MergeOrder)
				{
					case MENUITEM_ALTERNATE:
						string sAlternate;
						// Reverses CleanText so that "- " is applied as "-".
						if (string.Compare(menuItem.Text, "- ", true) == 0 )
							sAlternate = "-";
						else
							sAlternate = menuItem.Text;
						TextEditor.AssignAlternateTextToSegment(Segment, sAlternate);
						break;
					case MENUITEM_DELETE:
						// Delete empties the editor's currently selected text.
						TextEditor.SelText = string.Empty;
						break;
					case MENUITEM_REWRITE_RESPEAK:
						break;
				}
			}
		}
	}
}
