/*
 * Holds a document's metadata (sizes, folder, name, timestamps and type) as plain get/set
 * properties over private fields, with no checks on any value; being abstract, it is used only
 * through subclasses, which must also supply Clone.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// [Serializable] lets runtime formatters write every instance field, so any field added here
    /// needs a serializable type too.
    /// </summary>
    [Serializable()]
    public abstract class GenericDocumentItem
    {
        /// <summary>
        /// Subclasses define what is copied from source and what the bool result means; nothing in
        /// this class calls it.
        /// </summary>
        public abstract bool Clone(object source);

        #region Generic Doc Properties
        private long m_Size = 0;
        private long m_SizeOnDisk = 0;
        private string m_FolderPath;

        private string m_Name;
        /// <summary>
        /// Dates are kept as strings, so no format is parsed or enforced; unset strings read as
        /// null, while both sizes start at 0.
        /// </summary>
        private string m_Created;
        private string m_Modified;
        private string m_LastOpened;

        private DocumentType m_documentType;
        public long Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }
        /// <summary>
        /// gets or sets the doc's size on disk
        /// </summary>
        public long SizeOnDisk
        {
            get { return m_SizeOnDisk; }
            set { m_SizeOnDisk = value; }
        }
        public string FolderPath
        {
            get { return m_FolderPath; }
            set { m_FolderPath = value; }
        }
        public string Created
        {
            get { return m_Created;}
                set { m_Created = value;}
        }
        public string Modified
        {
            get { return m_Modified;}
            set { m_Modified = value;}
        }
        public string LastOpened
        {
            get { return m_LastOpened;}
            set { m_LastOpened = value;}
        }
        public string Name
        {
            get { return m_Name; }
                set { m_Name = value; }
            }
        public DocumentType Type
        {
            get { return m_documentType;}
                set { m_documentType = value;}
            }
            #endregion
        }
}
