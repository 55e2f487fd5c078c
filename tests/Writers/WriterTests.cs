using System;
using System.IO;
using System.Linq;
using System.Text;

using EMLWriter;
using MimeKit;
using MSGWriter;
using PDFWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using UglyToad.PdfPig;
using Xunit;

namespace Tests.Writers
{
    /// <summary>
    /// Each writer writes a mail with a recipient, a text and an attachment into the folder's place
    /// under the destination, and the file reads back.
    /// </summary>
    public class WriterTests : IDisposable
    {
        private readonly string m_strDest = Path.Combine(Path.GetTempPath(), "WriterTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(m_strDest))
                Directory.Delete(m_strDest, true);
        }

        /// <summary>Adds the folder \Mailbox\Inbox and the mail twice (the 2nd copy gets "(1)"); returns the 1st file.</summary>
        private string Export(IWriterFactory p_objFactory, string p_strExt)
        {
            IWriter objWriter = p_objFactory.CreateInstance(new CreateWriterParams { p_strPath = m_strDest, objMode = Mode.Organized });
            Folder objFolder = new Folder { m_folderPath = "\\Mailbox\\Inbox" };
            Mail objMail = new Mail { Subject = "Quarterly report", SenderName = "Ann Smith", SenderEmailAddress = "ann@example.com",
                To = "Bob <bob@example.com>", Body = "Numbers are up.\r\nSee the attached sheet.", SentOn = new DateTime(2011, 5, 4, 10, 30, 0) };
            objMail.Attachments.Add(new Attachment { FileName = "sheet.txt", AsArray = Encoding.ASCII.GetBytes("1,2,3") });
            int iSaved = 0;
            objWriter.OnExportSuccess += objInfo => iSaved++;

            Assert.True(objWriter.AddFolder(objFolder));
            string strFolder = m_strDest + "\\Mailbox\\Inbox";
            var objParams = new CreateParams { objGenericMsgItem = objMail, DestinationFolderPath = strFolder, DestinationFileNameWithoutExtension = "PrinoVex_Quarterly report" };
            Assert.True(objWriter.AddItem(objFolder, objParams));
            Assert.True(objWriter.AddItem(objFolder, objParams));

            Assert.Equal(2, iSaved);
            Assert.True(File.Exists(strFolder + "\\PrinoVex_Quarterly report(1)" + p_strExt));
            return strFolder + "\\PrinoVex_Quarterly report" + p_strExt;
        }

        [Fact]
        public void MsgWriterWritesAMessageMsgReaderReads()
        {
            using (var objMsg = new MsgReader.Outlook.Storage.Message(Export(new MsgWriterFactory(), ".msg")))
            {
                Assert.Equal("Quarterly report", objMsg.Subject);
                Assert.Equal("ann@example.com", objMsg.Sender.Email);
                Assert.Equal("bob@example.com", objMsg.Recipients.Single().Email);
                Assert.Contains("Numbers are up.", objMsg.BodyText);
                Assert.Equal("sheet.txt", ((MsgReader.Outlook.Storage.Attachment)objMsg.Attachments.Single()).FileName);
            }
        }

        [Fact]
        public void EmlWriterWritesAMimeMessage()
        {
            MimeMessage objMessage = MimeMessage.Load(Export(new EmlWriterFactory(), ".eml"));

            Assert.Equal("Quarterly report", objMessage.Subject);
            Assert.Equal("bob@example.com", objMessage.To.Mailboxes.Single().Address);
            Assert.Contains("See the attached sheet.", objMessage.TextBody);
            Assert.Equal("sheet.txt", objMessage.Attachments.Single().ContentDisposition.FileName);
        }

        [Fact]
        public void PdfWriterWritesTheItemsTextOnPages()
        {
            using (PdfDocument objPdf = PdfDocument.Open(Export(new PdfWriterFactory(), ".pdf")))
            {
                string strText = string.Join(" ", objPdf.GetPages().SelectMany(objPage => objPage.GetWords()).Select(objWord => objWord.Text));
                Assert.Contains("Subject: Quarterly report", strText);
                Assert.Contains("From: \"Ann Smith\" <ann@example.com>", strText);
                Assert.Contains("Attachment: sheet.txt", strText);
                Assert.Contains("Numbers are up.", strText);
            }
        }
    }
}
