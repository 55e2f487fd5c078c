/*
 * Handles the items that mailbox readers report one at a time, and either exports each item or
 * collects it into per-folder DataTables that back the list views. The task, contact, calendar and
 * mail handlers all follow the same path. Each reads the reader ID from the item's folder ID. When
 * ExportFlag is set it passes the item to ExportItem; otherwise AssigRowToDT adds a row to the
 * table that m_ReaderId_Dict holds for that reader and folder key. For readers whose scan type is
 * Partial, a new table is bound to its view through AssignDataTable, and UpdateUserControl
 * refreshes that view after every 20th row. Every handler and helper here catches and logs its own
 * exceptions instead of rethrowing them.
 */
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;

using GalneVan.Widgets.BriroNex;
using GalneVan.Widgets.BriroNex.ViewUserControls; 
using TORTEZA.MailExaminerCommon;

using GalneVan.Tools.SysMVPCommon;



namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// This class having methods for view manager 
    /// </summary>
    internal static partial class ViewManager
    {
        #region "Reader Events "

        /// <summary>
        /// Event raised when Task Found in Event
        /// </summary>              
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void p_IReaderObj_eventTaskFound(TaskItem p_objTask)
        {
            // Runs for each task a reader reports. In export mode the task is exported and nothing
            // is kept. Otherwise a row for it is added to the table for its reader and folder key,
            // and that table is created (and bound to its view for Partial scans) the first time
            // it is needed.
            try
            {
                // The reader ID is the key into m_ReaderId_Dict, m_Readerid_ScanType and
                // m_ReaderId_ReaderObj, so every item from one reader lands in that reader's own
                // set of folder tables.
                string strReaderId = p_objTask.Task_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                if (ExportFlag)
                {
                    // Once an export stop has been requested, each later task is dropped without
                    // being exported. The reader itself is not stopped on this path.
                    if (m_ExpStopFlag == true)
                    {
                        return;
                    }

                    // The reader object serves two purposes: it is stopped under the demo cap, and
                    // its m_strSrcFilePath is passed to the tree-view folder lookup below.
                    TORTEZA.Reader.Reader2.IReader2 objReader = (TORTEZA.Reader.Reader2.IReader2)m_ReaderId_ReaderObj[(p_objTask.Task_ID.m_objFolderID.m_objMailboxId.m_strReaderID)];

                    //For Demo Change is here
                    if (Common.IsDemoVersion == true)
                    {
                        // ExpItmCnt is only read and reset here. When it has reached 25, the
                        // reader is told to stop, the counter goes back to 0 and this task is not
                        // exported. At a count of 24 the task is exported normally.
                        if (ExpItmCnt >= 25)
                        {
                            objReader.StopProcess();
                            ExpItmCnt = 0;
                             return;
                        }
                    }

                    string strFolderFilepath = p_objTask.Task_ID.m_objFolderID.GetUniqueFolderID();
                    // Everything from the last underscore onward is cut off the unique folder ID,
                    // so "A_B_C" becomes "A_B", and that path is what the folder tree view is
                    // searched by. An ID with no underscore makes LastIndexOf return -1, which
                    // makes Remove throw; the catch below logs that.
                    strFolderFilepath = strFolderFilepath.Remove(strFolderFilepath.LastIndexOf('_'));
                    string strSelFoldName = string.Empty;
                    // The tree-view folder found for this path, together with the export settings
                    // in m_ExpInfoObj, tells ExportItem where the task belongs. strSelFoldName is
                    // filled by the lookup but not read afterwards.
                    Folder objsFldrItem = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(strFolderFilepath, objReader.m_strSrcFilePath, out strSelFoldName);
                    ExportItem(p_objTask.Task_ID, objsFldrItem, m_ExpInfoObj);
                    // Returning here keeps exported items out of the view tables, so export mode
                    // never touches m_ReaderId_Dict.
                    return;
                }

                // Outside export mode the table key comes from this class's GetUniqueFolderID,
                // called with the folder ID object. It is not the trimmed path from the folder
                // ID's own method that the export branch uses.
                string strFolderName = GetUniqueFolderID(p_objTask.Task_ID.m_objFolderID);

                // A folder of unknown type can report items of several kinds. Appending "_Task"
                // gives its tasks their own key, so they never share a table with the "_Contact",
                // "_Calendar" or "_Mail" entries for the same folder.
                if (p_objTask.Task_ID.m_objFolderID.m_FolderType == (int)TORTEZA.SysMessagingItems.FolderType.FolderTypeUnknown)
                {
                    strFolderName = strFolderName + "_Task";
                }
                DataTable f_DataTable = null;

                // First item from this reader: the code builds the table, adds the row, then
                // registers a new folder dictionary for the reader. m_FoldId_Dt_Dict is repointed
                // to each newly created dictionary, so afterwards it refers to the folders of the
                // reader seen most recently for the first time.
                if (!m_ReaderId_Dict.ContainsKey(strReaderId))
                {
                    f_DataTable = GetAppropriateDataTable((TORTEZA.SysMessagingItems.FolderType)p_objTask.Task_ID.m_objFolderID.m_FolderType);

                    // In this branch the row is added before the table is bound, so the view
                    // already shows it on its first fill.
                    AssigRowToDT((TORTEZA.SysMessagingItems.FolderType)p_objTask.Task_ID.m_objFolderID.m_FolderType, f_DataTable, p_objTask);

                    m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                    m_FoldId_Dt_Dict.Add(strFolderName, f_DataTable);
                    m_ReaderId_Dict.Add(strReaderId, m_FoldId_Dt_Dict);

                    // Only Partial scans show rows while the reader is still running.
                    // AssignDataTable passes the table to its list view, reusing or opening the
                    // view, and refreshes it.
                    if (m_Readerid_ScanType[strReaderId] == ScanType.Partial)
                    {
                        AssignDataTable((TORTEZA.SysMessagingItems.FolderType)p_objTask.Task_ID.m_objFolderID.m_FolderType, f_DataTable);
                    }

                    // This early return skips the 20-row refresh check below, so the first item of
                    // a reader never triggers UpdateUserControl here.
                    return;
                }

                // A folder key that is absent, or present with a null table, gets a fresh table.
                // The indexer assignment covers the null case and Add covers the absent case,
                // because Add throws on a key that already exists.
                if (!m_ReaderId_Dict[strReaderId].ContainsKey(strFolderName) || m_ReaderId_Dict[strReaderId][strFolderName] == null)
                {
                    f_DataTable = GetAppropriateDataTable((TORTEZA.SysMessagingItems.FolderType)p_objTask.Task_ID.m_objFolderID.m_FolderType);

                    if (m_ReaderId_Dict[strReaderId].ContainsKey(strFolderName))
                        m_ReaderId_Dict[strReaderId][strFolderName] = f_DataTable;
                    else
                        m_ReaderId_Dict[strReaderId].Add(strFolderName, f_DataTable);

                    // Here the table is bound while it is still empty. The row added next reaches
                    // the view on a later refresh.
                    if (m_Readerid_ScanType[strReaderId] == ScanType.Partial)
                    {
                        AssignDataTable((TORTEZA.SysMessagingItems.FolderType)p_objTask.Task_ID.m_objFolderID.m_FolderType, f_DataTable);
                    }
                }

                // AssigRowToDT picks the row builder from the folder type. For a folder type it
                // has no case for, no row is added.
                AssigRowToDT((TORTEZA.SysMessagingItems.FolderType)p_objTask.Task_ID.m_objFolderID.m_FolderType,
                                m_ReaderId_Dict[strReaderId][strFolderName], p_objTask);

                if (m_Readerid_ScanType[strReaderId] == ScanType.Partial)
                {
                    // Refreshing only when the row count is a multiple of 20 limits view updates
                    // during a scan: rows 20, 40 and 60 call UpdateUserControl, while rows 21 to
                    // 39 do not. Rows after the last multiple of 20 are not refreshed by this
                    // check.
                    if ((m_ReaderId_Dict[strReaderId][strFolderName].Rows.Count % 20) == 0)
                    {
                        UpdateUserControl((TORTEZA.SysMessagingItems.FolderType)p_objTask.Task_ID.m_objFolderID.m_FolderType);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception raised for this task, for example a reader ID missing from a
                // lookup or a failed cast, is logged under the handler's name and not rethrown to
                // the caller.
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventTaskFound", exc);
            }
        }

        /// <summary>
        /// Event raised when Contact Found in Event
        /// </summary>              
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void p_IReaderObj_eventContactFound(ContactItem p_objContact)
        {
            // Same flow as the task handler, but for contacts keyed through Contact_ID. Export
            // mode sends the contact to ExportItem; otherwise it is filed in its reader's table
            // for its folder key.
            try
            {
                string strReaderId = p_objContact.Contact_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                if (ExportFlag)
                {
                    // Once the export stop flag is set, each further contact is discarded here
                    // without reaching ExportItem.
                    if (m_ExpStopFlag == true)
                    {
                        return;
                    }


                    TORTEZA.Reader.Reader2.IReader2 objReader = (TORTEZA.Reader.Reader2.IReader2)m_ReaderId_ReaderObj[(p_objContact.Contact_ID.m_objFolderID.m_objMailboxId.m_strReaderID)];

                    //For Demo Change is here
                    if (Common.IsDemoVersion == true)
                    {
                        // Same demo cap as for tasks: once ExpItmCnt is 25 or more, this contact
                        // is skipped, the reader is stopped and the counter restarts at 0.
                        if (ExpItmCnt >= 25)
                        {
                            objReader.StopProcess();
                            ExpItmCnt = 0;
                            return;
                        }
                    }


                    
                    string strFolderFilepath = p_objContact.Contact_ID.m_objFolderID.GetUniqueFolderID();
                    // The path for the tree-view lookup is the unique folder ID cut at its last
                    // underscore. An ID without an underscore throws, and the catch below logs it.
                    strFolderFilepath = strFolderFilepath.Remove(strFolderFilepath.LastIndexOf('_'));
                    string strSelFoldName = string.Empty;
                    Folder objsFldrItem = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(strFolderFilepath, objReader.m_strSrcFilePath, out strSelFoldName);
                    ExportItem(p_objContact.Contact_ID, objsFldrItem, m_ExpInfoObj);
                    return;
                }

                string strFolderName = GetUniqueFolderID(p_objContact.Contact_ID.m_objFolderID);

                if (p_objContact.Contact_ID.m_objFolderID.m_FolderType == (int)TORTEZA.SysMessagingItems.FolderType.FolderTypeUnknown)
                {
                    // "_Contact" separates contacts of an unknown-type folder from the other item
                    // kinds that folder may report, since each kind needs a table built for it.
                    strFolderName = strFolderName + "_Contact";
                }
                DataTable f_DataTable = null;

                if (!m_ReaderId_Dict.ContainsKey(strReaderId))
                {
                    f_DataTable = GetAppropriateDataTable((TORTEZA.SysMessagingItems.FolderType)p_objContact.Contact_ID.m_objFolderID.m_FolderType);

                    AssigRowToDT((TORTEZA.SysMessagingItems.FolderType)p_objContact.Contact_ID.m_objFolderID.m_FolderType, f_DataTable, p_objContact);
                    
                    // Creating a new dictionary here, rather than reusing m_FoldId_Dt_Dict, gives
                    // each reader a folder dictionary of its own.
                    m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                    m_FoldId_Dt_Dict.Add(strFolderName, f_DataTable);
                    m_ReaderId_Dict.Add(strReaderId, m_FoldId_Dt_Dict);

                    if (m_Readerid_ScanType[strReaderId] == ScanType.Partial)
                    {
                        AssignDataTable((TORTEZA.SysMessagingItems.FolderType)p_objContact.Contact_ID.m_objFolderID.m_FolderType, f_DataTable);
                    }

                    return;
                }

                // An existing entry for the reader but not for this folder key lands here, and so
                // does a key whose table was set to null.
                if (!m_ReaderId_Dict[strReaderId].ContainsKey(strFolderName) || m_ReaderId_Dict[strReaderId][strFolderName] == null)
                {
                    f_DataTable = GetAppropriateDataTable((TORTEZA.SysMessagingItems.FolderType)p_objContact.Contact_ID.m_objFolderID.m_FolderType);

                    if (m_ReaderId_Dict[strReaderId].ContainsKey(strFolderName))
                        m_ReaderId_Dict[strReaderId][strFolderName] = f_DataTable;
                    else
                        m_ReaderId_Dict[strReaderId].Add(strFolderName, f_DataTable);

                    if (m_Readerid_ScanType[strReaderId] == ScanType.Partial)
                    {
                        AssignDataTable((TORTEZA.SysMessagingItems.FolderType)p_objContact.Contact_ID.m_objFolderID.m_FolderType, f_DataTable);
                    }
                }

                // The contact is added to whichever table now sits under the reader and folder
                // key, whether it was just created or left from earlier contacts.
                AssigRowToDT((TORTEZA.SysMessagingItems.FolderType)p_objContact.Contact_ID.m_objFolderID.m_FolderType,
                                m_ReaderId_Dict[strReaderId][strFolderName], p_objContact);

                if (m_Readerid_ScanType[strReaderId] == ScanType.Partial)
                {
                    // With Rows.Count at 40 the contacts view is refreshed; at 41 it is not, until
                    // the count reaches 60.
                    if ((m_ReaderId_Dict[strReaderId][strFolderName].Rows.Count % 20) == 0)
                    {
                        UpdateUserControl((TORTEZA.SysMessagingItems.FolderType)p_objContact.Contact_ID.m_objFolderID.m_FolderType);
                    }
                }
            }
            catch (Exception exc)
            {
                // A failure for one contact is logged under this handler's name and not rethrown.
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventContactFound", exc);
            }
        }

        /// <summary>
        /// Event raised when Calendar Found in Event
        /// </summary>              
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void p_IReaderObj_eventCalendarFound(AppointmentItem p_objAppointment)
        {
            // Calendar counterpart of the task handler, keyed through Appointment_ID. It exports
            // in export mode and otherwise fills the table for the appointment's reader and folder
            // key.
            try
            {
                string strReaderId = p_objAppointment.Appointment_ID.m_objFolderID.m_objMailboxId.m_strReaderID;

                if (ExportFlag)
                {
                    // A pending export stop drops this appointment before the reader is even
                    // looked up.
                    if (m_ExpStopFlag == true)
                    {
                        return;
                    }


                    TORTEZA.Reader.Reader2.IReader2 objReader = (TORTEZA.Reader.Reader2.IReader2)m_ReaderId_ReaderObj[(p_objAppointment.Appointment_ID.m_objFolderID.m_objMailboxId.m_strReaderID)];

                    //For Demo Change is here
                    if (Common.IsDemoVersion == true)
                    {
                        // When the demo count has reached 25, this appointment is not exported,
                        // the reader is stopped and ExpItmCnt is reset.
                        if (ExpItmCnt >= 25)
                        {
                            objReader.StopProcess();
                            ExpItmCnt = 0;
                            return;
                        }
                    }

                    string strFolderFilepath = p_objAppointment.Appointment_ID.m_objFolderID.GetUniqueFolderID();
                    // This is the same underscore trim as in the other handlers; for example "A_B"
                    // becomes "A", the folder path searched in the tree view.
                    strFolderFilepath = strFolderFilepath.Remove(strFolderFilepath.LastIndexOf('_'));
                    string strSelFoldName = string.Empty;
                    Folder objsFldrItem = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(strFolderFilepath, objReader.m_strSrcFilePath, out strSelFoldName);
                    ExportItem(p_objAppointment.Appointment_ID, objsFldrItem, m_ExpInfoObj);
                    return;
                }

                string strFolderName = GetUniqueFolderID(p_objAppointment.Appointment_ID.m_objFolderID);

                if (p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType == (int)TORTEZA.SysMessagingItems.FolderType.FolderTypeUnknown)
                {
                    // "_Calendar" gives appointments from an unknown-type folder a table key
                    // distinct from tasks, contacts and mail in that folder.
                    strFolderName = strFolderName + "_Calendar";
                }
                DataTable f_DataTable = null;

                if (!m_ReaderId_Dict.ContainsKey(strReaderId))
                {
                    f_DataTable = GetAppropriateDataTable((TORTEZA.SysMessagingItems.FolderType)p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType);

                    AssigRowToDT((TORTEZA.SysMessagingItems.FolderType)p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType, f_DataTable, p_objAppointment);
                    
                    m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                    m_FoldId_Dt_Dict.Add(strFolderName, f_DataTable);
                    // The new reader is registered only after its first table already holds the
                    // appointment row.
                    m_ReaderId_Dict.Add(strReaderId, m_FoldId_Dt_Dict);

                    if (m_Readerid_ScanType[strReaderId] == ScanType.Partial)
                    {
                        AssignDataTable((TORTEZA.SysMessagingItems.FolderType)p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType, f_DataTable);
                    }

                    return;
                }

                // If this folder key has no usable table yet, a new one is created before the row
                // is added, which leaves exactly one table per reader and folder key.
                if (!m_ReaderId_Dict[strReaderId].ContainsKey(strFolderName) || m_ReaderId_Dict[strReaderId][strFolderName] == null)
                {
                    f_DataTable = GetAppropriateDataTable((TORTEZA.SysMessagingItems.FolderType)p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType);

                    if (m_ReaderId_Dict[strReaderId].ContainsKey(strFolderName))
                        m_ReaderId_Dict[strReaderId][strFolderName] = f_DataTable;
                    else
                        m_ReaderId_Dict[strReaderId].Add(strFolderName, f_DataTable);

                    if (m_Readerid_ScanType[strReaderId] == ScanType.Partial)
                    {
                        // The new, still empty table is bound before the first appointment row is
                        // added to it.
                        AssignDataTable((TORTEZA.SysMessagingItems.FolderType)p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType, f_DataTable);
                    }
                }

                AssigRowToDT((TORTEZA.SysMessagingItems.FolderType)p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType,
                                m_ReaderId_Dict[strReaderId][strFolderName], p_objAppointment);

                if (m_Readerid_ScanType[strReaderId] == ScanType.Partial)
                {
                    // The refresh happens only on exact multiples of 20 rows, so a folder whose
                    // count stops at 19 is never refreshed by this check.
                    if ((m_ReaderId_Dict[strReaderId][strFolderName].Rows.Count % 20) == 0)
                    {
                        UpdateUserControl((TORTEZA.SysMessagingItems.FolderType)p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType);
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors for one appointment are logged and not rethrown.
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventCalendarFound", exc);
            }
        }


        /// <summary>
        /// Event raised when Mail event is raised
        /// </summary>              
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void p_IReaderObj_eGetMail(Object p_obj)
        {
            // Mail handler. The item arrives untyped, may first need its EML produced, and then
            // follows the same export-or-list flow as the other item kinds.
            try
            {
                // A non-Mail object makes this cast throw InvalidCastException, which the catch
                // below logs.
                Mail p_objMail = (Mail)p_obj;

                // Conversion runs only when the mail names an EML path that is non-empty and does
                // not yet exist on disk. p_objMail is passed by ref, so everything below reads the
                // object that comes back from convertEmailItemToEml.
                if (!string.IsNullOrEmpty(p_objMail.m_strEMLFilePath) && !File.Exists(p_objMail.m_strEMLFilePath))
                {
                    //Extract the eml and pass it to next level
                    TORTEZA.MessagingHelper.MailManipulator objMailManipulator = new TORTEZA.MessagingHelper.MailManipulator();
                    objMailManipulator.convertEmailItemToEml(ref p_objMail, p_objMail.m_strEMLFilePath, UserInput.TempFolderPath);
                }

                string strReaderId = p_objMail.m_objMailID.m_objFolderID.m_objMailboxId.m_strReaderID;
                // The export decision is made after the EML step, so mail gets its file before it
                // is exported or listed.
                if (ExportFlag)
                {
                    if (m_ExpStopFlag == true)
                    {
                        return;
                    }

                    TORTEZA.Reader.Reader2.IReader2 objReader = (TORTEZA.Reader.Reader2.IReader2)m_ReaderId_ReaderObj[(p_objMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID)];
                    //For Demo Change is here
                    if (Common.IsDemoVersion == true)
                    {
                        // Demo cap for mail: at 25 the reader is stopped, the counter is cleared
                        // and this mail is not exported.
                        if (ExpItmCnt >= 25)
                        {
                            objReader.StopProcess();
                            ExpItmCnt = 0;
                            return;
                        }
                    }


                    string strFolderFilepath = p_objMail.m_objMail_ID.m_objFolderID.GetUniqueFolderID();
                    // The tree-view path is the unique folder ID without its last underscore part.
                    // A missing underscore throws, and the exception is logged.
                    strFolderFilepath = strFolderFilepath.Remove(strFolderFilepath.LastIndexOf('_'));
                    string strSelFoldName = string.Empty;
                    Folder objsFldrItem = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(strFolderFilepath, objReader.m_strSrcFilePath, out strSelFoldName);
                    // This mail is handed to ExportItem with the tree-view folder and
                    // m_ExpInfoObj, and the return that follows keeps it out of every view table.
                    ExportItem(p_objMail.m_objMailID, objsFldrItem, m_ExpInfoObj);


                    return;
                }

                string strFolderName = GetUniqueFolderID(p_objMail.m_objMailID.m_objFolderID);

                if (p_objMail.m_objMailID.m_objFolderID.m_FolderType == (int)TORTEZA.SysMessagingItems.FolderType.FolderTypeUnknown)
                {
                    // "_Mail" keeps mail from an unknown-type folder in its own table, apart from
                    // tasks, contacts and appointments of that folder.
                    strFolderName = strFolderName + "_Mail";
                }

                DataTable f_DataTable = null;

                // When this reader has no tables yet, the first mail row goes into a new table
                // before the reader is registered.
                if (!m_ReaderId_Dict.ContainsKey(strReaderId))
                {
                    f_DataTable = GetAppropriateDataTable((TORTEZA.SysMessagingItems.FolderType)p_objMail.m_objMail_ID.m_objFolderID.m_FolderType);

                    AssigRowToDT((TORTEZA.SysMessagingItems.FolderType)p_objMail.m_objMail_ID.m_objFolderID.m_FolderType, f_DataTable, p_objMail);

                    m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                    m_FoldId_Dt_Dict.Add(strFolderName, f_DataTable);
                    m_ReaderId_Dict.Add(strReaderId, m_FoldId_Dt_Dict);

                    if (m_Readerid_ScanType[strReaderId] == ScanType.Partial)
                    {
                        AssignDataTable((TORTEZA.SysMessagingItems.FolderType)p_objMail.m_objMailID.m_objFolderID.m_FolderType, f_DataTable);
                    }

                    return;
                }

                // An absent folder key, or one mapped to null, is given a new table for this mail.
                if (!m_ReaderId_Dict[strReaderId].ContainsKey(strFolderName) || m_ReaderId_Dict[strReaderId][strFolderName] == null)
                {
                    f_DataTable = GetAppropriateDataTable((TORTEZA.SysMessagingItems.FolderType)p_objMail.m_objMail_ID.m_objFolderID.m_FolderType);

                    if (m_ReaderId_Dict[strReaderId].ContainsKey(strFolderName))
                        m_ReaderId_Dict[strReaderId][strFolderName] = f_DataTable;
                    else
                        m_ReaderId_Dict[strReaderId].Add(strFolderName, f_DataTable);

                    if (m_Readerid_ScanType[strReaderId] == ScanType.Partial)
                    {
                        AssignDataTable((TORTEZA.SysMessagingItems.FolderType)p_objMail.m_objMailID.m_objFolderID.m_FolderType, f_DataTable);
                    }
                }

                // The mail row is added after any new table has been created and, for Partial
                // scans, bound.
                AssigRowToDT((TORTEZA.SysMessagingItems.FolderType)p_objMail.m_objMail_ID.m_objFolderID.m_FolderType,
                                m_ReaderId_Dict[strReaderId][strFolderName],
                                p_objMail);

                if (m_Readerid_ScanType[strReaderId] == ScanType.Partial)
                {
                    // For mail too, the list view is refreshed only at 20, 40, 60 and so on rows.
                    if ((m_ReaderId_Dict[strReaderId][strFolderName].Rows.Count % 20) == 0)
                    {
                        UpdateUserControl((TORTEZA.SysMessagingItems.FolderType)p_objMail.m_objMail_ID.m_objFolderID.m_FolderType);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any error for this mail, including a failed cast or a failed EML conversion, is
                // logged and not rethrown.
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetMail", exc);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Refreshes the list view for a folder type, but only if that view is already registered
        /// in ViewDict. It never creates a view, so before AssignDataTable has shown one the call
        /// has no effect. Private and public mailbox folders share the mail list view, and folder
        /// types without a case, such as FolderTypeUnknown, are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateUserControl(TORTEZA.SysMessagingItems.FolderType p_FoldType)
        {
            try
            {
                switch (p_FoldType)
                {
                    case TORTEZA.SysMessagingItems.FolderType.EDB_Mailbox_Private:
                    case TORTEZA.SysMessagingItems.FolderType.EDB_Mailbox_Public:
                        MailsViewUserControl objMailsViewUserControl = null;
                        if (ViewDict.ContainsKey("MailsViewUserControl"))
                        {
                            objMailsViewUserControl = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                        }
                        // This null check also covers a ViewDict entry that exists but holds null.
                        if (objMailsViewUserControl != null)
                        {
                            objMailsViewUserControl.UpdateMailsViewUserCtrl();
                        }
                        break;
                    // Each case looks up its own view key, so refreshing calendars leaves the
                    // mail, contacts, notes, tasks and journals views untouched.
                    case TORTEZA.SysMessagingItems.FolderType.EDB_Calendar:
                        CalendarsViewUserControl objCalendarsViewUserControl = null;
                        if (ViewDict.ContainsKey("CalendarsViewUserControl"))
                        {
                            objCalendarsViewUserControl = (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                        }
                        if (objCalendarsViewUserControl != null)
                        {
                            objCalendarsViewUserControl.UpdateCalendarsViewUserCtrl();
                        }
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.EDB_Contact:
                        ContactsViewUserControl objContactsViewUserControl = null;
                        if (ViewDict.ContainsKey("ContactsViewUserControl"))
                        {
                            objContactsViewUserControl = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                        }                        
                        if (objContactsViewUserControl != null)
                        {
                            objContactsViewUserControl.UpdateContactsViewUserCtrl();
                        }
                        break;                                    
                    case TORTEZA.SysMessagingItems.FolderType.EDB_Notes:
                        NotesViewUserControl objNotesViewUserControl = null;
                        if (ViewDict.ContainsKey("NotesViewUserControl"))
                        {
                            objNotesViewUserControl = (NotesViewUserControl)ViewDict["NotesViewUserControl"];
                        }                      
                        if (objNotesViewUserControl != null)
                        {
                            objNotesViewUserControl.UpdateNotesViewUserCtrl();
                        }
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.EDB_PRIVATE_TASKS:
                        TasksViewUserControl objTasksViewUserControl = null;
                        if (ViewDict.ContainsKey("TasksViewUserControl"))
                        {
                            objTasksViewUserControl = (TasksViewUserControl)ViewDict["TasksViewUserControl"];
                        }
                        if (objTasksViewUserControl != null)
                        {
                            objTasksViewUserControl.UpdateTasksViewUserCtrl();
                        }
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.EDB_PRIVATE_JOURNALS:
                        JournalsViewUserControl objJournalsViewUserControl = null;
                        if (ViewDict.ContainsKey("JournalsViewUserControl"))
                        {
                            objJournalsViewUserControl = (JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                        }                        
                        if (objJournalsViewUserControl != null)
                        {
                            objJournalsViewUserControl.UpdateJournalsViewUserCtrl();
                        }             
                        break; 
                }
            }
            catch (Exception exc)
            {
                // A failed refresh, for example when a stored view has an unexpected type, is
                // logged and the scan goes on.
                LogObj.LogError(CLASS_NAME, "UpdateUserControl", exc);
            }
        }

        /// <summary>
        /// This fun is used to Assign Data table based on find type
        /// </summary>
        /// <param name="p_FoldType"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignDataTable(TORTEZA.SysMessagingItems.FolderType p_FoldType, DataTable f_DataTable)
        {
            // Binds a newly created table to the list view for a folder type. A view already in
            // ViewDict is cleared, given the table and refreshed. If none exists, DisplayView
            // opens two views by name and the first one returned receives the table. Folder types
            // without a case bind nothing.
            try
            {
                switch (p_FoldType)
                {
                    case TORTEZA.SysMessagingItems.FolderType.EDB_Mailbox_Private:
                    case TORTEZA.SysMessagingItems.FolderType.EDB_Mailbox_Public:
                        MailsViewUserControl objMailsViewUserControl = null; 
                        if (ViewDict.ContainsKey("MailsViewUserControl"))
                        {
                            objMailsViewUserControl = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                            // Clearing first removes what the view showed before the new table is
                            // assigned. A view just opened in the else branch skips this step.
                            objMailsViewUserControl.ClearMailsViewUserCtrl();                            
                            objMailsViewUserControl.AssignDataTable(f_DataTable);
                            objMailsViewUserControl.UpdateMailsViewUserCtrl();
                        }
                        else
                        {
                            // The result is read by position, so the list control's name must stay
                            // first in the array; otherwise the cast to MailsViewUserControl
                            // throws.
                            IView[] objView = DisplayView(new[] { "MailsViewUserControl", "MailViewUserControl" }, true);
                            objMailsViewUserControl = (MailsViewUserControl)objView[0];                            
                            objMailsViewUserControl.AssignDataTable(f_DataTable);
                            objMailsViewUserControl.UpdateMailsViewUserCtrl();
                        }
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.EDB_Calendar:
                        CalendarsViewUserControl objCalendarsViewUserControl = null; 
                        if (ViewDict.ContainsKey("CalendarsViewUserControl"))
                        {
                            objCalendarsViewUserControl = (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                            objCalendarsViewUserControl.ClearCalendarViewUserCtrl();                            
                            objCalendarsViewUserControl.AssignDataTable(f_DataTable);
                            objCalendarsViewUserControl.UpdateCalendarsViewUserCtrl();
                        }
                        else
                        {
                            // The calendar list view is opened together with its companion view.
                            // Only element 0 is cast and given the table.
                            IView[] objView = DisplayView(new[] { "CalendarsViewUserControl", "CalendarViewUserControl" }, true);
                            objCalendarsViewUserControl = (CalendarsViewUserControl)objView[0];                          
                            objCalendarsViewUserControl.AssignDataTable(f_DataTable);
                            objCalendarsViewUserControl.UpdateCalendarsViewUserCtrl();
                        }
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.EDB_Contact:
                        ContactsViewUserControl objContactsViewUserControl = null;
                        if (ViewDict.ContainsKey("ContactsViewUserControl"))
                        {
                            objContactsViewUserControl = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                            objContactsViewUserControl.ClearContactsViewUserCtrl();                            
                            objContactsViewUserControl.AssignDataTable(f_DataTable);
                            objContactsViewUserControl.UpdateContactsViewUserCtrl();
                        }
                        else
                        {
                            // The contacts list view comes first in the array because objView[0]
                            // is cast to ContactsViewUserControl.
                            IView[] objView = DisplayView(new[] { "ContactsViewUserControl", "ContactViewUserControl" }, true);
                            objContactsViewUserControl = (ContactsViewUserControl)objView[0];                            
                            objContactsViewUserControl.AssignDataTable(f_DataTable);
                            objContactsViewUserControl.UpdateContactsViewUserCtrl();
                        }
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.EDB_Notes:
                        NotesViewUserControl objNotesViewUserControl = null; 
                        if (ViewDict.ContainsKey("NotesViewUserControl"))
                        {
                            objNotesViewUserControl = (NotesViewUserControl)ViewDict["NotesViewUserControl"];
                            objNotesViewUserControl.ClearNotesViewUserCtrl();                            
                            objNotesViewUserControl.AssignDataTable(f_DataTable);
                            objNotesViewUserControl.UpdateNotesViewUserCtrl();
                        }
                        else
                        {
                            // Notes follow the same pattern: open both views, then bind and
                            // refresh the list view returned first.
                            IView[] objView = DisplayView(new[] { "NotesViewUserControl", "NoteViewUserControl" }, true);
                            objNotesViewUserControl = (NotesViewUserControl)objView[0];                            
                            objNotesViewUserControl.AssignDataTable(f_DataTable);
                            objNotesViewUserControl.UpdateNotesViewUserCtrl();
                        }
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.EDB_PRIVATE_TASKS:
                        TasksViewUserControl objTasksViewUserControl = null; 
                        if (ViewDict.ContainsKey("TasksViewUserControl"))
                        {
                            objTasksViewUserControl = (TasksViewUserControl)ViewDict["TasksViewUserControl"];
                            objTasksViewUserControl.ClearTasksViewUserCtrl();                            
                            objTasksViewUserControl.AssignDataTable(f_DataTable);
                            objTasksViewUserControl.UpdateTasksViewUserCtrl();
                        }
                        else
                        {
                            // Tasks use EDB_PRIVATE_TASKS only. Tasks reported under any other
                            // folder type are bound through that type's case, if it has one.
                            IView[] objView = DisplayView(new[] { "TasksViewUserControl", "TaskViewUserControl" }, true);
                            objTasksViewUserControl = (TasksViewUserControl)objView[0];                           
                            objTasksViewUserControl.AssignDataTable(f_DataTable);
                            objTasksViewUserControl.UpdateTasksViewUserCtrl();
                        }
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.EDB_PRIVATE_JOURNALS:
                        JournalsViewUserControl objJournalsViewUserControl = null;                        
                        if (ViewDict.ContainsKey("JournalsViewUserControl"))
                        {
                            objJournalsViewUserControl = (JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                            objJournalsViewUserControl.ClearJournalsViewUserCtrl();                            
                            objJournalsViewUserControl.AssignDataTable(f_DataTable);
                            objJournalsViewUserControl.UpdateJournalsViewUserCtrl();
                        }
                        else                           
                        {
                            // For journals, the journals list view is opened first and its
                            // companion second, and only the first receives the table.
                            IView[] objView = DisplayView(new[] { "JournalsViewUserControl", "JournalViewUserControl" }, true);
                            objJournalsViewUserControl = (JournalsViewUserControl)objView[0];                           
                            objJournalsViewUserControl.AssignDataTable(f_DataTable);
                            objJournalsViewUserControl.UpdateJournalsViewUserCtrl();
                        }
                        break;                
                }
            }
            catch (Exception exc)
            {
                // Any exception while binding, such as a stored view of the wrong type, is logged
                // and not rethrown.
                LogObj.LogError(CLASS_NAME, "AssigRowToDT", exc);
            }
        }        

        /// <summary>
        /// This fun is used to pass row to Appropriate DataTable
        /// </summary>
        /// <param name="p_FoldType"></param>
        /// <param name="p_DataTable"></param>
        /// <param name="p_GenItem"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssigRowToDT(TORTEZA.SysMessagingItems.FolderType p_FoldType, DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            // Dispatches one item to the row builder that matches the folder type. The folder type
            // chooses the builder, not the item's own class, so a task reported under a mailbox
            // folder is passed to the mail builder.
            try
            {
                switch (p_FoldType)
                {
                    case TORTEZA.SysMessagingItems.FolderType.EDB_Mailbox_Private:
                    case TORTEZA.SysMessagingItems.FolderType.EDB_Mailbox_Public:
                        // Private and public mailbox folders share one mail row layout.
                        AssignRowToMailDT(p_DataTable, p_GenItem);
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.EDB_Calendar:
                        AssignRowToCalendarDT(p_DataTable, p_GenItem);
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.EDB_Contact:
                        AssignRowToContactDT(p_DataTable, p_GenItem);
                        break;                   
                    case TORTEZA.SysMessagingItems.FolderType.EDB_Notes:
                        AssignRowToNoteDT(p_DataTable, p_GenItem);
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.EDB_PRIVATE_TASKS:
                        AssignRowToTaskDT(p_DataTable, p_GenItem);
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.EDB_PRIVATE_JOURNALS:
                        AssignRowToJournalDT(p_DataTable, p_GenItem);
                        // Folder types that none of these cases list, FolderTypeUnknown among
                        // them, fall through the switch and add no row.
                        break;
                    
                }
            }
            catch (Exception exc)
            {
                // A row builder that throws has its error logged here, so the calling handler
                // still goes on to its Partial refresh check.
                LogObj.LogError(CLASS_NAME, "AssigRowToDT", exc);
            }
        }      
        #endregion
    }
}
