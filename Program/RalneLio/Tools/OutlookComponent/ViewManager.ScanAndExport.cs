/*
 * Opens mailbox source files through readers loaded from DLLs, shows their folders and items in
 * the UI, and exports chosen items through a writer loaded the same way. Scan creates one reader
 * per file and records it in shared dictionaries keyed by file path and by reader GUID string.
 * GetFolderItems, StopScan and the item export methods all look readers up in those dictionaries,
 * so Scan must have run for a file before any of them can work on it. Folder contents are cached
 * as DataTables per reader ID and folder key, so a folder opened again is shown from the cache
 * without asking the reader. Export stores its settings in static fields and creates the writer
 * before dispatching. The item export methods then read those fields, add each item to the writer
 * or copy it as an EML file, and raise a shared progress counter.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
using TORTEZA.ReaderManager;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.MessagingHelper;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Widgets.BriroNex;
using WriterManager = TORTEZA.WriterManager.WriterManager;
using Logger;

namespace RalneLio.Tools.OutlookComponent
{
    static partial class ViewManager
    {
        /// <summary>
        /// Opens one source file. It builds a reader for the file, registers the reader in the
        /// lookup dictionaries, adds the file's root node to the tree view and runs a shallow scan.
        /// Any failure along the way is logged and swallowed, so the caller gets no signal that the
        /// file was not opened.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Scan(string FilePath)
        {
            try
            {
                string xPath = string.Empty;
                string ClassName = string.Empty;

                // The path goes into a shared field, and the registration and the tree node below
                // read it back from there.
                m_SelectedFilePath = FilePath;

                ReaderManager objReaderManager = new ReaderManager();
                // The reader's class name and XPath come from the reader XML configuration. The
                // DLL path is plain concatenation: DynamicDllPath "C:\Dlls" with class name "X"
                // gives "C:\Dlls\X".
                GetClassNameFromReaderXMLFile(out xPath, out ClassName);
                string ReaderDllFilePath = UserInput.DynamicDllPath + "\\" + ClassName;

                // The reader receives two creation arguments in this order: the parameter object
                // holding the source file and the application directory as destination, then a
                // fixed identifier string.
                CreateParam objParams = new CreateParam();
                object[] parameters = new object[2];
                objParams.m_strSourcePath = FilePath;
                objParams.m_strDestinationPath = Common.Strings.AppDirPath;
                parameters[0] = objParams;
                parameters[1] = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
                // The item-type filter passed to the scan has only bChkAll set here.
                CheckItemType objCheckItemType = new CheckItemType();
                objCheckItemType.bChkAll = true;

                // GetReader loads the reader from the DLL path and XPath. The cast to IReader2
                // throws if the loaded object does not implement it, and that exception ends up in
                // the catch below.
                IReader2 readerObj = (IReader2)objReaderManager.GetReader(ReaderDllFilePath, xPath, parameters);

                //Performance Improvement --Start
                m_FilePath_ReaderObj.Add(m_SelectedFilePath, readerObj);
                // These maps are keyed by the reader GUID string, which is the reader ID that
                // folder and item IDs carry. GetFolderItems and the export methods resolve a
                // reader from it. The file-path map filled just above is the one StopScan uses.
                // Dictionary.Add rejects duplicate keys, so a second Scan of the same path throws
                // there and is logged.
                m_ReaderId_ReaderObj.Add(readerObj.m_ReaderGuid.ToString(), readerObj);
                m_ReaderId_FilePath.Add(readerObj.m_ReaderGuid.ToString(), FilePath);
                //Performance Improvement --End

                m_Readerid_ScanType.Add(readerObj.m_ReaderGuid.ToString(), Common.Scantype);

                // Events are hooked before Scan runs, so anything the reader raises during the
                // scan reaches the handlers.
                RegisterReaderEvents(readerObj);

                // The file node carries a Folder whose ID holds only the reader ID inside its
                // mailbox ID. That is enough for code that takes m_strReaderID from a folder to
                // find this reader.
                Common.NodeInfo objNodeInfo = new Common.NodeInfo();
                objNodeInfo.FilePath = m_SelectedFilePath;
                objNodeInfo.Nodetype = Common.NodeType.FileNode;
                Folder fold = new Folder();
                FolderID foldId = new FolderID();

                TORTEZA.SysMessagingItems.MailboxID mailIdObj = new TORTEZA.SysMessagingItems.MailboxID();
                // This is the same GUID string used as the key in the maps above, which keeps the
                // node and the reader linked.
                mailIdObj.m_strReaderID = Convert.ToString(((IReader)readerObj).m_ReaderGuid);
                foldId.m_objMailboxId = mailIdObj;

                fold.m_objFolderID = foldId;
                objNodeInfo.Fldr = fold;

                // The tree view must be changed on its UI thread. Invoke waits until the node is
                // added, so the root node exists before the scan starts.
                if (OutlookStyleUIObj.InvokeRequired)
                {
                    OutlookStyleUIObj.Invoke(new m_AddNodeDel(OutlookStyleUIObj.AddFolderToTreeView), new object[] { objNodeInfo });
                }
                else
                {
                    OutlookStyleUIObj.AddFolderToTreeView(objNodeInfo);
                }
                // This only clears the local reference; the tree keeps the node object it was
                // given.
                objNodeInfo = null;

                // The scan is shallow and uses Common.Scantype, the same value recorded for this
                // reader in m_Readerid_ScanType. Reset runs only after Scan returns.
                ScanParams objScanParams = new ScanParams(Common.Scantype, 1, TORTEZA.MailExaminerCommon.Mode.Shallow, objCheckItemType, null);
                ((IReader)readerObj).Scan(objScanParams);
                ((IReader)readerObj).Reset();
            }
            catch (Exception ex)
            {
                // Errors are logged under this method's name and are not rethrown.
                LogObj.LogError(CLASS_NAME, "Scan", ex);
            }
        }

        /// <summary>
        /// fetches items from selected folder
        /// </summary>
        /// <param name="p_NodeInfo"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetFolderItems(Common.NodeInfo p_NodeInfo)
        {
            // Shows a folder's items. If a table for this reader and folder key is cached, it is
            // bound to the matching view. Otherwise an empty table is created, cached, bound, and
            // the reader is asked to fill it. The whole body is guarded, so any failure, such as
            // an unknown reader ID, is only logged.
            try
            {
                // Fldr is cast to the messaging Folder type. A node holding any other type throws
                // here, and the error is logged.
                TORTEZA.SysMessagingItems.Folder pFold = (TORTEZA.SysMessagingItems.Folder)p_NodeInfo.Fldr;
                
                //save this reader id it is useful while exporting itmes
                bool IsFolderDataFoundinTables = false;

                ClearUserControl(pFold);

                // This is set before any lookup, so it changes even when the folder turns out to
                // be cached or the load fails later.
                m_CurrentlyViewedReadrId = pFold.m_objFolderID.m_objMailboxId.m_strReaderID;

                // The cache key is derived from the whole folder ID. The two-level cache below
                // maps a reader ID to a dictionary from folder key to DataTable.
                string strFolderID = GetUniqueFolderID(pFold.m_objFolderID);

                DataTable DT = null;
                Dictionary<string, DataTable> dictInstanceForFoldsInReader;
                MailsViewUserControl mailviewUserCtrl;
                CalendarsViewUserControl calViewUserCtrl;
                ContactsViewUserControl contactsViewUserCtrl;
                NotesViewUserControl notesViewUserCtrl;
                TasksViewUserControl tasksViewUserCtrl;
                GalneVan.Widgets.BriroNex.ViewUserControls.JournalsViewUserControl journalViewUserCtrl;
                TORTEZA.Reader.Reader2.IReader2 readerObj;
                TORTEZA.MailExaminerCommon.GetParams GetParamObj;
                #region checking with dict from available items
                if (m_ReaderId_Dict.ContainsKey(pFold.m_objFolderID.m_objMailboxId.m_strReaderID))
                {
                    dictInstanceForFoldsInReader = m_ReaderId_Dict[pFold.m_objFolderID.m_objMailboxId.m_strReaderID];

                    // Unknown-type folders are search results. For them the current navigation
                    // panel is appended to the key, so results opened from different panels are
                    // cached separately. For example, key "F1" opened from the Calendar panel
                    // becomes "F1_Calendar", and from the Contacts panel it becomes "F1_Contact".
                    if (pFold.m_FolderType == TORTEZA.SysMessagingItems.FolderType.FolderTypeUnknown)
                    {
                        switch (Common.CurrentContext)
                        {
                            case "exNavigationPanel_Mail":
                                strFolderID = strFolderID + "_Mail";
                                break;
                            case "exNavigationPanel_Calendar":
                                strFolderID = strFolderID + "_Calendar";
                                break;
                            case "exNavigationPanel_Contacts":
                                strFolderID = strFolderID + "_Contact";
                                break;
                            case "exNavigationPanel_Notes":                                
                                strFolderID = strFolderID + "_Note";
                                break;
                            case "exNavigationPanel_Tasks":
                                strFolderID = strFolderID + "_Task";
                                break;
                            case "exNavigationPanel_Journal":
                                strFolderID = strFolderID + "_Journal";
                                break;
                            // Any other context leaves the key without a suffix.
                            default:
                                //Left Blank Intentionally
                                break;
                        }
                    }

                    if (dictInstanceForFoldsInReader.ContainsKey(strFolderID))
                    {
                        DT = dictInstanceForFoldsInReader[strFolderID];
                        // The flag is set as soon as the key exists, even when the stored table is
                        // null. In that case nothing is bound and the reader is not asked below.
                        IsFolderDataFoundinTables = true;

                        if (DT != null)
                        {
                            // Each known folder type goes to its own view in ViewDict. These
                            // direct indexers throw if the view is missing; the search-result
                            // branch checks each key first.
                            switch (pFold.m_FolderType)
                            {
                                case TORTEZA.SysMessagingItems.FolderType.FolderTypeEMail:
                                // Outbox folders use the mail view, the same as ordinary mail
                                // folders.
                                case TORTEZA.SysMessagingItems.FolderType.FolderTypeOutbox:
                                    mailviewUserCtrl = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                                    mailviewUserCtrl.AssignDataTable(DT);
                                    mailviewUserCtrl.UpdateMailsViewUserCtrl();
                                    break;


                                case TORTEZA.SysMessagingItems.FolderType.FolderTypeCalendar:
                                    calViewUserCtrl = (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                                    calViewUserCtrl.AssignDataTable(DT);
                                    calViewUserCtrl.UpdateCalendarsViewUserCtrl();
                                    break;

                                case TORTEZA.SysMessagingItems.FolderType.FolderTypeContact:
                                    contactsViewUserCtrl = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                                    contactsViewUserCtrl.AssignDataTable(DT);
                                    contactsViewUserCtrl.UpdateContactsViewUserCtrl();
                                    break;

                                case TORTEZA.SysMessagingItems.FolderType.FolderTypeNotes:
                                    notesViewUserCtrl = (NotesViewUserControl)ViewDict["NotesViewUserControl"];
                                    notesViewUserCtrl.AssignDataTable(DT);
                                    notesViewUserCtrl.UpdateNotesViewUserCtrl();
                                    break;

                                case TORTEZA.SysMessagingItems.FolderType.FolderTypeTask:
                                    tasksViewUserCtrl = (TasksViewUserControl)ViewDict["TasksViewUserControl"];
                                    tasksViewUserCtrl.AssignDataTable(DT);
                                    tasksViewUserCtrl.UpdateTasksViewUserCtrl();
                                    break;

                                case TORTEZA.SysMessagingItems.FolderType.FolderTypeJournal:
                                    journalViewUserCtrl = (GalneVan.Widgets.BriroNex.ViewUserControls.JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                                    journalViewUserCtrl.AssignDataTable(DT);
                                    journalViewUserCtrl.UpdateJournalsViewUserCtrl();
                                    break;

                                // Search results bind the same DataTable instance to every view
                                // present in ViewDict, at most six of them. Views that are absent
                                // are skipped.
                                case TORTEZA.SysMessagingItems.FolderType.FolderTypeUnknown: //search results
                                    if (ViewDict != null)
                                    {
                                        if (ViewDict.ContainsKey("MailsViewUserControl"))
                                        {
                                            mailviewUserCtrl = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                                            mailviewUserCtrl.AssignDataTable(DT);
                                            mailviewUserCtrl.UpdateMailsViewUserCtrl();
                                        }

                                        if (ViewDict.ContainsKey("CalendarsViewUserControl"))
                                        {
                                            calViewUserCtrl = (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                                            calViewUserCtrl.AssignDataTable(DT);
                                            calViewUserCtrl.UpdateCalendarsViewUserCtrl();
                                        }

                                        if (ViewDict.ContainsKey("ContactsViewUserControl"))
                                        {
                                            contactsViewUserCtrl = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                                            contactsViewUserCtrl.AssignDataTable(DT);
                                            contactsViewUserCtrl.UpdateContactsViewUserCtrl();
                                        }

                                        if (ViewDict.ContainsKey("NotesViewUserControl"))
                                        {
                                            notesViewUserCtrl = (NotesViewUserControl)ViewDict["NotesViewUserControl"];
                                            notesViewUserCtrl.AssignDataTable(DT);
                                            notesViewUserCtrl.UpdateNotesViewUserCtrl();
                                        }

                                        if (ViewDict.ContainsKey("TasksViewUserControl"))
                                        {
                                            tasksViewUserCtrl = (TasksViewUserControl)ViewDict["TasksViewUserControl"];
                                            tasksViewUserCtrl.AssignDataTable(DT);
                                            tasksViewUserCtrl.UpdateTasksViewUserCtrl();
                                        }

                                        if (ViewDict.ContainsKey("JournalsViewUserControl"))
                                        {
                                            journalViewUserCtrl = (GalneVan.Widgets.BriroNex.ViewUserControls.JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                                            journalViewUserCtrl.AssignDataTable(DT);
                                            journalViewUserCtrl.UpdateJournalsViewUserCtrl();
                                        }
                                    }
                                    break;
                            }

                            // The item count is pushed only once the node reports the folder as
                            // complete. BeginInvoke queues the update without waiting. The count
                            // is the cached table's row count, so 42 rows are sent as 42, together
                            // with the source file path stored for this reader.
                            if (p_NodeInfo.FolderComplete)
                            {
                                if (OutlookStyleUIObj.InvokeRequired)
                                    OutlookStyleUIObj.BeginInvoke(new SetFolderItemCount(OutlookStyleUIObj.SetFolderItemCount), new object[] { pFold.m_objFolderID, m_ReaderId_FilePath[pFold.m_objFolderID.m_objMailboxId.m_strReaderID], Convert.ToUInt32(DT.Rows.Count) });
                                else
                                    OutlookStyleUIObj.SetFolderItemCount(pFold.m_objFolderID, m_ReaderId_FilePath[pFold.m_objFolderID.m_objMailboxId.m_strReaderID], Convert.ToUInt32(DT.Rows.Count));
                            }
                        }
                    }
                }
                #endregion
                //if folder data not found in dict then call from reader
                if (!IsFolderDataFoundinTables)
                {
                    //Performance Improvement --Start
                     readerObj = m_ReaderId_ReaderObj[pFold.m_objFolderID.m_objMailboxId.m_strReaderID];
                     // The reader comes from the map Scan fills. An unknown reader ID throws
                     // KeyNotFoundException on the line above, and the error is logged.
                     GetParamObj = new TORTEZA.MailExaminerCommon.GetParams();
                    GetParamObj.EnumMode = TORTEZA.MailExaminerCommon.Mode.Shallow;
                    // Temporary files are cleared before a fresh read from the reader.
                    ClearTempFiles();
                    // The new table comes from GetAppropriateDataTable for this folder type. It is
                    // cached before the reader fills it, so a later visit finds this same instance
                    // and skips the reader.
                    DT = GetAppropriateDataTable(pFold.m_FolderType);
                    if (m_ReaderId_Dict != null)
                    {
                        // For the first folder of a reader, a new inner dictionary is created and
                        // also kept in m_FoldId_Dt_Dict, replacing whatever that field held
                        // before. For later folders the table is added only when the key is
                        // absent, so an existing entry is never overwritten.
                        if (!m_ReaderId_Dict.ContainsKey(pFold.m_objFolderID.m_objMailboxId.m_strReaderID))
                        {
                            m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                            m_FoldId_Dt_Dict.Add(strFolderID, DT);
                            m_ReaderId_Dict.Add(pFold.m_objFolderID.m_objMailboxId.m_strReaderID, m_FoldId_Dt_Dict);
                        }
                        else
                        {
                            dictInstanceForFoldsInReader = m_ReaderId_Dict[pFold.m_objFolderID.m_objMailboxId.m_strReaderID];
                            if (!dictInstanceForFoldsInReader.ContainsKey(strFolderID))
                            {
                                dictInstanceForFoldsInReader.Add(strFolderID, DT);
                            }
                        }
                    }
                    // the folder's items fill this table while the reader reads them
                    AssignDataTable(pFold.m_FolderType, DT);

                    // The reader fills the folder's items. Its return value picks the follow-up: 0
                    // binds the table again, and any other value refreshes the view for this
                    // folder type.
                    if ((((TORTEZA.Reader.Reader2.IReader2)readerObj).GetFolderItems(GetParamObj, pFold.m_objFolderID)) == 0)
                    {
                        AssignDataTable(pFold.m_FolderType, DT);
                    }
                    else
                    {
                        UpdateUserControl(pFold.m_FolderType);
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "GetFolderItems", ex);
            }
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopScan(string p_FilePath)
        {
            // Finds the reader opened for this exact path and stops it. A path that was never
            // scanned throws KeyNotFoundException, which is logged, and nothing is stopped.
            try
            {
                IReader2 readerObj = m_FilePath_ReaderObj[p_FilePath];
                ((IReader)readerObj).StopProcess();
            }
            catch (System.Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "StopScan", ex);
            }
        }


        /// <summary>
        /// to get a valid export folder path for Nsf,EDB,Ost  to pst
        /// </summary>
        /// <param name="FolderPath"></param>
        /// <param name="SourceExtension"></param>
        /// <param name="DestType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string getValidFolderPath(string FolderPath, string SourceExtension, System.Type DestType)
        {
            // The method starts from the given path. Only when the destination type's full name
            // matches the expected writer name, ignoring case, does it drop leading folder levels
            // by source type: 4 for ost, 3 for pst and edb, 1 for nsf. Any other source or writer
            // returns the path unchanged. For example, "\Root\Store\Top\Inbox\Sub" from a pst
            // source drops three levels and gives "Inbox\Sub".
            string sFolderPath = FolderPath; try
            {
                if ((!string.IsNullOrEmpty(FolderPath)) && (DestType != null))
                {
                    // The extension is tested with Contains in this order, and the first match
                    // wins. A null extension throws here, and the original path is returned after
                    // logging.
                    if ((SourceExtension.Contains("ost")))
                    {
                        if (DestType.ToString().ToLower() == "PSTWriter.RedemptionWriter".ToLower())
                        {
                            sFolderPath = getSubstring(FolderPath, '\\', 4);
                        }
                    }

                    else if ((SourceExtension.Contains("pst")))
                    {
                        if (DestType.ToString().ToLower() == "PSTWriter.RedemptionWriter".ToLower())
                        {
                            sFolderPath = getSubstring(FolderPath, '\\', 3);
                        }
                    }

                    else if ((SourceExtension.Contains("edb")))
                    {
                        if (DestType.ToString().ToLower() == "PSTWriter.RedemptionWriter".ToLower())
                        {
                            sFolderPath = getSubstring(FolderPath, '\\', 3);
                        }
                    }

                    else if ((SourceExtension.Contains("nsf")))
                    {
                        if (DestType.ToString().ToLower() == "PSTWriter.RedemptionWriter".ToLower())
                        {
                            sFolderPath = getSubstring(FolderPath, '\\', 1);
                        }
                    }
                } 
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "GetValidFolderPath", ex);
            }
            finally
            {
                // Setting the parameters to null only affects this method's own copies. The
                // caller's values and the returned sFolderPath are unchanged.
                FolderPath = null;
                DestType = null;
                SourceExtension = null;
            }
            return sFolderPath;
        }

        /// <summary>
        /// Gives a valid substring of the sourcestring ,as per its folder heirarchy.
        /// </summary>
        /// <param name="SourceStr">string as source</param>
        /// <param name="CharToConsiderForSubstr">character to be considered in the source to get substring from that character</param>
        /// <param name="numOfOccOfCharToConsiderForSubstr">occurence of a character stated</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string getSubstring(string SourceStr, char CharToConsiderForSubstr, int numOfOccOfCharToConsiderForSubstr)
        {
            // Removes leading path segments. Each round cuts up to the next separator and strips
            // the separator run. It stops early when no separator remains, so at least the last
            // segment is kept. For example, "\A\B\C\D" with 3 gives "D", and with 5 it also gives
            // "D".
            string tempStr = null;
            try
            {
                // Leading separators are stripped first, so a rooted path such as "\A\B" counts A
                // as its first segment.
                tempStr = SourceStr.TrimStart(CharToConsiderForSubstr);
                for (int i = 0; i < numOfOccOfCharToConsiderForSubstr; i++)
                {
                    if (!tempStr.Contains(CharToConsiderForSubstr.ToString()))
                    {
                        break;
                    }
                    tempStr = tempStr.Substring(tempStr.IndexOf(CharToConsiderForSubstr));
                    // TrimStart removes a whole run of separators, so doubled separators count as
                    // a single boundary.
                    tempStr = tempStr.TrimStart(CharToConsiderForSubstr);
                }
                // Trailing backslashes are removed whatever separator character was passed in.
                tempStr = tempStr.TrimEnd('\\');
                // If nothing remains, for example with input "\" or "\Top\" and a count of 1, the
                // result is a string of two backslash characters instead of an empty string.
                if (tempStr == string.Empty)
                {
                    tempStr = "\\\\";
                }
            }
            catch (Exception ex)
            {
                // On failure, such as a null source, the input is returned as given.
                tempStr = SourceStr;
                LogObj.LogError(CLASS_NAME, "GetSubstring", ex);
            }
            finally
            {
                SourceStr = null;
            }
            return tempStr;
        }

        
        /// <summary>
        /// Sets up an export run. It stores the request in static fields that the item export
        /// methods read, creates the writer, and then dispatches on ExportType to single-item,
        /// selected-items or folder export. Any other ExportType does nothing after the writer is
        /// created. Errors are logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Export(Common.ExportInfo p_ExpInfoObj)
        {
            try
            {
                // The progress counter restarts for each run. Each exported item increments it and
                // pushes the new value to the UI.
                ExpItmCnt = 0;
                m_ExportType = p_ExpInfoObj.ExpAs;
                m_DestFileName = p_ExpInfoObj.DestFileNameWithOutExt;
                m_DestFolderPath = p_ExpInfoObj.DestFolderPath;
                m_NamingConv = p_ExpInfoObj.NameConv;
                m_ExpInfoObj = p_ExpInfoObj;

                string xPath;
                string ClassName;
                // The writer class and XPath are chosen by the writer name in the request. The DLL
                // is loaded from the same dynamic DLL folder as the readers.
                GetClassNameFromWriterXMLFile(p_ExpInfoObj.WriterName, out xPath, out ClassName);
                string WriterDllFilePath = UserInput.DynamicDllPath + "\\" + ClassName;

                CreateWriterParams objCreateWriterParams = new CreateWriterParams();
                objCreateWriterParams.objMode = TORTEZA.Writer.SysWriterCommon.Mode.Organized;

                // A PST export writes into one file, so the writer gets the destination file path.
                // Every other format gets the destination folder instead.
                if (p_ExpInfoObj.ExpAs == Common.ExportAs.PST)
                {
                    objCreateWriterParams.p_strPath = p_ExpInfoObj.DestFilePath;
                }
                else
                {
                    objCreateWriterParams.p_strPath = p_ExpInfoObj.DestFolderPath;
                }

                // The same fixed size limit of 19 is passed to the writer for every format.
                objCreateWriterParams.SizeLimit = 19;

                object[] parameters = new object[1];
                parameters[0] = objCreateWriterParams;

                WriterManager objWriterManager = new WriterManager();
                // The writer is kept in m_IWriterObj because the item export methods add items
                // through this field. They must not run before it is set.
                m_IWriterObj = (IWriter)objWriterManager.GetWriter(WriterDllFilePath, xPath, parameters);

                if (p_ExpInfoObj.ExportType == Common.ExportType.ExpCurrentItem)
                {
                    ExportSingleItem(p_ExpInfoObj);
                }
                else if (p_ExpInfoObj.ExportType == Common.ExportType.ExpSelectedItems)
                {
                   ExportAllSelectedItems(p_ExpInfoObj);
                }
                else if (p_ExpInfoObj.ExportType == Common.ExportType.ExpFolders)
                {
                    ExportFolders(p_ExpInfoObj);
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "Export", ex);
            }
        }

        /// <summary>
        /// Exports one mail. It fetches the mail from its reader with a shallow read and
        /// attachments not excluded. For EML export it copies the mail's EML file to the
        /// destination with a unique name. For every other format it hands the mail to the writer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportMail(TORTEZA.SysMessagingItems.MailID p_MailIDObj, TORTEZA.SysMessagingItems.Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            try
            {
                TORTEZA.SysMessagingItems.GenericMessageItem g_MailObj = null;
                TORTEZA.Writer.CreateParams ObjCreateParams = new TORTEZA.Writer.CreateParams();
                TORTEZA.MailExaminerCommon.GetParams getParams = new GetParams();
                getParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Shallow;
                getParams.AttachFilter = new TORTEZA.MailExaminerCommon.AttachFilterOptions();
                getParams.AttachFilter.ExcludeAll = false;

                string readerid = p_MailIDObj.m_objFolderID.m_objMailboxId.m_strReaderID;

                // The reader is chosen by the reader ID stored inside the mail's folder ID, the
                // same key Scan registered.
                IReader2 ReaderObj = m_ReaderId_ReaderObj[readerid];
                TORTEZA.SysMessagingItems.Mail f_MailObj = ReaderObj.GetMail(getParams, p_MailIDObj);

                // A mail the reader cannot return is logged and skipped, and the counter is not
                // raised.
                if (f_MailObj == null)
                {
                    LogObj.LogError(CLASS_NAME, "ExportMail", "f_MailObj is null");
                    return;
                }

                // The EML copy below reads this file. When nothing exists at m_strEMLFilePath, the
                // file is produced from the mail object, with UserInput.TempFolderPath passed
                // along.
                if (!(File.Exists(f_MailObj.m_strEMLFilePath)))
                {
                    //create eml using reader engine
                    MailManipulator mailManipulatorObj = new MailManipulator();
                    mailManipulatorObj.convertEmailItemToEml(ref f_MailObj, f_MailObj.m_strEMLFilePath, UserInput.TempFolderPath);
                }


                if (m_ExportType == Common.ExportAs.EML)
                {
                    try
                    {
                        // The file name follows the chosen naming convention, with characters that
                        // are invalid in file names removed. When Common.IsDemoVersion is set, a
                        // fixed prefix is put in front.
                        string FileNameToExport = GetFileNameFromNamingConvention(m_NamingConv, f_MailObj);
                        FileNameToExport = RemoveInvalidCharsFromFileName(FileNameToExport);
                        if (Common.IsDemoVersion)
                        {
                            FileNameToExport = "PrinoVex_" + FileNameToExport;
                        }
                        // For example, folder "D:\Out\" and name "Hello" give "D:\Out\Hello.eml".
                        // The trailing backslash is trimmed first so no double separator appears.
                        string NewPath = p_ExpInfo.DestFolderPath.TrimEnd('\\') + "\\" + FileNameToExport;
                        string sPath = NewPath + ".eml";

                        // Paths over 250 characters go into a CDTPL subfolder of ShortFolderPath,
                        // which is created on demand. The suffix is written back into p_ExpInfo
                        // only once, so later mails reuse the same folder.
                        if (sPath.Length > 250)
                        {
                            if (!(p_ExpInfo.ShortFolderPath.EndsWith("CDTPL")))
                            {
                                p_ExpInfo.ShortFolderPath = p_ExpInfo.ShortFolderPath.TrimEnd('\\') + "\\CDTPL";
                            }
                            sPath = p_ExpInfo.ShortFolderPath;

                            if (!(Directory.Exists(sPath)))
                            {
                                Directory.CreateDirectory(sPath);
                            }

                            sPath = (sPath.TrimEnd('\\') + "\\" + FileNameToExport + ".eml");
                            string Mysub = sPath;
                            // Mysub is the new path without ".eml". A name longer than 230
                            // characters is cut by one character per round until the whole path,
                            // without extension, is at most 230 characters or the name is down to
                            // a single character. For example, a 10-character folder path and a
                            // 240-character name give 251; 21 rounds cut the name to 219 and the
                            // path to 230. Names of 230 characters or fewer are kept whole.
                            Mysub = (Mysub).Remove(((Mysub).IndexOf(".eml")));
                            int fnlen = 0;
                            fnlen = FileNameToExport.Length;

                            if (fnlen > 230)
                            {
                                while (Mysub.Length > 230)
                                {
                                    if (fnlen == 1)
                                    {
                                        break;
                                    }
                                    Mysub = p_ExpInfo.ShortFolderPath.TrimEnd('\\') + "\\" + FileNameToExport.Substring(0, fnlen - 1);
                                    fnlen -= 1;
                                }
                                Mysub += ".eml";
                            }
                            else
                            {
                                Mysub += ".eml";
                            }

                            sPath = Mysub;
                        }

                        // Existing files are never overwritten. The name gets "(1)", "(2)" and so
                        // on before ".eml" until a free name is found, so when "Hello.eml" is
                        // taken the copy becomes "Hello(1).eml". Removing the last four characters
                        // is valid because every path here ends in ".eml".
                        int i = 1;
                        NewPath = sPath.Remove(sPath.Length - 4);
                        while (File.Exists(sPath))
                        {
                            sPath = NewPath + "(" + Convert.ToString(i++) + ").eml";
                        }
                        // If the copy fails, the inner catch logs it and the counter is not
                        // raised.
                        File.Copy(f_MailObj.m_strEMLFilePath, sPath);

                        ExpItmCnt++;
                        OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));

                    }
                    catch (Exception ex)
                    {
                        LogObj.LogError(CLASS_NAME, "ExportMail", ex);
                    }
                    
                }
                else
                {                                        
                    // For PST every item carries the same destination name from the export
                    // request. For other formats each item is named by the naming convention, with
                    // the same cleaning and prefix rule as for EML.
                    if (m_ExportType == Common.ExportAs.PST)
                    {
                        ObjCreateParams.DestinationFileNameWithoutExtension = m_DestFileName;
                    }
                    else
                    {
                        ObjCreateParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(GetFileNameFromNamingConvention(m_NamingConv, f_MailObj));
                        if (Common.IsDemoVersion)
                        {
                            ObjCreateParams.DestinationFileNameWithoutExtension = "PrinoVex_" + ObjCreateParams.DestinationFileNameWithoutExtension;
                        }
                    }
                    g_MailObj = f_MailObj;
               
                    ObjCreateParams.objGenericMsgItem = g_MailObj;
                    ObjCreateParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                    ObjCreateParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;// path of last folder
                    ObjCreateParams.TempStorageFolderPath = UserInput.TempFolderPath;

                    // The writer receives the item together with its source folder. The counter
                    // rises only after AddItem returns, so a throwing AddItem is logged and not
                    // counted.
                    m_IWriterObj.AddItem(p_FoldObj, ObjCreateParams);

                    ExpItmCnt++;
                    OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
                }

            }
            catch
           (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportMail", ex);
            }
        }

        /// <summary>
        /// Exports one appointment through the writer, following the same steps as the contact,
        /// distribution-list and note methods below. It fetches the item through the reader
        /// registered for its reader ID, picks a file name for non-PST formats, adds the item to
        /// the writer and raises the counter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportCalender(TORTEZA.SysMessagingItems.AppointmentID p_AppointmentID, TORTEZA.SysMessagingItems.Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            try
            {
                TORTEZA.SysMessagingItems.AppointmentItem f_CalendarObj = null;
                TORTEZA.Writer.CreateParams ObjCreateParams = new TORTEZA.Writer.CreateParams();

                string readerid = p_AppointmentID.m_objFolderID.m_objMailboxId.m_strReaderID;
                
                IReader2 ReaderObj = m_ReaderId_ReaderObj[readerid];
                TORTEZA.MailExaminerCommon.GetParams getParams = new GetParams();
                getParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Shallow;
                getParams.AttachFilter = new TORTEZA.MailExaminerCommon.AttachFilterOptions();
                getParams.AttachFilter.ExcludeAll = false;


                if (p_AppointmentID != null)
                {
                    f_CalendarObj = ReaderObj.GetCalendar(getParams, p_AppointmentID);
                    if (f_CalendarObj != null)
                    {
                        if (m_ExportType == Common.ExportAs.PST)
                        {
                            ObjCreateParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        }
                        else
                        {
                            // For non-PST formats the subject becomes the file name, with invalid
                            // characters removed. An empty or null subject gets a fixed fallback
                            // name. The Common.IsDemoVersion prefix is applied after either
                            // choice.
                            if(string.IsNullOrEmpty(f_CalendarObj.Subject))
                            {
                                ObjCreateParams.DestinationFileNameWithoutExtension = "no_Subject_Calendar";
                            }
                            else
                            {
                                ObjCreateParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(f_CalendarObj.Subject);
                            }
                            if(Common.IsDemoVersion)
                            {
                             ObjCreateParams.DestinationFileNameWithoutExtension = "PrinoVex_" + ObjCreateParams.DestinationFileNameWithoutExtension;
                            }
                        }
                    }
                }
                ObjCreateParams.objGenericMsgItem = f_CalendarObj;
                ObjCreateParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                ObjCreateParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                ObjCreateParams.TempStorageFolderPath = UserInput.TempFolderPath;
                
                m_IWriterObj.AddItem(p_FoldObj, ObjCreateParams);

                // The count rises once AddItem returns without throwing.
                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportCalender", ex);
            }
        }

        /// <summary>
        /// Exports one contact through the writer. For non-PST formats the contact is named by its
        /// FileAs value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportContact(TORTEZA.SysMessagingItems.ContactID p_ContactID, TORTEZA.SysMessagingItems.Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            try
            {
                TORTEZA.SysMessagingItems.ContactItem f_ContactObj = null;
                TORTEZA.Writer.CreateParams ObjCreateParams = new TORTEZA.Writer.CreateParams();

                string readerid = p_ContactID.m_objFolderID.m_objMailboxId.m_strReaderID;

                IReader2 ReaderObj = m_ReaderId_ReaderObj[readerid];
                TORTEZA.MailExaminerCommon.GetParams getParams = new GetParams();
                getParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Shallow;
                getParams.AttachFilter = new TORTEZA.MailExaminerCommon.AttachFilterOptions();
                getParams.AttachFilter.ExcludeAll = false;


                if (p_ContactID != null)
                {
                    f_ContactObj = ReaderObj.GetContact(getParams, p_ContactID);
                    if (f_ContactObj != null)
                    {
                        if(m_ExportType == Common.ExportAs.PST)
                        {
                            ObjCreateParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        }
                        else
                        {
                            // An empty or null FileAs gets a fixed fallback name. Otherwise FileAs
                            // is cleaned of invalid file-name characters before use.
                            if (string.IsNullOrEmpty(f_ContactObj.FileAs))
                            {
                                ObjCreateParams.DestinationFileNameWithoutExtension = "no_FileAS_Contact";
                            }
                            else
                            {
                                ObjCreateParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(f_ContactObj.FileAs);
                            }

                            if (Common.IsDemoVersion)
                            {
                                ObjCreateParams.DestinationFileNameWithoutExtension = "PrinoVex_" + ObjCreateParams.DestinationFileNameWithoutExtension;
                            }
                        }
                    }
                }
                ObjCreateParams.objGenericMsgItem = f_ContactObj;
                ObjCreateParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                ObjCreateParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                ObjCreateParams.TempStorageFolderPath = UserInput.TempFolderPath;

                m_IWriterObj.AddItem(p_FoldObj, ObjCreateParams);

                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportContact", ex);
            }
        }

        /// <summary>
        /// Exports one distribution list through the writer. For non-PST formats it is named by
        /// DLName, with a fixed fallback name when DLName is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportDistList(TORTEZA.SysMessagingItems.DistributionListID p_DistListID, TORTEZA.SysMessagingItems.Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            try
            {
                TORTEZA.SysMessagingItems.DistListItem f_DistListObj = null;
                TORTEZA.Writer.CreateParams ObjCreateParams = new TORTEZA.Writer.CreateParams();

                string readerid = p_DistListID.m_objFolderID.m_objMailboxId.m_strReaderID;

                IReader2 ReaderObj = m_ReaderId_ReaderObj[readerid];
                TORTEZA.MailExaminerCommon.GetParams getParams = new GetParams();
                getParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Shallow;
                getParams.AttachFilter = new TORTEZA.MailExaminerCommon.AttachFilterOptions();
                getParams.AttachFilter.ExcludeAll = false;


                if (p_DistListID != null)
                {
                    f_DistListObj = ReaderObj.GetDistributionList(getParams, p_DistListID);
                    if (f_DistListObj != null)
                    {
                        if (m_ExportType == Common.ExportAs.PST)
                        {
                            ObjCreateParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(f_DistListObj.DLName))
                            {
                                ObjCreateParams.DestinationFileNameWithoutExtension = "no_Name_DistributionList";
                            }
                            else
                            {
                                ObjCreateParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(f_DistListObj.DLName);
                            }
                            if (Common.IsDemoVersion)
                            {
                                ObjCreateParams.DestinationFileNameWithoutExtension = "PrinoVex_" + ObjCreateParams.DestinationFileNameWithoutExtension;
                            }
                        }
                    }
                }
                ObjCreateParams.objGenericMsgItem = f_DistListObj;
                ObjCreateParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                ObjCreateParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                ObjCreateParams.TempStorageFolderPath = UserInput.TempFolderPath;

                m_IWriterObj.AddItem(p_FoldObj, ObjCreateParams);

                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportContact", ex);
            }
        }


        /// <summary>
        /// Exports one note through the writer. For non-PST formats it is named by its subject,
        /// with a fixed fallback name when the subject is empty and the Common.IsDemoVersion prefix
        /// applied afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportNote(TORTEZA.SysMessagingItems.NoteID p_NoteID, TORTEZA.SysMessagingItems.Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            try
            {
                TORTEZA.SysMessagingItems.NoteItem f_NoteObj = null;
                TORTEZA.Writer.CreateParams ObjCreateParams = new TORTEZA.Writer.CreateParams();

                string readerid = p_NoteID.m_objFolderID.m_objMailboxId.m_strReaderID;

                IReader2 ReaderObj = m_ReaderId_ReaderObj[readerid];
                TORTEZA.MailExaminerCommon.GetParams getParams = new GetParams();
                getParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Shallow;
                getParams.AttachFilter = new TORTEZA.MailExaminerCommon.AttachFilterOptions();
                getParams.AttachFilter.ExcludeAll = false;


                if (p_NoteID != null)
                {
                    f_NoteObj = ReaderObj.GetNote(getParams, p_NoteID);
                    if (f_NoteObj != null)
                    {

                        if (m_ExportType == Common.ExportAs.PST)
                        {
                            ObjCreateParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        }
                        else
                        {
                            if(string.IsNullOrEmpty(f_NoteObj.Subject))
                            {
                                ObjCreateParams.DestinationFileNameWithoutExtension = "no_Subject_Note";
                            }
                            else
                            { 
                                ObjCreateParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(f_NoteObj.Subject);
                            }

                            if (Common.IsDemoVersion)
                            {
                                ObjCreateParams.DestinationFileNameWithoutExtension = "PrinoVex_" + ObjCreateParams.DestinationFileNameWithoutExtension;
                            }
                        }
                    }
                }
                ObjCreateParams.objGenericMsgItem = f_NoteObj;
                ObjCreateParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                ObjCreateParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                ObjCreateParams.TempStorageFolderPath = UserInput.TempFolderPath;

                m_IWriterObj.AddItem(p_FoldObj, ObjCreateParams);

                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportNote", ex);
            }
        }
    }
}
