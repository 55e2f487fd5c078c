using System;
using SYSALIN.Controls.Grid.Buttons;
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Events
{
    /// <summary>
    /// This class represents the hyperlink event arguments which will be sent when user clicks on a hyperlink button.
    /// </summary>
    public class HyperlinkEventArgs : EventArgs
    {
        /// <summary>
        /// This property is the link clicked by the user.
        /// </summary>
        public HyperlinkDescription Link { get { return link; } }

        private HyperlinkDescription link;


        /// <summary>
        /// Creates a HyperlinkEventArgs object and sets the link to it's passed arg.
        /// </summary>
        /// <param name="link"></param>
        public HyperlinkEventArgs(HyperlinkDescription link)
        {
            this.link = link;
        }
    }
}
