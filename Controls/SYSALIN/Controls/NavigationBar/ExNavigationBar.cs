using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using SYSALIN.Controls.NavigationBar.Design;


namespace SYSALIN.Controls.NavigationBar
{
	/// <summary>
	/// Summary description for ExNavigationBar.
	/// </summary>
	/// 
	[ToolboxBitmap(typeof(ExNavigationBar), "SYSALIN.Controls.NavigationBar.ExNavigationBar.bmp")]	
	[Designer(typeof(ExNavigationBarDesigner))]
	public class ExNavigationBar : System.Windows.Forms.ContainerControl
	{
		//the default height of a panel
		private const int PANEL_HEIGHT=32;
		//the height of the footer-panels
		private const int FOOTER_HEIGHT=32;
		//the default height of the header
		public const int HEADER_HEIGHT=24;
		//the height of the splitter (between panels and footer)
		private const int SPLITTER_HEIGHT=6;
		//the width of a footer-panel
		private const int FOOTER_PANEL_WIDTH=24;
		//the width of the control, when collapsed
		private const int NON_EXPANDED_WIDTH=36;
		//the size of the expansion-indicator-rectangle
		private const int EXPANSIONRECT_SIZE=18;


		#region misc
		private System.ComponentModel.IContainer components;
		#endregion

		#region vars

		private ExNavigationPanel _selectedPanel;//the selected panel
		private ExNavigationPanel _hoveredPanel;//the panel, the mouse is moved over
		
		
		#region bounding-rects
		private System.Drawing.Rectangle _splitterRect;//this rect is used to track if the user has moved the splitter
		private System.Drawing.Rectangle _footerRect;
		#endregion


		private bool _splitterDown;//if the mouse has pressed on the splitter
		private bool _mouseDown;//if the mouse is pressend (the left button)
		private int _panelsVisible;//how many panels are visible, when expanded
		private NavigationBarRendererBase _renderer;
		private System.Drawing.Point currentMousePos;
		private NavigationBarForm formCollapsedArea = null;
		#endregion
		private System.Drawing.Rectangle _expansionRect;
		private System.Drawing.Rectangle _headerRect;
		private bool _expansionIndicatorHover;
		private bool _showExpandsionIndicator;
		/// <summary>
		/// If the splitter is locked or not
		/// </summary>
		bool splitterLocked=false;		
		//the width of the control, when expanded
		private int originalWidth;

		#region public functions
		#region constructor/destructor
		public ExNavigationBar()
		{
			this._showExpandsionIndicator=true;
			this.isExpanded=true;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.formCollapsedArea=new NavigationBarForm();
			this.formCollapsedArea.Visible = false;
			this.formCollapsedArea.NavigationBar = this;

			this._expansionRect = new Rectangle();
			this._headerRect = new Rectangle();

			//redraw when resized, this is quite important!!!
			
			this.SetStyle(ControlStyles.ResizeRedraw,true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer,true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint,true);

			SYSALIN.Controls.Grid.LicenseCheck.Check();
		}		
		#endregion
		#region creation/serialisation
		protected override ControlCollection CreateControlsInstance() 
		{
			return new ExNavigationPanelControlCollection(this);
		}
		#endregion
		#region painting
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;

			g.Clear(this.BackColor);

			//this needs to get called first to have the correct bounds
			this.ComputeBounds();

			//draw the border
			this.DrawBorder(g);

			//draw the header
			this.DrawHeader(g);
			//draw the splitter (resize-panel-handle)
			if(this.Expanded)
				this.DrawSplitter(g);
			//draw footer
			this.DrawFooter(g);
			//draw the panels
			this.DrawAllPanels(g);
			//draw the selected panel (if expanded)
			this.DrawSelectedPanel(g);
		}

