/*
 * Forwards navigation panel clicks from an Outlook-style view to ViewManager.DisplayView, logging
 * any exception rather than letting it reach the view.
 */
using System;
using Logger;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Class to handle control panel events
    /// </summary>
    internal class NavigatorPresenter
    {
        private const string CLASS_NAME = "NavigationPanelPresenter";
        /// <summary>
        /// Static, so constructing another presenter replaces the logger used by every instance.
        /// </summary>
        private static Logger.ExceptionLogger LogObj;
        private OutlookStyleUIView OutlookStyleUIObj;
       
        public NavigatorPresenter(OutlookStyleUIView p_OutlookStyleUIObj)
        {
            LogObj = new ExceptionLogger(CLASS_NAME);
            OutlookStyleUIObj = p_OutlookStyleUIObj;
            // init is empty, so construction only stores the logger and the view.
            init();
        }

        private void init()
        {
        }

        internal void OutlookStyleUIObj_NavigationPanelClicked(string[] ViewNames, bool p_DisplayView)
        {
            try
            {
                ViewManager.DisplayView(ViewNames, p_DisplayView);
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "OutlookStyleUIObj_MailNavigationPanelClicked", e);
            }
        }
    }
}
