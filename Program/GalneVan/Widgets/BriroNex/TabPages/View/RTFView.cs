/*
 * Shows RTF text in a read-only RichTextBox that fills the view. The constructor builds the
 * controls and docks the view, and createPresenter pairs it with an RTFViewPresenter.
 * LoadViewDetails shows the RTF it is given, and ResetControl clears and hides the box before the
 * base reset.
 */
using System;
using System.Windows.Forms;

using GalneVan.Widgets.BriroNex.TabPages.View;
using GalneVan.Widgets;
using GalneVan.Widgets.BriroNex;
using GalneVan.Widgets.BriroNex.Properties;

using GalneVan.Widgets.BriroNex.TabPages.Presenter;

namespace GalneVan.Widgets.BriroNex.TabPages.View
{
    internal partial class RTFView : ViewUserControl
    {

        private string CLASS_NAME = "RTFView";
       
        public RTFView()
        {
            try
            {
                // The log name becomes the runtime type name before InitializeComponent, so a
                // failure there is logged under that name.
                CLASS_NAME = Convert.ToString(this.GetType().Name);

                InitializeComponent();

                this.Dock = DockStyle.Fill;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Constructor", ex);
            }
        }

        
        protected override void createPresenter()
        {
            try
            {
                this.ObjViewPresenter = new RTFViewPresenter();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "createPresenter", ex);
            }
        }


        /// <summary>
        /// Starts from the no-preview state with the box hidden, so null or empty input leaves that
        /// state showing. Null returns false, and an empty string returns true without showing the
        /// box. Otherwise the text is set as Rtf; malformed RTF throws, is logged, and returns
        /// false.
        /// </summary>
        internal override bool LoadViewDetails(object p_viewDetails)
        {
            bool fResult = false;
            string tmpRtf = string.Empty;

            try
            {
                SetNoPreviewImage();

                this.richTextBox_RTFView.Visible = false;

                if (p_viewDetails == null) { return fResult; }

                tmpRtf = Convert.ToString(p_viewDetails);

                if (!string.IsNullOrEmpty(tmpRtf))
                {
                    this.richTextBox_RTFView.Visible = true;
                    this.richTextBox_RTFView.Rtf = tmpRtf;
                }
               
                fResult = true;

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "LoadViewDetails", ex);
            }
            finally
            {
                p_viewDetails = null;
                tmpRtf = null;
            }

            return fResult;
        }

        internal override void ResetControl()
        {
            try
            {
                this.richTextBox_RTFView.Text = string.Empty;
                this.richTextBox_RTFView.Visible = false;

                base.ResetControl();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ResetControl", ex);
            }
        }
    }
}
