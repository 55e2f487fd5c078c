/*
 * Shows a borderless, centred start-up window with the product and company names, then closes it
 * by itself. The constructor builds the labels and a timer, the Load event starts the timer, and
 * its first Tick stops the timer and closes the form, so the window stays for about DisplayTime
 * milliseconds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Logger;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Brand screen shown at start-up; it closes itself after a short time.
    /// </summary>
    internal class Splash : Form
    {
        #region variable
        private const string CLASS_NAME = "Splash";
        private static ExceptionLogger m_LogObj;
        /// <summary>
        /// How long the splash stays, in milliseconds.
        /// </summary>
        internal static int DisplayTime = 2000;
        private Timer m_objTimer;
        private Label m_lblProduct;
        private Label m_lblCompany;
        #endregion

        #region constructor
        public Splash()
        {
            m_LogObj = new ExceptionLogger(CLASS_NAME);
            InitializeComponent();
        }
        #endregion

        #region methods
        private void InitializeComponent()
        {
            try
            {
                this.m_lblProduct = new Label();
                this.m_lblProduct.Dock = DockStyle.Fill;
                this.m_lblProduct.Font = new Font(FontFamily.GenericSansSerif, 20F, FontStyle.Bold);
                this.m_lblProduct.ForeColor = Color.FromArgb(21, 66, 139);
                this.m_lblProduct.Text = Common.Strings.Product;
                this.m_lblProduct.TextAlign = ContentAlignment.MiddleCenter;

                this.m_lblCompany = new Label();
                this.m_lblCompany.Dock = DockStyle.Bottom;
                this.m_lblCompany.Height = 40;
                this.m_lblCompany.Text = Common.Strings.Company;
                this.m_lblCompany.TextAlign = ContentAlignment.MiddleCenter;

                this.m_objTimer = new Timer();
                this.m_objTimer.Interval = DisplayTime;
                this.m_objTimer.Tick += new EventHandler(this.m_objTimer_Tick);

                this.BackColor = Color.FromArgb(227, 239, 255);
                this.ClientSize = new Size(480, 260);
                this.Controls.Add(this.m_lblProduct);
                this.Controls.Add(this.m_lblCompany);
                this.FormBorderStyle = FormBorderStyle.None;
                this.Name = "Splash";
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.CenterScreen;
                this.Text = Common.Strings.Product;
                this.Load += new EventHandler(this.Splash_Load);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "InitializeComponent", ex);
            }
        }

        private void Splash_Load(object sender, EventArgs e)
        {
            try
            {
                m_objTimer.Start();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Splash_Load", ex);
            }
        }

        private void m_objTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopping first keeps the timer from ticking again while Close runs.
                m_objTimer.Stop();
                this.Close();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "m_objTimer_Tick", ex);
            }
        }
        #endregion
    }
}
