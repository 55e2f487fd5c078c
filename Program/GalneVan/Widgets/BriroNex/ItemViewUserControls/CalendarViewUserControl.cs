/*
 * A user control holding one panel docked to fill it. InitializeComponent builds it, and it gets
 * its view behaviour from MVPUserControlView.
 */
using System.Windows.Forms;

using GalneVan.Widgets.BriroNex.TabPages.View;
using GalneVan.Widgets;
using GalneVan.Widgets.BriroNex;
using GalneVan.Widgets.BriroNex.TabPages.Presenter;
using GalneVan.Tools.SysMVPCommon;  

namespace GalneVan.Widgets.BriroNex.ItemViewUserControls
{
    public partial class CalendarViewUserControl : MVPUserControlView
    {
        public CalendarViewUserControl()
        {
            InitializeComponent();
        }
    }
}
