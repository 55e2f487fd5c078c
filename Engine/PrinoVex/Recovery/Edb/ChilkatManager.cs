/*
 * Turns one recovered EdbMessage into an .eml file using the Chilkat Email class. CreateEml copies
 * the subject, date, flag header and priority, picks one body source, and adds attachments and
 * recipients. It then sets the sender and saves to the given path. It returns the result of
 * SaveEml. Any exception is logged and the method returns false, so callers see only the boolean.
 */
using System;

using System.Text;

using Chilkat;







using System.Data.OleDb;


using System.Data;

using System.Diagnostics;





using EdbEngine;



namespace PrinoVex.Recovery.Edb

{
    class ChilkatManager
    {
        #region Methods

        internal static bool CreateEml(string p_strEmlPath, EdbMessage p_objMessage)
        {
            // Stays false unless SaveEml runs and succeeds.
            bool blStatus = false;
            Email email = null;
            try
            {
                {
                    email = new Email();
                    // Verbose logging is turned on for every message built.
                    email.VerboseLogging = true;


                    email.Subject = p_objMessage.strSubject;
                    string strDate = p_objMessage.SentOn.ToString();
                    email.EmailDate = p_objMessage.SentOn;
                    email.AddHeaderField("FlagRequest", p_objMessage.FlagRequest);

                    // Importance is matched on its string form: 0 maps to X-Priority 5, 1 to 1,
                    // and 2 to 3. For example, Importance 2 gives the header X-Priority: 3. Any
                    // other value adds no priority header.
                    switch (p_objMessage.Importance.ToString())
                    {
                        case "0":
                            {
                                email.AddHeaderField("X-Priority", "5");
                                break;
                            }
                        case "1":
                            {
                                email.AddHeaderField("X-Priority", "1");
                                break;
                            }
                        case "2":
                            {
                                email.AddHeaderField("X-Priority", "3");
                                break;
                            }
                    }


                    // Only one body source is used, tried in this order: the text body string,
                    // then the raw body bytes as HTML, then the RTF body. If all three are empty,
                    // the email has no body.
                    if ((p_objMessage.m_strMessageBody != "") && (p_objMessage.m_strMessageBody != null))
                    {
                        ObjectHolder.m_objLogFile.Info("Case 1");
                        ObjectHolder.m_objLogFile.Info(p_objMessage.m_strMessageBody);
                        email.Body = p_objMessage.m_strMessageBody;

                    }
                    else if (p_objMessage.m_btMessageBody != null)
                    {
                        ObjectHolder.m_objLogFile.Info("Case 2");
                        ASCIIEncoding objStrBodyEncoding = new ASCIIEncoding();
                        // The bytes are first loaded as ASCII-decoded HTML only so Chilkat can
                        // report a charset. The body is then cleared and reloaded from the
                        // original bytes with that charset, falling back to utf-8 when none is
                        // reported.
                        email.SetHtmlBody(objStrBodyEncoding.GetString(p_objMessage.m_btMessageBody));
                        string strCharset = email.Charset;
                        email.SetHtmlBody("");
                        if ((strCharset == "") || (strCharset == null))
                        {
                            email.SetMbHtmlBody("utf-8", p_objMessage.m_btMessageBody);
                        }
                        else
                        {
                            email.SetMbHtmlBody(strCharset, p_objMessage.m_btMessageBody);
                        }

                    }
                    else if ((p_objMessage.RTFBody != null) && (p_objMessage.RTFBody != ""))
                    {
                        ObjectHolder.m_objLogFile.Info("Case 3");
                        ObjectHolder.m_objLogFile.Info(p_objMessage.RTFBody);
                        // The RTF text is set as the plain body, without conversion.
                        email.Body = p_objMessage.RTFBody;
                    }
                    if (p_objMessage.objAttachment != null)
                    {
                        string strAttachmentFilePath = Environment.CurrentDirectory + "\\" + "temp2";
                        foreach (EdbAttachment obj in p_objMessage.objAttachment)
                        {
                            // Null entries and entries with an empty file name are skipped; the
                            // data bytes are attached as they are.
                            if ((obj != null) && (obj.m_strAttachmentFileName != ""))
                            {
                                email.AddDataAttachment(obj.m_strAttachmentFileName, obj.m_btAttachmentData);
                            }
                        }
                    }
                    if (p_objMessage.To != null)
                    {
                        for (int ctr = 0; ctr < p_objMessage.To.Length; ctr++)
                        {
                            EdbRecipient objTo = p_objMessage.To[ctr];
                            // When a recipient has no address, its display name is used as both
                            // name and address; the CC and BCC loops below follow the same rule.
                            if ((objTo.strEmail == null) || (objTo.strEmail == ""))
                            {
                                email.AddTo(objTo.strName, objTo.strName);
                            }
                            else
                            {
                                email.AddTo(objTo.strName, objTo.strEmail);
                            }
                        }
                    }
                    if (p_objMessage.CC != null)
                    {
                        for (int ctr = 0; ctr < p_objMessage.CC.Length; ctr++)
                        {
                            EdbRecipient objCC = p_objMessage.CC[ctr];
                            if ((objCC.strEmail == null) || (objCC.strEmail == ""))
                            {
                                email.AddCC(objCC.strName, objCC.strName);
                            }
                            else
                            {
                                email.AddCC(objCC.strName, objCC.strEmail);
                            }
                        }
                    }

                    if (p_objMessage.BCC != null)
                    {
                        for (int ctr = 0; ctr < p_objMessage.BCC.Length; ctr++)
                        {
                            EdbRecipient objBCC = p_objMessage.BCC[ctr];
                            if ((objBCC.strEmail == null) || (objBCC.strEmail == ""))
                            {
                                email.AddBcc(objBCC.strName, objBCC.strName);
                            }
                            else
                            {
                                email.AddBcc(objBCC.strName, objBCC.strEmail);
                            }
                        }
                    }

                    if (p_objMessage.From != null)
                    {
                        // Without an address, only From is set, to the name; otherwise name and
                        // address are set separately.
                        if ((p_objMessage.From.strEmail == null) || (p_objMessage.From.strEmail == ""))
                        {
                            email.From = p_objMessage.From.strName;
                        }
                        else
                        {
                            email.FromName = p_objMessage.From.strName;
                            email.FromAddress = p_objMessage.From.strEmail;
                        }
                    }

                    // Saving happens last, after every header, body and attachment is set.
                    blStatus = email.SaveEml(p_strEmlPath);
                }
            }
            catch (Exception ex)
            {

                // Failures are only logged; nothing is rethrown.
                ObjectHolder.m_objLogFile.Info(ex.Message);
                ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
            return blStatus;
        }
        #endregion
    }
}
