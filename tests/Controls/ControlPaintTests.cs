/*
 * Finds every exported non-abstract Control type in the grid's assembly, creates each, hosts it on
 * a form that is shown and paints it into a bitmap, collecting failures by type name instead of
 * stopping at the first. The run is judged only at the end: enough types found, no failures, and
 * dark text pixels in the HTML tile.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using SYSALIN.Controls.Grid;
using SYSALIN.Controls.Grid.Container;
using SYSALIN.Controls.NavigationBar;
using Xunit;

namespace Tests.Controls
{
    [Collection("WinForms")]
    public class ControlPaintTests
    {
        /// <summary>
        /// Every public control of the library is created, put on a shown form (a form type is shown
        /// itself) and painted into a bitmap; errors that reach the message loop count too. The HTML
        /// tile is given content, which must show in its bitmap.
        /// </summary>
        [Fact]
        public void EveryPublicControlConstructsShowsAndPaints()
        {
            // Sorting by full name fixes the order, so the failure list reads the same from run to
            // run.
            List<Type> types = typeof(TreeListView).Assembly.GetExportedTypes()
                .Where(t => typeof(Control).IsAssignableFrom(t) && !t.IsAbstract)
                .OrderBy(t => t.FullName).ToList();
            List<string> failures = new List<string>();
            int darkPixelsOfHtml = 0;
            Exception loopError = null;
            ThreadExceptionEventHandler handler = (s, e) => loopError = e.Exception;
            Application.ThreadException += handler;
            try
            {
                foreach (Type type in types)
                {
                    // Cleared for each type, so an error caught by the handler is charged only to
                    // the control shown in this pass.
                    loopError = null;
                    try
                    {
                        // Item is built with arguments; every other type goes through
                        // Activator.CreateInstance, which needs a public parameterless
                        // constructor.
                        Control control = type == typeof(Item) ? new Item("Inbox", "3 new", new Bitmap(16, 16)) : (Control)Activator.CreateInstance(type);
                        if (control is HtmlTile)
                            ((HtmlTile)control).Content = "<b>Mail</b> from <font color=\"black\">Anna</font>";
                        Form host = control as Form ?? new Form();
                        if (host != control)
                        {
                            control.Size = new Size(200, 120);
                            host.Controls.Add(control);
                        }
                        host.Show();
                        Application.DoEvents();
                        // A Bitmap with width or height 0 throws ArgumentException, so a control
                        // that sized itself to nothing still gets a 1-pixel canvas.
                        using (Bitmap bitmap = new Bitmap(Math.Max(1, control.Width), Math.Max(1, control.Height)))
                        {
                            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                            if (control is HtmlTile)
                                darkPixelsOfHtml = CountDarkPixels(bitmap);
                        }
                        host.Close();
                        host.Dispose();
                        // Rethrown inside the try so a loop error lands in failures under this
                        // type's name.
                        if (loopError != null)
                            throw loopError;
                    }
                    catch (Exception ex)
                    {
                        failures.Add(type.FullName + ": " + ex);
                    }
                }
            }
            finally
            {
                Application.ThreadException -= handler;
            }
            Assert.True(types.Count > 40, "public controls found: " + types.Count);
            Assert.Empty(failures);
            Assert.True(darkPixelsOfHtml > 20, "HtmlTile drew no text");
        }

        /// <summary>
        /// Counts pixels whose HSL brightness is under 0.2, such as the black text of the HTML
        /// tile; a white background has brightness 1.
        /// </summary>
        private static int CountDarkPixels(Bitmap bitmap)
        {
            int count = 0;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (bitmap.GetPixel(x, y).GetBrightness() < 0.2f)
                        count++;
            return count;
        }
    }
}