		#endregion
		#region bounds
		private void ComputeBounds() 
		{
			//calc the expansion-indicator rectangle
			if(this._showExpandsionIndicator) 
			{
				this._expansionRect.X = this.Width-EXPANSIONRECT_SIZE - 3;
				this._expansionRect.Y = 3;
				this._expansionRect.Width = EXPANSIONRECT_SIZE;
				this._expansionRect.Height = EXPANSIONRECT_SIZE;
			} 
			else 
			{
				this._expansionRect = Rectangle.Empty;
			}

			//set the header-rect
			this._headerRect.X = 1;
			this._headerRect.Y = 1;
			this._headerRect.Width = this.Width - 1 ;
			this._headerRect.Height = NavigationBar.ExNavigationBar.HEADER_HEIGHT;
		}
		#endregion
		#region draw part

		private void DrawHeader(Graphics g) 
		{
			if(this.SelectedPanel == null)
			{
				return;
			}

			this.Renderer.DrawHeader(g,this._headerRect,this.SelectedPanel.Text,this.Expanded);

			if(this._showExpandsionIndicator) 
			{
				this.Renderer.DrawExpansionIndicator(g,this._headerRect,this.Expanded,this._expansionRect,this._expansionIndicatorHover);			
			}
		}

		private void DrawSplitter(Graphics g) 
		{
			//compute the exact size
			int ph = this.PanelsVisible * ExNavigationBar.PANEL_HEIGHT;
			int y = this.Height-(FOOTER_HEIGHT + ExNavigationBar.SPLITTER_HEIGHT + ph) + 1;
			this._splitterRect = new Rectangle(1,y,this.Width-2,ExNavigationBar.SPLITTER_HEIGHT);


			//draw it
			this.Renderer.DrawSplitter(g,this._splitterRect,this.Expanded);
		}

		private void DrawFooter(Graphics g) 
		{

			int y = this.Height - ExNavigationBar.FOOTER_HEIGHT+1;

			this._footerRect = new Rectangle(1,y,this.Width-2,FOOTER_HEIGHT-2);
			this.Renderer.DrawFooter(g,_footerRect);
		}
		#endregion
		#region events
		protected override void OnMouseDown(MouseEventArgs e) 
		{
			//set the flag
			this._mouseDown = true;
			
			//first check if the splitter is pressed down (only when expanded)
			if(this.Expanded) 
			{
				
				this._splitterDown = this._splitterRect.Contains(e.Location);
			} 
			else 
			{
				//might be the selected panel (only in collapsed mode

				if(this.SelectedPanel != null) 
				{
					if(this.SelectedPanel.Bounds.Contains(currentMousePos)) 
					{
						this.ShowForm();
					}
				}

			}

			//only if the splitter wasn't down
			if(!this._splitterDown && this._hoveredPanel != null)
				this.SelectedPanel = this._hoveredPanel;


			//toggle the expansion state, if the indicator is hovered
			if(this._expansionIndicatorHover) 
			{
				this.Expanded = !this.Expanded;
			}


			base.OnMouseDown (e);
		}

