/*
 * Supplies the window creation parameters for the scroll bar controls and an Office 2010 style
 * color set for the extended scroll bar renderer. ScrollBarHelper.GetCreateParams rewrites the
 * style bits of a CreateParams it is given and returns the same object.
 * ScrollBarExRendererOffice2010 only fills the thumb, arrow, background, track and arrow-border
 * color tables it inherits from ScrollBarExRenderer, which draws with them. Those tables must
 * already be allocated with room for the indices written here.
 */
using System.Security.Permissions;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Util;
using System.Drawing;



namespace SYSALIN.Controls.Grid.ScrollBar
{
    /// <summary>
    /// Helper methods for the Scrollbar Controls
    /// </summary>
    class ScrollBarHelper
    {
        #region public methods
        /// <summary>
        /// Modifies and returns the same CreateParams instance; ExStyle is left untouched.
        /// </summary>
        internal static CreateParams GetCreateParams(System.Windows.Forms.CreateParams cp, bool visible, bool enabled)
        {
            // With ClassName null, no system window class is requested, so the control creates a
            // plain child window.
            cp.ClassName = null;
            // Style is assigned rather than OR-ed, which drops every style bit the caller had set.
            // Only clip-children, child and clip-siblings survive, plus the two flags below.
            cp.Style = (int)User32.WindowStyles.WS_CLIPCHILDREN;
            cp.Style |= (int)(User32.WindowStyles.WS_CHILD | User32.WindowStyles.WS_CLIPSIBLINGS);
            // WS_VISIBLE is added only when visible is true.
            if (visible)
            {
                cp.Style |= (int)User32.WindowStyles.WS_VISIBLE;
            }
            // WS_DISABLED is added when enabled is false, the inverse of the visible flag.
            if (!enabled)
            {
                cp.Style |= (int)User32.WindowStyles.WS_DISABLED;
            }
            return cp;
        }
        #endregion
    }

    #region Office2010 renderer (8 colors)

    /// <summary>
    /// The first index of thumbColors and arrowColors picks the state, as labelled in the
    /// constructor; the second picks one of eight shades.
    /// </summary>
    public class ScrollBarExRendererOffice2010 : ScrollBarExRenderer
    {
        /// <summary>
        /// Only assigns colors; any index beyond the base class's array sizes would throw
        /// IndexOutOfRangeException here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ScrollBarExRendererOffice2010()
        {
            // Thumb colors
            thumbColors[0, 0] = Color.FromArgb(111, 111, 111);
            thumbColors[0, 1] = Color.FromArgb(222, 222, 222);
            thumbColors[0, 2] = Color.FromArgb(230, 230, 230);
            thumbColors[0, 3] = Color.FromArgb(223, 223, 223);
            thumbColors[0, 4] = Color.FromArgb(218, 218, 218);
            thumbColors[0, 5] = Color.FromArgb(207, 207, 207);
            thumbColors[0, 6] = Color.FromArgb(195, 195, 195);
            thumbColors[0, 7] = Color.FromArgb(121, 121, 121);
            // pressed
            thumbColors[1, 0] = Color.FromArgb(111, 111, 111);
            // The pressed thumb row keeps the outer shades 0 and 7 of the first row and changes
            // only the inner ones.
            thumbColors[1, 1] = Color.FromArgb(232, 233, 233);
            thumbColors[1, 2] = Color.FromArgb(230, 233, 233);
            thumbColors[1, 3] = Color.FromArgb(233, 237, 237);
            thumbColors[1, 4] = Color.FromArgb(218, 218, 218);
            thumbColors[1, 5] = Color.FromArgb(228, 227, 227);
            thumbColors[1, 6] = Color.FromArgb(202, 202, 202);
            thumbColors[1, 7] = Color.FromArgb(121, 121, 121);
            // hot
            thumbColors[2, 0] = Color.FromArgb(111, 111, 111);
            // The hot thumb row repeats the first row value for value, so hovering does not change
            // the thumb under this renderer.
            thumbColors[2, 1] = Color.FromArgb(222, 222, 222);
            thumbColors[2, 2] = Color.FromArgb(230, 230, 230);
            thumbColors[2, 3] = Color.FromArgb(223, 223, 223);
            thumbColors[2, 4] = Color.FromArgb(218, 218, 218);
            thumbColors[2, 5] = Color.FromArgb(207, 207, 207);
            thumbColors[2, 6] = Color.FromArgb(195, 195, 195);
            thumbColors[2, 7] = Color.FromArgb(121, 121, 121);

            // Arrows colors
            arrowColors[0, 0] = Color.FromArgb(199, 199, 199);
            arrowColors[0, 1] = Color.FromArgb(208, 208, 208);
            arrowColors[0, 2] = Color.FromArgb(233, 233, 233);
            arrowColors[0, 3] = Color.FromArgb(222, 222, 222);
            arrowColors[0, 4] = Color.FromArgb(212, 212, 212);
            arrowColors[0, 5] = Color.FromArgb(233, 233, 233);
            arrowColors[0, 6] = Color.FromArgb(240, 240, 240);
            arrowColors[0, 7] = Color.FromArgb(244, 244, 244);
            // pressed
            arrowColors[1, 0] = Color.FromArgb(205, 205, 205);
            // This pressed arrow entry has unequal red, green and blue, unlike most entries in the
            // table.
            arrowColors[1, 1] = Color.FromArgb(218, 208, 218);
            arrowColors[1, 2] = Color.FromArgb(244, 244, 244);
            arrowColors[1, 3] = Color.FromArgb(249, 249, 249);
            arrowColors[1, 4] = Color.FromArgb(233, 233, 233);
            arrowColors[1, 5] = Color.FromArgb(241, 241, 241);
            arrowColors[1, 6] = Color.FromArgb(243, 243, 243);
            arrowColors[1, 7] = Color.FromArgb(250, 250, 250);
            // hot
            arrowColors[2, 0] = Color.FromArgb(215, 215, 215);
            // The hot arrow row mixes grey and slightly tinted shades.
            arrowColors[2, 1] = Color.FromArgb(195, 195, 195);
            arrowColors[2, 2] = Color.FromArgb(242, 244, 245);
            arrowColors[2, 3] = Color.FromArgb(232, 232, 232);
            arrowColors[2, 4] = Color.FromArgb(230, 230, 230);
            arrowColors[2, 5] = Color.FromArgb(236, 233, 236);
            arrowColors[2, 6] = Color.FromArgb(244, 245, 245);
            arrowColors[2, 7] = Color.FromArgb(245, 247, 248);

            // Background
            backgroundColors[0] = Color.FromArgb(222, 222, 222);
            // Five background shades fill indices 0 through 4; the first two are equal.
            backgroundColors[1] = Color.FromArgb(222, 222, 222);
            backgroundColors[2] = Color.FromArgb(212, 212, 212);
            backgroundColors[3] = Color.FromArgb(238, 238, 238);
            backgroundColors[4] = Color.FromArgb(244, 244, 244);

            // Track color
            trackColors[0] = Color.FromArgb(188, 188, 188);
            // Two track shades fill indices 0 and 1.
            trackColors[1] = Color.FromArgb(212, 212, 212);

            // Arrow border
            arrowBorderColors[0] = Color.FromArgb(135, 146, 160);
            // The four arrow border entries are bluish greys, unlike the neutral grey tables
            // above.
            arrowBorderColors[1] = Color.FromArgb(140, 151, 165);
            arrowBorderColors[2] = Color.FromArgb(128, 139, 153);
            arrowBorderColors[3] = Color.FromArgb(112, 133, 144);
        }
    }
    #endregion
}
