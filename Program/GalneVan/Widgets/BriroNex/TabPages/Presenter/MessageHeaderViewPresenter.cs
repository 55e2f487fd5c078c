/*
 * Produces MIME text for a Mail item with the Chilkat Email class, in two ways. InitViewDetails
 * overrides MailViewPresenter: it calls ConvertEmailItemToEml, then loads the EML file named by
 * the mail's m_strEMLFilePath into Chilkat and returns only its header block.
 * GetMimeContentByProperty instead rebuilds a message field by field from the Mail's properties
 * and attachments and returns the full MIME. Errors are logged through MainUserControl.LogError
 * under the class name captured in the constructor, not thrown.
 */
using TORTEZA.SysMessagingItems;
using Chilkat;
using System;


namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    /// <summary>
    /// Presenter class for showing the header of a mail.
    /// </summary>
    class MessageHeaderViewPresenter : MailViewPresenter
    {
        // Class name
        private string CLASS_NAME;
        /// <summary>
        /// constructor
        /// </summary>
        public MessageHeaderViewPresenter()
        {
            // This is set first, so the catch below can still log if the type-name lookup fails.
            this.CLASS_NAME = "MessageHeaderViewPresenter";

            try
            {
                // Using the runtime type name means a derived presenter logs under its own name.
                CLASS_NAME = Convert.ToString(this.GetType().Name);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(this.CLASS_NAME, "Constructor", ex);
            }
        }

        /// <summary>
        /// Method used for getting the Mail header.
        /// </summary>
        /// <param name="p_objectToView"></param>
        /// <returns></returns>
        internal override Object InitViewDetails(Object p_objectToView)
        {
            // variable declaration
            string l_strMimeContent = String.Empty;
            Email l_objChilkatMail = null;

            Mail l_objMail = null;
            try
            {
                // if email item blank or null
                l_objMail = (Mail)p_objectToView;
                // A null Mail skips all work, so the method returns String.Empty. An argument that
                // is not a Mail fails the cast above and, after logging, also returns
                // String.Empty. Inside, the conversion runs before LoadEml, which reads the file
                // at m_strEMLFilePath.
                if (l_objMail != null)
                {
                    // Convert object to EML
                    ConvertEmailItemToEml(l_objMail);

                    // Instantiate Chilkat Email
                    l_objChilkatMail = new Email();

                    // Load EML file path in Chilkat Email object
                    l_objChilkatMail.LoadEml(l_objMail.m_strEMLFilePath);

                    // Get the mail header
                    l_strMimeContent = l_objChilkatMail.Header;
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(this.CLASS_NAME, "InitViewDetails", ex);
            }
            finally
            {
                p_objectToView = null;
                l_objMail = null;
                l_objChilkatMail = null;
            }

            // Only the header text is returned, not the body. On failure this gives an empty
            // string, whereas GetMimeContentByProperty gives null.
            return l_strMimeContent;
        }

        /// <summary>
        /// Method used for getting Mime Content by property of mail object.
        /// </summary>
        /// <param name="p_objMail">Mail object</param>
        /// <returns>Mime Content of Mail.</returns>
        internal String GetMimeContentByProperty(Mail p_objMail)
        {
            // A null Mail is thrown below and caught by the outer handler, so the method returns
            // null.
            try
            {
                //Validations
                if (p_objMail == null)
                    throw new Exception("Mail object is null.");

                Email l_objemail = new Email();
                
                l_objemail.FromName = p_objMail.SenderName;                
                l_objemail.FromAddress = p_objMail.SenderEmailAddress;              
                l_objemail.From = p_objMail.SenderEmailAddress;
                
                // The To, CC and BCC values are each passed to Chilkat as a single string.
                l_objemail.AddMultipleTo(p_objMail.To);                
                l_objemail.AddMultipleCC(p_objMail.CC);               
                l_objemail.AddMultipleBcc(p_objMail.BCC);
               
                l_objemail.Subject = p_objMail.Subject;
                
                l_objemail.LocalDate = p_objMail.SentOn;
               
                l_objemail.EmailDate = p_objMail.ReceivedDateTime;
                
                // The plain-text body is set first, and the HTML body is added as an alternative
                // to it.
                l_objemail.Body = p_objMail.Body;
                l_objemail.AddHtmlAlternativeBody(p_objMail.HTMLBody);
               

                // The cast to GenericMessageItem reaches the Attachments list. A null or empty
                // list skips attaching.
                System.Collections.ArrayList l_objAttachments = ((GenericMessageItem)p_objMail).Attachments;
                
                if (l_objAttachments != null && l_objAttachments.Count > 0)
                {
                    for (int attachmentCount = 0; attachmentCount < l_objAttachments.Count; attachmentCount++)
                    {
                        // Each attachment has its own try, so a failing entry is logged and the
                        // remaining ones are still added. Null entries are skipped.
                        try
                        {
                            if (l_objAttachments[attachmentCount] != null)
                            {
                                // The attachment is added from its in-memory bytes (AsArray) under
                                // its file name.
                                l_objemail.AddDataAttachment(((Attachment)l_objAttachments[attachmentCount]).FileName, ((Attachment)l_objAttachments[attachmentCount]).AsArray);
                            }
                        }
                        catch (Exception ex)
                        {
                            MainUserControl.LogError(this.CLASS_NAME, "GetMimeContentByPropertywhile adding attachments", ex);
                        }
                    }
                }

                // GetMime renders the assembled message, with its headers, bodies and attachments,
                // as MIME text.
                return l_objemail.GetMime();  

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(this.CLASS_NAME, "GetMimeContentByProperty", ex);
            }
            // This is reached only after a logged failure.
            return null;
        }
    }
}
