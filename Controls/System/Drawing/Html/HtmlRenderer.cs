using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.CompilerServices;
using SYSALIN.Controls.Grid;

namespace System.Drawing.Html
{
    /// <summary>
    /// Provides methodes to draw Html strings.
    /// </summary>
    public static class HtmlRenderer
    {
        /// <summary>
        /// The referenced assimblies.
        /// </summary>
        private static List<Assembly> _references;

        /// <summary>
        /// Gets the referenced assimblies.
        /// </summary>
        public static List<Assembly> References
        {
            get { return _references; }
        }
        
        /// <summary>
        /// Initializes the <see cref="HtmlRenderer"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static HtmlRenderer()
        {
            _references = new List<Assembly>();

            References.Add(Assembly.GetExecutingAssembly());
            LicenseCheck.Check();
        }
        
        /// <summary>
        /// Adds the assimbly to the referenced typesSize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddReference(Assembly assembly)
        {
            if (!References.Contains(assembly))
            {
                References.Add(assembly);
            }
        }

        /// <summary>
        /// Renders the specified Html.
        /// </summary>
        /// <param name="g">The Graphics object to draw on.</param>
        /// <param name="html">The html string.</param>
        /// <param name="location">The Location on the Graphics object to draw the Html string to.</param>
        /// <param name="width">The maximal width of the html string.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Render(
            Graphics g, string html, PointF location, float width)
        {
            Render(g, html, new RectangleF(location, new SizeF(width, 0)), false);
        }

        /// <summary>
        /// Renders the specified Html.
        /// </summary>
        /// <param name="g">The Graphics object to draw on.</param>
        /// <param name="html">The html string.</param>
        /// <param name="area">The area on the Graphics object to draw the Html string to.</param>
        /// <param name="clip">if set to <c>true</c> the drawing will be clipped to the specifed area.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Render(
            Graphics g, string html, RectangleF area, bool clip)
        {
            InitialContainer cnt = new InitialContainer(html);
            Region old = g.Clip;
            try
            {
                if (clip)
                {
                    g.SetClip(area);
                }

                cnt.SetBounds(area);
                cnt.MeasureBounds(g);
                cnt.Paint(g);
            }
            finally
            {
                if (clip)
                {
                    g.SetClip(old, CombineMode.Replace);
                }
                old.Dispose();
            }
        }
    }
}
