using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.Controls
{
    /// <summary>
    /// Shows controls on a form, pumps the message loop and hands a control the mouse and key
    /// events that a user's input would raise (through its protected On... members).
    /// </summary>
    internal static class WinFormsHost
    {
        public static Form Show(params Control[] controls)
        {
            Form form = new Form { Size = new Size(500, 400) };
            form.Controls.AddRange(controls);
            form.Show();
            Pump(50);
            return form;
        }

        /// <summary>
        /// Runs the message loop until the condition holds or the time is up; returns the condition.
        /// </summary>
        public static bool Pump(int milliseconds, Func<bool> until = null)
        {
            Stopwatch watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                if (until != null && until())
                    return true;
                System.Threading.Thread.Sleep(5);
            }
            while (watch.ElapsedMilliseconds < milliseconds);
            return until == null || until();
        }

        public static object Raise(Control control, string method, object argument)
        {
            MethodInfo info = control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { argument.GetType() }, null);
            return info.Invoke(control, new[] { argument });
        }

        /// <summary>
        /// A left click at a point: move, mouse down, click and mouse up, in the order WinForms raises them.
        /// </summary>
        public static void Click(Control control, Point p)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
            Raise(control, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
            Raise(control, "OnMouseDown", e);
            Raise(control, "OnClick", e);
            Raise(control, "OnMouseUp", e);
        }
    }
}
