/*
 * Turns a mail item into the content that each preview view shows. The abstract MailViewPresenter
 * decodes the raw HTML body bytes and picks a text encoding. It also writes the mail to an EML
 * file, which is copied into the preview folder as an .mht file. Each of its three subclasses
 * implements InitViewDetails on top of these helpers. NormalMailViewPresenter builds header, body
 * and attachment details with highlight tokens, MIMEViewPresenter returns MIME text, and
 * HTMLViewPresenter returns the HTML body. The Mail object is shared state: ProcessHTMLBody and
 * ConvertEmailItemToEml rewrite its bodies and its m_strEMLFilePath, so later calls see those
 * changes. Most methods log failures through MainUserControl.LogError and return null, empty or
 * false.
 */
using TORTEZA.SysMessagingItems;
using System;
using System.Collections.Generic;
using System.Text;

using TORTEZA.MessagingHelper;

using System.IO;
using GalneVan.Widgets.BriroNex.ItemViewUserControls;

namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    /// <summary>
    /// Shared base for the mail presenters. Besides the log name it adds no fields, and each helper
    /// works on the Mail passed to it.
    /// </summary>
    internal abstract class MailViewPresenter : ViewPresenter
    {
        private string CLASS_NAME = "MailViewPresenter";

        /// <summary>
        /// Returns the HTML body bytes decoded as a string. It returns null when the mail or its
        /// byte array is null or empty, when no encoding is chosen, or when decoding throws. The
        /// bytes are decoded twice: first as UTF-8 only to read a charset from the markup, then
        /// again with the encoding that choice yields.
        /// </summary>
        protected string GetHtmlBodyFromByteArr(Mail objMail)
        {
            string decodedHtmlStr = null;

            System.Text.Encoding encoding = null;


            try
            {

                if (objMail != null && objMail.ByteArrHtmlBody != null && objMail.ByteArrHtmlBody.Length > 0)
                {
                    string utf8HtmlStr = new UTF8Encoding().GetString(objMail.ByteArrHtmlBody);

                    encoding = getEncodingFromHtmlStr(objMail, utf8HtmlStr);

                    if (encoding != null)
                    {
                        // Decoding the original bytes again with the chosen encoding, for example
                        // code page 1252, keeps characters that the UTF-8 pass would have turned
                        // into replacement characters.
                        decodedHtmlStr = encoding.GetString(objMail.ByteArrHtmlBody);
                    }

                    utf8HtmlStr = null;
                }
            }
            catch (Exception ex)
            {
                // An unknown charset name or code page makes GetEncoding throw. The exception
                // lands here, and the method returns null.
                MainUserControl.LogError(CLASS_NAME, "GetHtmlBody", ex);
            }
            finally
            {
                objMail = null;
                encoding = null;
            }
            return decodedHtmlStr;
        }

        /// <summary>
        /// Picks the encoding in priority order. First comes the mail's InternetCodepage when it is
        /// set, meaning neither -1 nor 0. Next is UTF-8 when the charset read from the string
        /// contains "unicode" or is blank. Otherwise the charset name itself is used. For example,
        /// InternetCodepage 0 with charset "iso-8859-1" gives Latin-1, while code page 65001 wins
        /// over any charset in the markup. GetEncoding throws for an unknown name or number, and
        /// this method does not catch that.
        /// </summary>
        private Encoding getEncodingFromHtmlStr(Mail objMail, string str)
        {
            Encoding encoding = null;

            string strCharset = getCharSet(str);

            if (objMail.InternetCodepage != -1 && objMail.InternetCodepage != 0)
            {
                encoding = System.Text.Encoding.GetEncoding(objMail.InternetCodepage);
            }
            else if (strCharset.Contains("unicode") || strCharset.Trim() == "")
            {
                encoding = System.Text.Encoding.GetEncoding("utf-8");
            }
            else
            {
                encoding = System.Text.Encoding.GetEncoding(strCharset);
            }
            return encoding;
        }


        /// <summary>
        /// Replaces every character from Path.GetInvalidFileNameChars with an underscore, then cuts
        /// the result to its first 250 characters. For example, "Re: plan?.txt" becomes "Re_
        /// plan_.txt". There is no null check, so callers must pass a non-null name.
        /// </summary>
        public string RemoveInvalidCharsFromFileName(string filename)
        {
            string suspectFileName = filename;

            char[] invalidChars = System.IO.Path.GetInvalidFileNameChars();

            foreach (char ch in invalidChars)
            {
                suspectFileName = suspectFileName.Replace(ch, '_');
            }

            if (suspectFileName.Length > 250)
            {
                suspectFileName = suspectFileName.Substring(0, 250);
            }

            return suspectFileName;
        }
       

        /// <summary>
        /// Produces the path of an .mht preview file for the mail. It returns an empty string when
        /// the mail has no HTML body or a step fails. The order matters: decode the byte body into
        /// HTMLBody, highlight it, delete the old EML, and only then copy the new EML to the .mht.
        /// Deleting the EML makes ConvertEmailItemToEml write a new one from the highlighted mail.
        /// When highlighting yields text, the caller's Mail is changed: HTMLBody is replaced, and
        /// the other bodies and the byte array are cleared.
        /// </summary>
        protected string ProcessHTMLBody(Mail p_objMail)
        {
            string filePath = string.Empty;
            string highlightedHTML = string.Empty;
           

            try
            {

                // A decoded byte body takes precedence over any HTMLBody already on the mail. If
                // decoding returns null, the existing HTMLBody is kept.
                if (p_objMail.ByteArrHtmlBody != null && p_objMail.ByteArrHtmlBody.Length > 0)
                {
                    string decodedHtmlBody = GetHtmlBodyFromByteArr(p_objMail);
                    if (decodedHtmlBody != null)
                    {
                        p_objMail.HTMLBody = decodedHtmlBody;
                    }
                }

                // Without HTML there is nothing to highlight or save. The empty path makes
                // InitViewDetails fall back to another body format.
                if (string.IsNullOrEmpty(p_objMail.HTMLBody))
                {
                
                    return filePath;
                }

                highlightedHTML = m_GetHighlightedHtmlBody(p_objMail.HTMLBody);

                var encoding = getEncodingFromHtmlStr(p_objMail, highlightedHTML);

                if (!string.IsNullOrEmpty(highlightedHTML))
                {
                    try
                    {
                        // ConvertEmailItemToEml reuses an EML file that already exists, so
                        // removing it forces the EML to be rebuilt from the highlighted body. If
                        // the delete throws, the assignments below are skipped, the mail keeps its
                        // original bodies, and the old file is reused.
                        if (System.IO.File.Exists(p_objMail.m_strEMLFilePath)) 
                        { System.IO.File.Delete(p_objMail.m_strEMLFilePath);
                        }

                        // Clearing RTFBody, Body and BodyPrefix leaves HTMLBody as the only body
                        // on the mail. Clearing ByteArrHtmlBody stops a later ProcessHTMLBody call
                        // from replacing the highlighted HTML with the decoded original.
                        p_objMail.HTMLBody = highlightedHTML;
                        p_objMail.RTFBody = null;
                        p_objMail.Body = null;
                        p_objMail.BodyPrefix = null;
                        p_objMail.ByteArrHtmlBody = null;

                    }
                    catch (Exception ex) 
                    {
                    
                       MainUserControl.LogError(CLASS_NAME, "ProcessHTMLBody, exception while deleting eml file. EMLFilePath = " + p_objMail.m_strEMLFilePath,ex);
                    
                    }
                }

                // The .mht is written only when an EML already exists or conversion reports
                // success. A false result leaves the path empty.
                if (ConvertEmailItemToEml(p_objMail))
                {
                    filePath = SaveHtmlBodyAsMht(p_objMail);
                }

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ProcessHTMLBody", ex);
            }
            finally
            {
                p_objMail = null;
                highlightedHTML = null;
            }

            return filePath;
        }


        /// <summary>
        /// Copies the mail's EML file into the preview folder under the EML's base name with an
        /// .mht extension, and returns the new path. For example, an EML named msg1.eml gives
        /// msg1.mht in MessageClass.str_AppFilePreviewPath. The bytes are written unchanged, and an
        /// existing file of that name is overwritten by the first attempt.
        /// </summary>
        private string SaveHtmlBodyAsMht(Mail p_objMail)
        {
            // This name stays in effect only if building the name below throws. In that case the
            // fallback copy targets it.
            string filePath =  MessageClass.str_AppFilePreviewPath.TrimEnd('\\') + "\\Body.mht";

            byte[] data = null;


            try
            {
                filePath = Path.Combine(MessageClass.str_AppFilePreviewPath.TrimEnd('\\'), Path.GetFileNameWithoutExtension(p_objMail.m_strEMLFilePath)) + ".mht";

                data = File.ReadAllBytes(p_objMail.m_strEMLFilePath);
                File.WriteAllBytes(filePath, data);
            }
            catch (Exception ex)
            {
                // Fallback for when reading or writing fails: a plain File.Copy, which itself
                // fails if the target already exists. If the copy fails too, the first exception
                // is logged. The path is then returned only when a file is already at the target;
                // otherwise the result is empty.
                try
                {

                    File.Copy(p_objMail.m_strEMLFilePath, filePath);
                }
                catch (Exception) 
                {
                    MainUserControl.LogError(CLASS_NAME, "SaveHtmlBodyAsMht[Copy File] ::", ex);
                    if (!File.Exists(filePath)) filePath = string.Empty;
                }
                
            }
            finally
            {
                p_objMail = null;
                data = null;
            }

            return filePath;
        }

        /// <summary>
        /// Will Convert the EmailItem to EML using the ConvertItemToEml function.
        /// </summary>
        protected bool ConvertEmailItemToEml(Mail p_objMail)
        {
            MailManipulator objMailManipulator = null;
            string filePath = string.Empty;
            bool fResult = false;

            try
            {
                // Returns false for a null mail or when conversion throws. An EML already at
                // m_strEMLFilePath counts as success without any conversion, so it is reused until
                // something deletes it, as ProcessHTMLBody does.
                if (p_objMail != null)
                {
                    if (!File.Exists(p_objMail.m_strEMLFilePath))
                    {
                        objMailManipulator = new MailManipulator();
                        // The new file goes to MessageClass.str_AppDestinationPath and keeps the
                        // old path's base name. For example, an old path ending in msg1.eml yields
                        // msg1.eml in that folder.
                        filePath = Path.Combine(MessageClass.str_AppDestinationPath, Path.GetFileNameWithoutExtension(p_objMail.m_strEMLFilePath) + ".eml");

                        fResult = objMailManipulator.convertEmailItemToEml(ref p_objMail, filePath, MessageClass.str_AppDestinationPath);


                        // m_FileCreated is called and the mail is pointed at the new path even
                        // when convertEmailItemToEml returned false. Only fResult carries that
                        // outcome.
                        m_FileCreated(filePath);
                        p_objMail.m_strEMLFilePath = filePath;
                    }
                    else
                    {

                        fResult = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ConvertEmailItemToEml", ex);
            }
            finally
            {
                p_objMail = null;
                objMailManipulator = null;
                filePath = null;
            }

            return fResult;
        }

    }



    /// <summary>
    /// Builds the standard preview: a body, the header fields with their highlight tokens, and the
    /// attachment list, all collected in a NormalMailViewDetails.
    /// </summary>
    internal class NormalMailViewPresenter : MailViewPresenter
    {

        private string CLASS_NAME = "NormalMailViewPresenter";

       

        /// <summary>
        /// Display name used for attachments that have no file name.
        /// </summary>
        private string m_defaultFileName = "Untitled";
        public NormalMailViewPresenter() 
        {
            try
            {
                // Replaces the log name with the runtime type name, so a subclass logs under its
                // own name. The initial value is used only if this throws.
                CLASS_NAME = Convert.ToString(this.GetType().Name);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Constructor", ex);
            }

        }


        /// <summary>
        /// Returns a NormalMailViewDetails for a Mail, or null when the input is null. A failed
        /// cast happens before the details object exists, so it is logged and returns null. A later
        /// error is logged and returns the partly filled details. An attachment error only leaves
        /// the attachment list incomplete.
        /// </summary>
        internal override object InitViewDetails(object p_objectToView)
        {
            NormalMailViewDetails oViewDetails = null;
            System.Collections.ArrayList alObjAttachment = null;
            string tmpProperty = null;
            Mail objMail;
            Dictionary<string, SelriVel.UI.MailPreview.HighlightTokens[]> dicHighlight = null;

            try
            {
                objMail = (Mail)p_objectToView;
                if ((objMail == null)) return oViewDetails;

                oViewDetails = new NormalMailViewDetails();

                // The tokens are fetched once here, and GetToken looks them up for each field.
                dicHighlight = m_OnGetHighlightTokens(); 

                tmpProperty = String.Empty;

                // ProcessHTMLBody may rewrite the mail's bodies, so it has to run before the other
                // bodies are read.
                tmpProperty = ProcessHTMLBody(objMail);

                // Body sources are tried in order: the highlighted .mht file, RTFBody, Body, then
                // BodyPrefix, and only the first non-empty one is added. ProcessHTMLBody clears
                // RTFBody, Body and BodyPrefix once it highlights HTML. So the later branches only
                // find text when the mail had no HTML or that clearing was skipped. If all sources
                // are empty, no body is added.
                if (!string.IsNullOrEmpty(tmpProperty))
                {
                    //Highlighted by processHTMLBody function.
                    oViewDetails.AddBodyDetails(tmpProperty, SelriVel.UI.MailPreview.MailControl.BodyType.RTF_HTML, null);
                }
                else if (!String.IsNullOrEmpty(objMail.RTFBody))
                {
                   
                    // RTF and plain-text bodies are passed as stored, with the "Body" tokens
                    // attached. The HTML and BodyPrefix branches pass text already run through
                    // m_GetHighlightedHtmlBody, with no tokens.
                    tmpProperty = objMail.RTFBody;

                    oViewDetails.AddBodyDetails(tmpProperty, SelriVel.UI.MailPreview.MailControl.BodyType.RTF,
                                                                                                                                              GetToken(dicHighlight, "Body"));
                }
                else if (!String.IsNullOrEmpty(objMail.Body))
                {
               
                    tmpProperty = objMail.Body;

                    oViewDetails.AddBodyDetails(tmpProperty, SelriVel.UI.MailPreview.MailControl.BodyType.Text,
                                                                                            GetToken(dicHighlight, "Body"));                  

                }
                else if (!String.IsNullOrEmpty(objMail.BodyPrefix))
                {
                    tmpProperty = m_GetHighlightedHtmlBody(objMail.BodyPrefix);

                    oViewDetails.AddBodyDetails(tmpProperty, SelriVel.UI.MailPreview.MailControl.BodyType.Text, null);

                }

             

                // From shows the sender address, falling back to the sender name when the address
                // is null or empty.
                string strFrom = objMail.SenderEmailAddress;

                if (string.IsNullOrEmpty(strFrom))
                {
                    strFrom = objMail.SenderName;
                }
                tmpProperty = strFrom;
                oViewDetails.AddHeaderDetails(SelriVel.UI.MailPreview.MailControl.AttributeName.From, tmpProperty
                    , GetToken(dicHighlight, "SenderEmailAddress"));

                tmpProperty = objMail.To;
                oViewDetails.AddHeaderDetails(SelriVel.UI.MailPreview.MailControl.AttributeName.To,
                                                            tmpProperty, GetToken(dicHighlight, "To"));

                tmpProperty = objMail.CC;
                oViewDetails.AddHeaderDetails(SelriVel.UI.MailPreview.MailControl.AttributeName.CC,
                                                            tmpProperty, GetToken(dicHighlight, "CC"));

                tmpProperty = objMail.BCC;
                oViewDetails.AddHeaderDetails(SelriVel.UI.MailPreview.MailControl.AttributeName.BCC,
                                                            tmpProperty, GetToken(dicHighlight, "BCC"));

                tmpProperty = objMail.Subject;
                oViewDetails.AddHeaderDetails(SelriVel.UI.MailPreview.MailControl.AttributeName.Subject,
                                                            tmpProperty, GetToken(dicHighlight, "Subject"));

                // DateTime.MinValue marks an unset SentOn, and then the received time is shown.
                // Both use the current culture's default ToString format, and the tokens are
                // looked up under "SentOn" either way.
                if (objMail.SentOn != DateTime.MinValue)
                    tmpProperty = objMail.SentOn.ToString();
                else
                    tmpProperty = objMail.ReceivedDateTime.ToString();
                oViewDetails.AddHeaderDetails(SelriVel.UI.MailPreview.MailControl.AttributeName.Date, tmpProperty,
                                                                                                                               GetToken(dicHighlight, "SentOn"));

       

                // Attachments are read through GenericMessageItem and added in their own try
                // block. A failure there is logged without losing the header and body details
                // already added.
                alObjAttachment = ((GenericMessageItem)objMail).Attachments; 

                try
                {
                    AddAttachments(alObjAttachment, ref oViewDetails);
                }
                catch (Exception ex)
                {
                    MainUserControl.LogError(CLASS_NAME, "InitViewDetails error while copying attachments list.", ex);
                }
                finally
                {
                    alObjAttachment = null;
                }

                return oViewDetails;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "InitViewDetails", ex);
            }
            finally
            {
                p_objectToView = null;
                objMail = null;
                alObjAttachment = null;
            }

            return oViewDetails;
        }



        /// <summary>
        /// Returns the tokens for one field: first those under the empty-string key, which every
        /// call includes, then those under p_tokenName. The result is never null; with a null
        /// dictionary or no matching keys it is an empty array. Duplicates are kept. If a stored
        /// array is null, AddRange throws, the error is logged, and whatever was collected so far
        /// is returned.
        /// </summary>
        private SelriVel.UI.MailPreview.HighlightTokens[] GetToken(
            Dictionary<string, SelriVel.UI.MailPreview.HighlightTokens[]> p_highlightTokens,
            string p_tokenName)
        {
            List<SelriVel.UI.MailPreview.HighlightTokens> oList = new List<SelriVel.UI.MailPreview.HighlightTokens>();

            try
            {
                if (p_highlightTokens != null)
                {
                    if (p_highlightTokens.ContainsKey(""))
                    {
                        oList.AddRange(p_highlightTokens[""]);
                    }
                    if (p_highlightTokens.ContainsKey(p_tokenName))
                    {
                        oList.AddRange(p_highlightTokens[p_tokenName]);
                    }

                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetToken", ex);
            }
            finally
            {
                p_highlightTokens = null;
                p_tokenName = null;
            }

            return oList.ToArray();
        }


        /// <summary>
        /// Returns the bytes of the attachment picked in the mail control. It returns null when the
        /// tag resolves to nothing, the item is not an Attachment, the attachment is embedded, or
        /// reading fails.
        /// </summary>
        internal byte[] MailControl_EventGetSelectedAttachmentData(object p_selectedAttachmentTag)
        {
            TORTEZA.SysMessagingItems.Attachment oAttachment = null;
            byte[] intBuffer = null;

            try
            {
                oAttachment = (TORTEZA.SysMessagingItems.Attachment)m_OnRequestItem(p_selectedAttachmentTag);

                if (oAttachment != null)
                {
                    //attachment stream not for embedded eml attachment.
                    if (!oAttachment.IsEmbeded)
                    {
                        intBuffer = oAttachment.AsArray;
                    }
                    else 
                    {
                        intBuffer = null;
                    
                    }
                    
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "MailControl_EventGetSelectedAttachmentData", ex);
            }
            finally
            {
                p_selectedAttachmentTag = null;
                oAttachment = null;
            }

            return intBuffer;
        }

        /// <summary>
        /// Adds one entry per non-null attachment, with a display name and its Attachment_ID. Each
        /// item has its own try block, so a bad item is logged and skipped while the rest are still
        /// added. It also writes back to the attachment: an empty FileName becomes
        /// m_defaultFileName, and trailing NUL characters are trimmed.
        /// </summary>
        private void AddAttachments(System.Collections.ArrayList p_attachmentsArrayList, ref NormalMailViewDetails p_viewDetails)
        {
            TORTEZA.SysMessagingItems.Attachment oAttachment = null;

            try
            {
                if (p_attachmentsArrayList != null && p_attachmentsArrayList.Count > 0)
                {
                    for (int i = 0; i < p_attachmentsArrayList.Count; i++)
                    {
                        try
                        {
                            if (p_attachmentsArrayList[i] != null)
                            {
                                string tmpFileName = null;

                                oAttachment = (TORTEZA.SysMessagingItems.Attachment)p_attachmentsArrayList[i];
            
                                //to remove invalid charactors from filename.
                                if (string.IsNullOrEmpty(oAttachment.FileName)) 
                                {
                                    oAttachment.FileName = m_defaultFileName;
                                
                                }
                                // Trailing NUL characters are removed here rather than left for
                                // RemoveInvalidCharsFromFileName, which would turn each one into
                                // an underscore.
                                oAttachment.FileName = oAttachment.FileName.TrimEnd(new char[] {'\0' });


                                // An embedded item loses the last extension of its name. Extension
                                // is then appended as stored, or ".eml" when Extension is empty.
                                // For example, "Re: Notes.msg" with no Extension becomes "Re_
                                // Notes.eml". A name without a dot keeps its whole sanitised text
                                // before the suffix.
                                if (oAttachment.IsEmbeded)
                                {
                                    tmpFileName = oAttachment.FileName;

                                    //need to remove the extension.
                                    tmpFileName = RemoveInvalidCharsFromFileName(tmpFileName);

                                    if (tmpFileName.Contains("."))
                                    {
                                        tmpFileName = tmpFileName.Substring(0, tmpFileName.LastIndexOf('.'));
                                    }
                                    else
                                    {
                                        tmpFileName = oAttachment.FileName;
                                        tmpFileName = RemoveInvalidCharsFromFileName(tmpFileName);
                                    }

                                    if (string.IsNullOrEmpty(oAttachment.Extension))
                                    {

                                        tmpFileName = tmpFileName + ".eml";
                                    }
                                    else
                                    {
                                        tmpFileName = tmpFileName + oAttachment.Extension;
                                    }


                                }
                                else 
                                {

                                    // Other attachments keep their own extension and are only
                                    // sanitised.
                                    tmpFileName = oAttachment.FileName;
                                    tmpFileName = RemoveInvalidCharsFromFileName(tmpFileName);
                                }

                                p_viewDetails.AddAttachmentDetails(tmpFileName, oAttachment.Attachment_ID,
                                                                                                                      false, System.Drawing.Color.Empty);

                                oAttachment = null;

                            }
                        }
                        catch (Exception ex)
                        {
                            MainUserControl.LogError(CLASS_NAME, "AddAttachments, While adding attahments-for",
                                                                                     ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "AddAttachments", ex);
            }
            finally
            {
                p_attachmentsArrayList = null;
            }
        }
    }


    /// <summary>
    /// Returns the mail as MIME text, read from its EML file or, failing that, rebuilt from the
    /// mail's properties.
    /// </summary>
    internal class MIMEViewPresenter : MailViewPresenter
    {

        private string CLASS_NAME = "HexViewPresenter";

        /// <summary>
        /// Uses the same log-name replacement as NormalMailViewPresenter, so the initial field
        /// value is overwritten here.
        /// </summary>
        public MIMEViewPresenter() 
        {
            try
            {
                CLASS_NAME = Convert.ToString(this.GetType().Name);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Constructor", ex);
            }

        }


        /// <summary>
        /// Makes sure an EML file exists, loads it with Chilkat.Email and returns the text from
        /// GetMime. Only an exception from GetMime leads to GetMimeContentByProperty. A null mail
        /// or a failed cast gives the empty string.
        /// </summary>
        internal override object InitViewDetails(object p_objectToView)
        {
            string mimeContent = string.Empty;
            Chilkat.Email objEml = null; 
            Mail objMail = null;

            try
            {
                objMail = (Mail)p_objectToView;

                if (objMail != null)
                {

                    //Create Eml if not done already.

                    ConvertEmailItemToEml(objMail);

                    objEml = new Chilkat.Email();

                    objEml.LoadEml(objMail.m_strEMLFilePath);

                    try
                    {
                        mimeContent = objEml.GetMime();
                    }
                    catch (Exception)
                    {
                        mimeContent = GetMimeContentByProperty(objMail);
                    }
                }

               

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "InitViewDetails", ex);
            }
            finally
            {
                p_objectToView = null;
                objMail = null;
                objEml = null;
            }

            return mimeContent;
        }


        /// <summary>
        /// Builds a new Chilkat.Email from the mail's fields and returns its MIME text, or null
        /// when the mail is null or building fails. Body and HTMLBody become plain and HTML
        /// alternative bodies. SentOn becomes the local date and ReceivedDateTime the email date.
        /// Each attachment is added from its FileName and bytes in its own try block, so one bad
        /// attachment is logged and left out.
        /// </summary>
        internal string GetMimeContentByProperty(Mail p_objMail)
        {
            string strMimeContent = null;

            try
            {
                // Throwing here sends a null mail through the catch below, so it is logged and the
                // method returns null.
                if (p_objMail == null) { throw new Exception("Mail object is null."); }


                Chilkat.Email objEml = new Chilkat.Email();

                objEml.FromName = p_objMail.SenderName;
                objEml.FromAddress = p_objMail.SenderEmailAddress;
                objEml.From = p_objMail.SenderEmailAddress;

                objEml.AddMultipleTo(p_objMail.To);
                objEml.AddMultipleCC(p_objMail.CC);
                objEml.AddMultipleBcc(p_objMail.BCC);

                objEml.Subject = p_objMail.Subject;

                objEml.LocalDate = p_objMail.SentOn;
                objEml.EmailDate = p_objMail.ReceivedDateTime;

                objEml.Body = p_objMail.Body;

                objEml.AddHtmlAlternativeBody(p_objMail.HTMLBody);

                System.Collections.ArrayList oAttachmentList = ((GenericMessageItem)p_objMail).Attachments;

                if (oAttachmentList != null && oAttachmentList.Count > 0)
                {
                    for (int i = 0; i < oAttachmentList.Count; i++)
                    {
                        try
                        {
                            if (oAttachmentList[i] != null)
                            {
                                objEml.AddDataAttachment(((Attachment)oAttachmentList[i]).FileName, ((Attachment)oAttachmentList[i]).AsArray);
                            }
                        }
                        catch (Exception ex)
                        {
                            MainUserControl.LogError(CLASS_NAME, "GetMimeContentByPropertywhile adding attachments", ex);
                        }
                    }
                }

                strMimeContent = objEml.GetMime();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetMimeContentByProperty", ex);
            }
            


            return strMimeContent;
        }

    }

    /// <summary>
    /// Returns the mail's HTML: HTMLBody when it is set, otherwise the body decoded from the byte
    /// array.
    /// </summary>
    internal class HTMLViewPresenter : MailViewPresenter
    {


        private string CLASS_NAME = "HexViewPresenter";

        public HTMLViewPresenter() 
        {
            try
            {
                CLASS_NAME = Convert.ToString(this.GetType().Name);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Constructor", ex);
            }

        }



        /// <summary>
        /// Returns the empty string for a null mail or a failed cast. It returns null when there is
        /// no HTMLBody and GetHtmlBodyFromByteArr finds nothing to decode. Unlike ProcessHTMLBody,
        /// an existing HTMLBody wins here over the byte array, and the mail is not changed.
        /// </summary>
        internal override object InitViewDetails(object p_objectToView)
        {
            string tmpHtmlContent = string.Empty;
            Mail objMail=null;

            try
            {
                objMail = (Mail)p_objectToView;

                if (objMail != null)
                {
                    if (!string.IsNullOrEmpty(objMail.HTMLBody))
                    {
                        tmpHtmlContent = objMail.HTMLBody;
                    }
                    else 
                    {
                        tmpHtmlContent = GetHtmlBodyFromByteArr(objMail);
                    }

                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "InitViewDetails", ex);
            }
            finally
            {
                p_objectToView = null;
                objMail = null;
            }

            return tmpHtmlContent;
        }
       
    }
}
