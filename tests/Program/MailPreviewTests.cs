using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalneVan.Widgets.BriroNex.TabControls;
using GalneVan.Widgets.BriroNex.TabPages.Presenter;
using GalneVan.Widgets.BriroNex.TabPages.View;
using RalneLio.Tools.OutlookComponent;
using Tests.Engine;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// The mail preview on a sample file scanned through the program: a mail selected in the list
    /// goes through ViewManager.ShowItem and IReader2.GetMail into SysMailPreviewTabControl.SetObjectToView.
    /// </summary>
    [Collection("WinForms")]
    public class MailPreviewTests : IDisposable
    {
        private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "MailPreviewTests-" + Guid.NewGuid());
        private readonly string m_strPath;
        private readonly OutlookStyleUIView m_objWindow = new OutlookStyleUIView();
        private readonly DataGridView m_objList;
        private readonly SysMailPreviewTabControl m_objPreview;

        public MailPreviewTests()
        {
            Directory.CreateDirectory(m_strFolder);
            m_strPath = Path.Combine(m_strFolder, "sample.edb");
            EdbSampleWriter.Write(m_strPath, 32768);
            m_objWindow.Show();
            m_objWindow.ScanFile(m_strPath);
            TreeView objTree = (TreeView)m_objWindow.Controls.Find("sysTreeView_Mails", true).Single();
            objTree.ExpandAll();
            objTree.SelectedNode = SampleWindow.Nodes(objTree.Nodes).Single(n => n.Text.StartsWith("Inbox"));
            Application.DoEvents();
            m_objList = (DataGridView)Find<DataGridView>(m_objWindow.Controls.Find("panel_List", true).Single());
            m_objPreview = (SysMailPreviewTabControl)m_objWindow.Controls.Find("panel_Preview", true).Single().Controls[0];
        }

        public void Dispose()
        {
            SampleWindow.Close(m_objWindow, m_strPath);
            Directory.Delete(m_strFolder, true);
        }

        private static Control Find<T>(Control p_objParent)
        {
            return p_objParent is T ? p_objParent : p_objParent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }

        /// <summary>Selects the row of a mail in the list, as a click does.</summary>
        private void Select(string p_strSubject)
        {
            DataGridViewRow objRow = m_objList.Rows.Cast<DataGridViewRow>().Single(r => r.Cells.Cast<DataGridViewCell>().Any(c => p_strSubject.Equals(c.Value)));
            m_objList.CurrentCell = objRow.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            Application.DoEvents();
        }

        private string Text(string p_strTab, string p_strControl)
        {
            TabPage objPage = ((TabControl)m_objPreview.Controls[0]).TabPages.Cast<TabPage>().Single(p => p.Text == p_strTab);
            return objPage.Controls.Find(p_strControl, true).Single().Text;
        }

        /// <summary>
        /// The Mail tab shows the selected mail's header fields, its text body and its attachment; an
        /// HTML body shows as its text, an RTF body as rich text; the list is usable again afterwards.
        /// </summary>
        [Fact]
        public void SelectedMailFillsTheNormalViewAndTheRtfTab()
        {
            Select("Quarterly report");
            Assert.Equal("carol@example.com", Text("Mail", "m_lblFrom"));
            Assert.Equal("Ann Lee <ann@example.org>", Text("Mail", "m_lblTo"));
            Assert.Equal("bob@example.org", Text("Mail", "m_lblCC"));
            Assert.Equal("Quarterly report", Text("Mail", "m_lblSubject"));
            Assert.Equal("Please find the report attached.", Text("Mail", "m_richTextBoxBody"));
            ToolStrip objAttachments = (ToolStrip)m_objPreview.Controls.Find("m_toolStripAttachments", true).First();
            Assert.Equal(new[] { "report.txt" }, objAttachments.Items.Cast<ToolStripItem>().Select(i => i.Text));
            Control objMails = m_objWindow.Controls.Find("panel_List", true).Single().Controls[0];
            Assert.True(objMails.Enabled && objMails.ContainsFocus);

            Select("Team lunch");
            Assert.Equal("Lunch at noon?", Text("Mail", "m_richTextBoxBody"));
            Assert.Empty(objAttachments.Items);

            Select("RTF memo");
            Assert.Equal("hello world", Text("RTF", "richTextBox_RTFView").Trim());
        }

        /// <summary>
        /// The Message Header and MIME tabs give the mail's headers (the MIME tab with its parts).
        /// </summary>
        [Fact]
        public void HeaderAndMimeTabsGiveTheMailsHeaders()
        {
            Select("Quarterly report");
            foreach (string strTab in new[] { "Message Header", "MIME" })
            {
                Assert.Contains("From: carol@example.com", Text(strTab, "m_textBox"));
                Assert.Contains("Subject: Quarterly report", Text(strTab, "m_textBox"));
            }
            Assert.DoesNotContain("report.txt", Text("Message Header", "m_textBox"));
            Assert.Contains("filename=report.txt", Text("MIME", "m_textBox"));
        }

        /// <summary>
        /// The attachment listed in the Mail tab comes through OnRequestItem, ViewManager and
        /// IReader2.GetAttachment with the bytes the sample holds.
        /// </summary>
        [Fact]
        public void ListedAttachmentGivesItsBytes()
        {
            Select("Quarterly report");
            NormalMailView objView = (NormalMailView)m_objPreview.Controls.Find("m_normalMailView", true).Single();
            ToolStripItem objItem = ((ToolStrip)objView.Controls.Find("m_toolStripAttachments", true).Single()).Items[0];
            byte[] bytData = ((NormalMailViewPresenter)objView.ObjViewPresenter).MailControl_EventGetSelectedAttachmentData(objItem.Tag);
            Assert.Equal(System.Text.Encoding.ASCII.GetBytes(EdbSampleWriter.Items[0].AttachmentText), bytData);
        }
    }
}
