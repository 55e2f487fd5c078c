/*
 * Builds one TaskItem in m_oTaskItem from a single task record, given as a dictionary that maps
 * column names to value lists. There are three readers, each with its own column names:
 * SetMessageTableFields, SetMessageTableFields_2010 and SetMessageTableFields_2013, and the last
 * one passes its binary property blobs to SetProperties_2013. Each reader switches on the column
 * name, converts the first element of the column's list (file-time numbers, hex text, byte arrays,
 * fractions) and writes it onto the item. A column that fails is logged and skipped, so the
 * remaining columns are still read. Some results stay on the EdbTask itself rather than the item,
 * such as strFolderId, strTaskId, Recurrence, strBody and the attachment offsets in
 * m_attachOffsetList. AddItemToGlobalHash then adds a summary row to a per-folder DataTable in the
 * shared application variables, so it needs a reader to have run first.
 */
using System;
using System.Collections;
using System.Data;
using TORTEZA.SysMessagingItems;
using System.Collections.Generic;
using System.IO;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// This class manages the Task information. Pull out all Task properties from ACCESS datatable 
    /// and then assign to the PSTTask MessagingComponent class
    /// </summary>
    public class EdbTask
    {
        /// <summary>
        /// application variables of type EdbEngine.ApplicationVariables, it contains variables 
        /// used in read operations through out the application 
        /// </summary>
        EdbEngine.ApplicationVariables m_appVariables;
        /// <summary>
        /// Reference of TaskItem class
        /// </summary>
        public TaskItem m_oTaskItem;
        /// <summary>
        /// stores fileOffset details of the message
        /// </summary>
        internal EdbEngine.EdbMessageOffset m_edbMessageOffset;        
        /// <summary>
        /// this variable hold the messageID of the task
        /// </summary>
        internal string m_messageID;
        /// <summary>
        /// store the list of AttachOffsetList attched with message<AttachOffsetList>
        /// </summary>
        internal ArrayList m_attachOffsetList;
        /// <summary>
        /// it contain hashtabel with messageID as Key and TaskItem object as Value
        /// </summary>
        internal static Hashtable m_hshTaskMap = new Hashtable();
        /// <summary>
        /// it contain array of EdbAttachment type for message object of this CLASS  
        /// </summary>
        public EdbAttachment[] objTaskAttachment;
        /// <summary>
        /// To set/get start date 
        /// </summary>
        DateTime m_StartDate;
  
        /// <summary>
        /// To get or set StrMailboxID  object
        /// </summary>
        string m_mailBoxID;

        /// <summary>
        /// To set/get end date object
        /// </summary>
        DateTime m_EndDate;

        /// <summary>
        /// To set/get strBillingInfo object
        /// </summary>
        string m_strBillingInfo;
        /// <summary>
        /// To set/get strCategories object
        /// </summary>
        string m_strCategories;
        /// <summary>
        /// To set/get strCompany object
        /// </summary>
        string m_strCompany;
        /// <summary>
        /// To set/get strFlagRequest object
        /// </summary>
        string m_strFlagRequest;
        /// <summary>
        /// To set/get iImportance object
        /// </summary>
        int m_iImportance;
        /// <summary>
        /// To set/get strMileage object
        /// </summary>
        string m_strMileage;
        /// <summary>
        /// To set/get strOwner object
        /// </summary>
        string m_strOwner;
        /// <summary>
        /// To set/get objTo object
        /// </summary>
        EdbRecipient[] m_objTo;
        /// <summary>
        /// To set/get objCC object
        /// </summary>
        EdbRecipient[] m_objCC;
        /// <summary>
        /// To set/get objBCC object
        /// </summary>
        EdbRecipient[] m_objBCC;
        /// <summary>
        /// To set/get iPercentComplete object
        /// </summary>
        int m_iPercentComplete;
        /// <summary>
        /// To set/get iTaskStatus object
        /// </summary>
        int m_iTaskStatus;
        /// <summary>
        /// To set/get dueDate object
        /// </summary>
        DateTime m_dueDate;
        /// <summary>
        /// To set/get strFolderId object
        /// </summary>
        string m_strFolderId;
        /// <summary>
        /// To set/get strTaskId object
        /// </summary>
        string m_strTaskId;
        /// <summary>
        /// To set/get strFrom object
        /// </summary>
        string m_strFrom;
        /// <summary>
        /// To set/get strSubject object
        /// </summary>
        string m_strSubject;
        /// <summary>
        /// To set/get boolHasAttachment object
        /// </summary>
        bool m_boolHasAttachment;
        /// <summary>
        /// To set/get strRTFBody object
        /// </summary>
        string m_strRTFBody;
        /// <summary>
        /// To set/get bytArrMessageBody object
        /// </summary>
        internal byte[] m_btMessageBody;
        /// <summary>
        /// To set/get strBody object
        /// </summary>
        string m_strBody;
        /// <summary>
        /// To set/get strSentDate object
        /// </summary>
        string m_strSentDate;
        /// <summary>
        /// To set/get strType object
        /// </summary>
        string m_strType;
        /// <summary>
        /// To set/get strStartDate object
        /// </summary>
        string m_strStartDate;
        /// <summary>
        /// To set/get strDueDate object
        /// </summary>
        string m_strDueDate;
        /// <summary>
        /// To set/get cboRecurrence object
        /// </summary>
        string m_strRecurrence;
        /// <summary>
        /// To set/get tmStartTime object
        /// </summary>
        DateTime m_StartTime;

        /// <summary>
        /// Backing field for EndTime, which, like StartTime, has a public setter. No method in this
        /// class assigns either field, so each holds whatever a caller set, or the default
        /// DateTime.
        /// </summary>
        DateTime m_EndTime;
        /// <summary>
        /// To set/get StartDate object
        /// </summary>
        public DateTime StartDate
        {
            // This start date lives only on the EdbTask. Every reader writes start dates to
            // m_oTaskItem.StartDate instead, so this property and the item's start date are
            // independent of each other.
            get { return m_StartDate; }
            set { m_StartDate = value; }
        }
        /// <summary>
        /// To get or set StrMailboxID  object
        /// </summary>
        public string strMailBoxID
        {
            // Holds a mailbox id assigned by internal code. SetMessageTableFields_2013 and
            // SetProperties_2013 take their mailbox id as a parameter and do not read this
            // property.
            get { return m_mailBoxID; }
            internal set { m_mailBoxID = value; }
        }
        /// <summary>
        /// To set/get EndDate object
        /// </summary>
        public DateTime EndDate
        {
            // EndDate belongs to the EdbTask alone. SetProperties_2013 writes its end-date value
            // straight to m_oTaskItem.EndDate, so the two values are kept separately.
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }
        /// <summary>
        /// To set/get BillingInformation object
        /// </summary>
        public string BillingInformation
        {
            // Several cases copy this EdbTask property onto m_oTaskItem.BillingInformation rather
            // than reading the column value: S801b at the 4KB page size, S800b and S8006. The item
            // therefore receives whatever was assigned here before the reader ran, and null if
            // nothing was.
            get { return m_strBillingInfo; }
            internal set { m_strBillingInfo = value; }
        }
        /// <summary>
        /// To set/get Categories object
        /// </summary>
        public string Categories
        {
            // Categories on the EdbTask is separate from m_oTaskItem.Categories. The MS-named
            // columns and blob id 0x8002 write only the item's copy.
            get { return m_strCategories; }
            internal set { m_strCategories = value; }
        }
        /// <summary>
        /// To set/get Companies object
        /// </summary>
        public string Companies
        {
            get { return m_strCompany; }
            internal set { m_strCompany = value; }
        }
        /// <summary>
        /// To set/get FlagRequest object
        /// </summary>
        public string FlagRequest
        {
            // The readers never fill this EdbTask property. The S802a case writes the column text
            // directly to m_oTaskItem.FlagRequest.
            get { return m_strFlagRequest; }
            internal set { m_strFlagRequest = value; }
        }
        /// <summary>
        /// To set/get Importance object
        /// </summary>
        public int Importance
        {
            // The constructor sets this EdbTask value to 1. The readers set m_oTaskItem.Importance
            // on their own, from L26 with one added or from the Importance column unchanged, so
            // the two numbers can differ.
            get { return m_iImportance; }
            internal set { m_iImportance = value; }
        }
        /// <summary>
        /// To set/get Mileage object
        /// </summary>
        public string Mileage
        {
            // In SetMessageTableFields, S814a and S816e copy this property onto
            // m_oTaskItem.Mileage and ignore the column value. The 2010 reader and
            // SetProperties_2013 take mileage from the column or the blob instead.
            get { return m_strMileage; }
            internal set { m_strMileage = value; }
        }
        /// <summary>
        /// To set/get Owner object
        /// </summary>
        public string Owner
        {
            // Owner here is not written by any reader. The owner columns and blob ids 0x811F and
            // 0x3FF8 set m_oTaskItem.Owner directly, and the last one handled wins.
            get { return m_strOwner; }
            internal set { m_strOwner = value; }
        }
        /// <summary>
        /// To set/get To object
        /// </summary>
        public EdbRecipient[] To
        {
            // These EdbRecipient arrays are separate from the recipient strings the readers put on
            // m_oTaskItem. The N67b4 and RecipientList cases declare local strings with the same
            // names, which hide these fields, so the arrays are never touched there.
            get { return m_objTo; }
            internal set { m_objTo = value; }
        }
        /// <summary>
        /// To set/get CC object
        /// </summary>
        public EdbRecipient[] CC
        {
            get { return m_objCC; }
            internal set { m_objCC = value; }
        }
        /// <summary>
        /// To set/get BCC object
        /// </summary>
        public EdbRecipient[] BCC
        {
            get { return m_objBCC; }
            internal set { m_objBCC = value; }
        }
        /// <summary>
        /// To set/get PercentComplete object
        /// </summary>
        public int PercentComplete
        {
            get { return m_iPercentComplete; }
            internal set { m_iPercentComplete = value; }
        }
        /// <summary>
        /// To set/get iTaskStatus object
        /// </summary>
        public int TaskStatus
        {
            // Each status case stores the parsed integer here before mapping it to
            // m_oTaskItem.Status. After a reader runs, this property keeps the raw number even
            // when it falls outside 0 to 4 and the item's status was left unchanged.
            get { return m_iTaskStatus; }
            internal set { m_iTaskStatus = value; }
        }
        /// <summary>
        /// To set/get DueDate object
        /// </summary>
        public DateTime DueDate
        {

            // DueDate here is independent of the due dates the readers place on m_oTaskItem, which
            // come from file-time columns or from blob id 0x8105.
            get { return m_dueDate; }
            internal set { m_dueDate = value; }
        }
        /// <summary>
        /// To set/get FolderId object
        /// </summary>
        public string strFolderId
        {
            // In this class, only the Q6748 column in the first two readers assigns this value.
            // AddItemToGlobalHash uses it as the key that picks the folder's DataTable, so the
            // 2013 reader, which keeps its folder id inside TaskID, leaves it unset.
            get { return m_strFolderId; }
            internal set { m_strFolderId = value; }
        }
        /// <summary>
        /// To set/get TaskId object
        /// </summary>
        public string strTaskId
        {
            // Set from column N67b0 by the first two readers. SetDatatableValues writes it into
            // the Id column of the folder table.
            get { return m_strTaskId; }
            internal set { m_strTaskId = value; }
        }
        /// <summary>
        /// To set/get From object
        /// </summary>
        public string strFrom
        {
            // In SetMessageTableFields, the S42 case sets this value, copies it to
            // SenderEmailAddress and then clears it. The From column that SetDatatableValues
            // writes is therefore null unless other code assigns this later.
            get { return m_strFrom; }
            internal set { m_strFrom = value; }
        }
        /// <summary>
        /// To set/get Subject object
        /// </summary>
        public string strSubject
        {
            // No reader in this class assigns strSubject. The subject goes straight to
            // m_oTaskItem.Subject, and SetDatatableValues reads it from there.
            get { return m_strSubject; }
            internal set { m_strSubject = value; }
        }
        /// <summary>
        /// To set/get HasAttachment object
        /// </summary>
        public bool boolHasAttachment
        {
            // Set from Be1b or HasAttachments, where only the exact lowercase text "true" gives
            // true. SetDatatableValues stores it in the table through bool.ToString, which gives
            // "True" or "False".
            get { return m_boolHasAttachment; }
            internal set { m_boolHasAttachment = value; }
        }
        /// <summary>
        /// To set/get RTFBody object
        /// </summary>
        public string strRTFBody
        {
            // strRTFBody is not written by the readers. Decoded RTF from the N1009 fallback, and
            // from NativeBody when BodyFormat is 2, goes to m_oTaskItem.RTFBody.
            get { return m_strRTFBody; }
            internal set { m_strRTFBody = value; }
        }
        /// <summary>
        /// To set/get MessageBody object
        /// </summary>
        public byte[] bytArrMessageBody
        {
            // Holds the raw N1013 bytes only in SetMessageTableFields, either the byte array
            // itself or the result of hex conversion. The 2010 reader decodes N1013 into locals
            // and leaves this property as it was.
            get { return m_btMessageBody; }
            internal set { m_btMessageBody = value; }
        }
        /// <summary>
        /// To set/get Body object
        /// </summary>
        public string strBody
        {
            // A nonempty strBody stops the N1009 RTF fallback that both older readers run after
            // their column loop. In SetMessageTableFields both N1013 and S1000 set it, while in
            // the 2010 reader only N1013 does.
            get { return m_strBody; }
            internal set { m_strBody = value; }
        }
        /// <summary>
        /// To set/get SentDate object
        /// </summary>
        public string strSentDate
        {
            // strSentDate, strStartDate and strDueDate fill the Date, Start Date and Due Date
            // cells in SetDatatableValues. The readers in this class assign none of the three.
            get { return m_strSentDate; }
            internal set { m_strSentDate = value; }
        }
        /// <summary>
        /// To set/get Type object
        /// </summary>
        public string strType
        {
            // Set from the S1a column together with m_oTaskItem.MessageClass. It supplies the Type
            // cell of the folder table.
            get { return m_strType; }
            internal set { m_strType = value; }
        }
        /// <summary>
        /// To set/get StartDate object
        /// </summary>
        public string strStartDate
        {
            get { return m_strStartDate; }
            internal set { m_strStartDate = value; }
        }
        /// <summary>
        /// To set/get DueDate object
        /// </summary>
        public string strDueDate
        {
            get { return m_strDueDate; }
            internal set { m_strDueDate = value; }
        }
        /// <summary>
        /// To set/get Recurrence object
        /// </summary>
        public string Recurrence
        {
            // Filled by page-size-dependent columns in SetMessageTableFields and by N809d or N80c4
            // in the 2010 reader. The value stays on the EdbTask and is not copied onto
            // m_oTaskItem here.
            get { return m_strRecurrence; }
            internal set { m_strRecurrence = value; }
        }
        /// <summary>
        /// To set/get StartTime object
        /// </summary>
        public DateTime StartTime
        {
            // StartTime and EndTime are plain storage with public setters. None of the readers
            // read or write them.
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }
         
        /// <summary>
        /// To set/get EndTime object
        /// </summary>
        public DateTime EndTime
        {
          get { return m_EndTime;}
          set { m_EndTime = value; }
        }
        /// <summary>
        /// object of EdbTask class
        /// </summary>
        /// <param name="p_appVariables">application variables used in read operations</param>
        internal EdbTask(EdbEngine.ApplicationVariables p_appVariables)
        {
            // Keeps the shared application variables, which the readers use for the page size, the
            // mailbox table and the folder-to-DataTable map. m_oTaskItem stays null until one of
            // the readers creates it.
            m_appVariables = p_appVariables;
            // Sets only this EdbTask's Importance. The TaskItem built later gets its own value
            // from the L26 or Importance column.
            Importance = 1;
        }

        /// <summary>
        /// Appends one column's value to a CSV file named after the column in a fixed folder, for
        /// example N39.csv for column N39. The value is read as a file time and written as local
        /// date-time text. There is no catch, so a missing folder, or a value that long.Parse
        /// rejects, raises its exception to the caller.
        /// </summary>
        private void addColValues(string colName, ref System.Collections.Generic.Dictionary<string, ArrayList> p_dictColVal)
        {
            ArrayList p_arlstTemp = null;
            // Get Columns information 
            if (!File.Exists(@"D:\Column  Information\" + colName + ".csv"))
            {
                // An absent file is first created empty and closed, so the AppendText call below
                // opens a file that already exists.
                StreamWriter sw1 = File.CreateText(@"D:\Column  Information\" + colName + ".csv");
                sw1.Close();
            }

           using(StreamWriter stwrtRowInfo = File.AppendText(@"D:\Column  Information\" + colName + ".csv"))
            {       
                  // Nothing is written when the column is missing from the dictionary or its first
                  // value is null. Otherwise an empty separator line comes before the formatted
                  // date.
                  if (p_dictColVal.TryGetValue(colName, out p_arlstTemp))
                   {
                      if (p_arlstTemp[0] != null)
                      {
                            {
                           stwrtRowInfo.WriteLine("");
                           string str1 = p_arlstTemp[0].ToString();
                           // The text becomes a long and then a local DateTime. For example, "0"
                           // gives the FILETIME epoch in local time, while a negative number makes
                           // FromFileTime throw ArgumentOutOfRangeException.
                           DateTime dt1 = DateTime.FromFileTime(long.Parse(str1));
                                stwrtRowInfo.WriteLine(dt1.ToString());
                            }
                      }
                    }
                  stwrtRowInfo.Close();
                }
        }

        // set  properties
        /// <summary>
        /// This function reads each task properties of EdbTask 
        /// </summary>
        /// <param name="p_dictColVal">Reference of Dictionary<string,ArrayList> object as input value contains column values</param>
        /// <param name="p_strTableName">Reference of string as input value contains TableName </param>
        /// <returns>bool</returns>
        internal bool SetMessageTableFields(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName)
        {
                // Builds a new TaskItem from the column names of this layout, then tries the
                // compressed N1009 RTF body when no plain body was found. It returns true once the
                // loop and the fallback finish, even if some columns failed and were only logged.
                // It returns false only when an exception escapes the per-column handler, for
                // example from an empty N1009 list.
                bool boolReturn = false;
            try
            {
                
                // A new TaskItem replaces any earlier one, so calling a reader again throws away
                // what the previous call built on the item.
                m_oTaskItem = new TaskItem();
                m_oTaskItem.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.ipmTask;
                ArrayList p_arlstTemp;
                        
                // Columns are visited in the dictionary's enumeration order. When several columns
                // feed the same target, such as PercentComplete, Status, Categories, Companies,
                // Owner, Subject, StartDate or DueDate, the column visited last sets the final
                // value.
                foreach (string p_strColumnName in p_dictColVal.Keys)
                {
                    p_arlstTemp = p_dictColVal[p_strColumnName];
                    try
                    {
                        // Only index 0 of each column's ArrayList is read. A null list or a null
                        // first value skips the column, and an empty list makes the indexer throw
                        // ArgumentOutOfRangeException, which the per-column catch logs.
                        if (p_arlstTemp != null && p_arlstTemp[0] != null)
                        {
                            // compare the string object
                            switch (p_strColumnName)
                            {
                                case "D8121":
                                    string percentCompleteStr = null;
                                    try
                                    {
                                        percentCompleteStr = p_arlstTemp[0].ToString();
                                        // The column holds a fraction that is scaled to a whole
                                        // percentage. For example, "0.5" becomes 50, while "1.5"
                                        // gives 150, which is outside 0 to 100 and is reset to 0.
                                        // A parse failure is swallowed and leaves the earlier
                                        // PercentComplete in place.
                                        m_oTaskItem.PercentComplete = (int)(float.Parse(percentCompleteStr) * 100);
                                        if (m_oTaskItem.PercentComplete < 0 || m_oTaskItem.PercentComplete > 100)
                                        {
                                            m_oTaskItem.PercentComplete = 0;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    finally
                                    {
                                        percentCompleteStr = null;
                                    }
                                    break;
                                case "D8147":
                                    try
                                    {
                                        // percentCompleteStr was declared in the D8121 section,
                                        // and all sections of a switch share one scope, so this
                                        // case reuses it without declaring it again. The
                                        // conversion and the 0 to 100 check are the same as for
                                        // D8121.
                                        percentCompleteStr = p_arlstTemp[0].ToString();
                                        m_oTaskItem.PercentComplete = (int)(float.Parse(percentCompleteStr) * 100);
                                        if (m_oTaskItem.PercentComplete < 0 || m_oTaskItem.PercentComplete > 100)
                                        {
                                            m_oTaskItem.PercentComplete = 0;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    finally
                                    {
                                        percentCompleteStr = null;
                                    }
                                    break;
                                case "D815e":
                                    try
                                    {
                                        // The third source of PercentComplete, converted the same
                                        // way. Unlike the two cases above, it has no finally
                                        // block, which changes nothing because the local is not
                                        // read afterwards.
                                        percentCompleteStr = p_arlstTemp[0].ToString();
                                        m_oTaskItem.PercentComplete = (int)(float.Parse(percentCompleteStr) * 100);
                                        if (m_oTaskItem.PercentComplete < 0 || m_oTaskItem.PercentComplete > 100)
                                        {
                                            m_oTaskItem.PercentComplete = 0;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                case "L8120":
                                    // int.Parse runs before the inner try, so a status that is not
                                    // a number escapes to the per-column catch and is logged as an
                                    // error. The numbers 0 to 4 map to NotStarted, InProgress,
                                    // Completed, Waiting and Deferred, so "3" gives Waiting. Any
                                    // other number leaves m_oTaskItem.Status unchanged.
                                    TaskStatus = int.Parse(p_arlstTemp[0].ToString());
                                    try
                                    {
                                        switch (TaskStatus)
                                        {
                                            case 0:
                                                m_oTaskItem.Status = Status.NotStarted;
                                                break;
                                            case 1:
                                                m_oTaskItem.Status = Status.InProgress;
                                                break;
                                            case 2:
                                                m_oTaskItem.Status = Status.Completed;
                                                break;
                                            case 3:
                                                m_oTaskItem.Status = Status.Waiting;
                                                break;
                                            case 4:
                                                m_oTaskItem.Status = Status.Deferred;
                                                break;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    break;
                                case "L8133":
                                    // The same status mapping as L8120. L8120, L8133, L8146 and
                                    // L815d all write TaskStatus and the item's Status, so the
                                    // column enumerated last decides both.
                                    TaskStatus = int.Parse(p_arlstTemp[0].ToString());
                                    try
                                    {
                                        switch (TaskStatus)
                                        {
                                            case 0:
                                                m_oTaskItem.Status = Status.NotStarted;
                                                break;
                                            case 1:
                                                m_oTaskItem.Status = Status.InProgress;
                                                break;
                                            case 2:
                                                m_oTaskItem.Status = Status.Completed;
                                                break;
                                            case 3:
                                                m_oTaskItem.Status = Status.Waiting;
                                                break;
                                            case 4:
                                                m_oTaskItem.Status = Status.Deferred;
                                                break;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    break;
                                case "L8146":
                                    // A third status column with the mapping from L8120. A parse
                                    // failure here is also logged by the per-column catch, not the
                                    // empty inner one.
                                    TaskStatus = int.Parse(p_arlstTemp[0].ToString());
                                    try
                                    {
                                        switch (TaskStatus)
                                        {
                                            case 0:
                                                m_oTaskItem.Status = Status.NotStarted;
                                                break;
                                            case 1:
                                                m_oTaskItem.Status = Status.InProgress;
                                                break;
                                            case 2:
                                                m_oTaskItem.Status = Status.Completed;
                                                break;
                                            case 3:
                                                m_oTaskItem.Status = Status.Waiting;
                                                break;
                                            case 4:
                                                m_oTaskItem.Status = Status.Deferred;
                                                break;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    break;
                                case "L815d":
                                    // The last of the four status columns in this reader, handled
                                    // exactly as L8120.
                                    TaskStatus = int.Parse(p_arlstTemp[0].ToString());
                                    try
                                    {
                                        switch (TaskStatus)
                                        {
                                            case 0:
                                                m_oTaskItem.Status = Status.NotStarted;
                                                break;
                                            case 1:
                                                m_oTaskItem.Status = Status.InProgress;
                                                break;
                                            case 2:
                                                m_oTaskItem.Status = Status.Completed;
                                                break;
                                            case 3:
                                                m_oTaskItem.Status = Status.Waiting;
                                                break;
                                            case 4:
                                                m_oTaskItem.Status = Status.Deferred;
                                                break;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    break;
                                case "L26":
                                    try
                                    {
                                        // The stored number is raised by one before it is kept, so
                                        // 0 becomes 1 and 2 becomes 3. A value that is not an
                                        // integer is logged at Info level and leaves Importance as
                                        // the TaskItem had it.
                                        m_oTaskItem.Importance = Int32.Parse(p_arlstTemp[0].ToString());
                                        m_oTaskItem.Importance = m_oTaskItem.Importance + 1;
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;
                                case "MS80db":
                                    // MS80db, MS8008 and MS8025 each copy their raw text into
                                    // Categories without splitting it, and whichever one is
                                    // enumerated last wins.
                                    m_oTaskItem.Categories = p_arlstTemp[0].ToString();
                                    break;
                                case "MS8008":
                                    m_oTaskItem.Categories = p_arlstTemp[0].ToString();
                                    break;
                                case "MS8025":
                                    m_oTaskItem.Categories = p_arlstTemp[0].ToString();
                                    break;
                                case "MS813a":
                                    // MS813a and MS800c both set Companies from the raw text, and
                                    // the later column replaces the earlier.
                                    m_oTaskItem.Companies = p_arlstTemp[0].ToString();
                                    break;
                                case "MS800c":
                                    m_oTaskItem.Companies = p_arlstTemp[0].ToString();
                                    break;
                                case "S8122":
                                    // S8122 and S8037 set Owner from the column. S801b can also
                                    // set Owner when the page size is not 4KB.
                                    m_oTaskItem.Owner = p_arlstTemp[0].ToString();
                                    break;
                                case "S8037":
                                    m_oTaskItem.Owner = p_arlstTemp[0].ToString();
                                    break;
                                case "N67b4":
                                    try
                                    {
                                        // These locals hide the EdbRecipient[] fields of the same
                                        // names. GetRecepients fills them by reference as strings
                                        // for the item's To, CC and BCC, and the class fields stay
                                        // as they were.
                                        string m_objTo = null;
                                        string m_objCC = null;
                                        string m_objBCC = null;
                                        string temp = p_arlstTemp[0].ToString();
                                        // A value that starts with "0000", or is empty, is
                                        // skipped, and the item's To, CC and BCC keep their
                                        // earlier contents. Any other value is split by
                                        // EdbRecipient.GetRecepients into three recipient strings.
                                        if (!temp.StartsWith("0000") && temp != "")
                                        {
                                            EdbRecipient.GetRecepients(temp, ref m_objTo, ref m_objCC, ref m_objBCC);
                                            m_oTaskItem.To = m_objTo;
                                            m_oTaskItem.CC = m_objCC;
                                            m_oTaskItem.BCC = m_objBCC;
                                        }
                                        temp = null;
                                        m_objTo = null;
                                        m_objCC = null;
                                        m_objBCC = null;

                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);

                                    }
                                    break;
                                case "N8136":
                                    try
                                    {
                                        // Recurrence is read from N8136, N818d and N818b only when
                                        // the page size equals PAGESIZE_4KB. For any other page
                                        // size these columns are ignored even when present, and
                                        // the 8KB group below takes over.
                                        if (m_appVariables.m_intPageSize == (int)EdbEngine.PageSize.PAGESIZE_4KB)
                                        {
                                            string strRecurrence = (string)p_arlstTemp[0].ToString();
                                            if (strRecurrence != null)
                                            {
                                                this.Recurrence = strRecurrence;
                                            }
                                            strRecurrence = null;

                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;
                                case "N818d":
                                    try
                                    {
                                        if (m_appVariables.m_intPageSize == (int)EdbEngine.PageSize.PAGESIZE_4KB)
                                        {
                                            // The second of the three 4KB recurrence columns. Like
                                            // the others, it writes the EdbTask's Recurrence and
                                            // not the item.
                                            string strRecurrence = (string)p_arlstTemp[0].ToString();
                                            if (strRecurrence != null)
                                            {
                                                this.Recurrence = strRecurrence;
                                            }
                                            strRecurrence = null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;
                                case "N818b":
                                    try
                                    {
                                        if (m_appVariables.m_intPageSize == (int)EdbEngine.PageSize.PAGESIZE_4KB)
                                        {
                                            // The third 4KB recurrence column. The last one
                                            // enumerated decides the final Recurrence text.
                                            string strRecurrence = (string)p_arlstTemp[0].ToString();
                                            if (strRecurrence != null)
                                            {
                                                this.Recurrence = strRecurrence;
                                            }
                                            strRecurrence = null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;
                                case "N8017":
                                    try
                                    {
                                        // N8017, N8172, N815b and N81ae supply Recurrence only
                                        // when the page size equals PAGESIZE_8KB, mirroring the
                                        // 4KB group above.
                                        if (m_appVariables.m_intPageSize == (int)EdbEngine.PageSize.PAGESIZE_8KB)
                                        {
                                            string strRecurrence = (string)p_arlstTemp[0].ToString();
                                            if (strRecurrence != null)
                                            {
                                                this.Recurrence = strRecurrence;
                                            }
                                            strRecurrence = null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);

                                    }
                                    break;
                                case "N8172":
                                    try
                                    {
                                        // The second 8KB recurrence column, with the same
                                        // page-size gate and the same target.
                                        if (m_appVariables.m_intPageSize == (int)EdbEngine.PageSize.PAGESIZE_8KB)
                                        {
                                            string strRecurrence = (string)p_arlstTemp[0].ToString();
                                            if (strRecurrence != null)
                                            {
                                                this.Recurrence = strRecurrence;
                                            }
                                            strRecurrence = null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);

                                    }
                                    break;
                                case "N815b":
                                    try
                                    {
                                        // The third 8KB recurrence column. A failure is logged at
                                        // Info level and Recurrence is left as it was.
                                        if (m_appVariables.m_intPageSize == (int)EdbEngine.PageSize.PAGESIZE_8KB)
                                        {
                                            string strRecurrence = (string)p_arlstTemp[0].ToString();
                                            if (strRecurrence != null)
                                            {
                                                this.Recurrence = strRecurrence;
                                            }
                                            strRecurrence = null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);

                                    }
                                    break;
                                case "N81ae":
                                    try
                                    {
                                        // The last 8KB recurrence column, handled like the other
                                        // three.
                                        if (m_appVariables.m_intPageSize == (int)EdbEngine.PageSize.PAGESIZE_8KB)
                                        {
                                            string strRecurrence = (string)p_arlstTemp[0].ToString();
                                            if (strRecurrence != null)
                                            {
                                                this.Recurrence = strRecurrence;
                                            }
                                            strRecurrence = null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;
                                case "S801b":
                                    // At the 4KB page size, S801b copies this EdbTask's own
                                    // BillingInformation onto the item and ignores the column
                                    // value. At any other page size, the column value becomes the
                                    // item's Owner instead.
                                    if (m_appVariables.m_intPageSize == (int)EdbEngine.PageSize.PAGESIZE_4KB)
                                    {
                                        m_oTaskItem.BillingInformation = this.BillingInformation;
                                    }
                                    else
                                    {
                                        m_oTaskItem.Owner = p_arlstTemp[0].ToString();
                                    }
                                    break;

                                case "S800b":
                                    // S800b, like S8006 further down, copies the EdbTask's
                                    // BillingInformation property and not the column value. If
                                    // nothing set that property earlier, the item gets null.
                                    m_oTaskItem.BillingInformation = this.BillingInformation;
                                    break;
                                case "S802a":
                                    // FlagRequest takes the column text unchanged.
                                    m_oTaskItem.FlagRequest = p_arlstTemp[0].ToString();
                                    break;
                                case "S814a":
                                    // Both mileage columns in this reader copy the EdbTask's
                                    // Mileage property. The column content itself is not used.
                                    m_oTaskItem.Mileage = this.Mileage;
                                    break;
                                case "S816e":
                                    m_oTaskItem.Mileage = this.Mileage;
                                    break;
                                case "S42":
                                    // strFrom is only a pass-through here: after the copy to
                                    // SenderEmailAddress it is cleared, so it stays null for
                                    // SetDatatableValues.
                                    this.strFrom = p_arlstTemp[0].ToString();
                                    m_oTaskItem.SenderEmailAddress = this.strFrom;
                                    this.strFrom = null;
                                    break;
                                case "Se1d":
                                    // Se1d and S70 both set Subject, and the column visited later
                                    // overwrites the earlier one.
                                    m_oTaskItem.Subject = p_arlstTemp[0].ToString();
                                    break;
                                case "S70":
                                    m_oTaskItem.Subject = p_arlstTemp[0].ToString();
                                    break;
                                case "Q6748":
                                    // The folder id is stored on the EdbTask, not on the item.
                                    // AddItemToGlobalHash later uses it to pick the folder's
                                    // DataTable.
                                    this.strFolderId = p_arlstTemp[0].ToString();
                                    break;
                                case "N67b0":
                                    this.strTaskId = p_arlstTemp[0].ToString();
                                    break;
                                case "Be1b":
                                    // Only the exact string "true" sets the flag. Any other text,
                                    // including "True", clears it.
                                    if (p_arlstTemp[0].ToString() == "true")
                                    {
                                        this.boolHasAttachment = true;
                                    }
                                    else
                                    {
                                        this.boolHasAttachment = false;
                                    }
                                    break;
                                case "N1013":
                                    try
                                    {
                                        // The body arrives either as a byte array, detected by its
                                        // type name, or as hex text, which HexStringToByteArray
                                        // converts. The bytes are decoded as ASCII into both
                                        // strBody and Body, and ASCIIEncoding turns any byte above
                                        // 127 into '?'.
                                        if (p_arlstTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            bytArrMessageBody = (byte[])p_arlstTemp[0];
                                        }
                                        else
                                        {
                                            string p_strHexRTF = p_arlstTemp[0].ToString();
                                            bytArrMessageBody = EdbHelper.HexStringToByteArray(p_strHexRTF);
                                        }
                                        System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                                        this.strBody = enc.GetString(bytArrMessageBody);
                                        m_oTaskItem.Body = enc.GetString(bytArrMessageBody);
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;
                                case "S1000":
                                    {
                                        // A byte array is decoded as ASCII, and any other value is
                                        // taken through ToString. Body then receives strBody.
                                        // Setting strBody here also stops the N1009 fallback after
                                        // the loop.
                                        if (p_arlstTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            byte[] buff = (byte[])p_arlstTemp[0];
                                            if (buff != null)
                                            {
                                                System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                                                this.strBody = enc.GetString(buff);
                                            }
                                        }
                                        else
                                        {
                                            this.strBody = p_arlstTemp[0].ToString();
                                        }
                                        m_oTaskItem.Body = this.strBody;
                                    }
                                    break;

                                case "N39":
                                    try
                                    {
                                        // The text becomes a long file time and SentOn gets the
                                        // local time from it. A negative or out-of-range number
                                        // makes FromFileTime throw, which is logged at Info level
                                        // and leaves SentOn unset.
                                        long lngTime = Convert.ToInt64(p_arlstTemp[0].ToString());
                                        m_oTaskItem.SentOn = DateTime.FromFileTime(lngTime);
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;
                                case "S1a":
                                    {
                                        // The same text goes to strType, which feeds the Type cell
                                        // of the folder table, and to MessageClass on the item.
                                        this.strType = p_arlstTemp[0].ToString();
                                        m_oTaskItem.MessageClass = strType;

                                    }
                                    break;
                                case "S8006":
                                    // Copies the EdbTask's BillingInformation property. The S8006
                                    // column value is not read.
                                    m_oTaskItem.BillingInformation = this.BillingInformation;
                                    break;
                                case "N81a0":
                                    try
                                    {
                                        // N81a0, N8121 and N8081 hold start dates as file-time
                                        // numbers. An empty value skips the column, and text that
                                        // long.Parse or FromFileTime rejects is logged at Info
                                        // level.
                                        string strDate = p_arlstTemp[0].ToString();
                                        if (strDate != null && strDate != "")
                                        {
                                            m_oTaskItem.StartDate = DateTime.FromFileTime(long.Parse(strDate));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;
                                case "N8121":
                                    try
                                    {
                                        // The second start-date column, converted the same way.
                                        // The last of the three enumerated decides StartDate.
                                        string strDate = p_arlstTemp[0].ToString();
                                        if (strDate != null && strDate != "")
                                        {
                                            m_oTaskItem.StartDate = DateTime.FromFileTime(long.Parse(strDate));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;
                                case "N8081":
                                    try
                                    {
                                        // The third start-date column. Like the others, it
                                        // converts to local time through DateTime.FromFileTime.
                                        string strDate = p_arlstTemp[0].ToString();
                                        if (strDate != null && strDate != "")
                                        {
                                            m_oTaskItem.StartDate = DateTime.FromFileTime(long.Parse(strDate));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;
                                case "N810f":
                                    try
                                    {
                                        // N810f, N8126 and N81a8 supply DueDate as file-time
                                        // numbers with the same empty-value and error handling as
                                        // the start dates.
                                        string strDate = p_arlstTemp[0].ToString();
                                        if (strDate != null && strDate != "")
                                        {
                                            m_oTaskItem.DueDate = DateTime.FromFileTime(long.Parse(strDate));
                                            strDate = null;
                                        }


                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;
                                case "N8126":
                                    try
                                    {
                                        // The second due-date column. Clearing strDate after the
                                        // assignment has no effect on the result.
                                        string strDate = p_arlstTemp[0].ToString();
                                        if (strDate != null && strDate != "")
                                        {
                                            m_oTaskItem.DueDate = DateTime.FromFileTime(long.Parse(strDate));
                                            strDate = null;
                                        }


                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;
                                case "N81a8":
                                    try
                                    {
                                        // The third due-date column. Whichever of the three is
                                        // enumerated last sets DueDate.
                                        string strDate = p_arlstTemp[0].ToString();
                                        if (strDate != null && strDate != "")
                                        {
                                            m_oTaskItem.DueDate = DateTime.FromFileTime(long.Parse(strDate));
                                            strDate = null;
                                        }


                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;

                                case "N67b3":
                                    {
                                        ArrayList arrNumberAttach;
                                        string[] str_AttachmentIds = null;
                                        Attachment objItemAttachment = null;
                                        try
                                        {
                                            arrNumberAttach = null;
                                            // The list is looked up again by key, and it is the
                                            // same list as p_arlstTemp. The cast to String throws
                                            // InvalidCastException for any other type, which the
                                            // empty catch below swallows, so in that case no
                                            // attachments are recorded.
                                            arrNumberAttach = p_dictColVal["N67b3"];
                                            if (arrNumberAttach[0] != null)
                                            {
                                                string attachNumbers = (String)arrNumberAttach[0];
                                                str_AttachmentIds = null;
                                                // Attachments are processed only when
                                                // GetAttachmentIds returns true and also provides an
                                                // array. On that path, Attachments and
                                                // m_attachOffsetList are replaced with new lists, so
                                                // any earlier contents are dropped.
                                                bool noAtt = EdbAttachment.GetAttachmentIds(attachNumbers, out str_AttachmentIds);
                                                if (noAtt && str_AttachmentIds != null)
                                                {
                                                    this.m_oTaskItem.Attachments = new System.Collections.ArrayList();
                                                    this.m_attachOffsetList = new System.Collections.ArrayList();
                                                    for (int intAttachment = 0; intAttachment < str_AttachmentIds.Length; intAttachment++)
                                                    {
                                                        objItemAttachment = null;
                                                        // Each id is looked up in the message's table,
                                                        // p_strTableName, and the attachment comes back
                                                        // through the out parameter. A null result is logged
                                                        // and skipped.
                                                        EdbAttachment.GetAttachment(str_AttachmentIds[intAttachment], false, p_strTableName, out objItemAttachment, this.m_appVariables);
                                                        if (objItemAttachment != null)
                                                        {
                                                            bool boolInvalidAttachment = false;
                                                            // An attachment is dropped only when every test
                                                            // holds: no data array, FileName and Extension equal
                                                            // to string.Empty, FileSize 0, and not embedded. The
                                                            // comparisons use string.Empty, so in this reader a
                                                            // null FileName or Extension does not count as
                                                            // empty.
                                                            if (objItemAttachment.AsArray == null
                                                                && objItemAttachment.FileName == string.Empty
                                                                && objItemAttachment.Extension == string.Empty
                                                                && objItemAttachment.FileSize == 0
                                                                && objItemAttachment.IsEmbeded == false)
                                                            {
                                                                boolInvalidAttachment = true;
                                                            }

                                                            if (!boolInvalidAttachment)
                                                            {

                                                                // A kept attachment gets an AttachmentID whose last
                                                                // argument is its id and whose other parts are
                                                                // empty. A matching AttachmentOffset records the
                                                                // table name, the id, the current m_messageID and
                                                                // the file name, so Attachments and
                                                                // m_attachOffsetList grow together, entry for entry.
                                                                objItemAttachment.Attachment_ID = new AttachmentID("", "", "", "", str_AttachmentIds[intAttachment]);
                                                                this.m_oTaskItem.Attachments.Add(objItemAttachment);
                                                                EdbEngine.AttachmentOffset connMessageOffsetAttachment = new EdbEngine.AttachmentOffset(p_strTableName, str_AttachmentIds[intAttachment], m_messageID, objItemAttachment.FileName);
                                                                m_attachOffsetList.Add(connMessageOffsetAttachment);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A null attachment adds nothing to either list. The
                                                            // loop goes on with the next id.
                                                            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        finally
                                        {
                                            arrNumberAttach = null;
                                            str_AttachmentIds = null;
                                            objItemAttachment = null;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure that a case does not catch itself, such as a status that is
                        // not a number, is logged at Error level here, and the loop moves on to
                        // the next column.
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                    }
                }// for ends
                // assign value
                if (this.strBody == null || this.strBody == "")
                {
                    // The fallback runs only when no column produced a nonempty strBody. It then
                    // looks for N1009, converts it from hex when it is not already a byte array,
                    // and decodes it with lzfuDecoder into RTFBody.
                    ArrayList arrBody = null;
                    if (p_dictColVal.ContainsKey("N1009"))
                    {
                        arrBody = p_dictColVal["N1009"];
                        // An empty N1009 list throws here, outside the inner try. The exception
                        // reaches the outer catch, so the method returns false even though the
                        // item is otherwise built.
                        if (arrBody[0] != null)
                        {
                            try
                            {
                                // It will be hex blob
                                byte[] p_btRTF = null;
                                if (arrBody[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                {
                                    p_btRTF = (byte[])arrBody[0];
                                }
                                else
                                {
                                    p_btRTF = EdbHelper.HexStringToByteArray(arrBody[0].ToString());
                                }
                                string p_strRTF;
                                // lzfuDecoder reports success through its return value. When it
                                // fails, RTFBody stays unset, and conversion errors are swallowed
                                // by the empty catch.
                                if (EdbHelper.lzfuDecoder(p_btRTF, out  p_strRTF))
                                {
                                    this.m_oTaskItem.RTFBody = p_strRTF;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                // Reached after the loop and the fallback, however many single columns failed
                // along the way.
                boolReturn = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return boolReturn;
        }
        /// <summary>
        /// This function reads each task properties of EdbTask 
        /// </summary>
        /// <param name="p_dictColVal">Reference of Dictionary<string,ArrayList> object as input value contains column values</param>
        /// <param name="p_strTableName">Reference of string as input value contains TableName </param>
        /// <returns>bool</returns>
        internal bool SetMessageTableFields_2010(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName)
        {
                // Follows the same flow as SetMessageTableFields, using this layout's column names
                // and LzfuDecoderVersion2 for the N1009 fallback. Page size matters only for T8093
                // and T8094. S1000 sets only Body and leaves strBody empty, so the fallback can
                // still add an RTFBody, and sender, owner and mileage are taken straight from
                // their columns.
                bool boolReturn = false;
            try
            {
                m_oTaskItem = new TaskItem();
                m_oTaskItem.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.ipmTask;
                ArrayList p_arlstTemp;
                         
                foreach (string p_strColumnName in p_dictColVal.Keys)
                {
                    p_arlstTemp = p_dictColVal[p_strColumnName];
                    try
                    {
                        if (p_arlstTemp != null && p_arlstTemp[0] != null)
                        {
                            switch (p_strColumnName)
                            {
                                case "Be1b":
                                    if (p_arlstTemp[0].ToString() == "true")
                                    {
                                        // As in the first reader, only the exact lowercase "true"
                                        // sets the attachment flag.
                                        boolHasAttachment = true;
                                    }
                                    else
                                    {
                                        boolHasAttachment = false;
                                    }
                                    break;

                                case "D808d":
                                    // D808d, D80cd, D8147, D8121 and D8098 all feed
                                    // PercentComplete. The fraction is scaled by 100, so "0.25"
                                    // gives 25, and a result outside 0 to 100 is reset to 0. A
                                    // parse failure is silently ignored.
                                    string percentCompleteStr = null;
                                    try
                                    {
                                        percentCompleteStr = p_arlstTemp[0].ToString();
                                        m_oTaskItem.PercentComplete = (int)(float.Parse(percentCompleteStr) * 100);
                                        if (m_oTaskItem.PercentComplete < 0 || m_oTaskItem.PercentComplete > 100)
                                        {
                                            m_oTaskItem.PercentComplete = 0;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;

                                case "D80cd":
                                    try
                                    {
                                        // percentCompleteStr is shared with the D808d section
                                        // through the switch's common scope, and the conversion is
                                        // identical.
                                        percentCompleteStr = p_arlstTemp[0].ToString();
                                        m_oTaskItem.PercentComplete = (int)(float.Parse(percentCompleteStr) * 100);
                                        if (m_oTaskItem.PercentComplete < 0 || m_oTaskItem.PercentComplete > 100)
                                        {
                                            m_oTaskItem.PercentComplete = 0;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                case "D8147":
                                    try
                                    {
                                        // The third percent column, with the same scaling and the
                                        // same range reset.
                                        percentCompleteStr = p_arlstTemp[0].ToString();
                                        m_oTaskItem.PercentComplete = (int)(float.Parse(percentCompleteStr) * 100);
                                        if (m_oTaskItem.PercentComplete < 0 || m_oTaskItem.PercentComplete > 100)
                                        {
                                            m_oTaskItem.PercentComplete = 0;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                case "D8121":
                                    try
                                    {
                                        // The fourth percent column. The last one enumerated
                                        // decides the value.
                                        percentCompleteStr = p_arlstTemp[0].ToString();
                                        m_oTaskItem.PercentComplete = (int)(float.Parse(percentCompleteStr) * 100);
                                        if (m_oTaskItem.PercentComplete < 0 || m_oTaskItem.PercentComplete > 100)
                                        {
                                            m_oTaskItem.PercentComplete = 0;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                case "D8098":
                                    try
                                    {
                                        // The fifth percent column, handled identically.
                                        percentCompleteStr = p_arlstTemp[0].ToString();
                                        m_oTaskItem.PercentComplete = (int)(float.Parse(percentCompleteStr) * 100);
                                        if (m_oTaskItem.PercentComplete < 0 || m_oTaskItem.PercentComplete > 100)
                                        {
                                            m_oTaskItem.PercentComplete = 0;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                case "L808b":
                                    // L808b, L8076, L80cb and L8084 carry the task status. As in
                                    // the first reader, a parse failure escapes to the per-column
                                    // catch, 0 to 4 map to the five Status members, and any other
                                    // number leaves the item's Status unchanged.
                                    TaskStatus = int.Parse(p_arlstTemp[0].ToString());
                                    try
                                    {
                                        switch (TaskStatus)
                                        {
                                            case 0:
                                                m_oTaskItem.Status = Status.NotStarted;
                                                break;
                                            case 1:
                                                m_oTaskItem.Status = Status.InProgress;
                                                break;
                                            case 2:
                                                m_oTaskItem.Status = Status.Completed;
                                                break;
                                            case 3:
                                                m_oTaskItem.Status = Status.Waiting;
                                                break;
                                            case 4:
                                                m_oTaskItem.Status = Status.Deferred;
                                                break;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    break;
                                case "L8076":
                                    // The second status column, with the same mapping. TaskStatus
                                    // and the item's Status follow whichever column is enumerated
                                    // last.
                                    TaskStatus = int.Parse(p_arlstTemp[0].ToString());
                                    try
                                    {
                                        switch (TaskStatus)
                                        {
                                            case 0:
                                                m_oTaskItem.Status = Status.NotStarted;
                                                break;
                                            case 1:
                                                m_oTaskItem.Status = Status.InProgress;
                                                break;
                                            case 2:
                                                m_oTaskItem.Status = Status.Completed;
                                                break;
                                            case 3:
                                                m_oTaskItem.Status = Status.Waiting;
                                                break;
                                            case 4:
                                                m_oTaskItem.Status = Status.Deferred;
                                                break;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    break;
                                case "L80cb":
                                    // The third status column, mapped like L808b.
                                    TaskStatus = int.Parse(p_arlstTemp[0].ToString());
                                    try
                                    {
                                        switch (TaskStatus)
                                        {
                                            case 0:
                                                m_oTaskItem.Status = Status.NotStarted;
                                                break;
                                            case 1:
                                                m_oTaskItem.Status = Status.InProgress;
                                                break;
                                            case 2:
                                                m_oTaskItem.Status = Status.Completed;
                                                break;
                                            case 3:
                                                m_oTaskItem.Status = Status.Waiting;
                                                break;
                                            case 4:
                                                m_oTaskItem.Status = Status.Deferred;
                                                break;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    break;
                                case "L8084":
                                    // The fourth status column, mapped like L808b.
                                    TaskStatus = int.Parse(p_arlstTemp[0].ToString());
                                    try
                                    {
                                        switch (TaskStatus)
                                        {
                                            case 0:
                                                m_oTaskItem.Status = Status.NotStarted;
                                                break;
                                            case 1:
                                                m_oTaskItem.Status = Status.InProgress;
                                                break;
                                            case 2:
                                                m_oTaskItem.Status = Status.Completed;
                                                break;
                                            case 3:
                                                m_oTaskItem.Status = Status.Waiting;
                                                break;
                                            case 4:
                                                m_oTaskItem.Status = Status.Deferred;
                                                break;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    break;
                                case "L26":
                                    try
                                    {
                                        // The value is raised by one here as well, so "1" is
                                        // stored as 2.
                                        m_oTaskItem.Importance = Int32.Parse(p_arlstTemp[0].ToString());
                                        m_oTaskItem.Importance = m_oTaskItem.Importance + 1;
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;

                                case "MS8003":
                                    // MS8003 and MS800e set Categories and MS8007 sets Companies,
                                    // each from the raw column text.
                                    m_oTaskItem.Categories = p_arlstTemp[0].ToString();
                                    break;

                                case "MS800e":
                                    m_oTaskItem.Categories = p_arlstTemp[0].ToString();
                                    break;

                                case "MS8007":
                                    m_oTaskItem.Companies = p_arlstTemp[0].ToString();
                                    break;

                                case "N1013":
                                    try
                                    {
                                        string p_strRTF = null;
                                        byte[] p_bytRTF = null;
                                        System.Text.ASCIIEncoding enc = null;
                                        // The bytes are decoded into locals, so this reader does
                                        // not fill bytArrMessageBody. ASCII decoding fills strBody
                                        // and Body, and a nonempty result stops the N1009
                                        // fallback.
                                        if (p_arlstTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            p_bytRTF = (byte[])p_arlstTemp[0];
                                        }
                                        else
                                        {
                                            p_strRTF = p_arlstTemp[0].ToString();
                                            p_bytRTF = EdbHelper.HexStringToByteArray(p_strRTF);
                                        }
                                        enc = new System.Text.ASCIIEncoding();
                                        this.strBody = enc.GetString(p_bytRTF);
                                        m_oTaskItem.Body = this.strBody;
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;

                                case "N67b0":
                                    this.strTaskId = p_arlstTemp[0].ToString();
                                    break;

                                case "N67b3":
                                    ArrayList arrNumberAttach;
                                    string[] str_AttachmentIds = null;
                                    Attachment objItemAttachment = null;
                                    try
                                    {
                                        arrNumberAttach = null;
                                        arrNumberAttach = p_dictColVal["N67b3"];
                                        if (arrNumberAttach[0] != null)
                                        {
                                            // Here the value is turned into text with ToString
                                            // rather than a cast, so a value of another type does
                                            // not fail at this step.
                                            string attachNumbers = arrNumberAttach[0].ToString();
                                            str_AttachmentIds = null;
                                            bool noAtt = EdbAttachment.GetAttachmentIds(attachNumbers, out str_AttachmentIds);
                                            if (noAtt && str_AttachmentIds != null)
                                            {
                                                this.m_oTaskItem.Attachments = new System.Collections.ArrayList();
                                                // objTaskAttachment is sized to the number of ids.
                                                // The loop below fills only Attachments and
                                                // m_attachOffsetList, both of which are replaced
                                                // with new lists at this point.
                                                this.objTaskAttachment = new EdbAttachment[str_AttachmentIds.Length];
                                                this.m_attachOffsetList = new System.Collections.ArrayList();
                                                for (int intAttachment = 0; intAttachment < str_AttachmentIds.Length; intAttachment++)
                                                {
                                                    objItemAttachment = null;
                                                    // The id is looked up in p_strTableName, the same
                                                    // table passed to this reader.
                                                    EdbAttachment.GetAttachment(str_AttachmentIds[intAttachment], false, p_strTableName, out objItemAttachment, this.m_appVariables);
                                                    if (objItemAttachment != null)
                                                    {
                                                        bool boolInvalidAttachment = false;
                                                        // IsNullOrEmpty treats null and "" alike, so an
                                                        // attachment with a null name, null extension, no
                                                        // data, zero size and not embedded is dropped here.
                                                        if (objItemAttachment.AsArray == null
                                                            && string.IsNullOrEmpty(objItemAttachment.FileName)
                                                            && string.IsNullOrEmpty(objItemAttachment.Extension)
                                                            && objItemAttachment.FileSize == 0
                                                            && objItemAttachment.IsEmbeded == false)
                                                        {
                                                            boolInvalidAttachment = true;
                                                        }

                                                        if (!boolInvalidAttachment)
                                                        {
                                                            // As in the first reader, the AttachmentID and the
                                                            // AttachmentOffset are added together, keeping the
                                                            // two lists the same length.
                                                            objItemAttachment.Attachment_ID = new AttachmentID("", "", "", "", str_AttachmentIds[intAttachment]);
                                                            this.m_oTaskItem.Attachments.Add(objItemAttachment);
                                                            EdbEngine.AttachmentOffset connMessageOffsetAttachment = new EdbEngine.AttachmentOffset(p_strTableName, str_AttachmentIds[intAttachment], m_messageID, objItemAttachment.FileName);
                                                            m_attachOffsetList.Add(connMessageOffsetAttachment);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                    }
                                                }
                                            }
                                        }

                                    }
                                    catch (Exception)
                                    {
                                    }
                                    finally
                                    {
                                        arrNumberAttach = null;
                                        str_AttachmentIds = null;
                                        objItemAttachment = null;
                                    }
                                    break;

                                case "N67b4":
                                    try
                                    {
                                        string m_objTo = null;
                                        string m_objCC = null;
                                        string m_objBCC = null;
                                        string temp = p_arlstTemp[0].ToString();
                                        // Recipient text starting with "0000", or empty, is
                                        // skipped. Otherwise GetRecepients fills the three local
                                        // strings that hide the array fields.
                                        if (!temp.StartsWith("0000") && temp != "")
                                        {
                                            EdbRecipient.GetRecepients(temp, ref m_objTo, ref m_objCC, ref m_objBCC);
                                            m_oTaskItem.To = m_objTo;
                                            m_oTaskItem.CC = m_objCC;
                                            m_oTaskItem.BCC = m_objBCC;
                                        }
                                        temp = null;
                                        m_objTo = null;
                                        m_objCC = null;
                                        m_objBCC = null;

                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);

                                    }
                                    break;

                                case "N809d":
                                    try
                                    {
                                        // N809d and N80c4 set Recurrence with no page-size check,
                                        // unlike the first reader. Failures are swallowed.
                                        this.Recurrence = (string)p_arlstTemp[0].ToString();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    break;

                                case "N80c4":
                                    try
                                    {
                                        this.Recurrence = (string)p_arlstTemp[0].ToString();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    break;

                                case "Q6748":
                                    // The folder id is kept on the EdbTask for
                                    // AddItemToGlobalHash, just as in the first reader.
                                    this.strFolderId = p_arlstTemp[0].ToString();
                                    break;

                                case "S1a":
                                    {
                                        this.strType = p_arlstTemp[0].ToString();
                                        // The message class text feeds both MessageClass and the
                                        // Type cell of the folder table.
                                        m_oTaskItem.MessageClass = strType;

                                    }
                                    break;

                                case "S8006":
                                    // As in the first reader, S8006 copies the EdbTask's own
                                    // BillingInformation property.
                                    m_oTaskItem.BillingInformation = this.BillingInformation;
                                    break;

                                case "S42":
                                    // Unlike the first reader, the sender goes directly to
                                    // SenderEmailAddress, and strFrom is left untouched.
                                    m_oTaskItem.SenderEmailAddress = p_arlstTemp[0].ToString();
                                    break;

                                case "S8016":
                                    // S8016 and S801f both set Owner, and S8125 and S8196 set
                                    // Mileage, each from the column value.
                                    m_oTaskItem.Owner = p_arlstTemp[0].ToString();
                                    break;

                                case "S801f":
                                    m_oTaskItem.Owner = p_arlstTemp[0].ToString();
                                    break;

                                case "S8125":
                                    m_oTaskItem.Mileage = p_arlstTemp[0].ToString();
                                    break;

                                case "S8196":
                                    m_oTaskItem.Mileage = p_arlstTemp[0].ToString();
                                    break;

                                case "S1000":
                                    {
                                        // S1000 sets only Body here. strBody stays as it was, so
                                        // the N1009 fallback can still run and add an RTFBody next
                                        // to this text.
                                        if (p_arlstTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            byte[] buff = (byte[])p_arlstTemp[0];
                                            m_oTaskItem.Body = new System.Text.ASCIIEncoding().GetString(buff);
                                        }
                                        else
                                        {
                                            m_oTaskItem.Body = p_arlstTemp[0].ToString();
                                        }
                                    }
                                    break;

                                case "T39":
                                    try
                                    {
                                        // The file-time number becomes a local SentOn. An invalid
                                        // value is logged at Info level.
                                        long lngTime = Convert.ToInt64(p_arlstTemp[0].ToString());
                                        m_oTaskItem.SentOn = DateTime.FromFileTime(lngTime);
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);

                                    }
                                    break;

                                case "T8081":
                                    try
                                    {
                                        // T8081, T80aa and T8088 feed StartDate, while T8082,
                                        // T80a9 and T8087 feed DueDate, all as file-time numbers.
                                        // An empty value skips the column.
                                        string strDate = p_arlstTemp[0].ToString();
                                        if (strDate != null && strDate != "")
                                        {
                                            m_oTaskItem.StartDate = DateTime.FromFileTime(long.Parse(strDate));
                                            strDate = null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;

                                case "T8082":
                                    try
                                    {
                                        // The first due-date column of this layout, converted
                                        // through long.Parse and DateTime.FromFileTime.
                                        string strDate = p_arlstTemp[0].ToString();
                                        if (strDate != null && strDate != "")
                                        {
                                            m_oTaskItem.DueDate = DateTime.FromFileTime(long.Parse(strDate));
                                            strDate = null;
                                        }


                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;

                                case "T80aa":
                                    try
                                    {
                                        // A second start-date column, converted the same way as
                                        // T8081.
                                        string strDate = p_arlstTemp[0].ToString();
                                        if (strDate != null && strDate != "")
                                        {
                                            m_oTaskItem.StartDate = DateTime.FromFileTime(long.Parse(strDate));
                                            strDate = null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;

                                case "T80a9":
                                    try
                                    {
                                        // A second due-date column. The last of the due-date
                                        // columns enumerated wins.
                                        string strDate = p_arlstTemp[0].ToString();
                                        if (strDate != null && strDate != "")
                                        {
                                            m_oTaskItem.DueDate = DateTime.FromFileTime(long.Parse(strDate));
                                            strDate = null;
                                        }


                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;

                                case "T8087":
                                    try
                                    {
                                        // A third due-date column, with the same conversion.
                                        string strDate = p_arlstTemp[0].ToString();
                                        if (strDate != null && strDate != "")
                                        {
                                            m_oTaskItem.DueDate = DateTime.FromFileTime(long.Parse(strDate));
                                            strDate = null;
                                        }


                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;

                                case "T8088":
                                    try
                                    {
                                        // A third start-date column, with the same conversion.
                                        string strDate = p_arlstTemp[0].ToString();
                                        if (strDate != null && strDate != "")
                                        {
                                            m_oTaskItem.StartDate = DateTime.FromFileTime(long.Parse(strDate));
                                            strDate = null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;

                                case "T8093":
                                    try
                                    {
                                        // T8093 and T8094 are used only when the page size equals
                                        // 32768. With any other page size they are ignored even
                                        // when present.
                                        if (m_appVariables.m_intPageSize == 32768)
                                        {
                                            string strDate = p_arlstTemp[0].ToString();
                                            if (strDate != null && strDate != "")
                                            {
                                                m_oTaskItem.StartDate = DateTime.FromFileTime(long.Parse(strDate));
                                                strDate = null;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;
                                case "T8094":
                                    try
                                    {
                                        // The due-date counterpart of T8093, under the same
                                        // page-size condition.
                                        if (m_appVariables.m_intPageSize == 32768)
                                        {
                                            string strDate = p_arlstTemp[0].ToString();
                                            if (strDate != null && strDate != "")
                                            {
                                                m_oTaskItem.DueDate = DateTime.FromFileTime(long.Parse(strDate));
                                                strDate = null;
                                            }


                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;
                            }//end of switch
                        }
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                    }
                }// for ends
                if (this.strBody == null || this.strBody == "")
                {
                    // The same fallback as in SetMessageTableFields, except that the compressed
                    // RTF is decoded with LzfuDecoderVersion2. It runs only when N1013 left
                    // strBody empty.
                    ArrayList arrBody = null;
                    if (p_dictColVal.ContainsKey("N1009"))
                    {
                        arrBody = p_dictColVal["N1009"];
                        if (arrBody[0] != null)
                        {
                            try
                            {
                                byte[] p_btRTF = null;
                                if (arrBody[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                {
                                    p_btRTF = (byte[])arrBody[0];
                                }
                                else
                                {
                                    p_btRTF = EdbHelper.HexStringToByteArray(arrBody[0].ToString());
                                }
                                string p_strRTF;
                                // lzfuDecoderVersion2 Method is Used to decompress the 2010 Db IsLzfuCompressedVersion2 Method is Used to check 2010 Db is Lzfu Compressed Form or not
                                if (EdbHelper.LzfuDecoderVersion2(p_btRTF, out  p_strRTF))
                                {
                                    this.m_oTaskItem.RTFBody = p_strRTF;
                                }
                                p_btRTF = null;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                // Set once the loop and the fallback finish, regardless of how many columns were
                // only logged.
                boolReturn = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return boolReturn;
        }
        /// <summary>
        /// This function reads each task properties of EdbTask for 201 db
        /// </summary>
        /// <param name="p_dictColVal">Reference of Dictionary<string,ArrayList> object as input value contains column values</param>
        /// <param name="p_strTableName">Reference of string as input value contains TableName </param>
        /// <returns>bool</returns>
        internal bool SetMessageTableFields_2013(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName, String p_strMailBoxID)
        {
            // Reads a layout where the column names are words and most task properties sit in
            // binary blobs. CodePage and BodyType are read first. The columns are then handled one
            // by one: PropertyBlob and OffPagePropertyBlob are parsed by SetProperties_2013, and
            // attachments come from the mailbox's own attachment table. The TaskID built during
            // the loop is attached to the item at the end.
            bool boolReturn = false;
            TaskID taskId = new TaskID();
            FolderID folID = new FolderID();
            // Fallback values: 1252 is used when the CodePage value cannot be converted, and 3
            // when BodyType cannot be. The NativeBody switch sends format 3 to HTMLBody.
            int CPValue = 1252;
            int BFValue = 3;
            byte[] btBody = null;
            try
            {
                m_oTaskItem = new TaskItem();
                m_oTaskItem.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.ipmTask;
                ArrayList p_arlstTemp;

                // CodePage and BodyType are read before the loop because NativeBody and the blob
                // parser depend on InternetCodepage and BodyFormat, whatever order the dictionary
                // yields. A missing key makes the indexer throw KeyNotFoundException, which
                // reaches the outer catch, and the method returns false with only a bare TaskItem.
                p_arlstTemp = p_dictColVal["CodePage"];
                if (p_arlstTemp != null)
                {
                    try
                    {
                        // Text that does not convert falls back to 1252. A null list skips the
                        // assignment, and InternetCodepage then keeps the TaskItem's own starting
                        // value.
                        CPValue = Convert.ToInt32(p_arlstTemp[0].ToString());
                    }
                    catch (Exception)
                    {
                        CPValue = 1252;
                    }
                    m_oTaskItem.InternetCodepage = CPValue;
                }

                p_arlstTemp = p_dictColVal["BodyType"];
                if (p_arlstTemp != null)
                {
                    try
                    {
                        // A BodyType that does not convert becomes 3. A null list leaves
                        // BodyFormat at the TaskItem's starting value.
                        BFValue = Convert.ToInt32(p_arlstTemp[0].ToString());

                    }
                    catch (Exception) { BFValue = 3; }
                    m_oTaskItem.BodyFormat = BFValue;
                }

                foreach (string p_strColumnName in p_dictColVal.Keys)
                {
                    p_arlstTemp = p_dictColVal[p_strColumnName];
                    try
                    {
                        if (p_arlstTemp != null && p_arlstTemp[0] != null)
                        {
                            switch (p_strColumnName)
                            {

                                case "DateSent":
                                    // DateTime.Parse uses the current culture. Text it cannot read
                                    // throws, and the per-column catch logs it at Error level.
                                    m_oTaskItem.SentOn = DateTime.Parse(p_arlstTemp[0].ToString());
                                    break;

                                case "DateReceived":
                                    m_oTaskItem.ReceivedTime = DateTime.Parse(p_arlstTemp[0].ToString());
                                    break;

                                case "IsRead":
                                    // The text is lowercased first, so "True" also counts here,
                                    // unlike the exact match used for HasAttachments below.
                                    if (p_arlstTemp[0].ToString().ToLower().Equals("true"))
                                    {
                                        m_oTaskItem.Read = true;
                                    }
                                    else
                                    {
                                        m_oTaskItem.Read = false;
                                    }
                                    break;

                                case "MessageId":
                                    // The task id comes from m_messageID, not from the column. The
                                    // column's presence only triggers the assignment.
                                    taskId.strTaskID = this.m_messageID;
                                    break;

                                case "FolderId":
                                    // The folder id goes into the TaskID through folID.
                                    // strFolderId on the EdbTask is not set by this reader.
                                    folID.m_strFolderID = p_arlstTemp[0].ToString();
                                    taskId.m_objFolderID = folID;
                                    break;

                                case "HasAttachments":
                                    if (p_arlstTemp[0].ToString() == "true")
                                    {
                                        boolHasAttachment = true;
                                    }
                                    else
                                    {
                                        boolHasAttachment = false;
                                    }
                                    break;

                                case "Size":
                                    // int.Parse of the size text. A failure is logged by the
                                    // per-column catch, and Size keeps its earlier value.
                                    m_oTaskItem.Size = int.Parse(p_arlstTemp[0].ToString());
                                    break;

                                case "Importance":
                                    try
                                    {
                                        // This reader keeps Importance as given, without adding
                                        // one as the older readers do.
                                        m_oTaskItem.Importance = Int32.Parse(p_arlstTemp[0].ToString());
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;

                                case "Sensitivity":
                                    try
                                    {
                                        // Sensitivity is stored as the parsed number. Text that is
                                        // not an integer is logged at Info level.
                                        m_oTaskItem.Sensitivity = Int32.Parse(p_arlstTemp[0].ToString());
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;

                                case "NativeBody":
                                    {
                                        // Decoding order: bytes recognised by
                                        // isLzfuDecoderVersion2Data go through
                                        // LzfuDecoderVersion2. Otherwise a first byte of 24
                                        // selects DecompressWin2k3. Anything else is decoded with
                                        // the code page in InternetCodepage.
                                        string body = "";
                                        btBody = null;
                                        if (p_arlstTemp[0] != null)
                                        {
                                            // ToString of a byte array returns the type name
                                            // "System.Byte[]", so this test picks out arrays, and
                                            // every other value is treated as hex text.
                                            if (p_arlstTemp[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                btBody = (byte[])p_arlstTemp[0];
                                            }
                                            else
                                            {
                                                btBody = EdbHelper.HexStringToByteArray(p_arlstTemp[0].ToString());
                                            }
                                        }
                                        if (btBody != null)
                                        {
                                            if (EdbHelper.isLzfuDecoderVersion2Data(btBody))
                                            {
                                                EdbHelper.LzfuDecoderVersion2(btBody, out body);
                                            }
                                            else if (btBody[0] == (byte)24)
                                            {
                                                byte[] p_decompress = null;
                                                // DecompressWin2k3's output is stored as uppercase
                                                // hex with no dashes, so the bytes 0x0A and 0xFF
                                                // become "0AFF". A null result leaves body empty.
                                                EdbHelper.DecompressWin2k3(ref btBody, out p_decompress);
                                                if (p_decompress != null)
                                                {
                                                    body = BitConverter.ToString(p_decompress).Replace("-", "");
                                                }
                                            }
                                            else
                                            {
                                                System.Text.Encoding p_encodType;
                                                // Encoding.GetEncoding throws for a code page the
                                                // runtime does not support. The per-column catch
                                                // logs it, and no body field is assigned for this
                                                // column.
                                                p_encodType = System.Text.Encoding.GetEncoding((Int32)m_oTaskItem.InternetCodepage);
                                                if (p_encodType != null)
                                                {
                                                    body = p_encodType.GetString(btBody);
                                                }
                                            }
                                        }

                                        // BodyFormat 1 stores the text as Body and 2 as RTFBody.
                                        // Every other value, including the fallback 3, stores it
                                        // as HTMLBody. A zero-length byte array that is not
                                        // recognised as compressed throws at the first-byte test,
                                        // so nothing is stored.
                                        switch (m_oTaskItem.BodyFormat)
                                        {
                                            case 1:
                                                m_oTaskItem.Body = body;
                                                break;
                                            case 2:
                                                m_oTaskItem.RTFBody = body;
                                                break;
                                            default:
                                                m_oTaskItem.HTMLBody = body;
                                                break;
                                        }
                                    }
                                    break;

                                case "PropertyBlob":
                                    btBody = null;
                                    if (p_arlstTemp[0] != null)
                                    {
                                        // The same byte-array-or-hex detection as NativeBody.
                                        if (p_arlstTemp[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            btBody = (byte[])p_arlstTemp[0];
                                        }
                                        else
                                        {
                                            btBody = EdbHelper.HexStringToByteArray(p_arlstTemp[0].ToString());
                                        }
                                    }
                                    // A blob is parsed only when a mailbox id is given, because
                                    // SetProperties_2013 needs that mailbox's id mapping.
                                    // PropertyBlob and OffPagePropertyBlob both pass through the
                                    // same parser, so values from the blob handled later overwrite
                                    // those from the earlier one.
                                    if ((btBody == null) || (string.IsNullOrEmpty(p_strMailBoxID)))
                                    {
                                        break;
                                    }

                                    SetProperties_2013(btBody, p_strMailBoxID);

                                    break;

                                case "OffPagePropertyBlob":
                                    btBody = null;
                                    if (p_arlstTemp[0] != null)
                                    {
                                        if (p_arlstTemp[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            btBody = (byte[])p_arlstTemp[0];
                                        }
                                        else
                                        {
                                            btBody = EdbHelper.HexStringToByteArray(p_arlstTemp[0].ToString());
                                        }
                                    }
                                    // The same conditions as PropertyBlob, written as a positive
                                    // test instead of an early break.
                                    if ((btBody != null) && (!string.IsNullOrEmpty(p_strMailBoxID)))
                                    {
                                        SetProperties_2013(btBody, p_strMailBoxID);
                                    }
                                    break;

                                case "SubobjectsBlob":
                                    ArrayList arrNumberAttach;
                                    string[] str_AttachmentIds = null;
                                    Attachment objItemAttachment = null;
                                    try
                                    {
                                        arrNumberAttach = null;
                                        arrNumberAttach = p_dictColVal["SubobjectsBlob"];
                                        if (arrNumberAttach[0] != null)
                                        {
                                            string attachNumbers = arrNumberAttach[0].ToString();
                                            str_AttachmentIds = null;
                                            // The return value of GetAttachmentIds_2013 is not
                                            // checked. Attachments are processed whenever the out
                                            // array is non-null.
                                            EdbAttachment.GetAttachmentIds_2013(attachNumbers, out str_AttachmentIds);
                                            if (str_AttachmentIds != null)
                                            {
                                                this.m_oTaskItem.Attachments = new System.Collections.ArrayList();
                                                this.objTaskAttachment = new EdbAttachment[str_AttachmentIds.Length];
                                                this.m_attachOffsetList = new System.Collections.ArrayList();
                                                for (int intAttachment = 0; intAttachment < str_AttachmentIds.Length; intAttachment++)
                                                {
                                                    objItemAttachment = null;
                                                    // The attachment table name is built from the
                                                    // mailbox id, so mailbox "5" gives "Attachment_5".
                                                    // The same name is recorded in each AttachmentOffset
                                                    // instead of p_strTableName.
                                                    string attahTable = "Attachment_" + p_strMailBoxID;
                                                    EdbAttachment.GetAttachment_2013(str_AttachmentIds[intAttachment], p_strMailBoxID, false, attahTable, out objItemAttachment, this.m_appVariables);
                                                    if (objItemAttachment != null)
                                                    {
                                                        bool boolInvalidAttachment = false;
                                                        // An attachment counts as empty, and is dropped,
                                                        // only when it has no data, an empty or null name
                                                        // and extension, size 0, and is not embedded.
                                                        if (objItemAttachment.AsArray == null
                                                            && string.IsNullOrEmpty(objItemAttachment.FileName)
                                                            && string.IsNullOrEmpty(objItemAttachment.Extension)
                                                            && objItemAttachment.FileSize == 0
                                                            && objItemAttachment.IsEmbeded == false)
                                                        {
                                                            boolInvalidAttachment = true;
                                                        }

                                                        if (!boolInvalidAttachment)
                                                        {
                                                            // A kept attachment gets its id, joins the item's
                                                            // Attachments, and gets a matching AttachmentOffset
                                                            // that carries the mailbox attachment table name.
                                                            objItemAttachment.Attachment_ID = new AttachmentID("", "", "", "", str_AttachmentIds[intAttachment]);
                                                            this.m_oTaskItem.Attachments.Add(objItemAttachment);
                                                            EdbEngine.AttachmentOffset connMessageOffsetAttachment = new EdbEngine.AttachmentOffset(attahTable, str_AttachmentIds[intAttachment], m_messageID, objItemAttachment.FileName);
                                                            m_attachOffsetList.Add(connMessageOffsetAttachment);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                    }
                                                }
                                            }
                                        }

                                    }
                                    catch (Exception)
                                    {
                                    }
                                    break;

                                case "RecipientList":
                                    try
                                    {
                                        string m_objTo = null;
                                        string m_objCC = null;
                                        string m_objBCC = null;
                                        string temp = p_arlstTemp[0].ToString();
                                        // Unlike the older readers there is no "0000" or
                                        // empty-text check. Every non-null value is passed to
                                        // GetRecepients.
                                        EdbRecipient.GetRecepients(temp, ref m_objTo, ref m_objCC, ref m_objBCC);
                                        m_oTaskItem.To = m_objTo;
                                        m_oTaskItem.CC = m_objCC;
                                        m_oTaskItem.BCC = m_objBCC;
                                        temp = null;
                                        m_objTo = null;
                                        m_objCC = null;
                                        m_objBCC = null;

                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);

                                    }
                                    break;
                            }//end of switch
                        }
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                    }
                }// for ends

                // Task_ID is assigned after the loop, so it carries whatever the MessageId and
                // FolderId cases set, in whichever order they came. If neither column is present,
                // it is a TaskID with default contents.
                m_oTaskItem.Task_ID = taskId;

                // Reached once the loop ends, even if single columns failed and were only logged.
                boolReturn = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return boolReturn;
        }
        /// <summary>
        /// This function reads each task properties of EdbTask for 201 db
        /// </summary>
        /// <param name="p_btData">property blob of the task</param>
        /// <param name="p_strMailboxId">mailbox id used to look up the mailbox</param>
        /// <returns>bool</returns>
        internal bool SetProperties_2013(byte[] p_btData, string p_strMailboxId)
        {
            // Walks a property blob: 6 skipped bytes, a UInt16 entry count, then 8-byte entries of
            // type, id and a 32-bit value or offset. Each entry's value is decoded by its type
            // into shared locals and then sent by id, after optional remapping through the
            // mailbox's extended name table, to a TaskItem field. boolReturn stays false on every
            // path, and both callers in this class ignore the result.
            bool boolReturn = false;
            System.IO.MemoryStream mem = new System.IO.MemoryStream(p_btData);
            System.IO.BinaryReader br = new System.IO.BinaryReader(mem);
            UInt16 u16NumProps = 0;
            UInt32 u32Value = 0;
            UInt16 u16ProperyType = 0;
            UInt16 u16ProperyId = 0;
            UInt32 u32Blob = 0;
            string pstr_data = "";
            // objRecurrence is a local built only from ids 0x8231, 0x8021 and 0x8075 during this
            // walk.
            TORTEZA.SysMessagingItems.Recurrence objRecurrence = new TORTEZA.SysMessagingItems.Recurrence();
            System.DateTime time = System.DateTime.Now;
            UInt16 u16SavePosition = 0;
            UInt64 value = 0;
            double dbValue = 0;
            byte[] btNumber = null;
            try
            {
                // The mailbox is looked up by id in hshMailbox. An entry that is null or not an
                // EdbMailbox leaves mailBox null, and then nothing in the blob is read.
                EdbMailbox mailBox = m_appVariables.hshMailbox[p_strMailboxId] as EdbMailbox;
                if (mailBox != null)
                {
                    // After skipping 6 bytes, the UInt16 at offsets 6 and 7 is the entry count.
                    // Entries start at offset 8 in 8-byte steps, so entry n begins at 8 + 8n, and
                    // entry 2 begins at 24.
                    mem.Position = mem.Position + 6;
                    u16NumProps = br.ReadUInt16();

                    // The loop stops when the count reaches zero or fewer than 8 bytes remain. A
                    // count larger than the data allows therefore ends at the last whole entry and
                    // does not read past the blob.
                    while ((u16NumProps > 0) && ((br.BaseStream.Length - br.BaseStream.Position) >= 8))
                    {
                        try
                        {
                            u16ProperyType = br.ReadUInt16();
                            u16ProperyId = br.ReadUInt16();
                            u32Blob = br.ReadUInt32();
                            // Types 0x1818 and 0x0808 carry their value inline in the 32-bit
                            // field, which becomes u32Value.
                            if (u16ProperyType == 0x1818 || u16ProperyType == 0x0808)
                            {
                                u32Value = u32Blob;
                            }
                            else if (u16ProperyType == 0x3838)
                            {
                                // For type 0x3838 the 32-bit field is an offset. Reading starts
                                // one byte past it, so offset 40 reads from 41, and the position
                                // is restored afterwards. The saved position is kept as a UInt16,
                                // so it restores correctly only for positions up to 65535.
                                u16SavePosition = (UInt16)br.BaseStream.Position;
                                // time starts as the current time and becomes the decoded FILETIME
                                // only when at least 8 bytes remain at the target. Otherwise the
                                // id's handler receives the current time.
                                time = DateTime.Now;
                                br.BaseStream.Position = u32Blob + 1;
                                try
                                {
                                    if ((br.BaseStream.Length - br.BaseStream.Position) >= 8)
                                    {
                                        value = br.ReadUInt64();
                                        time = DateTime.FromFileTime((long)value);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                br.BaseStream.Position = u16SavePosition;
                            }
                            else if (u16ProperyType == 0xC8C8)
                            {
                                // Type 0xC8C8 is read by ReadMultivaluedData_2013 from the offset
                                // into pstr_data as text.
                                EdbHelper.ReadMultivaluedData_2013(p_btData, u32Blob, out pstr_data);
                            }
                            else if (u16ProperyType == 0x4848)
                            {
                                // Types 0x4848 and 0x5050 read a record at the offset as text,
                                // decoded with the item's InternetCodepage.
                                EdbHelper.ReadRecord(p_btData, u32Blob, m_oTaskItem.InternetCodepage, out pstr_data);
                            }

                            else if (u16ProperyType == 0x5050)
                            {
                                EdbHelper.ReadRecord(p_btData, u32Blob, m_oTaskItem.InternetCodepage, out pstr_data);
                            }
                            else if (u16ProperyType == 0x3030)
                            {
                                // Type 0x3030 reads a double one byte past the offset and clears
                                // u32Value. If fewer than 8 bytes remain, ReadDouble throws, and
                                // both the position restore and the count decrement for this entry
                                // are skipped.
                                u16SavePosition = (UInt16)br.BaseStream.Position;
                                u32Value = 0;
                                br.BaseStream.Position = u32Blob + 1;
                                dbValue = br.ReadDouble();
                                br.BaseStream.Position = u16SavePosition;
                            }

                            // u32Value, time, pstr_data and dbValue are not reset between entries.
                            // An id handler therefore reads the latest value of its kind, which
                            // can come from an earlier entry when this entry's type decoded
                            // nothing.
                            string p_strPropID;
                            // The mapping is keyed by the id in decimal text, and a hit replaces
                            // the id with the mapped decimal value. For example, id 0x8005 has the
                            // key "32773"; if that maps to "34101", the id becomes 0x8535 and
                            // lands on BillingInformation. Text that Convert.ToUInt16 rejects is
                            // ignored, and the id is kept.
                            if (mailBox.m_extendedPropertyNameMapping != null && mailBox.m_extendedPropertyNameMapping.ContainsKey(u16ProperyId.ToString()))
                            {
                                try
                                {
                                    p_strPropID = mailBox.m_extendedPropertyNameMapping[u16ProperyId.ToString()] as string;
                                    if (!String.IsNullOrEmpty(p_strPropID))
                                    {
                                        u16ProperyId = System.Convert.ToUInt16(p_strPropID);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // An id with no matching case is simply counted and skipped.
                            switch (u16ProperyId)
                            {
                                case 0x8535:
                                    // String ids copy pstr_data: 0x8535 to BillingInformation,
                                    // 0x8539 to Companies, 0x811F and 0x3FF8 to Owner, 0x8002 to
                                    // Categories and 0x8534 to Mileage.
                                    this.m_oTaskItem.BillingInformation = pstr_data;
                                    break;
                                case 0x8539:
                                    this.m_oTaskItem.Companies = pstr_data;
                                    break;
                                case 0x8516:
                                    // Time-valued ids copy time, which holds the most recent
                                    // 0x3838 value, or the current time when that entry's 8 bytes
                                    // were missing.
                                    this.m_oTaskItem.CommonStart = time;
                                    break;

                                case 0x8517:
                                    this.m_oTaskItem.CommonEnd = time;
                                    break;

                                case 0x811F:
                                    this.m_oTaskItem.Owner = (string)pstr_data;
                                    break;

                                case 0x8126:
                                    // Flag ids compare u32Value with 1, so only exactly 1 gives
                                    // true, and 0 or 2 give false. The same rule applies to
                                    // Complete, TeamTask and TaskAccepted.
                                    this.m_oTaskItem.IsRecurring = u32Value == 1 ? true : false;
                                    break;

                                case 0x8110:
                                    // Casting a UInt32 to int in the default unchecked context
                                    // wraps values above 2147483647, so 4294967295 becomes -1.
                                    this.m_oTaskItem.ActualWork = (int)u32Value;
                                    break;
                                case 0x8111:
                                    this.m_oTaskItem.TotalWork = (int)u32Value;
                                    break;
                                case 0x8002:
                                    this.m_oTaskItem.Categories = (string)pstr_data;
                                    break;

                                case 0x80C5:
                                    {
                                        // 0x80C5 and 0x8101 share the 0 to 4 status mapping. Other
                                        // numbers leave Status unchanged, and the later of the two
                                        // entries wins.
                                        switch (u32Value)
                                        {
                                            case 0:
                                                m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.NotStarted;
                                                break;
                                            case 1:
                                                m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.InProgress;
                                                break;
                                            case 2:
                                                m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.Completed;
                                                break;
                                            case 3:
                                                m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.Waiting;
                                                break;
                                            case 4:
                                                m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.Deferred;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    break;

                                case 0x811C:
                                    {
                                        if (u32Value == 1)
                                        {
                                            this.m_oTaskItem.Complete = true;
                                        }
                                        else
                                        {
                                            this.m_oTaskItem.Complete = false;

                                        }
                                    }
                                    break;

                                case 0x8116:
                                    {
                                        EdbHelper.ReadRecord(p_btData, u32Blob, out btNumber);
                                        if (btNumber != null)
                                        {
                                            // The byte overload of ReadRecord gives raw bytes,
                                            // kept as uppercase hex, so the bytes 0x04 and 0x30
                                            // become "0430". 0x8116 and 0x8216 both write
                                            // RecurrenceState, so the later entry wins.
                                            this.m_oTaskItem.RecurrenceState = BitConverter.ToString(btNumber).Replace("-", "");
                                        }
                                    }
                                    break;

                                case 0x8216:
                                    {
                                        EdbHelper.ReadRecord(p_btData, u32Blob, out btNumber);
                                        if (btNumber != null)
                                        {
                                            this.m_oTaskItem.RecurrenceState = BitConverter.ToString(btNumber).Replace("-", "");
                                        }
                                    }
                                    break;

                                case 0x8081:
                                    this.m_oTaskItem.SentOn = time;
                                    break;

                                case 0x8231:
                                    {
                                        // RecurrenceType gets the raw number. The values 1 to 4
                                        // also set Daily, Weekly, Monthly or Yearly on the local
                                        // objRecurrence, and any other number leaves its pattern
                                        // unset.
                                        objRecurrence.RecurreneType = u32Value.ToString();
                                        this.m_oTaskItem.RecurrenceType = (int)u32Value;
                                        switch (u32Value)
                                        {
                                            case 1:
                                                objRecurrence.RecurrencePattern = RecType.Daily;
                                                break;
                                            case 2:
                                                objRecurrence.RecurrencePattern = RecType.Weekly;
                                                break;
                                            case 3:
                                                objRecurrence.RecurrencePattern = RecType.Monthly;
                                                break;
                                            case 4:
                                                objRecurrence.RecurrencePattern = RecType.Yearly;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    break;

                                case 0x8021:
                                    // 0x8021 and 0x8075 store the start and end times on the local
                                    // objRecurrence, not on the item.
                                    objRecurrence.RecurrenceStartDate = time;
                                    break;

                                case 0x8075:
                                    objRecurrence.RecurrenceEndDate = time;
                                    break;

                                case 0x0037:
                                    m_oTaskItem.Subject = pstr_data;
                                    break;

                                case 0x0E1D:
                                    // 0x0E1D fills Subject only while it is empty. If 0x0037 comes
                                    // later, it still overwrites the value.
                                    if (String.IsNullOrEmpty(m_oTaskItem.Subject))
                                    {
                                        m_oTaskItem.Subject = pstr_data;
                                    }
                                    break;

                                case 0x0060:
                                    m_oTaskItem.StartDate = time;
                                    break;

                                case 0x0061:
                                    m_oTaskItem.EndDate = time;
                                    break;

                                case 0x0C1A:
                                    m_oTaskItem.SenderName = pstr_data;
                                    break;

                                case 0x0C1E:
                                    m_oTaskItem.SenderEmailType = pstr_data;
                                    break;

                                case 0x0C1F:
                                    m_oTaskItem.SenderEmailAddress = pstr_data;
                                    break;

                                case 0x3FF8:
                                    m_oTaskItem.Owner = pstr_data;
                                    break;

                                case 0x4019:
                                    // Flags receives the inline value, and it wraps to a negative
                                    // number above 2147483647.
                                    m_oTaskItem.Flags = (int)u32Value;
                                    break;

                                case 0x8502:
                                    m_oTaskItem.ReminderTime = time;
                                    break;

                                case 0x8501:
                                    // Minutes before start are taken from the inline value with
                                    // the same int cast.
                                    m_oTaskItem.ReminderMinutesBeforeStart = (int)u32Value;
                                    break;

                                case 0x8101:
                                    {
                                        int p_status;
                                        p_status = (int)u32Value;
                                        switch (p_status)
                                        {
                                            case 0:
                                                m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.NotStarted;
                                                break;
                                            case 1:
                                                m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.InProgress;
                                                break;
                                            case 2:
                                                m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.Completed;
                                                break;
                                            case 3:
                                                m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.Waiting;
                                                break;
                                            case 4:
                                                m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.Deferred;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    break;

                                case 0x8102:
                                    // dbValue comes from the most recent 0x3030 entry and is
                                    // scaled by 100 without clamping, so 0.75 gives 75 and 1.5
                                    // gives 150.
                                    m_oTaskItem.PercentComplete = (int)(dbValue * 100);
                                    break;

                                case 0x8103:
                                    if (u32Value == 1)
                                    {
                                        this.m_oTaskItem.TeamTask = true;
                                    }
                                    else
                                    {
                                        this.m_oTaskItem.TeamTask = false;

                                    }
                                    break;

                                case 0x8104:
                                    m_oTaskItem.StartDate = time;
                                    break;

                                case 0x8105:
                                    m_oTaskItem.DueDate = time;
                                    break;

                                case 0x8108:
                                    if (u32Value == 1)
                                    {
                                        this.m_oTaskItem.TaskAccepted = true;
                                    }
                                    else
                                    {
                                        this.m_oTaskItem.TaskAccepted = false;

                                    }
                                    break;

                                case 0x810F:
                                    m_oTaskItem.DateCompleted = time;
                                    break;

                                case 0x8534:
                                    m_oTaskItem.Mileage = pstr_data;
                                    break;
                            }

                            // The count drops only after an entry is handled without an exception.
                            // A failed entry is not counted, and the remaining-bytes test then
                            // decides when the loop ends.
                            u16NumProps--;
                        }

                        catch (Exception ex)
                        {
                            // The per-entry catch logs the failure and continues from the current
                            // stream position.
                            EdbEngine.ObjectHolder.m_objLogFile.Error("in loop");
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                        }
                    } // End while
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);

            }
            return boolReturn;
        }

        /// <summary>
        /// Adds the ten column names used by the folder summary table, each as a string column. If
        /// the table already has any of these names, Add throws DuplicateNameException, and this
        /// method logs it and returns false.
        /// </summary>
        private bool InitializeDatatable(ref System.Data.DataTable p_dtabFolderItems)
        {
            bool boolReturn = false;
            try
            {
                p_dtabFolderItems.Columns.Add("Id");
                p_dtabFolderItems.Columns.Add("Has Attachment");
                p_dtabFolderItems.Columns.Add("From");
                p_dtabFolderItems.Columns.Add("Subject");
                p_dtabFolderItems.Columns.Add("Date");
                p_dtabFolderItems.Columns.Add("Start Date");
                p_dtabFolderItems.Columns.Add("Due Date");
                p_dtabFolderItems.Columns.Add("Type");
                p_dtabFolderItems.Columns.Add("FolderID");
                p_dtabFolderItems.Columns.Add("Posted on");
                boolReturn = true;

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return boolReturn;
        }

        /// <summary>
        /// Adds one row that describes this task to the given table. Start Date and Due Date are
        /// filled only from nonempty strings and otherwise stay DBNull, and Posted on gets no
        /// value. Reading m_oTaskItem.Subject throws when no reader has run yet, which is logged
        /// and gives false.
        /// </summary>
        private bool SetDatatableValues(ref System.Data.DataTable p_dtabFolderItems)
        {
            bool boolReturn = false;
            try
            {
                System.Data.DataRow rw = p_dtabFolderItems.NewRow();
                rw["Id"] = this.strTaskId;
                rw["From"] = this.strFrom;
                rw["Subject"] = m_oTaskItem.Subject;
                rw["Date"] = this.strSentDate;
                if (this.strStartDate != null && this.strStartDate != "")
                {
                    rw["Start Date"] = this.strStartDate;
                }
                if (this.strDueDate != null && this.strDueDate != "")
                {
                    rw["Due Date"] = this.strDueDate;
                }
                rw["Type"] = this.strType;
                rw["FolderID"] = this.strFolderId;
                // bool.ToString gives "True" or "False" with a capital letter.
                rw["Has Attachment"] = this.boolHasAttachment.ToString();
                p_dtabFolderItems.Rows.Add(rw);
                boolReturn = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return boolReturn;
        }

        /// <summary>
        /// Adds this task's row to the DataTable kept for its folder in hshFidDatatableMap. The
        /// first time a folder id appears, it creates a table with the summary columns and
        /// registers it under that id. The key is strFolderId, so a reader's Q6748 case has to have
        /// set it first.
        /// </summary>
        internal bool AddItemToGlobalHash()
        {
            bool boolReturn = false;
            System.Data.DataTable dt = null;
            try
            {
                if (m_appVariables.hshFidDatatableMap.Contains(this.strFolderId))
                {
                    dt = (System.Data.DataTable)m_appVariables.hshFidDatatableMap[this.strFolderId];
                    // The existing table receives the new row in place. Storing it back under the
                    // same key afterwards keeps the same table object in the map.
                    boolReturn = SetDatatableValues(ref dt);
                    if (boolReturn)
                    {
                        m_appVariables.hshFidDatatableMap[this.strFolderId] = dt;
                    }
                }
                else
                {
                    // A new table is registered only when both the column setup and the first row
                    // succeed. A failed first row leaves the folder unregistered, and the next
                    // task for that folder starts a new table.
                    dt = new System.Data.DataTable();
                    boolReturn = InitializeDatatable(ref dt);
                    if (boolReturn)
                    {
                        boolReturn = SetDatatableValues(ref dt);
                    }
                    if (boolReturn)
                    {
                        m_appVariables.hshFidDatatableMap[this.strFolderId] = dt;
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return boolReturn;

        }

        /// <summary>
        /// Copies only the Subject column of a view row onto m_oTaskItem. A row without that
        /// column, or a null m_oTaskItem, makes the empty catch return false.
        /// </summary>
        internal bool SetPropertiesFromViewTable(System.Data.DataRow p_dtRow)
        {
            bool boolReturn = false;
            try
            {
                m_oTaskItem.Subject = p_dtRow["Subject"].ToString();
                boolReturn = true;
            }
            catch { }
            return boolReturn;
        }
    }
}
