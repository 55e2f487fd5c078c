using System;
using System.Collections.Generic;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.Writer
{
    #region SP2007FileModification


    #region ItemInfo Class
    /// <summary>
    /// Complex data type that holds the information of an SysMessagingItem. Use the properties of
    /// this class if a client program is having a listener for export events.
    /// </summary>
    public class ItemInfo
    {
        #region Variables
        private string m_ReaderID = string.Empty;
        private string m_Subject = string.Empty;
        private string m_FolderPath = string.Empty;
        private ItemType m_ItemType;
        private string m_ErrorMsg = string.Empty;
        private string m_EmlPath = string.Empty;
        private string m_SavedFilePath = string.Empty;
        

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ItemInfo()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// The ReaderID of the item read
        /// </summary>
        public string ReaderID
        {
            get
            {
                return m_ReaderID;
            }
            set
            {
                m_ReaderID = value;
            }
        }

        /// <summary>
        /// The path of the eml where the item was stored after read
        /// </summary>
        public string EmlPath
        {
            get
            {
                return m_EmlPath;
            }
            set
            {
                m_EmlPath = value;
            }
        }

        /// <summary>
        /// The subject of the item read.
        /// </summary>
        public string Subject
        {
            get
            {
                return m_FolderPath;
            }
            set
            {
                m_FolderPath = value;
            }
        }

        /// <summary>
        /// The folder path of the folder where the SysMessagingItem was located
        /// </summary>
        public string FolderPath
        {
            get
            {
                return m_Subject;
            }
            set
            {
                m_Subject = value;
            }

        }

        /// <summary>
        /// The type of the item read
        /// </summary>
        public ItemType Type
        {
            get
            {
                return m_ItemType;
            }
            set
            {
                m_ItemType = value;
            }
        }

        /// <summary>
        /// The details of any exception raised while reading an item
        /// </summary>
        public string ErrorMsg
        {
            get
            {
                return m_ErrorMsg;
            }
            set
            {
                m_ErrorMsg = value;
            }
        }

        /// <summary>
        /// File path where the item was saved.
        /// </summary>
        public string SavedFilePath
        {
            get
            {
                return m_SavedFilePath;
            }
            set
            {
                m_SavedFilePath = value;
            }
        }

        #endregion


    }
    #endregion

    #region Parameters of Create Function

    public class CreateParams
    {
        /// <summary>
        /// Folder path where the item is to be saved
        /// </summary>
        public string DestinationFolderPath;

        /// <summary>
        /// File name under which the item is to be saved. This file name should not contain any extension
        /// </summary>
        public string DestinationFileNameWithoutExtension;

        /// <summary>
        /// Complex data type that holds the item to save
        /// </summary>
        public GenericMessageItem objGenericMsgItem;

        /// <summary>
        /// Folder path where the item is to be saved
        /// </summary>
        public string TempStorageFolderPath;

        /// <summary>
        /// To know whether to show rfc headers in the full html or not
        /// </summary>
        public bool ShowRfcHeaders;

        /// <summary>
        /// Wheher to show the sender information in the html item
        /// </summary>
        public bool ShowSender = true;

        /// <summary>
        /// Wheher to show the receiver information in the html item
        /// </summary>
        public bool ShowReceiver = true;

        /// <summary>
        /// Wheher to show the cc recipient information in the html item
        /// </summary>
        public bool ShowCC = true;

        /// <summary>
        /// Wheher to show date in the html item
        /// </summary>
        public bool ShowDate = true;

        /// <summary>
        /// Wheher to show the subject in the html item
        /// </summary>
        public bool ShowSubject = true;

        /// <summary>
        /// Wheher to show the attachments in the html item
        /// </summary>
        public bool ShowAttachment = true;

        /// <summary>
        /// Wheher to show the images in the html item
        /// </summary>
        public bool ShowImages = true;

        /// <summary>
        /// Whether to create a seperate subfolder for attachments
        /// </summary>
        public bool CreateSeperateFolderForAttachment;

        /// <summary>
        /// shortened folder path that contains the item being converted to html
        /// By store apis only root folder path is available.We are being passed the
        /// short folder path so that we can convert it generate path of folder where attachments
        /// are to be saved and length of the attachment folder path becomes the same as item.html
        /// </summary>
        public string ShortFolderPath;

        /// <summary>
        /// stylesheet path
        /// </summary>
        public string CssStyleSheetFilePath;

        /// <summary>
        /// Tookit.Pdf - A watermark is an image or text inserted beneath the existing 
        /// content to prevent the unauthorized reproduction and show copyright within the 
        /// PDF file. 
        /// </summary>
        public WatermarkDetails watermarkDetails;
        
    }
    #endregion
    #region watermarkDetails class
    public class WatermarkDetails
    {
        /// <summary>
        /// Pdf file path in which we want to add the Text or Image watermark
        /// </summary>
        public string sourcePath;
        /// <summary>
        /// The destination path in which the PDF file will be saved
        /// </summary>
        public string destinationPath;

        /// <summary>
        /// The file path of the image to use as a PDF watermark.
        /// </summary>
        public string ImagePath;

        /// <summary>
        /// The opacity value (%) to use when rendering the PDF image watermark. This value must be set in a range of 0 to 100 where 0 renders the watermark as totally transparent and 100 renders the PDF image watermark as totally opaque.
        /// </summary>
        public float imageOpacity;

        /// <summary>
        /// Preserves the aspect ratio of the PDF watermark image if scaling required. The default is false, meaning the watermark image will be scaled to the edges of the PDF.
        /// </summary>
        public bool scaleTofit;

        /// <summary>
        /// position of the image on PDF page.
        /// </summary>
        public Position position = Position.CENTER;

        /// <summary>
        /// vertical position of the image (if set, overrides the position)
        /// </summary>
        public int X_Position;

        /// <summary>
        /// horizontal position of the image (if set, overrides the position)
        /// </summary>
        public int Y_Position;       
    }
    #endregion
    #region ENUMs

    public enum Position
    {
        TOP_LEFT = 1,
        TOP_MIDDLE,
        TOP_RIGHT,
        MIDDLE_LEFT,
        CENTER,
        MIDDLE_RIGHT,
        BOTTOM_LEFT,
        BOTTOM_MIDDLE,
        BOTTOM_RIGHT
    }
    #endregion
    #region Factory
    /// <summary>
    /// Every DLL implementing IWriter must return an implementation of this class from SysWriter factory function.
    /// Usage:
    /// You need to use the AppUtility.LoaderCollection<IWriterFactory>.GetInstance() to get an IWriterFactory instance. Pass the path where the IWriter implementation
    /// library and its dependant libraries in the constructor (a .config file extension is mandatory for .NET based writers)
    /// Once you get IWriterFactory object, invoke AppUtility.LoaderCollection<IWriterFactory>.GetProduct passing the IWriter library name and product Id.
    /// This should succeed and retruns the IWriter object which is assigned a value.
    /// Now to get another instance of IWriter, use IWriterFactory.CreateInstance().
    /// For IWriter implementations developed using unmanaged library like VC++ 6.0, you need to pass
    /// the name of dependant dll's along with the path where the base dll name is located.(For eg: Native_IWriter::Writer::dll1::dll2::dll3)
    /// For unmanaged IWriter instances, AppUtility.LoaderCollection<IWriterFactory>.GetInstance() returns null. But you need not worry
    /// As soon as you pass a 2nd parameter like "D:::Native_IWriter" It will behave like a managed implementation. This was done since
    /// the properties such as AppDomainPath, ApplicationBase are no longer available for unmanaged DLLs.
    /// 
    /// GetProduct loads only one instance of a unique guid (IWriter).
    /// </summary>
    public abstract class IWriterFactory
    {
        ///<summary>
        ///Clients use this method for creating SysWriter objects
        /// </summary>
        public abstract IWriter CreateInstance(CreateWriterParams p_objCreateParam);
    }
    #endregion
    #region Delegates
    /// <summary>
    /// Event raised when an item has been exported successfully
    /// </summary>
    /// <param name="p_objItemInfo"></param>
    public delegate void ExportSuccess(ItemInfo p_objItemInfo);

    /// <summary>
    /// Event raised when an item has been encounters an error in export
    /// </summary>
    /// <param name="p_objItemInfo"></param>
    public delegate void ExportFailure(ItemInfo p_objItemInfo);

    /// <summary>
    /// Event raised when the drive runs out of space while exporting
    /// </summary>
    public delegate void ExportDriveFull();
    #endregion
    #region IWriter interface
    /// <summary>
    /// Interface that has to be implemented by all SysWriters
    /// </summary>
    public interface IWriter
    {
        #region Events
        /// <summary>
        /// Clients need to have a listener for this event. This event will be raised
        /// when an item gets saved sucessfully after calling a Create method
        /// </summary>
        event ExportSuccess OnExportSuccess;

        /// <summary>
        /// Clients need to have a listener for this event. This event will be raised
        /// when an item encounters an error to be saved during a Create() call
        /// </summary>
        event ExportFailure OnExportFailure;

        /// <summary>
        /// Clients need to have a listener for this event. This event will be raised
        /// when the drive runs out of space while saving an item
        /// </summary>
        event ExportDriveFull OnExportDriveFull;
        #endregion

        #region Methods


        #region Raise Event methods
        /// <summary>
        /// Raises the OnExportSuccess event. 
        /// </summary>
        /// <param name="p_Info">ItemInfo object pertaining to the SysMessagingItem that was saved</param>
        void RaiseOnExportSuccess(ItemInfo p_Info);
        /// <summary>
        /// Raises the OnExportFailure event.
        /// </summary>
        /// <param name="p_Info">ItemInfo object pertaining to the SysMessagingItem that could not be saved</param>
        void RaiseOnExportFailure(ItemInfo p_Info); 
        /// <summary>
        /// Raises the OnExportDriveFull event.
        /// </summary>
        void RaiseOnExportDriveFull(); 
        #endregion

        /// <summary>
        /// This method adds a Folder as a .PST folder inside another visible .PST folder
        /// </summary>
        /// <remarks>If the folder object to added has a parent path "\\Inbox1", it will create a .PST
        /// named "\\Inbox1", else it will create a .PST named as parent folder Name</remarks>
        /// <param name="p_objFolder">SysMessagingItem-structure for the folder to be added as a .PST file</param>
        /// <returns>Boolean true/false to indicate failure of success of method call.</returns>
        bool AddFolder(Folder p_objFolder);

        /// <summary>
        /// This method adds a Folder (parent) and all its children (folder and items) to an existing visiable .PST folder. 
        /// The items and folders passed must be GenericMessageItems objects.
        /// </summary>
        /// <remarks>If the folder object to added has a parent path "\\Inbox1", it will create a .PST
        /// named "\\Inbox1", else it will create a .PST named as parent folder Name</remarks>
        /// <param name="p_objFolder">Folder that is to be added as a .PST file</param>
        /// <param name="p_objItems">GenericMessageItem array</param>
        /// <returns>Boolean true/false to indicate failure of success of method call.</returns>
        bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems);


        /// <summary>
        /// OverLoaded method to add a SysMessagingItem item to an old .PST file.
        /// </summary>
        /// <remarks>In the case of EML, since it is item level, it will look for the destination folder path and add the item
        /// to the corresponding folder object referenced. The <see cref="TORTEZA.Writer.CreateParams">CreateParams</see> object carries
        /// the item which needs to be added, the Destination path of the .PST file to added to.
        /// </remarks>
        /// <param name="p_objFolder">Folder not used in the case of EML, just pass any Folder object like new Folder()</param>
        /// <param name="p_objParams">Actual params for the call</param>
        /// <returns>Boolean true/false to indicate failure of success of method call.</returns>
        bool AddItem(Folder p_objFolder, CreateParams p_objParams);

        /// <summary>
        /// Overloaded method to add the SysMessagingItems in an array to a specified .PST file. This method can be used to add 
        /// items from within a folder, however, there is no seperate method to add only items to a .PST. To get the FolderPathInPst
        /// value to be passed to the params, you can use the GetStorePath() method in the GenericMessageItem. This will return the
        /// entire strct Store Path with "\\Inbox1" appended which you need to truncate off.
        /// </summary>
        /// <param name="p_objFolder">Folder not used in the case of EML, just pass any Folder object like new Folder()</param>
        /// <param name="p_objParams">SysMessagingItem-structure for the folder with>1 items to be added as a .PST file</param>
        /// <returns>Boolean true/false to indicate failure of success of method call.</returns>
        bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams);

        /// <summary>
        /// Method that needs to be implemented for the langauge converstion strategy. This method is useful for factory
        /// processes to verify that the actual instance was created.
        /// </summary>
        /// <returns>GUID, unique to the writer - like EmlWriter</returns>
        Guid GetWriterID();

        /// <summary>
        /// Method that needs to be implemented for the langauge converstion strategy. Will be called when the caller
        /// has done all the required operation. Usage is a important mechanism to remove the lockings for the dll.
        /// Typically this method should close internal exchange connections etc
        /// </summary>
        void Release();
        #endregion
    }
    #endregion
    #region ENUM ItemType
    /// <summary>
    /// Type of the item read from the store
    /// </summary>
    public enum ItemType
    {
        /// <summary>
        /// appointment (meeting, recurrence, resource booking etc.)
        /// </summary>
        APPOINTMENT = 1,

        /// <summary>
        /// Contact Record
        /// </summary>
        CONTACT,

        /// <summary>
        /// Journal entry
        /// </summary>
        JOURNAL,

        /// <summary>
        /// Mail, Post etc..anything other than other types
        /// </summary>
        NOTE,

        /// <summary>
        /// Sticky Notes
        /// </summary>
        STICKYNOTE,

        /// <summary>
        /// Task Items
        /// </summary>
        TASK,

        /// <summary>
        /// Distribution List
        /// </summary>
        DISTRIBUTIONLIST,

        /// <summary>
        /// None of the above
        /// </summary>
        OTHERS
    }
    #endregion
}
#endregion
