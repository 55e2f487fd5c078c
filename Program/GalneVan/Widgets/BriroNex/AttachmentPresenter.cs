/*
 * Turns a list of message attachments into clickable labels on a ToolStrip and serves attachment
 * bytes when a label is double-clicked for preview. AddAttachments cleans each attachment's file
 * name and passes it to AddAttachment, which builds a label carrying the shell icon for the name's
 * extension from GetIcon. The two static fields are shared by every instance and decide whether
 * labels are built at all and whether double-click opens a preview. A double-click creates a
 * MailControl whose byte request is forwarded through
 * mailControlObj_EventGetSelectedAttachmentData to this class's own EventGetSelectedAttachmentData
 * subscribers.
 */
namespace GalneVan.Widgets.BriroNex
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using TORTEZA.SysMessagingItems;
    using SelriVel.UI.MailPreview;

    internal class AttachmentPresenter
    {
        #region Properties Initialisation Zone

        /// <summary>
        /// Class name written into every log entry from this class; set in the constructor.
        /// </summary>
        string CLASS_NAME = string.Empty;
        /// <summary>
        /// Static, so one setting covers all instances; AddAttachment hooks the double-click
        /// preview only when it equals PreviewCross.
        /// </summary>
        public static MailControl.PreviewAttachment m_attachPreview;
        /// <summary>
        /// Static; AddAttachment creates labels only while this is Default, so any other theme adds
        /// nothing to the strip.
        /// </summary>
        public static MailControl.AttachmentUITheme m_attachmentTheme;
        #endregion

        public AttachmentPresenter()
        {
            this.CLASS_NAME = "AttachmentPresenter";
        }

        #region EventHandlers && Related Methods

        /// <summary>
        /// Entries that are null are skipped, and each entry has its own try, so a bad cast or a
        /// null FileName is logged and the loop goes on with the next one. Embedded items lose the
        /// text after the last dot and get Extension appended, or ".eml" when Extension is empty: a
        /// file name "Invoice" with no Extension becomes "Invoice.eml". Other items keep their
        /// sanitised name as is.
        /// </summary>
        internal void AddAttachments(ArrayList ArrAttachmentObj, ref ToolStrip AttachmentToolStrip)
        {
            TORTEZA.SysMessagingItems.Attachment theAttachment = null;

            try
            {

                if (ArrAttachmentObj != null && ArrAttachmentObj.Count > 0)
                {
                    for (int attCounter = 0; attCounter < ArrAttachmentObj.Count; attCounter++)
                    {
                        try
                        {
                            if (ArrAttachmentObj[attCounter] != null)
                            {
                                string fileName = null;
                                theAttachment = (TORTEZA.SysMessagingItems.Attachment)ArrAttachmentObj[attCounter];
                                // Trailing NUL characters are cut off and written back to the
                                // attachment object itself, not only to the local copy.
                                theAttachment.FileName = theAttachment.FileName.TrimEnd('\0');
                                if (theAttachment.IsEmbeded == true)
                                {
                                    fileName = theAttachment.FileName;
                                    fileName = RemoveInvalidCharsFromFileName(fileName);

                                    if (fileName.Contains("."))
                                    {
                                        // Only the last dot is used, so "a.b.msg" becomes "a.b"
                                        // before the new extension is appended.
                                        fileName = fileName.Substring(0, fileName.LastIndexOf('.'));
                                    }
                                    else
                                    {
                                        fileName = theAttachment.FileName;
                                        fileName = RemoveInvalidCharsFromFileName(fileName);
                                    }
                                    if (string.IsNullOrEmpty(theAttachment.Extension))
                                    {
                                        fileName = fileName + ".eml";
                                    }
                                    else
                                    {
                                        fileName = fileName + theAttachment.Extension;
                                    }
                                }
                                else
                                {
                                    fileName = theAttachment.FileName;
                                    fileName = RemoveInvalidCharsFromFileName(fileName);
                                }
                                // The Attachment_ID becomes the label's Tag, which is how the
                                // label identifies its attachment later.
                                this.AddAttachment(fileName, theAttachment.Attachment_ID, false, Color.Empty, ref AttachmentToolStrip);

                                theAttachment = null;
                            }
                        }
                        catch (Exception ex)
                        {
                            MainUserControl.LogError(this.CLASS_NAME, "AddAttachments", ex);
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                MainUserControl.LogError(this.CLASS_NAME, "AddAttachments", ex);
            }
            finally
            {
                ArrAttachmentObj = null;
            }
        }

        /// <summary>
        /// Every character that Path.GetInvalidFileNameChars reports is replaced with '_', so "Re:
        /// Q1" becomes "Re_ Q1". The result is then cut to its first 250 characters. For embedded
        /// items the extension is appended after this cut, so the final name can be longer than
        /// 250.
        /// </summary>
        private string RemoveInvalidCharsFromFileName(string filename)
        {
            string newFileName = filename;
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
            {
                newFileName = newFileName.Replace(c, '_');
            }
            if (newFileName.Length > 250)
                newFileName = newFileName.Substring(0, 250);
            return newFileName;
        }
        /// <summary>
        /// The label's Image comes from GetIcon using an Icons folder next to the executing
        /// assembly. A label counts as highlighted only when blHighlight is true; otherwise it
        /// takes the strip's own back colour and p_objColor is ignored.
        /// </summary>
        public void AddAttachment(string Value, Object Tag, bool blHighlight, Color p_objColor, ref ToolStrip AttachmentToolStrip)
        {
            try
            {
                if (Value.EndsWith("\0"))
                {
                    Value = Value.TrimEnd('\0');
                }
                if (m_attachmentTheme == MailControl.AttachmentUITheme.Default)
                {
                    ToolStripLabel lbl = new ToolStripLabel();

                    if (blHighlight)
                    {
                        lbl.BackColor = p_objColor;
                    }
                    else
                        lbl.BackColor = AttachmentToolStrip.BackColor;

                    lbl.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    Icon icon = GetIcon(Value, (System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + @"\Icons\");
                    // When GetIcon returns null the label shows text only.
                    lbl.Image = icon == null ? null : icon.ToBitmap();
                    lbl.TextImageRelation = TextImageRelation.ImageBeforeText;
                    lbl.Text = Value;
                    lbl.AutoSize = true;
                    lbl.Tag = Tag;
                    lbl.DoubleClickEnabled = true;
                    lbl.Dock = DockStyle.Fill;

                    AttachmentToolStrip.Items.Add(lbl);

                    if (m_attachPreview == MailControl.PreviewAttachment.PreviewCross)
                        lbl.DoubleClick += new EventHandler(Attachment_DoubleClick);

                    lbl = null;
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(this.CLASS_NAME, "AddAttachment", ex);
            }
            finally
            {
                Tag = null;
            }
        }
        /// <summary>
        /// The preview folder is "temp" at the root of the assembly's drive. For an assembly in
        /// C:\App\bin, GetPathRoot gives "C:\" and the folder is "C:\temp". It is created if
        /// missing and stored in MailControl's static path before a new MailControl is created.
        /// </summary>
        private void Attachment_DoubleClick(Object sender, EventArgs e)
        {
            string METHOD_NAME = "Attachment_DoubleClick";
            MailControl mailControlObj = null;
            try
            {
                string strPreviewFolder = Path.GetPathRoot(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                strPreviewFolder += "temp";

                if (!Directory.Exists(strPreviewFolder))
                    Directory.CreateDirectory(strPreviewFolder);

                MailControl.m_strPreViewFolderPath = strPreviewFolder;

                mailControlObj = new MailControl();

                // Removing the handler before adding it means it is attached once, even if the
                // line runs again on the same object.
                mailControlObj.EventGetSelectedAttachmentData -= new MailControl.GetAttachmentData(mailControlObj_EventGetSelectedAttachmentData);
                mailControlObj.EventGetSelectedAttachmentData += new MailControl.GetAttachmentData(mailControlObj_EventGetSelectedAttachmentData);

                // The clicked label is passed on as sender; its Tag holds the attachment ID set in
                // AddAttachment.
                mailControlObj.AttachmentPreview_Click(sender, e);

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(this.CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
                mailControlObj = null;
            }
        }

        /// <summary>
        /// Forwards the MailControl's request to this class's own subscribers. It returns null when
        /// nobody has subscribed or when the subscriber throws; the exception is logged, not
        /// rethrown.
        /// </summary>
        internal byte[] mailControlObj_EventGetSelectedAttachmentData(Object SelectedAttachmentID)
        {
            string METHOD_NAME = "mailControlObj_EventGetSelectedAttachmentData";
            byte[] byteBuffer = null;

            try
            {
                if (EventGetSelectedAttachmentData != null)
                {
                    byteBuffer = EventGetSelectedAttachmentData(SelectedAttachmentID);
                }
            }
            catch (Exception exc)
            {
                MainUserControl.LogError(this.CLASS_NAME, METHOD_NAME, exc);
            }
            return byteBuffer;
        }
        #endregion

        #region EventHandler Declaration

        /// <summary>
        /// EventHandler Declaration
        /// </summary>
        public event GetAttachmentData EventGetSelectedAttachmentData;

        /// <summary>
        /// Takes an attachment ID and returns that attachment's bytes, or null.
        /// </summary>
        public delegate byte[] GetAttachmentData(Object SelectedAttachmentID);

        #endregion

        /// <summary>
        /// Tries f_oldFileName with 0, 1, 2 and so on appended until no such file with
        /// f_fileExtention exists in the folder. If "report0.pdf" exists but "report1.pdf" does
        /// not, f_fileName becomes "report1", without the extension.
        /// </summary>
        private void RenameFileWithNewName(string f_oldFileName, ref string f_fileName, string p_previewFolderPath, string f_fileExtention)
        {
            int i = 0;
            string newFileName = string.Empty;
            try
            {

                while (true)
                {
                    newFileName = f_oldFileName;
                    newFileName = newFileName + i;
                    if (!File.Exists(p_previewFolderPath + @"\" + newFileName + f_fileExtention))
                        break;
                    i++;
                }

                f_fileName = newFileName;

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(this.CLASS_NAME, "RenameFileWithNewName", ex);
            }
            finally
            {
                p_previewFolderPath = null;
                f_oldFileName = null;
                newFileName = null;
            }
        }

        /// <summary>
        /// The shell reports an icon for a path based on its extension, so an empty file
        /// "Archiving" plus the extension is made in the icons folder, copied from "Archiving.C"
        /// the first time that extension is seen. A name with no dot uses "." as its extension.
        /// Creating the folder and "Archiving.C" happens outside the try, so failures there reach
        /// AddAttachment's catch.
        /// </summary>
        private Icon GetIcon(String fileName, String PathToStoreIcons)
        {
            Icon ico;

            Helper.SHFILEINFO shfi;
            String fileExtention = null;
            SHGFI flags;

            shfi = new Helper.SHFILEINFO();
            string PathToStoreIconsStatic = PathToStoreIcons;

            DirectoryInfo dirInfo = new DirectoryInfo(PathToStoreIconsStatic);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }

            FileInfo objFileInfo = new FileInfo(PathToStoreIconsStatic + "Archiving.C");

            if (!objFileInfo.Exists)
            {
                FileStream stream = objFileInfo.Create();
                stream.Close();
            }

            flags = SHGFI.Icon | SHGFI.SmallIcon;
            try
            {
                if (fileName.Contains("."))
                {
                    fileExtention = fileName.Substring(fileName.LastIndexOf('.'));
                }
                else
                {
                    fileExtention = ".";
                }

                if (!File.Exists(PathToStoreIconsStatic + "Archiving" + fileExtention))
                {
                    System.IO.File.Copy(PathToStoreIconsStatic + "Archiving.C", PathToStoreIconsStatic + "Archiving" + fileExtention);
                }

                // SmallIcon with Icon fills shfi.hIcon with a small-icon handle; if this block
                // fails, shfi keeps its default empty handle.
                IntPtr res = Helper.SHGetFileInfo(PathToStoreIconsStatic + "Archiving" + fileExtention, 0, out shfi, (uint)Marshal.SizeOf(shfi), flags);

            }
            catch (Exception)
            {

            }

            try
            {
                // Icon.FromHandle does not own the native handle, so the icon is cloned before
                // DestroyIcon releases the handle. Any failure in creating or cloning the icon
                // returns null.
                ico = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
                Helper.DestroyIcon(shfi.hIcon);

                return ico;
            }
            catch
            {
                ico = null;
                return null;
            }

        }
    }
}
