/*
 * Part of the static ViewManager that connects item readers to the views. ShowItem finds the
 * reader registered for an item ID's reader ID, loads the full item and hands it to the matching
 * detail view. Helpers clear temporary files, copy layout attributes onto MVP views, and look up a
 * factory class and DLL name in the encrypted reader or writer XML files. The found-item handlers
 * either export the item when ExportFlag is set, or append it as a row to a DataTable kept per
 * reader and per folder in m_ReaderId_Dict. A reader must already be in m_ReaderId_ReaderObj and
 * m_Readerid_ScanType before its events fire, because the handlers index both by the item's reader
 * ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using TORTEZA.MailExaminerCommon;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Widgets.BriroNex;
using GalneVan.Widgets.BriroNex.TabControls;
using GalneVan.Widgets.BriroNex.ViewUserControls;
using SysPreviewControls.UserControls;
using SysPreviewControls.UserControls.Contacts;
using SysPreviewControls.UserControls.Journal;
using SysPreviewControls.UserControls.Task;

namespace RalneLio.Tools.OutlookComponent
{
    static partial class ViewManager
    {
        /// <summary>
        /// Loads one item in full and shows it. The runtime type of p_IdObj selects the reader call
        /// and the view, for example a NoteID leads to GetNote and the "NoteViewUserControl" view.
        /// An object of any other type falls through every branch and nothing is shown.
        /// </summary>
        private static void ShowItem(object p_IdObj)
        {
            try
            {
                // Mode.ALL is passed to every Get call below, so each branch requests the item
                // with the same parameters.
                GetParams objGetParam = new GetParams();
                objGetParam.EnumMode = Mode.ALL;

                // Temporary files are removed before the next item is loaded, so files written for
                // the previously shown item do not pile up.
                ClearTempFiles();

                if (p_IdObj is TORTEZA.SysMessagingItems.MailID)
                {
                    TORTEZA.SysMessagingItems.MailID objMailID = (TORTEZA.SysMessagingItems.MailID)p_IdObj;
                    TORTEZA.Reader.Reader2.IReader2 objReaderObj = null;
                    // The reader is found through the ID's folder, then its mailbox, then its
                    // reader ID string. An ID whose reader was never registered makes this indexer
                    // throw KeyNotFoundException, which is logged below, and no view changes.
                    objReaderObj = m_ReaderId_ReaderObj[objMailID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    TORTEZA.SysMessagingItems.Mail objMail = objReaderObj.GetMail(objGetParam, objMailID);
                    // DisplayView receives the same key that is then used to read ViewDict, so the
                    // two strings must stay identical. The cast on the next line fails if the
                    // stored view is of another type.
                    DisplayView(new[] { "MailViewUserControl" }, true);
                    SysMailPreviewTabControl objView = (SysMailPreviewTabControl)ViewDict["MailViewUserControl"];
                    objView.SetObjectToView(objMail);
                }
                else if (p_IdObj is TORTEZA.SysMessagingItems.AppointmentID)
                {
                    TORTEZA.SysMessagingItems.AppointmentID objCalID = (TORTEZA.SysMessagingItems.AppointmentID)p_IdObj;
                    TORTEZA.Reader.Reader2.IReader2 objReaderObj = null;
                    objReaderObj = m_ReaderId_ReaderObj[objCalID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    TORTEZA.SysMessagingItems.AppointmentItem objCalendar = objReaderObj.GetCalendar(objGetParam, objCalID);
                    DisplayView(new[] { "CalendarViewUserControl" }, true);
                    DetailCalendarView objView = (DetailCalendarView)ViewDict["CalendarViewUserControl"];
                    objView.AssignValues(objCalendar);
                }
                else if (p_IdObj is TORTEZA.SysMessagingItems.ContactID)
                {
                    TORTEZA.SysMessagingItems.ContactID objContactID = (TORTEZA.SysMessagingItems.ContactID)p_IdObj;
                    TORTEZA.Reader.Reader2.IReader2 objReaderObj = null;
                    objReaderObj = m_ReaderId_ReaderObj[objContactID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    TORTEZA.SysMessagingItems.ContactItem objContact = objReaderObj.GetContact(objGetParam, objContactID);
                    DisplayView(new[] { "ContactViewUserControl" }, true);
                    var obj = (DetailContactView)ViewDict["ContactViewUserControl"];
                    // Contacts go to DetailContactView with a null second argument. Distribution
                    // lists below reuse this same view and key.
                    obj.AssignValues(objContact, null);
                }
                else if (p_IdObj is TORTEZA.SysMessagingItems.DistributionListID)
                {
                    TORTEZA.SysMessagingItems.DistributionListID objDistListID = (TORTEZA.SysMessagingItems.DistributionListID)p_IdObj;
                    TORTEZA.Reader.Reader2.IReader2 objReaderObj = null;
                    objReaderObj = m_ReaderId_ReaderObj[objDistListID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    TORTEZA.SysMessagingItems.DistListItem objDistList = objReaderObj.GetDistributionList(objGetParam, objDistListID);
                    // Distribution lists have no view of their own and are shown in the contact
                    // view through another AssignValues overload.
                    DisplayView(new[] { "ContactViewUserControl" }, true);
                    var obj = (DetailContactView)ViewDict["ContactViewUserControl"];
                    obj.AssignValues(objDistList, null);
                }
                else if (p_IdObj is TORTEZA.SysMessagingItems.NoteID)
                {
                    TORTEZA.SysMessagingItems.NoteID objNoteID = (TORTEZA.SysMessagingItems.NoteID)p_IdObj;
                    TORTEZA.Reader.Reader2.IReader2 objReaderObj = null;
                    objReaderObj = m_ReaderId_ReaderObj[objNoteID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    TORTEZA.SysMessagingItems.NoteItem objNote = objReaderObj.GetNote(objGetParam, objNoteID);
                    DisplayView(new[] { "NoteViewUserControl" }, true);
                    DetailNoteView objView = (DetailNoteView)ViewDict["NoteViewUserControl"];
                    objView.AssignValues(objNote);
                }
                else if (p_IdObj is TORTEZA.SysMessagingItems.TaskID)
                {
                    TORTEZA.SysMessagingItems.TaskID objTaskID = (TORTEZA.SysMessagingItems.TaskID)p_IdObj;
                    TORTEZA.Reader.Reader2.IReader2 objReaderObj = null;
                    objReaderObj = m_ReaderId_ReaderObj[objTaskID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    TORTEZA.SysMessagingItems.TaskItem objTask = objReaderObj.GetTask(objGetParam, objTaskID);
                    DisplayView(new[] { "TaskViewUserControl" }, true);
                    var obj = (DetailTaskView)ViewDict["TaskViewUserControl"];
                    obj.AssignValues(objTask);
                }
                else if (p_IdObj is TORTEZA.SysMessagingItems.JournalID)
                {
                    TORTEZA.SysMessagingItems.JournalID objJournalID = (TORTEZA.SysMessagingItems.JournalID)p_IdObj;
                    TORTEZA.Reader.Reader2.IReader2 objReaderObj = null;
                    objReaderObj = m_ReaderId_ReaderObj[objJournalID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    TORTEZA.SysMessagingItems.JournalItem objJournal = objReaderObj.GetJournal(objGetParam, objJournalID);
                    DisplayView(new[] { "JournalViewUserControl" }, true);
                    var obj = (DetailJournalView)ViewDict["JournalViewUserControl"];
                    obj.AssignValues(objJournal);
                }
            }
            catch (Exception objException)
            {
                // Any failure in the lookup, the read, the cast or the assignment is logged under
                // the method name and is not rethrown, so callers cannot tell that the item was
                // not shown.
                LogObj.LogError(CLASS_NAME, "ShowItem", objException);
            }
        }
        /// <summary>
        /// To clear temp files on ReadItem events
        /// </summary>
        private static void ClearTempFiles()
        {
            // Failures outside the per-file loops, such as an unreadable directory listing, are
            // logged at the end instead of being thrown.
            try
            {
                if (Directory.Exists(UserInput.TempFolderPath))
                {
                    // Directory.GetFiles without a search option lists only the top-level files,
                    // so subfolders and their contents are left in place.
                    string[] FileNames = Directory.GetFiles(UserInput.TempFolderPath);
                    for (int i1 = 0; i1 < FileNames.Length; i1++)
                        try
                        {
                            // Each delete has its own empty catch, so a locked or read-only file
                            // is skipped silently and the remaining files are still deleted.
                            File.Delete(FileNames[i1]);
                        }
                        catch (Exception)
                        {
                        }
                }

                // The same top-level file deletion is then applied to the application directory
                // path.
                if (Directory.Exists(Common.Strings.AppDirPath))
                {
                    string[] FileNames = Directory.GetFiles(Common.Strings.AppDirPath);
                    for (int i1 = 0; i1 < FileNames.Length; i1++)
                        try
                        {
                            File.Delete(FileNames[i1]);
                        }
                        catch (Exception)
                        {
                        }
                }
            }
            catch (Exception objException)
            {
                LogObj.LogError(CLASS_NAME, "ClearTempFiles", objException);
            }
        }

        /// <summary>
        /// To assign attributes to view.
        /// </summary>
        /// <param name="MVPViewObj">View object</param>
        /// <param name="ViewAttrObj">View attribute object</param>
        private static void AssignAttributesToView(IView MVPViewObj, ViewAttributes ViewAttrObj)
        {
            // On a cast failure the exception is logged and that attribute pair is not applied.
            try
            {
                // The view type decides which attributes subclass ViewAttrObj is cast to. A form
                // view takes a parent and a display type, and a user-control view takes a parent
                // and a container. A mismatched attributes object throws InvalidCastException
                // before anything is assigned, and views of any other type are left unchanged.
                if (MVPViewObj is MVPWinFormView)
                {
                    ((MVPWinFormView)MVPViewObj).ViewParent = ((FormViewAttributes)ViewAttrObj).ViewParent;
                    ((MVPWinFormView)MVPViewObj).DisplayType = ((FormViewAttributes)ViewAttrObj).ViewDisplatype;
                }
                else if (MVPViewObj is MVPUserControlView)
                {
                    ((MVPUserControlView)MVPViewObj).ViewParent = ((UserControlViewAttributes)ViewAttrObj).ViewParent;
                    ((MVPUserControlView)MVPViewObj).ViewContainer = ((UserControlViewAttributes)ViewAttrObj).ViewContainer;
                }
            }
            catch (Exception objException)
            {
                LogObj.LogError(CLASS_NAME, "AssignAttributesToView", objException);
            }
        }

        /// <summary>
        /// To Get Class name and Dll name from Settings.xml file
        /// </summary>
        /// <param name="p_FactoryClassName"></param>
        /// <param name="p_DllName"></param>
        private static void GetClassNameFromReaderXMLFile(out string p_FactoryClassName, out string p_DllName)
        {
            // Both outputs start as empty strings. Callers therefore get empty values when the
            // file is missing, decrypts to nothing, has no matching node or throws while being
            // read.
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;
            string XMLContents = string.Empty;
            try
            {
                if (File.Exists(UserInput.ReaderXmlFilePath))
                {
                    var ObjReadWrite = new FileProtection();
                    // The reader settings file is stored encrypted and is decrypted into XML text
                    // here.
                    XMLContents = ObjReadWrite.DecryptXMLFile(UserInput.ReaderXmlFilePath);
                    if (!string.IsNullOrEmpty(XMLContents))
                    {
                        var xmlDoc = new XmlDocument();
                        // A null XmlResolver stops LoadXml from fetching external entities or DTDs
                        // referenced by the file.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(XMLContents);
                        // GetElementsByTagName collects every element with this exact name
                        // anywhere in the document, in document order, so the first qualifying
                        // node wins.
                        XmlNodeList readerNode = xmlDoc.GetElementsByTagName(UserInput.ReaderXMLTagName);
                        if (readerNode != null && readerNode.Count > 0)
                        {
                            foreach (XmlNode node in readerNode)
                            {
                                // A node is considered only if it has Name, ClassName and Dll
                                // attributes. The Extensions attribute is not checked here, so a
                                // node without it throws on the next test, the exception is logged
                                // and the outputs stay empty.
                                if (node != null && node.Name.ToLower() == UserInput.ReaderXMLTagName.ToLower() && node.Attributes[UserInput.RdrWriXMlAttributes.Name] != null && node.Attributes[UserInput.RdrWriXMlAttributes.ClassName] != null && node.Attributes[UserInput.RdrWriXMlAttributes.Dll] != null)
                                {
                                    // When a scan file extension is set, the node is chosen by
                                    // extension and ReaderName is ignored. Only when no extension
                                    // is set is ReaderName used, and if both are empty no node is
                                    // chosen.
                                    if (!string.IsNullOrEmpty(Common.Strings.ScanFileExt))
                                    {
                                        // The test is a case-insensitive substring match. For
                                        // example, Extensions "PST,OST" with ScanFileExt "ost"
                                        // matches, because "pst,ost" contains "ost".
                                        if (!node.Attributes[UserInput.RdrWriXMlAttributes.Extensions].Value.ToLower().Contains(Common.Strings.ScanFileExt.ToLower()))
                                            continue;

                                        p_FactoryClassName = node.Attributes[UserInput.RdrWriXMlAttributes.ClassName].Value;
                                        p_DllName = node.Attributes[UserInput.RdrWriXMlAttributes.Dll].Value;
                                        // Besides filling the outputs, this also sets the shared
                                        // Common.Strings.ReaderName to the chosen node's name,
                                        // which later code that reads ReaderName will see.
                                        Common.Strings.ReaderName = node.Attributes[UserInput.RdrWriXMlAttributes.Name].Value;
                                        break;
                                    }
                                    else if (!string.IsNullOrEmpty(Common.Strings.ReaderName) && node.Attributes[UserInput.RdrWriXMlAttributes.Name].Value.ToLower() == Common.Strings.ReaderName.ToLower())
                                    {
                                        p_FactoryClassName = node.Attributes[UserInput.RdrWriXMlAttributes.ClassName].Value;
                                        p_DllName = node.Attributes[UserInput.RdrWriXMlAttributes.Dll].Value;
                                        // ReaderName is rewritten with the node's own spelling, so
                                        // "pst" becomes "PST" after a match.
                                        Common.Strings.ReaderName = node.Attributes[UserInput.RdrWriXMlAttributes.Name].Value;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                LogObj.LogError(CLASS_NAME, "GetClassNameFromReaderXMLFile", objException);
            }
        }

        /// <summary>
        /// To Get Class name and Dll name from Settings.xml file
        /// </summary>
        /// <param name="p_FactoryClassName"></param>
        /// <param name="p_DllName"></param>
        private static void GetClassNameFromWriterXMLFile(string p_WriterName, out string p_FactoryClassName, out string p_DllName)
        {
            // Empty outputs mean no writer was found, as in the reader lookup.
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;
            string XMLContents = string.Empty;
            try
            {
                if (File.Exists(UserInput.WriterXmlFilePath))
                {
                    var ObjReadWrite = new FileProtection();
                    // The writer settings file is decrypted the same way as the reader file.
                    XMLContents = ObjReadWrite.DecryptXMLFile(UserInput.WriterXmlFilePath);
                    if (!string.IsNullOrEmpty(XMLContents))
                    {
                        var xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(XMLContents);
                        // No null or count check is made here. An empty node list simply makes the
                        // loop run zero times.
                        XmlNodeList readerNode = xmlDoc.GetElementsByTagName(UserInput.WriterXMLTagName);
                        foreach (XmlNode node in readerNode)
                        {
                            // A node matches on a case-insensitive name compare with p_WriterName
                            // and must carry Name, Dll and ClassName attributes. A null
                            // p_WriterName throws on ToLower, and the exception is logged.
                            if (node != null && node.Name.ToLower() == UserInput.WriterXMLTagName.ToLower() && node.Attributes[UserInput.RdrWriXMlAttributes.Name] != null && node.Attributes[UserInput.RdrWriXMlAttributes.Dll] != null && node.Attributes[UserInput.RdrWriXMlAttributes.ClassName] != null && node.Attributes[UserInput.RdrWriXMlAttributes.Name].Value.ToLower() == p_WriterName.ToLower())
                            {
                                // Only the first matching writer node is used, and nothing shared
                                // is changed, unlike the reader lookup.
                                p_FactoryClassName = node.Attributes[UserInput.RdrWriXMlAttributes.ClassName].Value;
                                p_DllName = node.Attributes[UserInput.RdrWriXMlAttributes.Dll].Value;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                LogObj.LogError(CLASS_NAME, "GetClassNameFromWriterXMLFile", objException);
            }
        }

        /// <summary>
        /// Attaches the static handlers to one reader's events. Each call adds another
        /// subscription, so registering the same reader twice makes every handler run twice per
        /// event.
        /// </summary>
        private static void RegisterReaderEvents(TORTEZA.Reader.Reader2.IReader2 p_IReaderObj)
        {
            try
            {
                // The mailbox, folder, progress and folder-completion events are wired first,
                // before the events for individual items.
                p_IReaderObj.eGetMailbox += p_IReaderObj_eGetMailbox;
                p_IReaderObj.eFolderItemsCompletion += p_IReaderObj_eFolderItemsCompletion;
                p_IReaderObj.eGetFolder += p_IReaderObj_eGetFolder;
                p_IReaderObj.eGetPercentage += p_IReaderObj_eGetPercentage;

                p_IReaderObj.eGetMail += p_IReaderObj_eGetMail;

                // Each non-mail item kind has its own found event. The distribution list, journal
                // and note handlers are defined below.
                p_IReaderObj.eventCalendarFound += p_IReaderObj_eventCalendarFound;
                p_IReaderObj.eventContactFound += p_IReaderObj_eventContactFound;
                p_IReaderObj.eventTaskFound += p_IReaderObj_eventTaskFound;
                p_IReaderObj.eventNoteFound += p_IReaderObj_eventNoteFound;
                p_IReaderObj.eventJournalFound += p_IReaderObj_eventJournalFound;
                p_IReaderObj.eventDistListFound += p_IReaderObj_eventDistListFound;

            }
            catch (Exception objException)
            {
                LogObj.LogError(CLASS_NAME, "RegisterReaderEvents", objException);
            }
        }

        /// <summary>
        /// Handles one distribution list reported by a reader during a scan. In export mode it
        /// hands the item to ExportItem. Otherwise it adds a row to this reader's table for the
        /// item's folder.
        /// </summary>
        private static void p_IReaderObj_eventDistListFound(TORTEZA.SysMessagingItems.DistListItem p_objDistList)
        {
            try
            {
                // The reader ID keys m_ReaderId_Dict, m_Readerid_ScanType and
                // m_ReaderId_ReaderObj.
                string sReaderID = p_objDistList.DistList_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                if (ExportFlag)
                {
                    // Once the export stop flag is set, every later item is dropped without being
                    // exported.
                    if (m_ExpStopFlag)
                        return;

                    var objReaderObj = m_ReaderId_ReaderObj[p_objDistList.DistList_ID.m_objFolderID.m_objMailboxId.m_strReaderID];

                    // In the demo version, when ExpItmCnt has reached 25, the reader is told to
                    // stop, the counter is reset to 0 and this item is not exported.
                    if (Common.IsDemoVersion && ExpItmCnt >= 25)
                    {
                        objReaderObj.StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }

                    string sUniqueFolderID = p_objDistList.DistList_ID.m_objFolderID.GetUniqueFolderID();
                    // The text after the last underscore is cut off before the tree lookup. For
                    // example, "abc_12_3" becomes "abc_12". An ID with no underscore makes
                    // LastIndexOf return -1, Remove throws, and the exception is logged.
                    sUniqueFolderID = sUniqueFolderID.Remove(sUniqueFolderID.LastIndexOf('_'));

                    string sUniqueFolderName = string.Empty;
                    string sUniqueSubFolderName = string.Empty;

                    // The export target folder is found in the folder tree by the trimmed ID and
                    // the reader's source file path.
                    var objFolder = (TORTEZA.SysMessagingItems.Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(sUniqueFolderID, objReaderObj.m_strSrcFilePath, out sUniqueSubFolderName);

                    ExportItem(p_objDistList.DistList_ID, objFolder, m_ExpInfoObj);
                }
                else
                {
                    // Display mode uses ViewManager's own GetUniqueFolderID helper, not the
                    // trimmed ID used for export.
                    string sUniqueFolderID = GetUniqueFolderID(p_objDistList.DistList_ID.m_objFolderID);
                    if ((TORTEZA.SysMessagingItems.FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType == TORTEZA.SysMessagingItems.FolderType.FolderTypeUnknown)
                    {
                        // A folder of unknown type gets a key naming the item kind. For example,
                        // "F1" becomes "F1_Contact".
                        sUniqueFolderID += "_Contact";
                    }

                    //Assign DataTable to ReaderID and its FolderDataTable object
                    DataTable objDataTable = null;

                    // The first item from a reader creates that reader's folder dictionary
                    // together with its first table and first row.
                    if (!m_ReaderId_Dict.ContainsKey(sReaderID))
                    {
                        objDataTable = GetAppropriateDataTable((TORTEZA.SysMessagingItems.FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT((TORTEZA.SysMessagingItems.FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType, objDataTable, p_objDistList);

                        // The shared m_FoldId_Dt_Dict field is replaced each time a new reader
                        // appears, so it refers to the dictionary of the most recently added
                        // reader.
                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(sUniqueFolderID, objDataTable);
                        m_ReaderId_Dict.Add(sReaderID, m_FoldId_Dt_Dict);

                        // The indexer throws if the reader has no scan type registered. For a
                        // partial scan the new table is bound to the view at once, so rows show up
                        // while scanning continues.
                        if (m_Readerid_ScanType[sReaderID] == ScanType.Partial)
                        {
                            AssignDataTable((TORTEZA.SysMessagingItems.FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType, objDataTable);
                        }
                    }
                    else
                    {
                        if (ViewDict.ContainsKey("ContactsViewUserControl"))
                        {
                            var objContactsViewObj = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                        }

                        //Assign FolderID and FolderDataTable to Correct Dict.
                        if (!m_ReaderId_Dict[sReaderID].ContainsKey(sUniqueFolderID) || m_ReaderId_Dict[sReaderID][sUniqueFolderID] == null)
                        {
                            // A table is created when this folder has no entry yet, or when its
                            // entry exists but holds null. The existing key is overwritten so that
                            // Add does not throw on a duplicate key.
                            objDataTable = GetAppropriateDataTable((TORTEZA.SysMessagingItems.FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType);
                            if (m_ReaderId_Dict[sReaderID].ContainsKey(sUniqueFolderID))
                            {
                                m_ReaderId_Dict[sReaderID][sUniqueFolderID] = objDataTable;
                            }
                            else
                            {
                                m_ReaderId_Dict[sReaderID].Add(sUniqueFolderID, objDataTable);
                            }

                            // In a partial scan, only a newly created table is bound to the view.
                            // A table that already existed keeps its earlier binding.
                            if (m_Readerid_ScanType[sReaderID] == ScanType.Partial)
                            {
                                AssignDataTable((TORTEZA.SysMessagingItems.FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType, objDataTable);
                            }
                        }
                        // Whichever branch ran above, the row goes into the table now stored for
                        // this reader and folder.
                        AssigRowToDT((TORTEZA.SysMessagingItems.FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[sReaderID][sUniqueFolderID], p_objDistList);
                        if (m_Readerid_ScanType[sReaderID] == ScanType.Partial)
                        {
                            // In a partial scan the view is refreshed every 20 rows. For example,
                            // going from 19 to 20 rows triggers a refresh, while rows 21 to 39 do
                            // not. The first row of a new reader takes the branch above and is
                            // never checked here.
                            if (m_ReaderId_Dict[sReaderID][sUniqueFolderID].Rows.Count % 20 == 0)
                            {
                                UpdateUserControl((TORTEZA.SysMessagingItems.FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType);
                            }
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                // A failure on one item is logged, and the reader goes on raising events for the
                // items that follow.
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventDistListFound", objException);
            }
        }

        /// <summary>
        /// Adding Journal row
        /// </summary>
        /// <param name="p_objJournal">JournalItem</param> 
        private static void p_IReaderObj_eventJournalFound(TORTEZA.SysMessagingItems.JournalItem p_objJournal)
        {
            // Failures are logged at the end and are not passed back to the reader raising the
            // event.
            try
            {
                // Follows the same export-or-table steps as the distribution list handler, with
                // the journal ID as the source.
                string sReaderID = p_objJournal.Journal_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                if (ExportFlag)
                {
                    // Setting m_ExpStopFlag drops the remaining journal items during an export.
                    if (m_ExpStopFlag)
                        return;

                    var objReaderObj = m_ReaderId_ReaderObj[p_objJournal.Journal_ID.m_objFolderID.m_objMailboxId.m_strReaderID];

                    // The demo limit is the same: at 25 exported items the reader is stopped and
                    // the counter is reset.
                    if (Common.IsDemoVersion && ExpItmCnt >= 25)
                    {
                        objReaderObj.StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }

                    string sUniqueFolderID = p_objJournal.Journal_ID.m_objFolderID.GetUniqueFolderID();
                    // For example, a unique folder ID of "root_5_7" is trimmed to "root_5" before
                    // the tree lookup.
                    sUniqueFolderID = sUniqueFolderID.Remove(sUniqueFolderID.LastIndexOf('_'));

                    string sUniqueFolderName = string.Empty;
                    string sUniqueSubFolderName = string.Empty;

                    var objFolder = (TORTEZA.SysMessagingItems.Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(sUniqueFolderID, objReaderObj.m_strSrcFilePath, out sUniqueSubFolderName);

                    // The export runs with the folder found in the tree, which may be null if no
                    // tree node matches.
                    ExportItem(p_objJournal.Journal_ID, objFolder, m_ExpInfoObj);
                }
                else
                {
                    string sUniqueFolderID = GetUniqueFolderID(p_objJournal.Journal_ID.m_objFolderID);
                    if ((TORTEZA.SysMessagingItems.FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType == TORTEZA.SysMessagingItems.FolderType.FolderTypeUnknown)
                    {
                        // A journal folder of unknown type becomes, for example, "J9_Journal", so
                        // it is kept apart from keys built for other item kinds.
                        sUniqueFolderID += "_Journal";
                    }

                    //Assign DataTable to ReaderID and its FolderDataTable object
                    DataTable objDataTable = null;

                    // The first journal from a reader with no dictionary yet creates the table,
                    // adds the row and registers the dictionary.
                    if (!m_ReaderId_Dict.ContainsKey(sReaderID))
                    {
                        objDataTable = GetAppropriateDataTable((TORTEZA.SysMessagingItems.FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT((TORTEZA.SysMessagingItems.FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType, objDataTable, p_objJournal);

                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(sUniqueFolderID, objDataTable);
                        m_ReaderId_Dict.Add(sReaderID, m_FoldId_Dt_Dict);

                        // For a partial scan the table is bound to the journal view right away.
                        if (m_Readerid_ScanType[sReaderID] == ScanType.Partial)
                        {
                            AssignDataTable((TORTEZA.SysMessagingItems.FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType, objDataTable);
                        }
                    }
                    else
                    {
                        if (ViewDict.ContainsKey("JournalsViewUserControl"))
                        {
                            var objContactsViewObj = (JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                        }

                        //Assign FolderID and FolderDataTable to Correct Dict.
                        if (!m_ReaderId_Dict[sReaderID].ContainsKey(sUniqueFolderID) || m_ReaderId_Dict[sReaderID][sUniqueFolderID] == null)
                        {
                            // A missing or null table entry for this folder is replaced with a new
                            // table of the folder's type.
                            objDataTable = GetAppropriateDataTable((TORTEZA.SysMessagingItems.FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType);
                            if (m_ReaderId_Dict[sReaderID].ContainsKey(sUniqueFolderID))
                            {
                                m_ReaderId_Dict[sReaderID][sUniqueFolderID] = objDataTable;
                            }
                            else
                            {
                                m_ReaderId_Dict[sReaderID].Add(sUniqueFolderID, objDataTable);
                            }

                            // Only a newly created table is bound here in a partial scan.
                            if (m_Readerid_ScanType[sReaderID] == ScanType.Partial)
                            {
                                AssignDataTable((TORTEZA.SysMessagingItems.FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType, objDataTable);
                            }
                        }
                        // The journal row is appended to this folder's table.
                        AssigRowToDT((TORTEZA.SysMessagingItems.FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[sReaderID][sUniqueFolderID], p_objJournal);

                        if (m_Readerid_ScanType[sReaderID] == ScanType.Partial)
                        {
                            // For example, the 40th journal row in a folder triggers a refresh,
                            // and the 41st does not.
                            if (m_ReaderId_Dict[sReaderID][sUniqueFolderID].Rows.Count % 20 == 0)
                            {
                                UpdateUserControl((TORTEZA.SysMessagingItems.FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType);
                            }
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                // The exception is logged under this handler's name, and the item is skipped.
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventJournalFound", objException);
            }
        }

        /// <summary>
        /// Adding Note row
        /// </summary>
        /// <param name="p_objNote">NoteItem</param>
        private static void p_IReaderObj_eventNoteFound(TORTEZA.SysMessagingItems.NoteItem p_objNote)
        {
            // Failures are logged at the end, so one bad note does not stop the handling of later
            // events.
            try
            {
                // Notes use the same per-reader and per-folder steps, with Note_ID as the source
                // of every key.
                string sReaderID = p_objNote.Note_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                if (ExportFlag)
                {
                    // No note is exported once the stop flag is set.
                    if (m_ExpStopFlag)
                        return;

                    var objReaderObj = m_ReaderId_ReaderObj[p_objNote.Note_ID.m_objFolderID.m_objMailboxId.m_strReaderID];

                    // Reaching 25 demo exports stops the reader and resets ExpItmCnt to 0.
                    if (Common.IsDemoVersion && ExpItmCnt >= 25)
                    {
                        objReaderObj.StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }

                    string sUniqueFolderID = p_objNote.Note_ID.m_objFolderID.GetUniqueFolderID();
                    // For example, "n_1_2" is trimmed to "n_1".
                    sUniqueFolderID = sUniqueFolderID.Remove(sUniqueFolderID.LastIndexOf('_'));

                    string sUniqueFolderName = string.Empty;
                    string sUniqueSubFolderName = string.Empty;

                    var objFolder = (TORTEZA.SysMessagingItems.Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(sUniqueFolderID, objReaderObj.m_strSrcFilePath, out sUniqueSubFolderName);

                    // The note is exported into the folder found from the trimmed ID.
                    ExportItem(p_objNote.Note_ID, objFolder, m_ExpInfoObj);
                }
                else
                {
                    string sUniqueFolderID = GetUniqueFolderID(p_objNote.Note_ID.m_objFolderID);
                    if ((TORTEZA.SysMessagingItems.FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType == TORTEZA.SysMessagingItems.FolderType.FolderTypeUnknown)
                    {
                        // A note folder of unknown type becomes, for example, "N3_Note".
                        sUniqueFolderID += "_Note";
                    }

                    //Assign DataTable to ReaderID and its FolderDataTable object
                    DataTable objDataTable = null;

                    // A reader's first note creates its folder dictionary and its first table.
                    if (!m_ReaderId_Dict.ContainsKey(sReaderID))
                    {
                        objDataTable = GetAppropriateDataTable((TORTEZA.SysMessagingItems.FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT((TORTEZA.SysMessagingItems.FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType, objDataTable, p_objNote);

                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(sUniqueFolderID, objDataTable);
                        m_ReaderId_Dict.Add(sReaderID, m_FoldId_Dt_Dict);

                        // A partial scan binds the new note table right away.
                        if (m_Readerid_ScanType[sReaderID] == ScanType.Partial)
                        {
                            AssignDataTable((TORTEZA.SysMessagingItems.FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType, objDataTable);
                        }
                    }
                    else
                    {
                        if (ViewDict.ContainsKey("NotesViewUserControl"))
                        {
                            var objContactsViewObj = (NotesViewUserControl)ViewDict["NotesViewUserControl"];
                        }

                        //Assign FolderID and FolderDataTable to Correct Dict.
                        if (!m_ReaderId_Dict[sReaderID].ContainsKey(sUniqueFolderID) || m_ReaderId_Dict[sReaderID][sUniqueFolderID] == null)
                        {
                            // A note table is created when the folder key is absent or its entry
                            // is null.
                            objDataTable = GetAppropriateDataTable((TORTEZA.SysMessagingItems.FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType);
                            if (m_ReaderId_Dict[sReaderID].ContainsKey(sUniqueFolderID))
                            {
                                m_ReaderId_Dict[sReaderID][sUniqueFolderID] = objDataTable;
                            }
                            else
                            {
                                m_ReaderId_Dict[sReaderID].Add(sUniqueFolderID, objDataTable);
                            }

                            // Only a newly made table is bound here in a partial scan.
                            if (m_Readerid_ScanType[sReaderID] == ScanType.Partial)
                            {
                                AssignDataTable((TORTEZA.SysMessagingItems.FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType, objDataTable);
                            }
                        }
                        // The note row goes into this folder's current table.
                        AssigRowToDT((TORTEZA.SysMessagingItems.FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[sReaderID][sUniqueFolderID], p_objNote);

                        if (m_Readerid_ScanType[sReaderID] == ScanType.Partial)
                        {
                            // For example, rows 20, 40 and 60 each trigger a refresh, and the rows
                            // in between do not.
                            if (m_ReaderId_Dict[sReaderID][sUniqueFolderID].Rows.Count % 20 == 0)
                            {
                                UpdateUserControl((TORTEZA.SysMessagingItems.FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType);
                            }
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                // The exception is logged under this handler's name.
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventNoteFound", objException);
            }
        }
    }
}
