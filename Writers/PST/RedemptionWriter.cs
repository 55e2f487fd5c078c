using System;
using System.Collections.Generic;
using Pst;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Writers;

namespace PSTWriter
{
    #region PstWriterFactory class
    /// <summary>
    /// Factory the program names in XML\Writer.xml for the PST export.
    /// </summary>
    public class PstWriterFactory : IWriterFactory
    {
        public override IWriter CreateInstance(CreateWriterParams p_objCreateParam)
        {
            return new RedemptionWriter(p_objCreateParam);
        }
    }
    #endregion

    #region RedemptionWriter class
    /// <summary>
    /// The PST writer (the program knows it by this name, ViewManager.getValidFolderPath): writes the
    /// folders and the items it is given into the one destination file p_strPath, through the PST
    /// store stand-in Pst.PstFile (stubs/), each item with its message class, properties, text and attachments.
    /// </summary>
    public class RedemptionWriter : WriterBase
    {
        private const string CLASS_NAME = "RedemptionWriter";
        private static readonly Guid m_objWriterID = new Guid("6F1B7C2E-3D4A-4E8B-9C21-7A5D0E4F1B04");
        private PstFile m_objPstFile;

        public RedemptionWriter(CreateWriterParams p_objWriterParams)
            : base(p_objWriterParams, CLASS_NAME)
        {
        }

        public override Guid GetWriterID()
        {
            return m_objWriterID;
        }

        /// <summary>
        /// Adds the folder (its m_folderPath) to the PST file.
        /// </summary>
        public override bool AddFolder(Folder p_objFolder)
        {
            try
            {
                GetPstFile().AddFolder(p_objFolder.m_folderPath);
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddFolder", ex);
                return false;
            }
        }

        public override void Release()
        {
            m_objPstFile = null;
        }

        protected override string WriteItem(Folder p_objFolder, CreateParams p_objParams)
        {
            GenericMessageItem f_objItem = p_objParams.objGenericMsgItem;
            List<KeyValuePair<string, string>> f_lstProps = GetItemProperties(f_objItem);
            string f_strText = GetBodyText(f_objItem);
            string f_strHtml = GetHtmlBody(f_objItem);
            if (f_strText.Length > 0)
                f_lstProps.Add(new KeyValuePair<string, string>("Body", f_strText));
            if (!string.IsNullOrEmpty(f_strHtml))
                f_lstProps.Add(new KeyValuePair<string, string>("HTMLBody", f_strHtml));
            GetPstFile().AddItem(p_objFolder == null ? string.Empty : p_objFolder.m_folderPath, GetMessageClass(f_objItem), f_lstProps, GetAttachments(f_objItem));
            return m_objWriterParams.p_strPath;
        }

        private PstFile GetPstFile()
        {
            if (m_objPstFile == null)
                m_objPstFile = new PstFile(m_objWriterParams.p_strPath);
            return m_objPstFile;
        }

        private static string GetMessageClass(GenericMessageItem p_objItem)
        {
            if (!string.IsNullOrEmpty(p_objItem.MessageClass)) return p_objItem.MessageClass;
            if (p_objItem is AppointmentItem) return "IPM.Appointment";
            if (p_objItem is ContactItem) return "IPM.Contact";
            if (p_objItem is TaskItem) return "IPM.Task";
            if (p_objItem is NoteItem) return "IPM.StickyNote";
            if (p_objItem is JournalItem) return "IPM.Activity";
            if (p_objItem is DistListItem) return "IPM.DistList";
            return "IPM.Note";
        }
    }
    #endregion
}
