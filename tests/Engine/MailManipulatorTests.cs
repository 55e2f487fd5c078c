/*
 * Converts a Mail to an .eml file and reads the file back with MimeKit to check the round trip.
 * The first mail covers the subject, the sender, the To and CC lists, the plain body and one
 * attachment. The second mail has only an RTF body. Both files are written into one temporary
 * folder, which the finally block deletes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Tests.Engine
{
    public class MailManipulatorTests
    {
        [Fact]
        public void MailIsWrittenAsAnEmlThatReadsBackTheSame()
        {
            // The folder is not created here; Directory.Delete in the finally block throws if it
            // is missing, so the test relies on the conversion creating it.
            string strFolder = Path.Combine(Path.GetTempPath(), "MailManipulatorTests-" + Guid.NewGuid());
            Mail objMail = new Mail();
            objMail.Subject = "Quarterly report";
            objMail.SenderName = "Ann Lee";
            objMail.SenderEmailAddress = "ann@example.org";
            // The semicolon-separated list must come out as two To mailboxes, one of them with a
            // display name.
            objMail.To = "Bob Stone <bob@example.org>;carl@example.org";
            objMail.CC = "dora@example.org";
            objMail.Body = "Figures attached.";
            objMail.SentOn = new DateTime(2011, 5, 3, 10, 15, 0);
            objMail.Attachments.Add(new Attachment { FileName = "figures.csv", AsArray = Encoding.ASCII.GetBytes("a,b\n1,2\n") });

            try
            {
                // The Mail goes in by ref, and the conversion stores the written file's path on it
                // in m_strEMLFilePath.
                Assert.True(new MailManipulator().convertEmailItemToEml(ref objMail, null, strFolder));

                MimeMessage objEml = MimeMessage.Load(objMail.m_strEMLFilePath);
                Assert.Equal("Quarterly report", objEml.Subject);
                Assert.Equal("\"Ann Lee\" <ann@example.org>", objEml.From.ToString());
                Assert.Equal(new[] { "bob@example.org", "carl@example.org" }, objEml.To.Mailboxes.Select(m => m.Address));
                Assert.Equal("dora@example.org", objEml.Cc.Mailboxes.Single().Address);
                Assert.Equal("Figures attached.", objEml.TextBody.Trim());
                MimePart objAttachment = (MimePart)objEml.Attachments.Single();
                Assert.Equal("figures.csv", objAttachment.FileName);
                MemoryStream objData = new MemoryStream();
                // DecodeTo undoes the part's transfer encoding, so the bytes compared below are
                // the original attachment data.
                objAttachment.Content.DecodeTo(objData);
                Assert.Equal("a,b\n1,2\n", Encoding.ASCII.GetString(objData.ToArray()));

                Mail objRtfMail = new Mail { Subject = "RTF memo", RTFBody = @"{\rtf1\ansi hello world}" };
                Assert.True(new MailManipulator().convertEmailItemToEml(ref objRtfMail, null, strFolder));
                MimeMessage objRtfEml = MimeMessage.Load(objRtfMail.m_strEMLFilePath);
                Assert.Equal(@"{\rtf1\ansi hello world}", ((TextPart)objRtfEml.Body).Text.Trim());
                // With no plain text or HTML body, the RTF text becomes the message body as a
                // text/rtf part.
                Assert.Equal("text/rtf", objRtfEml.Body.ContentType.MimeType);
            }
            finally
            {
                Directory.Delete(strFolder, true);
            }
        }
    }
}
