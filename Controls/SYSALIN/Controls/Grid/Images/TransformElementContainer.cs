/*
 * Paints an ordered collection of transformable elements on a touch-aware control. Elements are
 * initialized once the window handle exists. On every paint each element first applies its
 * transform to the Graphics and then paints itself, in collection order, so later elements draw
 * over earlier ones; this is why the last element is reported as the top one.
 */
using System;
using SYSALIN.Controls.Grid.Touch;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SYSALIN.Controls.Grid.Images
{
    /// <summary>
    /// Denotes the transformation container
    /// </summary>
    public class TransformElementContainer : TouchControl
    {
        // transform elements
        private TransformElementCollection elements = null;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public TransformElementContainer()
        {
            // create the elements
            this.elements = new TransformElementCollection();
        }

        /// <summary>
        /// Gets/Sets fading elements
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TransformElementCollection Elements
        {
            // Hidden from designer serialization, so the collection is filled in code rather than
            // saved by the designer.
            get { return elements; }
            set { elements = value; }
        }

        /// <summary>
        /// Gets the top most element
        /// </summary>
        public TransformElement TopElement
        {
            get
            {
                if (this.Elements.Count > 0)
                {
                    // The last element is painted last and so drawn over the others; an empty
                    // collection yields null.
                    return this.Elements[this.Elements.Count - 1];
                }
                return null;
            }
        }

        /// <summary>
        /// Perform the paint action
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.PaintElements(e.Graphics);
        }

        /// <summary>
        /// Initializes all the elements once the handle is created
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // iterate
            foreach (TransformElement element in this.Elements)
            {
                // Runs once per handle creation, so elements added after that are not initialized
                // here.
                element.Initialize();
            }
        }

        /// <summary>
        /// Paints the elements
        /// </summary>
        /// <param name="g"></param>
        private void PaintElements(Graphics g)
        {
            foreach (TransformElement el in this.Elements)
            {
                // Transform is called on the same Graphics just before Paint, so each element
                // draws with the state it has just set.
                el.Transform(g);
                el.Paint(g);
            }
        }
    }
}