		internal void ShowForm() 
		{
			if(this.formCollapsedArea.Visible==false) 
			{

				Rectangle formLocationRect = this.SelectedPanel.RectangleToScreen(this.SelectedPanel.DisplayRectangle);

				this.formCollapsedArea.Width = this.originalWidth;
				this.formCollapsedArea.Height = this.SelectedPanel.Bounds.Height - 4;
				this.formCollapsedArea.SetDesktopLocation(formLocationRect.Location.X + this.Width -2,formLocationRect.Location.Y + 2);
				this.formCollapsedArea.TopMost = true;
				
				if(this.SelectedPanel.Controls.Count > 0)
					this.formCollapsedArea.Controls.Add(this.SelectedPanel.Controls[0]);
				
				this.formCollapsedArea.Visible = true;
				this.formCollapsedArea.Show();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			this._mouseDown = false;
			this._splitterDown = false;
			this.Cursor = Cursors.Default;

			base.OnMouseUp (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			this.currentMousePos = e.Location;
			//check if the splitter was dragged
			if(this._splitterDown && !this.SplitterLocked) 
			{
				//make sure this is the right splitter (the mouse may be outside)
				
				if(e.Y > (this._splitterRect.Y + this._splitterRect.Height + ( ExNavigationBar.PANEL_HEIGHT / 2))) 
				{
					this.PanelsVisible -=1;
					
					return;
				} 
				else if(e.Y < (this._splitterRect.Y - (ExNavigationBar.PANEL_HEIGHT / 2))) 
				{
					this.PanelsVisible +=1;
					return;
				}

				
			} 
			else 
			{

				this._splitterDown = false;
				this.Cursor = Cursors.Default;
				
				//mask the splitter as hot
				if(!this.SplitterLocked && this._splitterRect.Contains(e.Location))				
				{
					//set the cursor type
					if(this.Expanded)
						this.Cursor = Cursors.SizeNS;

					//re-draw if a panel WAS hovered
					if(this._hoveredPanel != null)
						this.Invalidate();

					//reset the hovered-panel
					this._hoveredPanel = null;
					return;
				}
				

				//set the hovered panel
				
				ExNavigationPanel np = this.GetPanelFromPoint(e.Location);
				//if set, redraw
				if(np != null)
				{
					if(this._hoveredPanel != np)
					{
						this._hoveredPanel = np;
						this.Refresh();
						return ;
					}
				}
				else
				{
					if(this._hoveredPanel != null)
						this.Invalidate();

					this._hoveredPanel = null;				

					//check if the Expansion-indicator is hovered
					if(this._headerRect.Contains(e.Location)) 
					{
						bool expansionRectContains = this._expansionRect.Contains(e.Location);
						if(expansionRectContains != this._expansionIndicatorHover) 
						{	
							this._expansionIndicatorHover = expansionRectContains ;
							this.Invalidate(this._expansionRect, false);
						}
					}
					
					//redraw if the panel is collapsed
					if(!this.Expanded)
						this.Refresh();
				}
			}		


			
		}
		#endregion

		/// <summary>
		/// Hide the form if it is visible
		/// </summary>
		internal void HideForm() 
		{
			if(this.formCollapsedArea.Visible)
			{
				if(this.formCollapsedArea.Controls.Count > 0)
					this.SelectedPanel.Controls.Add(this.formCollapsedArea.Controls[0]);
				this.formCollapsedArea.Visible = false;
			}
		}

		#region events: mouse leave
		protected override void OnMouseLeave(EventArgs e)
		{
			this._expansionIndicatorHover = false;
			this.currentMousePos = Point.Empty;
			
			this.Invalidate();
			//remove hover
			this._hoveredPanel = null;
			this._splitterDown = false;
			this.Cursor = Cursors.Default;

			base.OnMouseLeave (e);
		}
		#endregion

		public ExNavigationPanel GetPanelFromPoint(Point p) 
		{			
			Rectangle rect;
			foreach(Control c in this.Controls) 
			{
				ExNavigationPanel panel = (ExNavigationPanel)c;

				rect = panel.RectItem;
				if(rect.Contains(p))
					return panel;
			}

			return null;
		}


		private void DrawSelectedPanel(Graphics g) 
		{
			//hide any controls but the shown panel (hiding and showing it again on each paint
			//would invalidate the bar and paint it without end)
			foreach(Control c in this.Controls) 
			{
				if(c != this.SelectedPanel || !this.Expanded)
					c.Visible = false;
			}
			
			ExNavigationPanel selectedPanel = this.SelectedPanel;
			
			if(selectedPanel != null) 
			{
				//compute the rectangle of that panel

				int footerY = this.Expanded ? this.PanelsVisible * ExNavigationBar.PANEL_HEIGHT :ExNavigationBar.PANEL_HEIGHT * this.Controls.Count - ExNavigationBar.SPLITTER_HEIGHT;
					
				selectedPanel.Bounds = new Rectangle(1,NavigationBar.ExNavigationBar.HEADER_HEIGHT+1,this.Width-2,this.Height-NavigationBar.ExNavigationBar.PANEL_HEIGHT-NavigationBar.ExNavigationBar.HEADER_HEIGHT - ExNavigationBar.SPLITTER_HEIGHT-footerY);
				
				if(this.Expanded) 
				{
									
					selectedPanel.Visible = true;
					selectedPanel.BackColor = this.Renderer.PanelBackColor;
					selectedPanel.Refresh();
				}		
				else 
				{
					bool isMouseOver = selectedPanel.Bounds.Contains(this.currentMousePos);
					this.Renderer.DrawCollapsedArea(g,selectedPanel.Bounds,selectedPanel,isMouseOver,this._mouseDown);
				}

			}
		}
		private void DrawAllPanels(Graphics g) 
		{
			//the number of panels in the footer
			int numPanelsInFooter=0;

			//draw the grip: from the bottom to the top
			for(int i=this.Controls.Count-1;i>=0;i--) 
			{
				ExNavigationPanel panel = this.Controls[i] as ExNavigationPanel;
				if(this.Expanded && panel.InFooter) {
					continue;
				}
				//compute the rectangle

				int panelYPos = this.Height -(FOOTER_HEIGHT + ExNavigationBar.PANEL_HEIGHT* (i+1)) + 1;

				Rectangle rectItem = new Rectangle(1,panelYPos,this.Width-2,PANEL_HEIGHT);

				//save the rectangle in our panel
				panel.RectItem = rectItem;

				
				//let the renderer do the real painting!

				this.Renderer.DrawPanel(g,panel,this._hoveredPanel,this._selectedPanel,this.Expanded);
				
			}



			//paint the footer items
			if(this.Expanded) 
			{
				foreach(ExNavigationPanel panel in this.Controls) 
				{
					if(!panel.InFooter)
						continue;

					//computze the real rect
					numPanelsInFooter++;
					int pPosY = this.Height - ExNavigationBar.FOOTER_HEIGHT + 2;
					int pPosX = this.Width - ExNavigationBar.FOOTER_PANEL_WIDTH * numPanelsInFooter - 1;
					
					Rectangle rectItem = new Rectangle(pPosX,pPosY,ExNavigationBar.FOOTER_PANEL_WIDTH,ExNavigationBar.FOOTER_HEIGHT-3);
					panel.RectItem = rectItem;

					//do the painting, yo
					this.Renderer.DrawPanel(g,panel,this._hoveredPanel,this._selectedPanel,this.Expanded);
				}
			}
		}

		#region resizing
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			//force the width in collapsed mode!
			if(this.Expanded) 
			{
				this.originalWidth = this.Width;
			} 
			else 
			{
				this.Width = ExNavigationBar.NON_EXPANDED_WIDTH;
			}
			//force entire redraw
			this.Invalidate();
			
		}
		private void DrawBorder(Graphics g) 
		{
			using(Pen borderPen = new Pen(this.Renderer.BorderColor,1))
			{
				g.DrawRectangle(borderPen,new Rectangle(0,0,this.Width-1,this.Height-1));
			}
		}
		#endregion
		#region handle created
		protected override void OnHandleCreated(EventArgs e)
		{
			
			base.OnHandleCreated (e);
		}
		#endregion

		#region properties
		/// <summary>
		/// Gets or sets the selected panel
		/// </summary>
		[
		Category("ExNavigationBar"), 
		Description("Gets or sets the selected panel")
		]
		public ExNavigationPanel SelectedPanel 
		{
			get 
			{	
				return this._selectedPanel;
			}
			set 
			{
				this._selectedPanel = value;
				//the selected panel has changed: refresh again
				this.Invalidate();
			}
		}

		
		/// <summary>
		/// Gets or sets whether to show the expansion-indicator
		/// </summary>
		[
		Category("ExNavigationBar"), 
		Description("Gets or sets whether to show the expansion-indicator")
		]
		public bool ShowExpandsionIndicator 
		{
			set 
			{
				this._showExpandsionIndicator = value;
				this.Invalidate();
			}
			get 
			{
				return this._showExpandsionIndicator;
			}
		}

		/// <summary>
		/// Sets whether the splitter is locked or not
		/// </summary>
		public bool SplitterLocked
		{
			set
			{
				if(this.splitterLocked!=value)
				{
					this.splitterLocked=value;
					this.Invalidate();
				}
			}
			get
			{
				return this.splitterLocked;
			}
		}


		/// <summary>
		/// Gets or sets the Renderer
		/// </summary>
		/// 
		[Category("ExNavigationBar")]
		[Description("Gets or sets the Renderer")]
		[DefaultValue(typeof(Office2003NavigationBarRenderer))]
		[TypeConverter(typeof(NavigationBarRendererTypeConverter))]
		public NavigationBarRendererBase Renderer 
		{
			get 
			{	
				if(this._renderer == null) {
					this._renderer = new Office2003NavigationBarRenderer();
					this._renderer.AddRenderedControl(this);
				}

				return this._renderer;
			}
			set 
			{
				this._renderer = value;
				this._renderer.AddRenderedControl(this);
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets how many panels are visible
		/// </summary>
		[
		Category("ExNavigationBar"), 
		Description("Gets or sets how many panels are visible")
		]
		public int PanelsVisible 
		{
			get 
			{
				return this._panelsVisible;
			}
			set 
			{
				if(value < 0 || value > this.Controls.Count)
					return;
				

				this._panelsVisible = value;
				//assign all panels a flag if they are in the footer
				for(int i = 0;i<this.Controls.Count;i++) 
				{
					ExNavigationPanel panel = this.Controls[i] as ExNavigationPanel;
					panel.InFooter = i >= this._panelsVisible;
				}
				this.Invalidate();
			}
		}
		#endregion

		#region add,remove panels
		/// <summary>
		/// Adds a panel to this
		/// </summary>
		/// <param name="panel"></param>
		public void AddPanel(ExNavigationPanel panel) 
		{
			this.Controls.Add(panel);
		}

		/// <summary>
		/// removes a panel from this
		/// </summary>
		/// <param name="panel"></param>
		public void RemovePanel(ExNavigationPanel panel) 
		{
			this.Controls.Remove(panel);
		}

		/// <summary>
		/// removes the panel at a given index
		/// </summary>
		/// <param name="index"></param>
		public void RemovePanelAt(int index) 
		{
			this.Controls.RemoveAt(index);
		}
		#endregion


		#region expansion-event 
		//we'll need some event when the user hits the expansion-indicator


		/// <summary>
		/// Notifies when the the state is changed
		/// </summary>
		public event EventHandler ExpansionStateChanged;

		/// <summary>
		/// Throws the corresponding event
		/// </summary>
		protected virtual void OnExpansionStateChanged() {
			if(this.ExpansionStateChanged != null) {
				this.ExpansionStateChanged(this,EventArgs.Empty);
			}
		}
		#endregion

		#region expanded property
		private bool isExpanded;

		/// <summary>
		/// Gets or sets whether the bar is expanded
		/// </summary>
		public bool Expanded
		{
			set
			{
				if(isExpanded != value)
				{
					this.isExpanded = value;
					if(isExpanded)
						this.Width = this.originalWidth;
					else
					{
						this.Width = ExNavigationBar.NON_EXPANDED_WIDTH;
					}
					this.OnExpansionStateChanged();
				}
			}
			get
			{
				return this.isExpanded;
			}
		}
		#endregion

		#endregion

		#region dispose
		protected override void Dispose(bool disposing )
		{
			if( disposing )
			{
				
				if(components != null)
				{
					components.Dispose();
				}
				if(this.formCollapsedArea != null)
				{
					this.formCollapsedArea.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();			
		}
		#endregion
	}
}
