using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Ink
{
	#region TextAreaUIElement Class

	/// <summary>
	/// <see cref="UIElement"/> that provides a rounded rectangle border and contains the <see cref="TextEditorUIElement"/> or <see cref="MaskEditorUIElement"/> and <see cref="ToolbarAreaUIElement"/> elements that use handwriting recognition to input ink as text.
	/// </summary>
	/// <remarks>
	/// <para class="body">The <b>TextAreaUIElement</b> is a rounded rectangle border drawn around the ink collection <see cref="TextEditorUIElement"/> or <see cref="MaskEditorUIElement"/> and the <see cref="ToolbarAreaUIElement"/>.</para>
	/// <para class="body">The <b>TextAreaUIElement</b> supports border styling.</para>
	/// </remarks>
	public class TextAreaUIElement : RoundedRectUIElement
	{
		#region Private Vars

		private AccessibleObject accessibleObject;

		#endregion //Private Vars

		#region Constructor

		/// <summary>
		/// Creates an instance of the TextAreaUIElement
		/// </summary>
		/// <param name="parent">The parent element.</param>
		internal TextAreaUIElement(UIElement parent) : base(parent)
		{}

		#endregion Constructor

		#region Base Class Overrides

			#region InitAppearance

		/// <summary>
		/// Called to resolve the appearance for an element.
		/// </summary>
		/// <param name="appearance">Appearance structure to be initialized</param>
		/// <param name="requestedProps">Bitflags indicating which properties are required.</param>
		protected override void InitAppearance(
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Without an owning UltraPenInputPanelBase there is nothing to resolve against, so the
			// appearance is left unchanged.
			if ( this.UltraPenInputPanel == null )
				return;

			// The panel resolves the appearance, so border and colour styling of this area are all
			// controlled through the control.
			this.UltraPenInputPanel.ResolveTextAreaAppearance( ref appearance, ref requestedProps );
		}
			#endregion //InitAppearance

			#region IsAccessibleElement
		/// <summary>
		/// Specifies whether the element will be hooked up to expose accessible features. An element for which this property returns true is required to have an implementation of the AccessibilityInstance property. A check if the removeForAccessibleChildElements flag is set to false.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get
			{
				// Always true, so AccessibilityInstance below must be able to return an object for
				// this element.
				return true;
			}
		}
			#endregion IsAccessibleElement

			#region AccessibilityInstance

		/// <summary>
		/// Gets the AccessibleObject assigned to the element.
		/// </summary>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				// Created lazily on first request and then cached, so accessibility tools see the
				// same object on every call.
				if ( accessibleObject == null )
				{
					// This dereferences UltraPenInputPanel without a null check, so the element
					// must be hosted in an UltraPenInputPanelBase before accessibility is queried.
					accessibleObject = this.UltraPenInputPanel.CreateAccessibilityInstance( this );
				}

				return accessibleObject;
			}
		}

			#endregion //AccessibilityInstance

			#region PositionChildElements
		/// <summary>
		/// Called to position child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Position the TextEditorUIElement
			// -----------------------------------------------------
			TextEditorUIElement textEditorUIElement = (TextEditorUIElement)ExtractExistingElement( 
				this.ChildElements, typeof( TextEditorUIElement ), false );

			// The rect is set only when the editor element is first created; later layout passes
			// only dirty its children, so size changes to the editor take effect only on a newly
			// created element.
			if (null == textEditorUIElement)
			{
				textEditorUIElement = new TextEditorUIElement( this );
				// Width fits exactly the visible cells, e.g. 10 cells of width 20 give 200 pixels,
				// while the height is the fixed TEXTEDITOR_SIZE height.
				Size clientVisibleCharsSize = new Size( this.TextEditor.MaxVisibleCharacterCells * this.TextEditor.CharacterSize.Width, UltraPenInputPanelBase.TEXTEDITOR_SIZE.Height );
				textEditorUIElement.Rect = new Rectangle( UltraPenInputPanelBase.TEXTEDITOR_LOCATION, clientVisibleCharsSize );
				this.ChildElements.Add( textEditorUIElement );
			}
			else
				// make sure its positioned correctly the rect is already set to something
				textEditorUIElement.DirtyChildElements();

			// Position the ToolbarAreaUIElement
			// -----------------------------------------------------
			ToolbarAreaUIElement toolbarAreaUIElement = (ToolbarAreaUIElement)ExtractExistingElement( 
				this.ChildElements, typeof( ToolbarAreaUIElement ), false );

			// As with the editor, the toolbar area gets its fixed location and size only when it
			// is created.
			if (null == toolbarAreaUIElement)
			{
				toolbarAreaUIElement = new ToolbarAreaUIElement( this );
				toolbarAreaUIElement.Rect = new Rectangle( UltraPenInputPanelBase.TOOLBARAREA_LOCATION, UltraPenInputPanelBase.TOOLBARAREA_SIZE );
				this.ChildElements.Add( toolbarAreaUIElement );
			}
			else
				// make sure its positioned correctly the rect is already set to something
				toolbarAreaUIElement.DirtyChildElements();
		}
			#endregion //PositionChildElements

		#endregion //Base Class Overrides

		#region Properties

			#region Private Properties

		internal TextEditor TextEditor
		{
			get
			{
				return this.UltraPenInputPanel.TextEditor;
			}
		}
		internal UltraPenInputPanelBase UltraPenInputPanel
		{
			get
			{
				// Null when the hosting control is not an UltraPenInputPanelBase; the members that
				// use it depend on that control type.
				return this.Control as UltraPenInputPanelBase;
			}
		}

			#endregion //Private Properties

		#endregion //Properties
	}

	#endregion //TextAreaUIElement Class
}
