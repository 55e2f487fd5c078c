using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYSALIN.Controls.NavigationBar
  {
  /// <summary>
  /// Represents the panel used by NavigationBar.
  /// </summary>
  [ToolboxBitmap(typeof(ExPanel), "SYSALIN.Controls.NavigationBar.ExPanel.bmp")]
  public class ExPanel : ContainerControl
    {
    private const Int32 HEADER_HEIGHT = 24;
    private NavigationBarRendererBase _renderer;
    private String _headerText;

    /// <summary>
    /// Initializes a new instance of the panel class.
    /// </summary>
    public ExPanel()
      {
      this.SetStyle(ControlStyles.DoubleBuffer, true);
      this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      this.SetStyle(ControlStyles.ResizeRedraw, true);
      this.BackColor = Renderer.PanelBackColor;
      }

    /// <summary>
    /// Raises the Resize trigger.
    /// </summary>
    /// <param name="e">Event arguments</param>
    protected override void OnResize(EventArgs e)
      {
      base.OnResize(e);
      this.PerformLayout();
      this.Invalidate();
      }


    /// <summary>
    /// Paints the control.
    /// </summary>
    /// <param name="pe">Paint event arguments.</param>
    protected override void OnPaint(PaintEventArgs pe)
      {
      pe.Graphics.Clear(this.BackColor);
      Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
      using (Pen borderPen = new Pen(Renderer.BorderColor))
        {
        rect.Width -= 1;

        rect.Height -= 1;

        pe.Graphics.DrawRectangle(borderPen, rect);
        }
      Rectangle headerRectangle = new Rectangle(1, 1, this.Width - 1, HEADER_HEIGHT);
      Renderer.DrawHeader(pe.Graphics, headerRectangle, HeaderText, true);
      }

    /// <summary>
    /// Gets the display rectangle.
    /// </summary>
    public override Rectangle DisplayRectangle
      {
      get
        {
        Rectangle rect = base.DisplayRectangle;
        rect.Inflate(-1, -1);

        rect.Y += HEADER_HEIGHT;
        rect.Height -= HEADER_HEIGHT;
        return rect;
        }
      }

    /// <summary>
    /// Gets or sets the renderer.
    /// </summary>
    [DefaultValue(typeof(Office2003NavigationBarRenderer))]
    [Description("Gets or sets the Panel's renderer")]
    [Category("ExPanel")]
    [TypeConverter(typeof(NavigationBarRendererTypeConverter))]
    public NavigationBarRendererBase Renderer
      {
      get
        {
        if (_renderer == null)
          return new Office2003NavigationBarRenderer();

        _renderer.AddRenderedControl(this);
        return _renderer;
        }
      set
        {
        _renderer = value;
        this.Invalidate();
        }
      }



    /// <summary>
    /// Gets or sets the headertext.
    /// </summary>
    [Description("Gets or sets the headertext")]
    [Category("ExPanel")]
    public String HeaderText
      {
      get
        {
        return _headerText;
        }
      set
        {
        _headerText = value;
        this.Invalidate();
        }
      }
#region Dispose
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing"></param>
      protected override void Dispose(bool disposing) 
        {
        base.Dispose(disposing);
        }
#endregion
     }
   }
