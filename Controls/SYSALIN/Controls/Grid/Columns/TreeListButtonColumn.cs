/*
 * Defines a grid column whose cells are buttons: each row gets a ButtonCell, and OnCellClick
 * passes clicks on to subscribers by raising CellClick with the column as sender. The column holds
 * the button look (padding, alignment, corner radius, focus rect) and a renderer object. Setting
 * RenderType replaces the renderer, which the Renderer setter initializes with the current type. A
 * Metro renderer also gets the stored MetroColorScheme, so RenderType and MetroColorScheme can be
 * set in either order.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using SYSALIN.Controls.Common;
using SYSALIN.Controls.Grid.Buttons;
using SYSALIN.Controls.Grid.Cells;
using SYSALIN.Controls.Grid.Render;
using SYSALIN.Controls.Grid.Events;
using SYSALIN.Controls.Grid.Data;   
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Columns
{
    public class TreeListButtonColumn : TreeListColumn
    {
        public event EventHandler<CellEventArgs> CellClick;

        private int cornerRadius;
        private bool drawFocusRect;
        private Padding paddingText;
        private Padding paddingButton;
        private Point imageOffset;
        private ContentAlignment textAllign;
        private ContentAlignment imageAlign;
        private ButtonRendererBase renderer;
        private EnRenderType renderType;
        private MetroScheme metroColorScheme; 
        #region Constructors

        public TreeListButtonColumn()
        {
            cornerRadius = 3;
            drawFocusRect = true;
            paddingText = new Padding(2, 2, 2, 2);
            paddingButton = new Padding(2, 2, 2, 2);
            imageOffset = new Point(4, 0);
            textAllign = ContentAlignment.MiddleCenter;
            imageAlign = ContentAlignment.MiddleLeft;

            // The field is set directly here, not through the Renderer setter, so no Initialize
            // call runs for this default renderer.
            renderer = new OfficeButtonRenderer();
        }
        #endregion
        #region Properties
        [Description("Gets or sets whether the focus rect is drawn")]
        public bool DrawFocusRect
        {
            get { return drawFocusRect; }
            set { drawFocusRect = value; }
        }

        [Description("Gets or sets the corner-radius of the edges")]
        public int CornerRadius
        {
            get { return cornerRadius; }
            set { cornerRadius = value; }
        }
        [Description("The alignment of the text")]
        [DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        public ContentAlignment TextAlign
        {
            get { return textAllign; }
            set { textAllign = value; }
        }

        [Description("The alignment of the image")]
        [DefaultValue(typeof(ContentAlignment), "MiddleLeft")]
        public ContentAlignment ImageAlign
        {
            get { return imageAlign; }
            set { imageAlign = value; }
        }

        public Padding PaddingText
        {
            get { return paddingText; }
            set { if (paddingText != value) paddingText = value; }
        }

        public Padding PaddingButton
        {
            get { return paddingButton; }
            set { if (paddingButton != value) paddingButton = value; }
        }

        public Point ImageOffset
        {
            get { return imageOffset; }
            set { if (imageOffset != value) imageOffset = value; }
        }

        public ButtonRendererBase Renderer
        {
            get { return renderer; }
            set 
            {
                renderer = value;
                // The value must not be null, since Initialize is called on it; it is initialized
                // with the RenderType already stored.
                renderer.Initialize(null, RenderType);
            }
        }

        public EnRenderType RenderType
        {
            get { return renderType; }
            set 
            {
                // Stored before the switch so that the Renderer setter, called below, initializes
                // the new renderer with this type.
                renderType = value;
                switch (renderType)
                { 
                    // Any other type leaves the current renderer in place.
                    default:
                         return; 
                    case EnRenderType.Office2007:
                    case EnRenderType.Office2010:
                    case EnRenderType.Office2010Light:
                        // Setting an Office type builds a fresh renderer each time, even if the
                        // type is unchanged.
                        this.Renderer = new OfficeButtonRenderer();
                        break;
                    case EnRenderType.Metro:
                        // The stored scheme is applied right after creation, so a scheme set
                        // earlier takes effect here.
                        this.Renderer = new MetroButtonRenderer();
                        (this.renderer as MetroButtonRenderer).ApplyColorScheme(this.MetroColorScheme);
                        break;
                }
                
            }
        }

        public MetroScheme MetroColorScheme
        {
            get { return metroColorScheme; }
            set 
            { 
                metroColorScheme = value;
                // When the current renderer is not Metro, the scheme is only stored, and it is
                // applied later when RenderType becomes Metro.
                if (this.renderer is MetroButtonRenderer)(this.renderer as MetroButtonRenderer).ApplyColorScheme(metroColorScheme);
            }
        }


        public override Type DataType
        {
            get
            {
                return typeof(string);
            }
        }
        #endregion
        #region Events

        public void OnCellClick(TreeListCell cell)
        {
            // Called with the clicked cell; with no subscribers it does nothing.
            if (CellClick != null)
                CellClick(this, new CellEventArgs(cell));
        }
        #endregion
        #region Other Methods
        public override TreeListCell CreateTreeListCell()
        {
            // Produces this column's cell for a row, so every cell in the column is a ButtonCell.
            return new ButtonCell();
        }
        #endregion
    };
}
