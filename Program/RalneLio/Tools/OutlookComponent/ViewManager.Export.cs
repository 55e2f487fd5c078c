/*
 * Exports recovered mailbox items through a shared writer (m_IWriterObj) or, when there is none,
 * into a directory tree under m_DestFolderPath. There are three entry paths: ExportSingleItem for
 * one item, ExportAllSelectedItems for rows ticked in the cached per-reader, per-folder DataTables
 * (m_ReaderId_Dict), and ExportFolders for whole folders recorded by AddFolderIdToSelectedList.
 * Each resolves the folder from the tree view, sets its path, registers it and fills the
 * ExportInfo destination path, then hands items to the typed export methods, mostly through
 * ExportItem, which dispatches on the id's runtime type. The two loops watch m_ExpStopFlag, reset
 * ExpItmCnt per folder and stop at 25 items a folder in the demo version, while
 * RemoveFileInfoFrmDtStruct drops a removed file from all the shared maps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Widgets.BriroNex;
using GalneVan.Widgets.BriroNex.ViewUserControls;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using CreateParams = TORTEZA.Writer.CreateParams;
using Logger;
using System.Data;


namespace RalneLio.Tools.OutlookComponent
{     
    internal static partial class ViewManager
    {
        /// <summary>
        /// Fetches one task from the reader that owns its folder, using the reader id carried
        /// inside the id, and queues it in the writer under p_FoldObj with the destination paths
        /// taken from p_ExpInfo. Each call adds one to ExpItmCnt and shows the new count in the
        /// export progress.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportTask(TaskID p_TaskID, Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            try
            {
                TaskItem f_Task = null;
				CreateParams f_ObjCreateParams = new CreateParams();
                string f_ReaderID = p_TaskID.m_objFolderID.m_objMailboxId.m_strReaderID;
                // This is an indexer lookup, so a reader id missing from m_ReaderId_ReaderObj
                // throws KeyNotFoundException; the catch logs it and the task is skipped.
                IReader2 f_ReaderObj = m_ReaderId_ReaderObj[f_ReaderID];
                GetParams f_ObjGetParams = new GetParams();
                // The item is fetched in Recovered mode with attachments not excluded, the same
                // GetParams that ExportAllSelectedItems builds for each row.
                f_ObjGetParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Recovered;
                f_ObjGetParams.AttachFilter = new AttachFilterOptions();
                f_ObjGetParams.AttachFilter.ExcludeAll = false;
                if (p_TaskID != null)
                {
                    // Fetch actual item
                    f_Task = f_ReaderObj.GetTask(f_ObjGetParams, p_TaskID);
                    if (f_Task != null)
                    {
                        // For PST output every item gets the shared m_DestFileName. Other formats
                        // name each item's output after its own subject.
                        if (m_ExportType == Common.ExportAs.PST)
                        {
                            f_ObjCreateParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        }
                        else
                        {
                            // A null or empty subject falls back to a fixed name, so the writer
                            // never gets an empty file name from this path.
                            if (string.IsNullOrEmpty(f_Task.Subject))
                            {
                                f_ObjCreateParams.DestinationFileNameWithoutExtension = "no_Subject_Task";
                            }
                            else
                            {
                                f_ObjCreateParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(f_Task.Subject);
                            }
                            if (Common.IsDemoVersion)
                            {
                                // The demo prefix is added after the subject or fallback has been
                                // chosen. For example, a demo export of a task with an empty
                                // subject gets the prefix followed by no_Subject_Task.
                                f_ObjCreateParams.DestinationFileNameWithoutExtension = "PrinoVex_" + f_ObjCreateParams.DestinationFileNameWithoutExtension;
                            }
                        }
                    }
                }
                
				f_ObjCreateParams.objGenericMsgItem = f_Task;
				f_ObjCreateParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
				f_ObjCreateParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
				// Temporary storage is the same UserInput.TempFolderPath for every item.
				f_ObjCreateParams.TempStorageFolderPath = UserInput.TempFolderPath;
                m_IWriterObj.AddItem(p_FoldObj, f_ObjCreateParams);

                // The export loops reset this counter to 0 at each folder and compare it with 25
                // in the demo version, so this increment is what lets the demo limit take effect.
                ExpItmCnt++;

                // The count is sent as decimal text; for example, 7 is shown as "7".
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception E_ExportNote)
            {
                LogObj.LogError(CLASS_NAME, "ExportNote", E_ExportNote);
            }
        }

        /// <summary>
        /// Follows the same steps as ExportTask for a journal item. It fetches through the owning
        /// reader and names the output from m_DestFileName for PST, or else from the subject with
        /// no_Subject_Journal as the fallback plus the demo prefix. It then queues the item in the
        /// writer and raises ExpItmCnt and the progress count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportJournal(JournalID p_JournalID, Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            try
            {
                JournalItem f_Journal = null;
				CreateParams f_ObjCreateParams = new CreateParams();
                string f_ReaderID = p_JournalID.m_objFolderID.m_objMailboxId.m_strReaderID;
                IReader2 f_ReaderObj = m_ReaderId_ReaderObj[f_ReaderID];
                GetParams f_ObjGetParams = new GetParams();
                f_ObjGetParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Recovered;
                f_ObjGetParams.AttachFilter = new AttachFilterOptions();
                f_ObjGetParams.AttachFilter.ExcludeAll = false;
                if (p_JournalID != null)
                {
                    // Fetch actual item
                    f_Journal = f_ReaderObj.GetJournal(f_ObjGetParams, p_JournalID);
                    if (f_Journal != null)
                    {
                        if (m_ExportType == Common.ExportAs.PST)
                        {
                            f_ObjCreateParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(f_Journal.Subject))
                            {
                                f_ObjCreateParams.DestinationFileNameWithoutExtension = "no_Subject_Journal";
                            }
                            else
                            {
                                f_ObjCreateParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(f_Journal.Subject);
                            }
                            if (Common.IsDemoVersion)
                            {
                                f_ObjCreateParams.DestinationFileNameWithoutExtension = "PrinoVex_" + f_ObjCreateParams.DestinationFileNameWithoutExtension;
                            }
                        }
                    }
                }

                f_ObjCreateParams.objGenericMsgItem = f_Journal;
                f_ObjCreateParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                f_ObjCreateParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                f_ObjCreateParams.TempStorageFolderPath = UserInput.TempFolderPath;
                m_IWriterObj.AddItem(p_FoldObj, f_ObjCreateParams);

                ExpItmCnt++;

                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception E_ExportNote)
            {
                LogObj.LogError(CLASS_NAME, "ExportNote", E_ExportNote);
            }
        }

        /// <summary>
        /// Exports the one item held in p_ExpInfoObj.ExportItem, which must be a GenericItemID,
        /// since any other value makes the cast throw and the catch logs it. The item's folder is
        /// looked up, prepared and registered as in the bulk exports. The folder's type, not the
        /// id's type, then picks the export method, so an id whose type does not match its folder
        /// type fails its cast and is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportSingleItem(Common.ExportInfo p_ExpInfoObj)
        {
            try
            {
                string f_strTempFoldId = string.Empty;
                Folder f_FoldObj = null;
                string f_ReaderId = string.Empty;
                IReader2 f_ReaderObj = null;

                GenericItemID f_ObjId = (GenericItemID)p_ExpInfoObj.ExportItem;
                f_strTempFoldId = f_ObjId.m_objFolderID.GetUniqueFolderID();
                // Drops the last underscore and everything after it from the unique folder id; for
                // example, "A_B_3" becomes "A_B". This trimmed form is the key used for the tree
                // lookup. An id with no underscore makes LastIndexOf return -1, so Remove throws
                // and the item is not exported.
                f_strTempFoldId = f_strTempFoldId.Remove(f_strTempFoldId.LastIndexOf('_'));

                f_ReaderId = f_ObjId.m_objFolderID.m_objMailboxId.m_strReaderID;
                f_ReaderObj = m_ReaderId_ReaderObj[f_ReaderId];

                string f_strFoldPathFrmTree=string.Empty;
                // Returns the folder object and, through the out parameter, its path in the tree.
                // That path names both the writer's folder and the destination sub-folder.
                f_FoldObj = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(f_strTempFoldId, f_ReaderObj.m_strSrcFilePath, out f_strFoldPathFrmTree);
                if (p_ExpInfoObj.ExpAs == Common.ExportAs.HTML)
                {
                    // For HTML, getValidFolderPath rebuilds the folder path from the tree path,
                    // the source file's extension and the writer's runtime type. Other formats
                    // keep the tree path unchanged.
                    f_FoldObj.m_folderPath = getValidFolderPath(f_strFoldPathFrmTree, Path.GetExtension(f_ReaderObj.m_strSrcFilePath), m_IWriterObj.GetType());
                }
                else
                {
                    f_FoldObj.m_folderPath = f_strFoldPathFrmTree;
                }
                // With a writer, the folder is registered with it. Without one, the matching
                // directories are created under m_DestFolderPath.
                if (m_IWriterObj != null)
                {
                    m_IWriterObj.AddFolder(f_FoldObj);
                }
                else
                {
                    CreateDestinationFolders(m_DestFolderPath, f_strFoldPathFrmTree);
                }

                // Joins the root and the tree path with exactly one backslash; for example,
                // "C:\Out\" and "\Inbox\Sub" give "C:\Out\Inbox\Sub". The typed export methods
                // copy this value into DestinationFolderPath.
                p_ExpInfoObj.DestFolderPath = m_DestFolderPath.TrimEnd('\\') + "\\" + f_strFoldPathFrmTree.TrimStart('\\');

                // Folder types without a case here, such as an unknown folder, export nothing.
                switch (f_FoldObj.m_FolderType)
                {
                    case FolderType.EmailFolder:
                        MailID f_MailId = (MailID)f_ObjId;
                        ExportMail(f_MailId, f_FoldObj, p_ExpInfoObj);
                        break;

                    case FolderType.CalendarFolder:
                        AppointmentID f_ApmtId = (AppointmentID)f_ObjId;
                        ExportCalender(f_ApmtId, f_FoldObj, p_ExpInfoObj);
                        break;

                    // A contact folder is handled for both contacts and distribution lists, with
                    // the id's runtime type picking the method. An id of any other type is
                    // ignored.
                    case FolderType.ContactFolder:
                        if (f_ObjId is ContactID)
                        {
                            ContactID f_ContactId = (ContactID)f_ObjId;
                            ExportContact(f_ContactId, f_FoldObj, p_ExpInfoObj);
                        }else if (f_ObjId is DistributionListID)
                        {
                            DistributionListID f_DistListId = (DistributionListID)f_ObjId;
                            ExportDistList(f_DistListId, f_FoldObj, p_ExpInfoObj);
                        }
                        break;

                    case FolderType.NoteFolder:
                        NoteID f_NoteId = (NoteID)f_ObjId;
                        ExportNote(f_NoteId, f_FoldObj, p_ExpInfoObj);
                        break;

                    case FolderType.TaskFolder:
                        TaskID f_TaskId = (TaskID)f_ObjId;
                        ExportTask(f_TaskId, f_FoldObj, p_ExpInfoObj);
                        break;

                    case FolderType.JournalFolder:
                        JournalID f_JournalId = (JournalID)f_ObjId;
                        ExportJournal(f_JournalId, f_FoldObj, p_ExpInfoObj);
                        break;

                    // Deleted/lost-message folders go through ExportItem, which chooses the method
                    // from the id's runtime type instead of a fixed cast.
                    case FolderType.EmailDeletedLostMsgFolder:
                        ExportItem(f_ObjId, f_FoldObj, p_ExpInfoObj);
                        break;
                }
            }
            catch (Exception E_ExportSingleItem)
            {
                LogObj.LogError(CLASS_NAME, "ExportSingleItem", E_ExportSingleItem);
            }
        }

        /// <summary>
        /// Creates each level of p_FolderPath under p_strRootPath in turn and skips levels that
        /// already exist. For example, root "C:\Out\" and path "\Inbox\Sub\" are trimmed to
        /// "C:\Out" and "Inbox\Sub", then C:\Out\Inbox and C:\Out\Inbox\Sub are checked and
        /// created. An empty path gives one empty segment, so only the root itself is checked. An
        /// I/O exception is logged and stops the remaining levels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreateDestinationFolders(string p_strRootPath, string p_FolderPath)
        {
            try
            {
                p_strRootPath = p_strRootPath.TrimEnd('\\');
                p_FolderPath = p_FolderPath.Trim('\\');
                string[] f_FoldNameArr = p_FolderPath.Split('\\');
                foreach (string f_strName in f_FoldNameArr)
                {
                    p_strRootPath = p_strRootPath + "\\" + f_strName;
                    if (!Directory.Exists(p_strRootPath))
                    {
						Directory.CreateDirectory(p_strRootPath);
					}
                }

            }
            catch (Exception E_CreateFolder)
            {
                LogObj.LogError(CLASS_NAME, "CreateDestinationFolders", E_CreateFolder);
            }
        }

        /// <summary>
        /// Exports every row whose Select All column is true, walking readers, then each reader's
        /// folder tables, then the ticked rows, and taking each item id from the row's Tag column.
        /// A folder is resolved, given its path, registered and shown in the progress display only
        /// when it has at least one ticked row. m_ExpStopFlag is checked before each reader, each
        /// folder and each row, and the method returns at once when it is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportAllSelectedItems(Common.ExportInfo p_ExpInfoObj)
        {
            try
            {
                string f_strReaderId = string.Empty;
                IReader2 f_ReaderObj = null;
                string f_strFoldId = string.Empty;
                DataTable f_DT = null;
                DataRow[] f_DtRows = null;
                Folder f_FoldObj = null;
                GetParams f_GetParamObj = null;
                CreateParams f_ObjCreateParams = new CreateParams();
                foreach (KeyValuePair<string,Dictionary<string,DataTable>> f_ReaderDtKeyValueObj in m_ReaderId_Dict)
                {
                    if(m_ExpStopFlag)
                    {
                        return;
                    }
                    f_strReaderId = f_ReaderDtKeyValueObj.Key;
                    // The table dictionary is keyed by reader id, so m_ReaderId_ReaderObj must
                    // hold the same ids. A missing id throws, and the catch then ends the whole
                    // run.
                    f_ReaderObj = m_ReaderId_ReaderObj[f_strReaderId];

                    Dictionary<string,DataTable> f_DtKeyValueObj = f_ReaderDtKeyValueObj.Value;
                    foreach (KeyValuePair<string,DataTable> f_DtKeyValueObjKeyValue in f_DtKeyValueObj)
                    {
                        if(m_ExpStopFlag)
                        {
                            return;
                        }
                        // The counter restarts at each folder table, so the demo limit counts per
                        // folder, not per run.
                        ExpItmCnt = 0;
                        f_strFoldId = f_DtKeyValueObjKeyValue.Key;
                        f_DT = f_DtKeyValueObjKeyValue.Value;
                        if (f_DT == null)
                        {
                            continue;
                        }
                        // This is a DataTable.Select filter that keeps rows whose Select All
                        // column is true. The brackets are needed because the column name contains
                        // a space.
                        f_DtRows = f_DT.Select("[Select All] = true");
                        if (f_DtRows.Length != 0)
                        {
                            String f_strFolderName = string.Empty;
                            f_FoldObj = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(f_strFoldId, f_ReaderObj.m_strSrcFilePath, out f_strFolderName);
                            if (p_ExpInfoObj.ExpAs == Common.ExportAs.HTML)
                            {
                                f_FoldObj.m_folderPath = getValidFolderPath(f_strFolderName, Path.GetExtension(f_ReaderObj.m_strSrcFilePath), m_IWriterObj.GetType());
                            }
                            else
                            {
                                // EML output covers only email and unknown-type folders. Other
                                // folders are skipped before anything is registered with the
                                // writer or created on disk.
                                if(p_ExpInfoObj.ExpAs == Common.ExportAs.EML)
                                {
                                    if (f_FoldObj.m_FolderType != FolderType.EmailFolder && f_FoldObj.m_FolderType != FolderType.UknownFolder)
                                    {
                                        continue;
                                    }
                                }
                                f_FoldObj.m_folderPath = f_strFolderName;
                            }
                            if (m_IWriterObj != null)
                            {
                                m_IWriterObj.AddFolder(f_FoldObj);
                            }
                            else
                            {
                                CreateDestinationFolders(m_DestFolderPath, f_strFolderName);
                            }

                            p_ExpInfoObj.DestFolderPath = m_DestFolderPath.TrimEnd('\\') + "\\" + f_strFolderName.TrimStart('\\');

                            OutlookStyleUIObj.UpdateFolderNmInExpPrg(f_FoldObj.m_strFolderName);
                            foreach (DataRow Dr in f_DtRows)
                            {
                                if(m_ExpStopFlag)
                                {
                                    return;
                                }
                                // Demo cap: once 25 items of this folder have been counted, the
                                // remaining ticked rows are skipped and the loop moves on to the
                                // next folder table.
                                if (Common.IsDemoVersion && ExpItmCnt >= 25)
                                {
                                    ExpItmCnt = 0;
                                    break;
                                }
                                f_GetParamObj = new GetParams();
                                f_GetParamObj.EnumMode = TORTEZA.MailExaminerCommon.Mode.Recovered;
                                f_GetParamObj.AttachFilter = new AttachFilterOptions();
                                f_GetParamObj.AttachFilter.ExcludeAll = false;


                                // The folder type decides how the Tag is read. Email and
                                // deleted/lost folders pass it on as a plain object, while the
                                // other folders cast it to the matching id type; ExportItem then
                                // dispatches again by runtime type.
                                switch (f_FoldObj.m_FolderType)
                                {
                                    case FolderType.EmailFolder:
                                    case FolderType.EmailDeletedLostMsgFolder:
                                        object f_MailIdObj = null;
                                        f_MailIdObj = Dr["Tag"];
                                        if (f_MailIdObj == null)
                                        {
                                            LogObj.LogError(CLASS_NAME, "ExportAllSelectedItems", "f_MailIdObj is null");
                                            // A null mail Tag is logged and ends the whole export
                                            // run, not just this folder.
                                            return;
                                        }
                                        ExportItem(f_MailIdObj, f_FoldObj, p_ExpInfoObj);
                                        break;

                                    case FolderType.ContactFolder:
                                        object f_ContactIdObj = null;
                                        f_ContactIdObj = Dr["Tag"];
                                        // A contact folder's rows may hold contacts or
                                        // distribution lists. A Tag of any other type is passed
                                        // over.
                                        if (f_ContactIdObj is ContactID)
                                        {
                                            if (f_ContactIdObj == null)
                                            {
                                                break;
                                            }
                                            ExportItem(f_ContactIdObj, f_FoldObj, p_ExpInfoObj);
                                        }
                                        else if (f_ContactIdObj is DistributionListID)
                                        {
                                            if (f_ContactIdObj == null)
                                            {
                                                break;
                                            }
                                            ExportItem((DistributionListID)f_ContactIdObj, f_FoldObj, p_ExpInfoObj);
                                        }
                                        break;

                                    case FolderType.CalendarFolder:
                                        AppointmentID f_ApmtId = null;
                                        f_ApmtId = (AppointmentID)Dr["Tag"];
                                        if (f_ApmtId == null)
                                        {
                                            break;
                                        }
                                        ExportItem(f_ApmtId, f_FoldObj, p_ExpInfoObj);
                                        break;

                                    case FolderType.NoteFolder:
                                        NoteID f_NoteId = null;
                                        f_NoteId = (NoteID)Dr["Tag"];
                                        if (f_NoteId == null)
                                        {
                                            break;
                                        }
                                        ExportItem(f_NoteId, f_FoldObj, p_ExpInfoObj);
                                        break;

                                    case FolderType.TaskFolder:
                                        TaskID f_TaskId = null;
                                        f_TaskId = (TaskID)Dr["Tag"];
                                        ExportItem(f_TaskId, f_FoldObj, p_ExpInfoObj);
                                        break;

                                    case FolderType.JournalFolder:
                                        JournalID f_JournalId = null;
                                        f_JournalId = (JournalID)Dr["Tag"];
                                        if (f_JournalId == null)
                                        {
                                            break;
                                        }
                                        ExportItem(f_JournalId, f_FoldObj, p_ExpInfoObj);
                                        break;
                                }
                            }
                            // These references are cleared before the next table. f_FoldObj is
                            // assigned again only for a folder that has ticked rows.
                            f_DtRows = null;
                            f_DT = null;
                            f_FoldObj = null;
                        }
                    }
                }
            }
            catch (Exception E_ExportAllSelectedItems)
            {
                LogObj.LogError(CLASS_NAME, "ExportAllSelectedItems", E_ExportAllSelectedItems);
            }
        }

        /// <summary>
        /// Exports whole folders chosen through AddFolderIdToSelectedList, grouped by reader in
        /// m_SelectedMailFolders. When a folder has a cached DataTable, every row is exported
        /// whether ticked or not. When it has none, the reader enumerates the folder again instead.
        /// In EML mode only email and unknown-type folders pass the folder check, and the row
        /// switch also skips calendar, contact, note, task and journal rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportFolders(Common.ExportInfo p_ExpInfoObj)
        {
            try
            {
                string f_strReaderId = string.Empty;
                string f_strFoldId = string.Empty;
                ArrayList f_MailFolderIdAryLst = null;
                Folder f_FoldObj = null;
                IReader2 f_ReaderObj = null;
                string f_strFolderName = string.Empty;
                DataTable f_DataTable = null;
                foreach (KeyValuePair<string,ArrayList> f_SelMailFoldersKeyValueObj in m_SelectedMailFolders)
                {
                    if(m_ExpStopFlag)
                    {
                        return;
                    }
                    f_strReaderId = f_SelMailFoldersKeyValueObj.Key;
                    f_ReaderObj = m_ReaderId_ReaderObj[f_strReaderId];
                    // A reader can have selected folders but no cached tables. In that case the
                    // dictionary is null and every folder of that reader takes the re-read branch
                    // below.
                    Dictionary<string, DataTable> f_FoldId_Dt_Dict = m_ReaderId_Dict.ContainsKey(f_strReaderId) ? m_ReaderId_Dict[f_strReaderId] : null;
                    
                    f_MailFolderIdAryLst = f_SelMailFoldersKeyValueObj.Value;
                    foreach (FolderID f_ElementFolderId in f_MailFolderIdAryLst)
                    {
                        if(m_ExpStopFlag)
                        {
                            return;
                        }
                        ExpItmCnt = 0;
                        f_strFoldId = f_ElementFolderId.GetUniqueFolderID();
                        // Trims the id the same way as ExportSingleItem; the trimmed id is the key
                        // for both the tree lookup and the reader's table dictionary.
                        f_strFoldId = f_strFoldId.Remove(f_strFoldId.LastIndexOf('_'));
                        f_FoldObj = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(f_strFoldId, f_ReaderObj.m_strSrcFilePath, out f_strFolderName);
                        if (p_ExpInfoObj.ExpAs == Common.ExportAs.HTML)
                        {
                            f_FoldObj.m_folderPath = getValidFolderPath(f_strFolderName, Path.GetExtension(f_ReaderObj.m_strSrcFilePath), m_IWriterObj.GetType());
                        }
                        else
                        {
                            if (p_ExpInfoObj.ExpAs == Common.ExportAs.EML)
                            {
                                if (f_FoldObj.m_FolderType != FolderType.EmailFolder && f_FoldObj.m_FolderType != FolderType.UknownFolder)
                                {
                                    continue;
                                }
                            }
                            f_FoldObj.m_folderPath = f_strFolderName;
                        }
                        if (m_IWriterObj != null)
                        {
                            m_IWriterObj.AddFolder(f_FoldObj);
                        }
                        else
                        {
                            CreateDestinationFolders(m_DestFolderPath, f_strFolderName);
                        }

                        p_ExpInfoObj.DestFolderPath = m_DestFolderPath.TrimEnd('\\') + "\\" + f_strFolderName.TrimStart('\\');

                        OutlookStyleUIObj.UpdateFolderNmInExpPrg(f_FoldObj.m_strFolderName);
                        
						// A key that is present with a null table exports nothing and does not
						// fall through to the re-read branch.
						if (f_FoldId_Dt_Dict != null && f_FoldId_Dt_Dict.ContainsKey(f_strFoldId))
						{
							if (f_FoldId_Dt_Dict != null && f_FoldId_Dt_Dict[f_strFoldId] != null)
							{
                                f_DataTable = f_FoldId_Dt_Dict[f_strFoldId];
                                // Rows are exported in table order, whatever their Select All
                                // value.
                                for (int f_iRows = 0; f_iRows < f_DataTable.Rows.Count; f_iRows++)
                                {
                                    if (m_ExpStopFlag)
                                    {
                                        return;
                                    }
                                    if (Common.IsDemoVersion && ExpItmCnt >= 25)
                                    {
                                        ExpItmCnt = 0;
                                        break;
                                    }
                                    // Inside this switch, continue moves the for loop to the next
                                    // row. In EML mode, non-mail rows are therefore passed over
                                    // without reaching ExportItem.
                                    switch (f_FoldObj.m_FolderType)
                                    {
                                        case FolderType.EmailFolder:
                                        case FolderType.EmailDeletedLostMsgFolder:
                                            ExportItem(f_DataTable.Rows[f_iRows]["Tag"], f_FoldObj, p_ExpInfoObj);
                                            break;

                                        case FolderType.CalendarFolder:
                                            if (p_ExpInfoObj.ExpAs == Common.ExportAs.EML)
                                            {
                                                continue;
                                            }
                                            ExportItem(f_DataTable.Rows[f_iRows]["Tag"], f_FoldObj, p_ExpInfoObj);
                                            break;

                                        case FolderType.ContactFolder:
                                            if (p_ExpInfoObj.ExpAs == Common.ExportAs.EML)
                                            {
                                                continue;
                                            }
                                            if (f_DataTable.Rows[f_iRows]["Tag"] is ContactID)
                                            {
                                                ExportItem(f_DataTable.Rows[f_iRows]["Tag"], f_FoldObj, p_ExpInfoObj);
                                            }
                                            else if (f_DataTable.Rows[f_iRows]["Tag"] is DistributionListID)
                                            {
                                                ExportItem(f_DataTable.Rows[f_iRows]["Tag"], f_FoldObj, p_ExpInfoObj);
                                            }
                                            break;

                                        case FolderType.NoteFolder:
                                            if (p_ExpInfoObj.ExpAs == Common.ExportAs.EML)
                                            {
                                                continue;
                                            }
                                            ExportItem(f_DataTable.Rows[f_iRows]["Tag"], f_FoldObj, p_ExpInfoObj);
                                            break;

                                        case FolderType.TaskFolder:
                                            if (p_ExpInfoObj.ExpAs == Common.ExportAs.EML)
                                            {
                                                continue;
                                            }
                                            ExportItem(f_DataTable.Rows[f_iRows]["Tag"], f_FoldObj, p_ExpInfoObj);
                                            break;

                                        case FolderType.JournalFolder:
                                            if (p_ExpInfoObj.ExpAs == Common.ExportAs.EML)
                                            {
                                                continue;
                                            }
                                            ExportItem(f_DataTable.Rows[f_iRows]["Tag"], f_FoldObj, p_ExpInfoObj);
                                            break;
                                    }
                                }
                            }
						}
                        else
                        {
                            // When there is no cached table, temporary files are cleared, the
                            // reader is reset and the folder is enumerated in Both mode. This
                            // branch only starts the enumeration; nothing is written by this
                            // method here.
                            GetParams f_ObjGetParams = new GetParams();
                            f_ObjGetParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Both;
                            ClearTempFiles();
                            // the demo limit stopped the reader in the folder before
                            f_ReaderObj.Reset();
                            f_ReaderObj.GetFolderItems(f_ObjGetParams, f_FoldObj.m_objFolderID);
                        }
                    }
                }
            }
            catch (Exception E_ExportFolders)
            {
                LogObj.LogError(CLASS_NAME, "ExportFolders", E_ExportFolders);
            }
        }

        /// <summary>
        /// Sends an item id to its typed export method, checking the runtime type in a fixed order.
        /// A null, or an object of any other type such as DBNull from an empty Tag cell, does
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportItem(object p_ObjId, Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            try
            {
                if (p_ObjId is MailID)
                {
                    ExportMail((MailID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is AppointmentID)
                {
                    ExportCalender((AppointmentID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is ContactID)
                {
                    ExportContact((ContactID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is DistributionListID)
                {
                    ExportDistList((DistributionListID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is NoteID)
                {
                    ExportNote((NoteID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is TaskID)
                {
                    ExportTask((TaskID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is JournalID)
                {
                    ExportJournal((JournalID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
            }
            catch (Exception E_ExportItem)
            {
                LogObj.LogError(CLASS_NAME, "ExportItem", E_ExportItem);
            }
        }

        /// <summary>
        /// Keeps m_SelectedMailFolders, the per-reader lists of folder ids that ExportFolders
        /// walks, in step with a folder's check box. Selecting creates the dictionary and the
        /// reader's list on first use and ignores a folder already listed; ArrayList.Contains means
        /// FolderID equality decides what counts as a duplicate. Deselecting removes the folder and
        /// drops the reader's entry once its list is empty. Deselecting when nothing is stored does
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddFolderIdToSelectedList(FolderID p_FolderIDObj, bool p_SelectValue)
        {
            try
            {
              
                string f_strReaderId = p_FolderIDObj.m_objMailboxId.m_strReaderID;
                if (p_SelectValue)
                {
                    if (m_SelectedMailFolders == null)
                    {
                        m_SelectedMailFolders = new Dictionary<string,ArrayList>();
                    }
                    if (!(m_SelectedMailFolders.ContainsKey(f_strReaderId)))
                    {
                        ArrayList f_MailFolderIdAryLstObj = new ArrayList();
                        f_MailFolderIdAryLstObj.Add(p_FolderIDObj);
                        m_SelectedMailFolders.Add(f_strReaderId, f_MailFolderIdAryLstObj);
                    }
                    else
                    {
                        if (!(m_SelectedMailFolders[f_strReaderId].Contains(p_FolderIDObj)))
                        {
                            m_SelectedMailFolders[f_strReaderId].Add(p_FolderIDObj);
                        }
                    }
                }
                else
                {
                    if (m_SelectedMailFolders != null && m_SelectedMailFolders.ContainsKey(f_strReaderId))
                    {
                        if (m_SelectedMailFolders[f_strReaderId].Contains(p_FolderIDObj))
                        {
                            m_SelectedMailFolders[f_strReaderId].Remove(p_FolderIDObj);
                        }
                        if (m_SelectedMailFolders[f_strReaderId].Count == 0)
                        {
                            m_SelectedMailFolders.Remove(f_strReaderId);
                        }
                    }
                }
            }
            catch (Exception E_AddFilePresenterFolderIdToSelectedList)
            {
                LogObj.LogError(CLASS_NAME, "AddFilePresenterFolderIdToSelectedList", E_AddFilePresenterFolderIdToSelectedList);
            }
        }

        /// <summary>
        /// Forgets a source file. The reader id, which is the reader's GUID as text, is read first
        /// because every other map is keyed by it; the file's entries are then removed from the
        /// path, reader, path-by-reader, scan-type, table and selected-folder maps. A path missing
        /// from m_FilePath_ReaderObj throws at that first lookup, which is logged and leaves every
        /// map untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveFileInfoFrmDtStruct(string p_FilePath)
        {
            try
            {
                string f_strReaderId = m_FilePath_ReaderObj[p_FilePath].m_ReaderGuid.ToString();
                m_FilePath_ReaderObj.Remove(p_FilePath);
                if (m_ReaderId_ReaderObj != null)
                {
                    if (m_ReaderId_ReaderObj.ContainsKey(f_strReaderId))
                    {
                        m_ReaderId_ReaderObj.Remove(f_strReaderId);
                    }
                }
				if (m_ReaderId_FilePath != null)
				{
					if (m_ReaderId_FilePath.ContainsKey(f_strReaderId))
					{
                        m_ReaderId_FilePath.Remove(f_strReaderId);
					}
				}
                if (m_Readerid_ScanType != null)
                {
                    if (m_Readerid_ScanType.ContainsKey(f_strReaderId))
                    {
                        m_Readerid_ScanType.Remove(f_strReaderId);
                    }
                }
                if (m_ReaderId_Dict != null)
                {
                    if (m_ReaderId_Dict.ContainsKey(f_strReaderId))
                    {
                        if (m_ReaderId_Dict[f_strReaderId] != null)
                        {
                            // The reader's folder tables are cleared before the entry is removed,
                            // so any other reference to that same dictionary also sees it empty.
                            m_ReaderId_Dict[f_strReaderId].Clear();
                        }
                        m_ReaderId_Dict.Remove(f_strReaderId);
                    }
                }
                if (m_SelectedMailFolders != null)
                {
                    if (m_SelectedMailFolders.ContainsKey(f_strReaderId))
                    {
                        m_SelectedMailFolders.Remove(f_strReaderId);
                    }
                }
                // The user controls are cleared only when the removed file is the one currently
                // shown.
                if (!string.IsNullOrEmpty(m_CurrentlyViewedReadrId))
                {
                    if(m_CurrentlyViewedReadrId == f_strReaderId)
                    {
                        ClearUserControls();
                    }
                }
            }
            catch (Exception E_RemoveFileInfoFrmDtStruct)
            {
                LogObj.LogError(CLASS_NAME, "RemoveFileInfoFrmDtStruct", E_RemoveFileInfoFrmDtStruct);
            }
        }

        /// <summary>
        /// Passes a check-box value to the view control stored in ViewDict under the given class
        /// name; the name picks the cast, and an unlisted name does nothing. A listed name that is
        /// missing from ViewDict throws KeyNotFoundException, which is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StoreCkBoxValue(string p_strView, bool p_checked)
        {
            try
            {
                string f_strKey = p_strView;
                switch (f_strKey)
                {
                    case "MailsViewUserControl":
                        MailsViewUserControl f_ObjEmailUserCtrl = (MailsViewUserControl)ViewDict[p_strView];
                        f_ObjEmailUserCtrl.StoreCkBoxValue(p_checked);
                        break;
                    case "CalendarsViewUserControl":
                        CalendarsViewUserControl f_ObjCalUserCtrl = (CalendarsViewUserControl)ViewDict[p_strView];
                        f_ObjCalUserCtrl.StoreCkBoxValue(p_checked);
                        break;
                    case "ContactsViewUserControl":
                        ContactsViewUserControl f_ObjConUserCtrl = (ContactsViewUserControl)ViewDict[p_strView];
                        f_ObjConUserCtrl.StoreCkBoxValue(p_checked);
                        break;
                    case "TasksViewUserControl":
                        TasksViewUserControl f_ObjTaskUserCtrl = (TasksViewUserControl)ViewDict[p_strView];
                        f_ObjTaskUserCtrl.StoreCkBoxValue(p_checked);
                        break;
                    case "NotesViewUserControl":
                        NotesViewUserControl f_ObjNoteUserCtrl = (NotesViewUserControl)ViewDict[p_strView];
                        f_ObjNoteUserCtrl.StoreCkBoxValue(p_checked);
                        break;
                    case "JournalsViewUserControl":
                        JournalsViewUserControl f_ObjJournalUserCtrl = (JournalsViewUserControl)ViewDict[p_strView];
                        f_ObjJournalUserCtrl.StoreCkBoxValue(p_checked);
                        break;
                }
            }
            catch (Exception E_CheckCKBox)
            {
                LogObj.LogError(CLASS_NAME, "CheckCKBox", E_CheckCKBox);
            }
        }

        /// <summary>
        /// Uses the same dispatch as StoreCkBoxValue but calls each control's CheckCkBox.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckCKBox(string p_strView, bool p_checked)
        {
            try
            {
                string f_strKey = p_strView;
                switch (f_strKey)
                {
                    case "MailsViewUserControl":
                        MailsViewUserControl f_ObjEmailUserCtrl = (MailsViewUserControl)ViewDict[p_strView];
                        f_ObjEmailUserCtrl.CheckCkBox(p_checked);
                        break;
                    case "CalendarsViewUserControl":
                        CalendarsViewUserControl f_ObjCalUserCtrl = (CalendarsViewUserControl)ViewDict[p_strView];
                        f_ObjCalUserCtrl.CheckCkBox(p_checked);
                        break;
                    case "ContactsViewUserControl":
                        ContactsViewUserControl f_ObjConUserCtrl = (ContactsViewUserControl)ViewDict[p_strView];
                        f_ObjConUserCtrl.CheckCkBox(p_checked);
                        break;
                    case "TasksViewUserControl":
                        TasksViewUserControl f_ObjTaskUserCtrl = (TasksViewUserControl)ViewDict[p_strView];
                        f_ObjTaskUserCtrl.CheckCkBox(p_checked);
                        break;
                    case "NotesViewUserControl":
                        NotesViewUserControl f_ObjNoteUserCtrl = (NotesViewUserControl)ViewDict[p_strView];
                        f_ObjNoteUserCtrl.CheckCkBox(p_checked);
                        break;
                    case "JournalsViewUserControl":
                        JournalsViewUserControl f_ObjJournalUserCtrl = (JournalsViewUserControl)ViewDict[p_strView];
                        f_ObjJournalUserCtrl.CheckCkBox(p_checked);
                        break;
                }
            }
            catch (Exception E_CheckCKBox)
            {
                LogObj.LogError(CLASS_NAME, "CheckCKBox", E_CheckCKBox);
            }
        }

        /// <summary>
        /// Returns true as soon as any cached folder table of any reader has a row with Select All
        /// true. It returns false when the map is null or empty, when every table is null or has no
        /// ticked rows, or when the scan throws. These are the rows that ExportAllSelectedItems
        /// exports.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsItemsSelected()
        {
            bool f_blnResult = false;
            try
            {
                 //to check whether Items are selected to export
                 if (m_ReaderId_Dict != null && m_ReaderId_Dict.Count > 0)
                 {
                     foreach (KeyValuePair<string, Dictionary<string, DataTable>> f_KeyVal in m_ReaderId_Dict)
                     {
                         if (f_KeyVal.Value != null)
                         {
                             foreach (KeyValuePair<string, DataTable> f_DT_KeyVal in f_KeyVal.Value)
                             {
                                 if (f_DT_KeyVal.Value != null && f_DT_KeyVal.Value.Select("[Select All] = true").Length > 0)
                                 {
                                     f_blnResult = true;
                                     return f_blnResult;
                                 }
                             }
                         }
                     }
                 }
            }
            catch (Exception E_IsItemsSelected)
            {
                LogObj.LogError(CLASS_NAME, "IsItemsSelected", E_IsItemsSelected);
            }
            return f_blnResult;
        }

        /// <summary>
        /// Asks every open reader to stop its current processing. The export loops watch
        /// m_ExpStopFlag separately, and this method does not set it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopExport()
        {
            try
            {
                foreach (var ReaderObj in m_ReaderId_ReaderObj.Values)
                {
                    ReaderObj.StopProcess();
                }
            }
            catch (Exception E_StopExport)
            {
                LogObj.LogError(CLASS_NAME, "StopExport", E_StopExport);
            }
        }

        /// <summary>
        /// Makes the readers read again once an export has ended (Stop or the demo limit stops them), as a scan does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetReaders()
        {
            try
            {
                foreach (var ReaderObj in m_ReaderId_ReaderObj.Values)
                {
                    // This is the same Reset call that ExportFolders makes before re-reading a
                    // folder.
                    ReaderObj.Reset();
                }
            }
            catch (Exception E_ResetReaders)
            {
                LogObj.LogError(CLASS_NAME, "ResetReaders", E_ResetReaders);
            }
        }
    }
}
