/*
 * Builds the list and preview controls for each item kind, wires their events, and routes those
 * events back to shared static state and to the main window. GetViewObject creates a control from
 * its name and subscribes the handlers below. List selections go to ShowItem, right-clicks go to
 * the main window's context menu, and the header checkbox checks the matching tree. Preview and
 * detail controls fetch attachments through the reader registered in m_ReaderId_ReaderObj under
 * the reader id carried inside the AttachmentID. All state is static and is set up once by the
 * static constructor, and every handler logs and swallows its own exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Logger;
using TORTEZA.MailExaminerCommon;
using GalneVan.Widgets.BriroNex;
using GalneVan.Widgets.BriroNex.ViewUserControls;
using TORTEZA.SysMessagingItems;
using SysPreviewControls.UserControls.Task;
using GalneVan.Widgets.BriroNex.TabControls;
using SysPreviewControls.UserControls;
using SysPreviewControls.UserControls.Contacts;
using SysPreviewControls.UserControls.Journal;
using System.Data;
using GalneVan.Tools.SysMVPCommon;
using TORTEZA.Writer;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;



namespace RalneLio.Tools.OutlookComponent
{
    static partial class ViewManager
    {
        #region data members
        /// <summary>
        /// Passed as the class tag to every LogError call in this class.
        /// </summary>
        private const string CLASS_NAME = "ViewManager";
        /// <summary>
        /// Shared logger for every method here; the static constructor creates it before calling
        /// Init, so failures inside Init can be logged.
        /// </summary>
        private static ExceptionLogger LogObj;
        /// <summary>
        /// Main window object that receives context-menu and tree-check requests; while it is null,
        /// each handler that calls it throws NullReferenceException, which that handler catches and
        /// logs.
        /// </summary>
        private static OutlookStyleUIView OutlookStyleUIObj;
        private static AttributeManager AttrManagerObj;
        /// <summary>
        /// Views keyed by control name; the show/hide processing handlers look up the mail list
        /// under the exact key "MailsViewUserControl".
        /// </summary>
        private static Dictionary<string,IView> ViewDict;
        /// <summary>
        /// Readers keyed by reader id string; every attachment handler picks its reader here using
        /// the id nested inside the AttachmentID it receives.
        /// </summary>
        private static Dictionary<string,IReader2> m_ReaderId_ReaderObj;
        /// <summary>
        /// Reader id to file path; together with the next map, a reader can be reached from its id
        /// or from its file path.
        /// </summary>
        private static Dictionary<string, string> m_ReaderId_FilePath;
        private static Dictionary<string, IReader2> m_FilePath_ReaderObj;
        /// <summary>
        /// Scan type recorded per reader id.
        /// </summary>
        private static Dictionary<string,ScanType> m_Readerid_ScanType;
        private static Dictionary<string, DataTable> m_FoldId_Dt_Dict;
        /// <summary>
        /// Per reader id, a dictionary of DataTables keyed by string.
        /// </summary>
        private static Dictionary<string, Dictionary<string, DataTable>> m_ReaderId_Dict;
        private static string m_SelectedFilePath;
        /// <summary>
        /// Internal so other classes in the assembly can read or change the selected mail folders,
        /// stored as an ArrayList per string key.
        /// </summary>
        internal static Dictionary<string, ArrayList> m_SelectedMailFolders;
        private static IWriter m_IWriterObj;
        private static string m_DestFileName;
        private static string m_DestFolderPath;
        private static Common.ExportAs m_ExportType;
        private static Common.NamingConvention m_NamingConv;
        private static Common.ExportInfo m_ExpInfoObj;
        /// <summary>
        /// Starts at zero in the static constructor.
        /// </summary>
        private static int ExpItmCnt;
        private static string m_CurrentlyViewedReadrId;
        /// <summary>
        /// Export and selection flags are internal statics, so every class in the assembly shares
        /// one copy.
        /// </summary>
        internal static bool ExportFlag;
        internal static bool m_ExpStopFlag;
        internal static bool m_MailFolderSelected;
        #endregion

        #region user defined methods
        /// <summary>
        /// Runs once, before the first use of any member of ViewManager.
        /// </summary>
        static ViewManager()
        {
            ExpItmCnt = 0;
            m_MailFolderSelected = false;
            // Must come before Init, because Init's catch block writes to LogObj.
            LogObj = new ExceptionLogger("NavigationManager");
            Init();
        }

        /// <summary>
        /// Creates the empty collections and the readers' scratch folder (Common.Strings.AppDirPath);
        /// if anything here throws, the error is logged and the remaining fields stay null, so later
        /// lookups throw inside their own handlers and are logged there.
        /// </summary>
        private static void Init()
        {
            try
            {
                AttrManagerObj = new AttributeManager();
                ViewDict = new Dictionary<string, IView>();
                m_ReaderId_ReaderObj = new Dictionary<string, IReader2>();
                m_ReaderId_FilePath = new Dictionary<string, string>();
                m_FilePath_ReaderObj = new Dictionary<string, IReader2>();
                m_Readerid_ScanType = new Dictionary<string, ScanType>();
                m_ReaderId_Dict = new Dictionary<string, Dictionary<string, DataTable>>();
                m_SelectedMailFolders = new Dictionary<string, ArrayList>();
                System.IO.Directory.CreateDirectory(Common.Strings.AppDirPath);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "Init", Ex);
            }
        }

        /// <summary>
        /// Here index is view name.
        /// </summary>
        /// <param Name="ViewName"></param>
        /// <returns></returns>
        private static IView GetViewObject(string ViewName)
        {
            try
            {
                // Each plural name builds a list control from the DataTable that
                // UserInput.GetDataTable returns for that same name, and wires three handlers:
                // item selection, right-click and header checkbox. Singular names build preview or
                // detail controls. A name matching no case falls out of the switch and returns
                // null.
                switch (ViewName)
                {
                    case "MailsViewUserControl":
                        {
                            DataTable MailRetrivalData = UserInput.GetDataTable("MailsViewUserControl");
                            MailsViewUserControl MailsViewObj = new MailsViewUserControl(MailRetrivalData);
                            // Selecting a mail raises eGetMailObject, which reaches ShowItem
                            // through MailsViewObj_eGetMailObject.
                            MailsViewObj.eGetMailObject += new MailsViewUserControl.GetMailObject(MailsViewObj_eGetMailObject);
                            MailsViewObj.evt_RightClick += new MailsViewUserControl.del_RightClick(MailsViewObj_evt_RightClick);
                            // The header checkbox checks or unchecks the selected node of the mail
                            // tree.
                            MailsViewObj.evt_TopCkBoxChecked += new MailsViewUserControl.del_TopCkBoxChecked(MailsViewObj_evt_TopCkBoxChecked);
                            return MailsViewObj;
                        }
                    case "MailViewUserControl":
                        {
                            SysMailPreviewTabControl MailViewObj = new SysMailPreviewTabControl();
                            // These are static members of SysPreviewTabControl, so they apply to
                            // every preview control, not only this one; IsFirstImage is set back
                            // to true each time a mail preview is built.
                            SysPreviewTabControl.Image_HomePageFilePath = UserInput.HomeImage;
                            SysPreviewTabControl.IsFirstImage = true;
                            // Supplies the Attachment object itself (not its bytes) when the
                            // preview asks for an item.
                            MailViewObj.OnRequestItem += new SysPreviewTabControl.RequestItem(MailViewObj_OnRequestItem);
                            // The show and hide handlers disable and then re-enable the mail list
                            // while the preview is processing.
                            MailViewObj.OnShowProcessing += new SysPreviewTabControl.ShowProcessing(MailViewObj_OnShowProcessing);
                            MailViewObj.OnHideProcessing += new SysPreviewTabControl.HideProcessing(MailViewObj_OnHideProcessing);

                            //Set Properties

                            SetMailPreviewTabCtrlProperties(MailViewObj);
                            return MailViewObj;
                        }

                    case "CalendarsViewUserControl":
                        {
                            DataTable CalendarRetrivalData = UserInput.GetDataTable("CalendarsViewUserControl");
                            CalendarsViewUserControl CalendarsViewObj = new CalendarsViewUserControl(CalendarRetrivalData);
                            // The same three-handler wiring as the mail list, bound to the
                            // calendar handlers.
                            CalendarsViewObj.eGetCalendarObject += new CalendarsViewUserControl.GetCalendarObject(CalendarsViewObj_eGetCalendarObject);
                            CalendarsViewObj.evt_RightClick += new CalendarsViewUserControl.del_RightClick(CalendarsViewObj_evt_RightClick);
                            CalendarsViewObj.evt_TopCkBoxChecked += new CalendarsViewUserControl.del_TopCkBoxChecked(CalendarsViewObj_evt_TopCkBoxChecked);
                            return CalendarsViewObj;
                        }
                    case "CalendarViewUserControl":
                        {
                            DetailCalendarView CalendarViewObj = new DetailCalendarView();
                            // The calendar detail view gets only the attachment handler, which
                            // returns raw bytes.
                            CalendarViewObj.EventGetSelectedAttachmentData += new DetailCalendarView.GetSelectedAttachmentData(CalendarViewObj_EventGetSelectedAttachmentData);
                            return CalendarViewObj;
                        }


                    case "ContactsViewUserControl":
                        {
                            DataTable ContactRetrivalData = UserInput.GetDataTable("ContactsViewUserControl");
                            ContactsViewUserControl ContactsViewObj = new ContactsViewUserControl(ContactRetrivalData);
                            ContactsViewObj.eGetContactObject += new ContactsViewUserControl.GetContactObject(ContactsViewObj_eGetContactObject);
                            ContactsViewObj.evt_RightClick += new ContactsViewUserControl.del_RightClick(ContactsViewObj_evt_RightClick);
                            ContactsViewObj.evt_TopCkBoxChecked += new ContactsViewUserControl.del_TopCkBoxChecked(ContactsViewObj_evt_TopCkBoxChecked);
                            return ContactsViewObj;
                        }
                    case "ContactViewUserControl":
                        {
                            DetailContactView ContactViewObj = new DetailContactView();
                            // The contact detail view gets raw attachment bytes through the same
                            // handler as the task view.
                            ContactViewObj.EventGetSelectedAttachmentData += new DetailContactView.GetSelectedAttachmentData(TaskViewObj_EventGetSelectedAttachmentData);
                            return ContactViewObj;
                        }

                    case "TasksViewUserControl":
                        {
                            DataTable TaskRetrivalData = UserInput.GetDataTable("TasksViewUserControl");
                            TasksViewUserControl TasksViewObj = new TasksViewUserControl(TaskRetrivalData);
                            TasksViewObj.eGetTaskObject += new TasksViewUserControl.GetTaskObject(TasksViewObj_eGetTaskObject);
                            TasksViewObj.evt_RightClick += new TasksViewUserControl.del_RightClick(TasksViewObj_evt_RightClick);
                            TasksViewObj.evt_TopCkBoxChecked += new TasksViewUserControl.del_TopCkBoxChecked(TasksViewObj_evt_TopCkBoxChecked);
                            return TasksViewObj;
                        }
                    case "TaskViewUserControl":
                        {
                            DetailTaskView TaskViewObj = new DetailTaskView();
                            // The task detail view gets raw attachment bytes through
                            // TaskViewObj_EventGetSelectedAttachmentData.
                            TaskViewObj.EventGetSelectedAttachmentData += new DetailTaskView.GetSelectedAttachmentData(TaskViewObj_EventGetSelectedAttachmentData);
                            return TaskViewObj;
                        }

                    case "NotesViewUserControl":
                        {
                            DataTable NoteRetrivalData = UserInput.GetDataTable("NotesViewUserControl");
                            NotesViewUserControl NotesViewObj = new NotesViewUserControl(NoteRetrivalData);
                            NotesViewObj.eGetNoteObject += new NotesViewUserControl.GetNoteObject(NotesViewObj_eGetNoteObject);
                            NotesViewObj.evt_RightClick += new NotesViewUserControl.del_RightClick(NotesViewObj_evt_RightClick);
                            NotesViewObj.evt_TopCkBoxChecked += new NotesViewUserControl.del_TopCkBoxChecked(NotesViewObj_evt_TopCkBoxChecked);
                            return NotesViewObj;
                        }
                    case "NoteViewUserControl":
                        {
                            DetailNoteView NoteViewObj = new DetailNoteView();
                            // Like the contact view, the note detail view gets raw attachment bytes.
                            NoteViewObj.EventGetSelectedAttachmentData += new DetailNoteView.GetSelectedAttachmentData(TaskViewObj_EventGetSelectedAttachmentData);
                            return NoteViewObj;
                        }

                    case "JournalsViewUserControl":
                        {
                            DataTable JournalRetrivalData = UserInput.GetDataTable("JournalsViewUserControl");
                            JournalsViewUserControl JournalsViewObj = new JournalsViewUserControl(JournalRetrivalData);
                            JournalsViewObj.eGetJournalObject += new JournalsViewUserControl.GetJournalObject(JournalsViewObj_eGetJournalObject);
                            JournalsViewObj.evt_RightClick += new JournalsViewUserControl.del_RightClick(JournalsViewObj_evt_RightClick);
                            JournalsViewObj.evt_TopCkBoxChecked += new JournalsViewUserControl.del_TopCkBoxChecked(JournalsViewObj_evt_TopCkBoxChecked);
                            return JournalsViewObj;
                        }
                    case "JournalViewUserControl":
                        {
                            DetailJournalView JournalViewObj = new DetailJournalView();
                            // The journal view's delegate type is GetAttachmentData, but it takes
                            // the same handler shape as the calendar and task views.
                            JournalViewObj.EventGetSelectedAttachmentData += new DetailJournalView.GetAttachmentData(JournalViewObj_EventGetSelectedAttachmentData);
                            return JournalViewObj;
                        }
                }
            }
            catch (Exception Ex)
            {
                // Failures from GetDataTable, a constructor or an event subscription are logged,
                // and null is returned below.
                LogObj.LogError(CLASS_NAME, "GetViewObject", Ex);
            }
            // Returned for an unknown name or after a failure, so callers must handle null.
            return null;
        }
        /// <summary>
        /// Shows (or takes away) the views of the given names in the main window; each view is created
        /// on first use and kept in ViewDict. Runs on the main window's thread.
        /// </summary>
        /// <param name="p_strViewNames">view names, e.g. a list and its preview</param>
        /// <param name="p_bDisplayView">true to show the views</param>
        /// <returns>the views in the order of the names; null for a name no view has</returns>
        internal static IView[] DisplayView(string[] p_strViewNames, bool p_bDisplayView)
        {
            IView[] l_objViews = new IView[p_strViewNames.Length];
            try
            {
                if (OutlookStyleUIObj.InvokeRequired)
                {
                    return (IView[])OutlookStyleUIObj.Invoke(new Func<string[], bool, IView[]>(DisplayView), new object[] { p_strViewNames, p_bDisplayView });
                }
                for (int i = 0; i < p_strViewNames.Length; i++)
                {
                    if (!ViewDict.TryGetValue(p_strViewNames[i], out l_objViews[i]))
                    {
                        l_objViews[i] = GetViewObject(p_strViewNames[i]);
                        if (l_objViews[i] == null)
                            continue;
                        ViewDict.Add(p_strViewNames[i], l_objViews[i]);
                    }
                    if (AttrManagerObj.GetViewAttributes(p_strViewNames[i]) == null)
                        AttrManagerObj.SetViewAttributes(p_strViewNames[i], OutlookStyleUIObj.GetViewAttributes(p_strViewNames[i]));
                    AssignAttributesToView(l_objViews[i], AttrManagerObj.GetViewAttributes(p_strViewNames[i]));
                    OutlookStyleUIObj.ShowView(l_objViews[i], p_bDisplayView);
                }
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "DisplayView", Ex);
            }
            return l_objViews;
        }

        private static void MailViewObj_OnHideProcessing(string p_itemType)
        {
            // Re-enables the mail list after preview processing and gives it the focus back (disabling
            // it moved the focus away, so the arrow keys went nowhere); if ViewDict has no
            // "MailsViewUserControl" entry, the KeyNotFoundException is caught and logged.
            try
            {
                ((MailsViewUserControl)ViewDict["MailsViewUserControl"]).Enabled = true;
                ((MailsViewUserControl)ViewDict["MailsViewUserControl"]).Focus();
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "MailViewObj_OnHideProcessing", Ex);
            }
        }
        private static void MailViewObj_OnShowProcessing(string p_itemType)
        {
            // Disables the mail list while the preview is processing, so it cannot be used until
            // OnHideProcessing runs.
            try
            {
                ((MailsViewUserControl)ViewDict["MailsViewUserControl"]).Enabled = false;
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "MailViewObj_OnShowProcessing", Ex);
            }
        }

        private static void JournalsViewObj_evt_RightClick(object p_JournalId, int RowIndex, int ColumnIndex)
        {
            try
            {
                // Only the item id object goes to ShowContextMenu; the row and column indexes from
                // the event are not passed on.
                OutlookStyleUIObj.ShowContextMenu(p_JournalId);

            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_RightClick", Ex);
            }
        }

        private static void NotesViewObj_evt_RightClick(object p_NoteId, int RowIndex, int ColumnIndex)
        {
            try
            {
                // Same as the other right-click handlers: the note id goes to the main window's
                // context menu.
                OutlookStyleUIObj.ShowContextMenu(p_NoteId);

            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_RightClick", Ex);
            }
        }

        private static void TasksViewObj_evt_RightClick(object p_TaskId, int RowIndex, int ColumnIndex)
        {
            try
            {
                // The task id is passed to the context menu.
                OutlookStyleUIObj.ShowContextMenu(p_TaskId);

            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_RightClick", Ex);
            }
        }

        private static void ContactsViewObj_evt_RightClick(object p_ContactId, int RowIndex, int ColumnIndex)
        {
            try
            {
                // The contact id is passed to the context menu.
                OutlookStyleUIObj.ShowContextMenu(p_ContactId);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_RightClick", Ex);
            }
        }

        private static void CalendarsViewObj_evt_RightClick(object p_CalendarId, int RowIndex, int ColumnIndex)
        {
            try
            {
                // The calendar item id is passed to the context menu.
                OutlookStyleUIObj.ShowContextMenu(p_CalendarId);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_RightClick", Ex);
            }
        }

        private static void MailsViewObj_evt_RightClick(object p_MailId, int RowIndex, int ColumnIndex)
        {
            try
            {
                // The mail id is passed to the context menu.
                OutlookStyleUIObj.ShowContextMenu(p_MailId);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_RightClick", Ex);
            }
        }

        private static void JournalsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                // Each header-checkbox handler passes the checked state to the tree for its own
                // item kind; here, the journal tree.
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Journal, p_Checked);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "JournalsViewObj_evt_TopCkBoxChecked", Ex);
            }
        }
        private static void NotesViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                // Notes list header maps to the notes tree.
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Notes, p_Checked);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "NotesViewObj_evt_TopCkBoxChecked", Ex);
            }
        }
        private static void TasksViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                // Tasks list header maps to the tasks tree.
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Tasks, p_Checked);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "TasksViewObj_evt_TopCkBoxChecked", Ex);
            }
        }
        private static void ContactsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                // Contacts list header maps to the contacts tree.
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Contacts, p_Checked);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "ContactsViewObj_evt_TopCkBoxChecked", Ex);
            }
        }
        private static void CalendarsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                // Calendar list header maps to the calendar tree.
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Calendar, p_Checked);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "CalendarsViewObj_evt_TopCkBoxChecked", Ex);
            }
        }
        private static void MailsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                // Mails list header maps to the mails tree.
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Mails, p_Checked);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_TopCkBoxChecked", Ex);
            }
        }

        private static byte[] TaskViewObj_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            try
            {
                // The detail view passes the id as object; anything other than an AttachmentID
                // throws InvalidCastException, which is logged, and null is returned.
                AttachmentID ThisAttachmentID = (AttachmentID)SelectedAttachmentID;
                // The reader is found through the chain attachment id, item id, folder id, mailbox
                // id, reader id string; if no reader is registered under that id, the
                // KeyNotFoundException is logged and null is returned.
                IReader2 IReaderObj = m_ReaderId_ReaderObj[ThisAttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                Attachment SelectedAttachmet = IReaderObj.GetAttachment(ThisAttachmentID);
                // Returns the attachment content as a byte array for the detail view.
                return SelectedAttachmet.AsArray;
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "TaskViewObj_EventGetSelectedAttachmentData", Ex);
            }
            return null;
        }

        private static byte[] JournalViewObj_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            try
            {
                AttachmentID ThisAttachmentID = (AttachmentID)SelectedAttachmentID;
                // Same reader lookup as the task handler; a missing reader id ends in a logged
                // error and a null return.
                IReader2 IReaderObj = m_ReaderId_ReaderObj[ThisAttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                Attachment SelectedAttachmet = IReaderObj.GetAttachment(ThisAttachmentID);
                return SelectedAttachmet.AsArray;
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "JournalViewObj_EventGetSelectedAttachmentData", Ex);
            }
            return null;
        }

        private static byte[] CalendarViewObj_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            try
            {
                AttachmentID ThisAttachmentID = (AttachmentID)SelectedAttachmentID;
                // Same reader lookup for calendar attachments, with the same null result on
                // failure.
                IReader2 IReaderObj = m_ReaderId_ReaderObj[ThisAttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                Attachment SelectedAttachmet = IReaderObj.GetAttachment(ThisAttachmentID);
                return SelectedAttachmet.AsArray;
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "CalendarViewObj_EventGetSelectedAttachmentData", Ex);
            }
            return null;
        }

        /// <summary>
        /// Every assignment below sets a static property, so the paths are shared by all preview
        /// tab controls created after this call.
        /// </summary>
        private static void SetMailPreviewTabCtrlProperties(SysMailPreviewTabControl MailViewObj)
        {
            try
            {
                // Application directory from Common.Strings, then the paths UserInput provides for
                // temporary preview files, the no-preview image, the DSOFramer library and the
                // attachment icon XML.
                SysPreviewTabControl.AppDestinationPath = Common.Strings.AppDirPath;
                SysPreviewTabControl.PreviewFolderPath = UserInput.TempFolderPath;
                SysPreviewTabControl.Image_NoPreviewAvailableFilePath = UserInput.NoPreviewAvailableFilePath;
                SysPreviewTabControl.DSOFramerDllPath = UserInput.DSOFramerDllPath;
                SysMailPreviewTabControl.AttachmentIconPathXML = UserInput.AttachmentIconXMLFIlePath;
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "MailViewObj_OnRequestItem", Ex);
            }
        }

        /////////////////////Preview Event Function/////////////////////////////
        /// <summary>
        /// 
        /// </summary>
        /// <param Name="p_itemID"></param>
        /// <returns></returns>
        private static object MailViewObj_OnRequestItem(object p_itemID)
        {
            try
            {
                // Uses the same AttachmentID lookup as the detail-view handlers, but returns the
                // whole Attachment object to the preview control.
                AttachmentID ThisAttachmentID = (AttachmentID)p_itemID;
                IReader2 IReaderObj = m_ReaderId_ReaderObj[ThisAttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                Attachment SelectedAttachmet = IReaderObj.GetAttachment(ThisAttachmentID);
                return SelectedAttachmet;
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "MailViewObj_OnRequestItem", Ex);
            }
            // Null tells the preview that the item could not be loaded; the cause has already been
            // logged.
            return null;
        }
        #endregion

        #region List/Event Handlers
        /// <summary>
        /// Each selection handler hands the selected item object to ShowItem and logs any
        /// exception, so nothing escapes into the list control's event.
        /// </summary>
        private static void JournalsViewObj_eGetJournalObject(object p_JournalObj)
        {
            try
            {
                ShowItem(p_JournalObj);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "JournalsViewObj_eGetJournalObject", Ex);
            }
        }

        private static void NotesViewObj_eGetNoteObject(object p_NoteObj)
        {
            try
            {
                // Note selection goes to ShowItem.
                ShowItem(p_NoteObj);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "NotesViewObj_eGetNoteObject", Ex);
            }
        }

        private static void CalendarsViewObj_eGetCalendarObject(object p_CalendarObj)
        {
            try
            {
                // Calendar selection goes to ShowItem.
                ShowItem(p_CalendarObj);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "CalendarsViewObj_eGetCalendarObject", Ex);
            }
        }

        private static void TasksViewObj_eGetTaskObject(object p_TaskIdObj)
        {
            try
            {
                // Task selection goes to ShowItem.
                ShowItem(p_TaskIdObj);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "TasksViewObj_eGetTaskObject", Ex);
            }
        }

        private static void ContactsViewObj_eGetContactObject(object p_ContactIdObj)
        {
            try
            {
                // Contact selection goes to ShowItem.
                ShowItem(p_ContactIdObj);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "ContactsViewObj_eGetContactObject", Ex);
            }
        }

        private static void MailsViewObj_eGetMailObject(object p_MailIdObj)
        {
            try
            {
                // Mail selection goes to ShowItem.
                ShowItem(p_MailIdObj);
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_eGetMailObject", Ex);
            }
        }
        #endregion
    }
}
