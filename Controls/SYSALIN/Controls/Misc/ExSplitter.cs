/*
 * Draws a themed splitter bar with a centred grip and uses the grip to collapse or restore a
 * separate attached control, leaving the rest of the bar to the standard Splitter drag behaviour.
 * Mouse moves classify the pointer as over the bar or over the grip rectangle computed during the
 * last paint. A press on the grip records the attached control's size if it is expanded and then
 * toggles, subtracting or adding that size along the docking axis and raising StateChanged.
 * RenderType and MetroColorScheme choose and colour the renderer, which does all the drawing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using SYSALIN.Controls.Grid;
using SYSALIN.Controls.Grid.Render;

namespace SYSALIN.Controls.Misc
{
	/// <summary>
	/// Summary description for ExSplitter.
	/// </summary>
    [ToolboxBitmapAttribute(typeof(ExSplitter), "SYSALIN.Controls.Grid.Splitter.ExSplitter.bmp")]
    public class ExSplitter : Splitter, IRenderSupport
    {
        #region Construction

        public ExSplitter()
        {            
			LicenseCheck.Check();
        }
        

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Component Designer generated code

        /// <summary>
        /// Required method for Designer support -- do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
		}		

		#endregion

		#endregion

        #region Events

        /// <summary>
        /// Raised after each collapse or restore that actually changes the attached control's size,
        /// whether it comes from ToggleState or from a grip click.
        /// </summary>
        public event EventHandler StateChanged;

        #endregion

        #region Properties

        [DefaultValue(typeof(Office2003SplitterRenderer))]
        [Description("Gets or sets the Splitter's renderer")]
        [Category( "ExSplitter" )]
        [TypeConverter(typeof(SplitterRendererTypeConverter))]
        public SplitterRendererBase Renderer
        {
            set 
            { 
                renderer = value;
                Invalidate();
            }
            get 
            {
                // Without an assigned renderer, the first read builds and keeps an
                // Office2003SplitterRenderer.
                if (renderer == null) 
                    renderer = new Office2003SplitterRenderer();
                return renderer; 
            }
        }


        /// <summary>
        /// Must be set before ToggleState is called. While it is null, grip clicks are ignored and
        /// dragging is disabled as well.
        /// </summary>
        [Description("Gets or sets the control to expand by the splitter")]
        [Category( "ExSplitter" )]
        public System.Windows.Forms.Control ExpandingControl
        {
            get { return _expandingControl; }
            set { _expandingControl = value; }
        }


        [Description("Gets the splitter's expansion-state")]
        [Category( "ExSplitter" )]
        public SplitterState State
        {
            get { return _splitterState; }
        }        
        #endregion

        #region Methods

        [Description("Toogles the splitter's state")]
        [Category( "ExSplitter" )]
        public void ToggleState()
        {
            // Like a grip click, this records the control's size first while it is expanded.
            if (_splitterState == SplitterState.Expanded)
                StoreOrigValues();
            DoToggleState();
        }

        private void DoToggleState()
        {
            // Top and Bottom docking toggle the height; every other Dock value, including Fill and
            // None, toggles the width.
            if (this.Dock == DockStyle.Top || this.Dock == DockStyle.Bottom)
            {
                if (_splitterState == SplitterState.Expanded)
                {
                    // With a stored height of 120 and the control 120 high, collapsing sets it to
                    // 0. Restoring then finds 0 <= 120 and sets it back to 120.
                    if (_expandingControl.Height > 0)
                    {
                        _expandingControl.Height -= this._origHeight;
                        SetSplitterState(SplitterState.Collapsed);
                    }
                }
                else if (_splitterState == SplitterState.Collapsed)
                {
                    // These guards make some toggles a no-op: an expanded control already at zero,
                    // or a collapsed one grown past the stored size, keeps both its size and its
                    // state.
                    if (_expandingControl.Height <= this._origHeight)
                    {
                        _expandingControl.Height += this._origHeight;
                        SetSplitterState(SplitterState.Expanded);
                    }
                }
            }
            else
            {
                if (_splitterState == SplitterState.Expanded)
                {
                    if (_expandingControl.Width > 0)
                    {
                        _expandingControl.Width -= this._origWidth;
                        SetSplitterState(SplitterState.Collapsed);
                    }
                }
                else if (_splitterState == SplitterState.Collapsed)
                {
                    if (_expandingControl.Width <= this._origWidth)
                    {
                        _expandingControl.Width += this._origWidth;
                        SetSplitterState(SplitterState.Expanded);
                    }
                }
            }
            // Repaints at once so the grip reflects the current state, even when no size changed.
            this.Refresh();
        }

        private void SetSplitterState(SplitterState state)
        {
            _splitterState = state;
            if (StateChanged != null)
                StateChanged(this, EventArgs.Empty);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated (e);
            // Captures the attached control's starting size once the handle exists, so ToggleState
            // has a size to work with before any grip click.
            StoreOrigValues();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Without an attached control the press is swallowed entirely, including the base
            // Splitter drag.
            if (_expandingControl == null)
                return;
            if (_mouseState == MouseState.OverGrip)
            {
                // Re-reading the size only while expanded picks up any drag resize the user made.
                // While collapsed, the stored size must survive so the panel can be restored.
                if (_splitterState == SplitterState.Expanded)
                {
                    this.StoreOrigValues();
                }
                DoToggleState();
                // No drag began: the capture a press takes would let Mono's Splitter end a move on
                // the release and size the control to the splitter's position.
                Capture = false;
            }
            else
            {
                // Presses on the bar outside the grip keep the standard Splitter drag resizing.
                base.OnMouseDown(e);
            }
        }

        private void StoreOrigValues()
        {
            if (_expandingControl != null)
            {
                _origHeight = _expandingControl.Height;
                _origWidth = _expandingControl.Width;
            }            
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave (e);
            // Setting Out lets the next mouse move trigger a repaint for the hover look.
            _mouseState = MouseState.Out;
            this.Refresh();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove (e);
            MouseState tempState = _mouseState;
            _mouseState = MouseState.Over;
            // The test includes all four edges and uses _rectGrip from the latest OnPaint; before
            // the first paint that rectangle is empty.
            if (e.X >= _rectGrip.X && e.X <= _rectGrip.X + _rectGrip.Width && e.Y >= _rectGrip.Y && e.Y <= _rectGrip.Y + _rectGrip.Height)
            {
                this.Cursor = Cursors.Hand;
                _mouseState = MouseState.OverGrip;
            }
            else
            {
                this.Cursor = (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right) ? Cursors.VSplit : Cursors.HSplit;
            }
            // Only the move in from outside repaints; moving between bar and grip changes the
            // cursor and state without a repaint.
            if (tempState == MouseState.Out)
            {
                Refresh();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);
            // Repainting on every resize keeps the grip centred.
            Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics gr = e.Graphics;
            {
                Rectangle rect = this.ClientRectangle;
                if (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right)
                {
                    int h = this.Renderer.GripSize;
                    // The bar thickness is forced to 8 pixels on each paint, and the grip is 8
                    // wide and centred on the height. For example, a 300-pixel-high bar with
                    // GripSize 50 puts the grip at y = (300 - 50) / 2 = 125.
                    this.Width = 8;
                    _rectGrip = new Rectangle(rect.X, rect.Y + (rect.Height - h) / 2, 8, h);
                    Renderer.DrawBackgroundVertical(gr, rect, _mouseState);
                    Renderer.DrawGripVertical(gr, _rectGrip, _mouseState, _splitterState, this.Dock);
                }
                else if (this.Dock == DockStyle.Top || this.Dock == DockStyle.Bottom)
                {
                    int w = this.Renderer.GripSize;
                    _rectGrip = new Rectangle(rect.X + (rect.Width - w) / 2, rect.Y, w, 8);
                    this.Height = 8;
                    Renderer.DrawBackgroundHorizontal(gr, rect, _mouseState);
                    Renderer.DrawGripHorizontal(gr, _rectGrip, _mouseState, _splitterState, this.Dock);
                }
                else
                {
                    // Fill and None docking reach this branch, so painting throws for them even
                    // though ToggleState handles them on its width branch.
                    throw new ArgumentException( "Docking-Style not supported");
                }
            }
        }
        #endregion

        #region Properties
        public MetroScheme MetroColorScheme
        {
            get { return metroColorScheme; }
            set
            {
                metroColorScheme = value;
                // Only an already assigned MetroSplitterRenderer is recoloured here; RenderType
                // applies the scheme itself when it creates one.
                if (renderer is MetroSplitterRenderer)
                {
                    (renderer as MetroSplitterRenderer).ApplyColorScheme(metroColorScheme);
                }
                Invalidate();
            }
        }
        

        public SYSALIN.Controls.Common.EnRenderType RenderType
        {
            get { return renderType; }
            set
            {
                renderType = value;
                // Office2010, Office2010Light and Metro all share the Metro renderer, and values
                // without a case keep the current renderer.
                switch (value)
                {
                    case SYSALIN.Controls.Common.EnRenderType.Office2007:
                        Renderer = new Office2007SplitterRenderer();                        
                        break;
                    case SYSALIN.Controls.Common.EnRenderType.Office2010:
                    case SYSALIN.Controls.Common.EnRenderType.Office2010Light:
                    case SYSALIN.Controls.Common.EnRenderType.Metro:
                        Renderer = new MetroSplitterRenderer();
                        (Renderer as MetroSplitterRenderer).ApplyColorScheme(MetroColorScheme);                        
                        break;
                }
                Invalidate();
            }
        }
        #endregion

        #region Member fields

        private System.ComponentModel.IContainer components;        

        private Rectangle _rectGrip;

        /// <summary>
        /// Stays null until Renderer or RenderType assigns one, or the getter keeps the Office 2003
        /// default it builds on first read.
        /// </summary>
        private SplitterRendererBase renderer;

        MouseState _mouseState;

        SplitterState _splitterState;

        private System.Windows.Forms.Control _expandingControl;

        /// <summary>
        /// The size along the docking axis that a collapse removes and a restore adds back. It is
        /// set at handle creation and on grip clicks made while expanded.
        /// </summary>
        private int _origHeight;
        
        private int _origWidth;
        #endregion
        private MetroScheme metroColorScheme;
        private SYSALIN.Controls.Common.EnRenderType renderType;

    }
}
