// Stand-in for the outside UI element framework that Infragistics.Win.Ink builds on, written from its
// callers only: the element tree (UIElement, its collection), the root bound to a control and the
// accessible object of an element.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region UIElement

	/// <summary>A rectangle of a control that lays out, draws and answers the mouse for itself and its child elements.</summary>
	public abstract class UIElement : IDisposable
	{
		#region Fields

		/// <summary>The parent element (null for the root).</summary>
		protected internal UIElement parentElement;

		/// <summary>The child elements, null until first used; set it to null and ChildElements starts a fresh collection.</summary>
		protected internal UIElementsCollection childElementsCollection;

		private Rectangle rect;
		private bool childrenDirty = true;
		private bool disposed;

		#endregion Fields

		#region Constructor

		/// <summary>Creates an element under the given parent (the parent adds it to its ChildElements).</summary>
		protected UIElement( UIElement parent )
		{
			this.parentElement = parent;
		}

		#endregion Constructor

		#region Properties

		/// <summary>The parent element.</summary>
		public UIElement Parent
		{
			get { return this.parentElement; }
		}

		/// <summary>The element's rectangle in client coordinates of the control; setting it dirties the child elements.</summary>
		public Rectangle Rect
		{
			get { return this.rect; }
			set
			{
				this.rect = value;
				this.DirtyChildElements();
			}
		}

		/// <summary>Rect less the border width of BorderStyle.</summary>
		public Rectangle RectInsideBorders
		{
			get
			{
				Rectangle r = this.rect;
				int width = DrawUtility.GetBorderWidth( this.BorderStyle );
				r.Inflate( -width, -width );
				return r;
			}
		}

		/// <summary>The child elements (created on first use).</summary>
		public UIElementsCollection ChildElements
		{
			get
			{
				if ( null == this.childElementsCollection )
					this.childElementsCollection = new UIElementsCollection( this );
				return this.childElementsCollection;
			}
		}

		/// <summary>The control hosting the element tree (from the root element), or null.</summary>
		public Control Control
		{
			get
			{
				UIElement element = this;
				while ( null != element.parentElement )
					element = element.parentElement;
				ControlUIElementBase root = element as ControlUIElementBase;
				return null == root ? null : root.control;
			}
		}

		/// <summary>The object the element stands for.</summary>
		public object PrimaryContext { get; set; }

		/// <summary>Gives the tooltip text shown while the mouse rests over the element.</summary>
		public IToolTipItem ToolTipItem { get; set; }

		/// <summary>True once the element is disposed.</summary>
		public bool Disposed
		{
			get { return this.disposed; }
		}

		/// <summary>The border drawn by DrawBorders and left out by RectInsideBorders.</summary>
		public virtual UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.None; }
		}

		/// <summary>False hides the element and its children: they are neither laid out, drawn nor hit.</summary>
		public virtual bool IsElementDrawn
		{
			get { return true; }
		}

		/// <summary>True when the element is exposed to accessibility clients through AccessibilityInstance.</summary>
		public virtual bool IsAccessibleElement
		{
			get { return false; }
		}

		/// <summary>The accessible object of the element.</summary>
		public virtual AccessibleObject AccessibilityInstance
		{
			get { return null; }
		}

		/// <summary>The selectable item the element stands for, or null.</summary>
		public virtual ISelectableItem SelectableItem
		{
			get { return null; }
		}

		/// <summary>Whether the element takes input; by default that of its parent or control.</summary>
		public virtual bool Enabled
		{
			get
			{
				if ( null != this.parentElement )
					return this.parentElement.Enabled;
				Control control = this.Control;
				return null == control || control.Enabled;
			}
		}

		/// <summary>The area of the element: clipping and drawing follow it. Rect by default.</summary>
		public virtual Region Region
		{
			get { return new Region( this.rect ); }
		}

		/// <summary>True clips the element and its children to Region while drawing.</summary>
		protected virtual bool ClipSelf
		{
			get { return false; }
		}

		/// <summary>True when the element wants to know that the mouse rests over it.</summary>
		protected virtual bool WantsMouseHoverNotification
		{
			get { return false; }
		}

		#endregion Properties

		#region Methods

		/// <summary>Returns the context of the given type: the PrimaryContext, else (if asked) one of an ancestor.</summary>
		public virtual object GetContext( Type type, bool checkParentElementContexts )
		{
			if ( null != this.PrimaryContext && ( null == type || type.IsInstanceOfType( this.PrimaryContext ) ) )
				return this.PrimaryContext;
			if ( checkParentElementContexts && null != this.parentElement )
				return this.parentElement.GetContext( type, true );
			return null;
		}

		/// <summary>Marks the element and its descendants for PositionChildElements before the next draw.</summary>
		public void DirtyChildElements()
		{
			this.childrenDirty = true;
			if ( null != this.childElementsCollection )
			{
				foreach ( UIElement child in this.childElementsCollection.ToArray() )
					child.DirtyChildElements();
			}
		}

		/// <summary>Lays out the element (if dirty) and then its drawn descendants.</summary>
		public void VerifyChildElements()
		{
			if ( this.disposed || !this.IsElementDrawn )
				return;
			if ( this.childrenDirty )
			{
				this.childrenDirty = false;
				this.PositionChildElements();
			}
			if ( null != this.childElementsCollection )
			{
				foreach ( UIElement child in this.childElementsCollection.ToArray() )
					child.VerifyChildElements();
			}
		}

		/// <summary>Invalidates the control at the element's Rect.</summary>
		public void Invalidate()
		{
			Control control = this.Control;
			if ( null != control && !control.IsDisposed && !this.rect.IsEmpty )
				control.Invalidate( this.rect );
		}

		/// <summary>The deepest drawn element under the point (this or a descendant), or null.</summary>
		public UIElement ElementFromPoint( Point point )
		{
			if ( this.disposed || !this.IsElementDrawn )
				return null;
			bool inside = this.rect.Contains( point );
			if ( !inside && this.ClipSelf )
				return null;
			if ( null != this.childElementsCollection )
			{
				for ( int i = this.childElementsCollection.Count - 1; i >= 0; i-- )
				{
					UIElement hit = this.childElementsCollection[i].ElementFromPoint( point );
					if ( null != hit )
						return hit;
				}
			}
			return inside ? this : null;
		}

		/// <summary>Disposes the element (once): OnDispose, then the child elements.</summary>
		public void Dispose()
		{
			if ( this.disposed )
				return;
			this.disposed = true;
			this.OnDispose();
			if ( null != this.childElementsCollection )
			{
				foreach ( UIElement child in this.childElementsCollection.ToArray() )
					child.Dispose();
			}
		}

		/// <summary>
		/// Returns the first element of the collection of the given type (exactly, or a derived one), null for a
		/// null collection. A detached collection (one that is no longer an element's ChildElements) loses the
		/// match, so a layout can recycle old children; in an element's live ChildElements it stays in place.
		/// </summary>
		public static UIElement ExtractExistingElement( UIElementsCollection elements, Type type, bool exactType )
		{
			return Extract( elements, type, exactType, false, null );
		}

		/// <summary>As ExtractExistingElement, matching only an element whose PrimaryContext equals the context.</summary>
		public static UIElement ExtractExistingElement( UIElementsCollection elements, Type type, bool exactType, object context )
		{
			return Extract( elements, type, exactType, true, context );
		}

		private static UIElement Extract( UIElementsCollection elements, Type type, bool exactType, bool useContext, object context )
		{
			if ( null == elements )
				return null;
			for ( int i = 0; i < elements.Count; i++ )
			{
				UIElement element = elements[i];
				if ( ( exactType ? element.GetType() == type : type.IsInstanceOfType( element ) ) &&
					( !useContext || object.Equals( element.PrimaryContext, context ) ) )
				{
					if ( !elements.IsLive )
						elements.RemoveAt( i );
					return element;
				}
			}
			return null;
		}

		#endregion Methods

		#region Virtual Methods

		/// <summary>Creates and positions the child elements; called before drawing when the element is dirty.</summary>
		protected virtual void PositionChildElements()
		{
		}

		/// <summary>Resolves the appearance used to draw the element.</summary>
		protected virtual void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
		}

		/// <summary>Called before the element's appearance is resolved and it is drawn.</summary>
		protected virtual void OnBeforeDraw()
		{
		}

		/// <summary>Fills Rect with the back colour (a gradient to BackColor2 when BackGradientStyle says so).</summary>
		protected virtual void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			DrawUtility.FillBackground( ref drawParams, this.rect, drawParams.AppearanceData.BackColor );
		}

		/// <summary>Draws the appearance's ImageBackground stretched over Rect.</summary>
		protected virtual void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			Image image = drawParams.AppearanceData.ImageBackground;
			if ( null != image )
				drawParams.Graphics.DrawImage( image, this.rect );
		}

		/// <summary>Draws the border of BorderStyle in the appearance's border colour.</summary>
		protected virtual void DrawBorders( ref UIElementDrawParams drawParams )
		{
			DrawUtility.DrawBorder( ref drawParams, this.rect, this.BorderStyle, false );
		}

		/// <summary>Draws the content of the element; nothing by default.</summary>
		protected virtual void DrawForeground( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>Called on a mouse press over the element; true when handled (else the parent is asked).</summary>
		protected virtual bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			return false;
		}

		/// <summary>Called when a left press and release both happen over the element.</summary>
		protected virtual void OnClick()
		{
		}

		/// <summary>Called once when the element is disposed.</summary>
		protected virtual void OnDispose()
		{
		}

		#endregion Virtual Methods

		#region Drawing and mouse (used by the root)

		/// <summary>Draws the element's own layers.</summary>
		internal virtual void DrawLayers( ref UIElementDrawParams drawParams )
		{
			this.DrawBackColor( ref drawParams );
			this.DrawImageBackground( ref drawParams );
			this.DrawBorders( ref drawParams );
			this.DrawForeground( ref drawParams );
		}

		internal void DrawElement( Graphics g, DrawCache cache, ref AppearanceData parentAppearance, Rectangle invalidRect )
		{
			if ( this.disposed || !this.IsElementDrawn )
				return;
			bool clip = this.ClipSelf;
			if ( clip && !this.rect.IntersectsWith( invalidRect ) )
				return;

			this.OnBeforeDraw();
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requested = AppearancePropFlags.AllRender;
			this.InitAppearance( ref appearance, ref requested );
			if ( appearance.ForeColor.IsEmpty )
				appearance.ForeColor = parentAppearance.ForeColor;
			if ( null == appearance.FontData.Name )
				appearance.FontData.Name = parentAppearance.FontData.Name;
			if ( appearance.FontData.SizeInPoints <= 0 )
				appearance.FontData.SizeInPoints = parentAppearance.FontData.SizeInPoints;

			System.Drawing.Drawing2D.GraphicsState state = g.Save();
			try
			{
				if ( clip )
				{
					using ( Region region = this.Region )
						g.IntersectClip( region );
				}
				UIElementDrawParams drawParams = new UIElementDrawParams( g, appearance, cache );
				this.DrawLayers( ref drawParams );

				if ( null != this.childElementsCollection )
				{
					foreach ( UIElement child in this.childElementsCollection.ToArray() )
						child.DrawElement( g, cache, ref appearance, invalidRect );
				}
			}
			finally
			{
				g.Restore( state );
			}
		}

		/// <summary>Offers the press to this element, then to its ancestors until one handles it; returns the element that owns the press.</summary>
		internal UIElement RouteMouseDown( MouseEventArgs e )
		{
			UIElement capture = null;
			UIElement element = this;
			while ( null != element && !element.OnMouseDown( e, false, ref capture ) )
				element = element.parentElement;
			return capture ?? element ?? this;
		}

		internal void RouteClick()
		{
			if ( !this.disposed )
				this.OnClick();
		}

		/// <summary>Called on the element that owns the press when the mouse is released.</summary>
		internal virtual void OnMouseReleased()
		{
		}

		internal bool IsSelfOrAncestorOf( UIElement element )
		{
			for ( ; null != element; element = element.parentElement )
			{
				if ( element == this )
					return true;
			}
			return false;
		}

		/// <summary>The nearest element (this or an ancestor) that has a ToolTipItem.</summary>
		internal UIElement ToolTipElement
		{
			get
			{
				for ( UIElement element = this; null != element; element = element.parentElement )
				{
					if ( null != element.ToolTipItem )
						return element;
				}
				return null;
			}
		}

		/// <summary>The root element of the tree.</summary>
		internal ControlUIElementBase Root
		{
			get
			{
				UIElement element = this;
				while ( null != element.parentElement )
					element = element.parentElement;
				return element as ControlUIElementBase;
			}
		}

		#endregion Drawing and mouse (used by the root)
	}

	#endregion UIElement

	#region UIElementsCollection

	/// <summary>The ordered child elements of an element (drawn first to last, hit last to first).</summary>
	public class UIElementsCollection : IEnumerable
	{
		private readonly ArrayList list = new ArrayList();
		private readonly UIElement owner;

		internal UIElementsCollection( UIElement owner )
		{
			this.owner = owner;
		}

		/// <summary>Number of elements.</summary>
		public int Count
		{
			get { return this.list.Count; }
		}

		/// <summary>The element at the index.</summary>
		public UIElement this[int index]
		{
			get { return (UIElement)this.list[index]; }
		}

		/// <summary>Appends the element unless it is already in the collection.</summary>
		public void Add( UIElement element )
		{
			if ( null != element && !this.list.Contains( element ) )
				this.list.Add( element );
		}

		/// <summary>Removes the element if present.</summary>
		public void Remove( UIElement element )
		{
			this.list.Remove( element );
		}

		/// <summary>Enumerates the elements.</summary>
		public IEnumerator GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		internal void RemoveAt( int index )
		{
			this.list.RemoveAt( index );
		}

		internal UIElement[] ToArray()
		{
			return (UIElement[])this.list.ToArray( typeof( UIElement ) );
		}

		/// <summary>True while this is the ChildElements of its owner.</summary>
		internal bool IsLive
		{
			get { return null != this.owner && this.owner.childElementsCollection == this; }
		}
	}

	#endregion UIElementsCollection

	#region ControlUIElementBase

	/// <summary>
	/// The root element bound to a control: it keeps Rect equal to the client area, lays the tree out and draws
	/// it on Paint, routes the mouse to the element under the pointer and shows element tooltips.
	/// </summary>
	public class ControlUIElementBase : UIElement
	{
		internal Control control;
		private UIElement mouseDownElement;
		private UIElement hotElement;
		private UIElement tipElement;
		private ToolTip toolTip;
		private Timer hoverTimer;

		/// <summary>Binds the root element to the control.</summary>
		public ControlUIElementBase( Control control ) : base( null )
		{
			this.control = control;
			this.Rect = control.ClientRectangle;
			this.hoverTimer = new Timer();
			this.hoverTimer.Interval = SystemInformation.MouseHoverTime > 0 ? SystemInformation.MouseHoverTime : 400;
			this.hoverTimer.Tick += new EventHandler( this.OnHoverTimerTick );
			control.Paint += new PaintEventHandler( this.OnControlPaint );
			control.Resize += new EventHandler( this.OnControlResize );
			control.MouseDown += new MouseEventHandler( this.OnControlMouseDown );
			control.MouseUp += new MouseEventHandler( this.OnControlMouseUp );
			control.MouseMove += new MouseEventHandler( this.OnControlMouseMove );
			control.MouseLeave += new EventHandler( this.OnControlMouseLeave );
			control.Disposed += new EventHandler( this.OnControlDisposed );
		}

		/// <summary>Lays out the dirty elements and draws the tree into the graphics.</summary>
		public void Draw( Graphics graphics, Rectangle invalidRect )
		{
			if ( this.Rect != this.control.ClientRectangle )
				this.Rect = this.control.ClientRectangle;
			this.VerifyChildElements();
			AppearanceData parent = new AppearanceData();
			parent.ForeColor = this.control.ForeColor;
			parent.FontData.Name = this.control.Font.Name;
			parent.FontData.SizeInPoints = this.control.Font.SizeInPoints;
			using ( DrawCache cache = new DrawCache() )
				this.DrawElement( graphics, cache, ref parent, invalidRect );
		}

		/// <summary>The element under the mouse, or null.</summary>
		internal UIElement HotElement
		{
			get { return this.hotElement; }
		}

		private void OnControlPaint( object sender, PaintEventArgs e )
		{
			this.Draw( e.Graphics, e.ClipRectangle );
		}

		private void OnControlResize( object sender, EventArgs e )
		{
			this.Rect = this.control.ClientRectangle;
			this.control.Invalidate();
		}

		private void OnControlMouseDown( object sender, MouseEventArgs e )
		{
			this.HideToolTip();
			UIElement hit = this.ElementFromPoint( e.Location );
			this.mouseDownElement = null == hit ? null : hit.RouteMouseDown( e );
		}

		private void OnControlMouseUp( object sender, MouseEventArgs e )
		{
			UIElement down = this.mouseDownElement;
			this.mouseDownElement = null;
			if ( null == down )
				return;
			down.OnMouseReleased();
			UIElement hit = this.ElementFromPoint( e.Location );
			if ( MouseButtons.Left == e.Button && down.IsSelfOrAncestorOf( hit ) )
				down.RouteClick();
		}

		private void OnControlMouseMove( object sender, MouseEventArgs e )
		{
			UIElement hit = this.ElementFromPoint( e.Location );
			if ( hit != this.hotElement )
			{
				UIElement oldButton = NearestButton( this.hotElement );
				this.hotElement = hit;
				UIElement newButton = NearestButton( hit );
				if ( oldButton != newButton )
				{
					if ( null != oldButton )
						oldButton.Invalidate();
					if ( null != newButton )
						newButton.Invalidate();
				}
			}

			UIElement tip = null == hit ? null : hit.ToolTipElement;
			if ( tip != this.tipElement )
			{
				this.HideToolTip();
				this.tipElement = tip;
				if ( null != tip && null == this.mouseDownElement )
					this.hoverTimer.Start();
			}
		}

		private void OnControlMouseLeave( object sender, EventArgs e )
		{
			UIElement oldButton = NearestButton( this.hotElement );
			this.hotElement = null;
			if ( null != oldButton )
				oldButton.Invalidate();
			this.HideToolTip();
			this.tipElement = null;
		}

		private void OnHoverTimerTick( object sender, EventArgs e )
		{
			this.hoverTimer.Stop();
			UIElement element = this.tipElement;
			if ( null == element || element.Disposed || null == element.ToolTipItem || this.control.IsDisposed )
				return;
			string text = element.ToolTipItem.GetToolTipText( element );
			if ( string.IsNullOrEmpty( text ) )
				return;
			if ( null == this.toolTip )
				this.toolTip = new ToolTip();
			Point p = this.control.PointToClient( Control.MousePosition );
			this.toolTip.Show( text, this.control, p.X, p.Y + 20, 5000 );
		}

		private void HideToolTip()
		{
			this.hoverTimer.Stop();
			if ( null != this.toolTip && !this.control.IsDisposed )
				this.toolTip.Hide( this.control );
		}

		private void OnControlDisposed( object sender, EventArgs e )
		{
			this.hoverTimer.Dispose();
			if ( null != this.toolTip )
				this.toolTip.Dispose();
			this.Dispose();
		}

		private static UIElement NearestButton( UIElement element )
		{
			while ( null != element && !( element is ButtonUIElementBase ) )
				element = element.Parent;
			return element;
		}
	}

	#endregion ControlUIElementBase

	#region Interfaces

	/// <summary>Gives the tooltip text of an element.</summary>
	public interface IToolTipItem
	{
		/// <summary>The tooltip text for the element (null or empty shows none).</summary>
		string GetToolTipText( UIElement element );
	}

	/// <summary>An item that can be selected.</summary>
	public interface ISelectableItem
	{
		/// <summary>True when the item can be selected.</summary>
		bool IsSelectable { get; }
		/// <summary>True when the item is selected.</summary>
		bool IsSelected { get; }
		/// <summary>True when the item can be dragged.</summary>
		bool IsDraggable { get; }
		/// <summary>True when the item is a tab stop.</summary>
		bool IsTabStop { get; }
	}

	#endregion Interfaces

	#region UIElementAccessibleObject

	/// <summary>
	/// Accessible object of an element: its Bounds are the element's Rect on screen, its Parent the nearest
	/// accessible ancestor's object (or the control's) and its children the accessible child elements.
	/// </summary>
	public class UIElementAccessibleObject : AccessibleObject
	{
		private readonly UIElement element;
		private readonly AccessibleRole role;
		private string name;

		/// <summary>Creates the accessible object of the element.</summary>
		public UIElementAccessibleObject( UIElement element, AccessibleRole role, string name )
		{
			this.element = element;
			this.role = role;
			this.name = name;
		}

		/// <summary>The element represented.</summary>
		public UIElement UIElement
		{
			get { return this.element; }
		}

		/// <summary>The role given at creation.</summary>
		public override AccessibleRole Role
		{
			get { return this.role; }
		}

		/// <summary>The name given at creation.</summary>
		public override string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>The element's Rect in screen coordinates (empty while hidden).</summary>
		public override Rectangle Bounds
		{
			get
			{
				Control control = this.element.Control;
				if ( null == control || !control.IsHandleCreated || !this.element.IsElementDrawn )
					return Rectangle.Empty;
				return control.RectangleToScreen( this.element.Rect );
			}
		}

		/// <summary>The nearest accessible ancestor's object, else the control's.</summary>
		public override AccessibleObject Parent
		{
			get
			{
				for ( UIElement parent = this.element.Parent; null != parent; parent = parent.Parent )
				{
					if ( parent.IsAccessibleElement && null != parent.AccessibilityInstance )
						return parent.AccessibilityInstance;
				}
				Control control = this.element.Control;
				return null == control ? null : control.AccessibilityObject;
			}
		}

		/// <summary>Invisible while hidden, unavailable while disabled, selectable when the element has a SelectableItem.</summary>
		public override AccessibleStates State
		{
			get
			{
				AccessibleStates states = AccessibleStates.None;
				if ( !this.element.IsElementDrawn )
					states |= AccessibleStates.Invisible;
				if ( !this.element.Enabled )
					states |= AccessibleStates.Unavailable;
				if ( null != this.element.SelectableItem )
					states |= AccessibleStates.Selectable;
				return states;
			}
		}

		/// <summary>Number of accessible child elements.</summary>
		public override int GetChildCount()
		{
			return GetAccessibleChildren( this.element ).Length;
		}

		/// <summary>The accessible object of the child at the index.</summary>
		public override AccessibleObject GetChild( int index )
		{
			AccessibleObject[] children = GetAccessibleChildren( this.element );
			return index >= 0 && index < children.Length ? children[index] : null;
		}

		/// <summary>
		/// The accessible objects of the element's accessible child elements; a child that is not accessible is
		/// passed through to its own children.
		/// </summary>
		public static AccessibleObject[] GetAccessibleChildren( UIElement element )
		{
			ArrayList list = new ArrayList();
			Collect( element, list );
			return (AccessibleObject[])list.ToArray( typeof( AccessibleObject ) );
		}

		private static void Collect( UIElement element, ArrayList list )
		{
			if ( null == element.childElementsCollection )
				return;
			foreach ( UIElement child in element.childElementsCollection.ToArray() )
			{
				AccessibleObject accessible = child.IsAccessibleElement ? child.AccessibilityInstance : null;
				if ( null != accessible )
					list.Add( accessible );
				else
					Collect( child, list );
			}
		}
	}

	#endregion UIElementAccessibleObject
}
