// Stand-in for a PST store library (the program's PST writer is named after one, PSTWriter.RedemptionWriter,
// a COM library that needs Outlook on Windows): no package served here writes Outlook's PST format.
// This plain stand-in keeps the folders and items it is given in the destination file as XML:
// <PstFile><Folder Path="\a\b"><Item Class="IPM.Note"><Property Name="Subject">..</Property>
// <Attachment Name="x.txt">base64</Attachment></Item></Folder></PstFile>. It opens the file if it is there
// and saves it after every folder and item, so the file holds all that was added even if it is never closed.
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Pst
{
    /// <summary>
    /// A PST-like store file: folders by path, each holding items of properties and attachments.
    /// </summary>
    public class PstFile
    {
        private readonly string m_strPath;
        private readonly XmlDocument m_objDocument = new XmlDocument();

        /// <summary>
        /// Opens the store at p_strPath, or starts a new one there.
        /// </summary>
        public PstFile(string p_strPath)
        {
            m_strPath = p_strPath;
            if (File.Exists(p_strPath) && new FileInfo(p_strPath).Length > 0)
                m_objDocument.Load(p_strPath);
            else
                m_objDocument.AppendChild(m_objDocument.CreateElement("PstFile"));
        }

        /// <summary>
        /// Adds the folder (a path such as "\Mailbox\Inbox") unless it is there, and saves.
        /// </summary>
        public void AddFolder(string p_strFolderPath)
        {
            GetFolder(p_strFolderPath);
            m_objDocument.Save(m_strPath);
        }

        /// <summary>
        /// Adds an item of the message class to the folder (added if missing), and saves.
        /// </summary>
        public void AddItem(string p_strFolderPath, string p_strMessageClass, IList<KeyValuePair<string, string>> p_lstProperties, IList<KeyValuePair<string, byte[]>> p_lstAttachments)
        {
            XmlElement f_objItem = m_objDocument.CreateElement("Item");
            f_objItem.SetAttribute("Class", p_strMessageClass);
            foreach (KeyValuePair<string, string> f_objProperty in p_lstProperties)
                AddChild(f_objItem, "Property", f_objProperty.Key, f_objProperty.Value);
            foreach (KeyValuePair<string, byte[]> f_objAttachment in p_lstAttachments)
                AddChild(f_objItem, "Attachment", f_objAttachment.Key, System.Convert.ToBase64String(f_objAttachment.Value));
            GetFolder(p_strFolderPath).AppendChild(f_objItem);
            m_objDocument.Save(m_strPath);
        }

        private XmlElement GetFolder(string p_strFolderPath)
        {
            string f_strPath = "\\" + (p_strFolderPath ?? string.Empty).Trim('\\');
            foreach (XmlElement f_objFolder in m_objDocument.DocumentElement.ChildNodes)
            {
                if (f_objFolder.GetAttribute("Path") == f_strPath)
                    return f_objFolder;
            }
            XmlElement f_objNew = m_objDocument.CreateElement("Folder");
            f_objNew.SetAttribute("Path", f_strPath);
            m_objDocument.DocumentElement.AppendChild(f_objNew);
            return f_objNew;
        }

        private static void AddChild(XmlElement p_objParent, string p_strTag, string p_strName, string p_strText)
        {
            XmlElement f_objChild = p_objParent.OwnerDocument.CreateElement(p_strTag);
            f_objChild.SetAttribute("Name", p_strName);
            System.Text.StringBuilder f_objText = new System.Text.StringBuilder();
            foreach (char f_chr in p_strText)
                f_objText.Append(XmlConvert.IsXmlChar(f_chr) || char.IsSurrogate(f_chr) ? f_chr : '?');
            f_objChild.InnerText = f_objText.ToString();
            p_objParent.AppendChild(f_objChild);
        }
    }
}
