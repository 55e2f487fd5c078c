/*
 * Maps keys to values either in memory or in a temporary Jet database, choosing the mode once per
 * ApplicationVariables from the size of the EDB file. In memory, entries fill up to ten
 * dictionaries in turn, and each dictionary has a parallel ArrayList of its keys. Once
 * SortAllArrayLists has sorted those lists, Search and SearchTest run a hexadecimal binary search
 * (SearchKey) to find the entry at or above a key, plus its neighbours. In database mode, the
 * first Add fixes a table named by its table id, and later Adds insert rows into it. Search,
 * SearchTest and GetAllLeafPages read that whole table back. The database path, the connection and
 * the mode flags all live in the shared ApplicationVariables.
 */
using System;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using PrinoVex.Recovery.Edb;
using ADOX;
using System.IO;
using EdbEngine;

namespace PrinoVex.Recovery.Edb
{    
    /// <summary>
    /// Modified LeafNode Collection class for handling huge OST recovery
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    [Serializable]
    class LeafNodeDictionaryCollection<TKey, TValue>
    {
        /// <summary>
        /// Shared run state. It carries the memory-or-database decision, the database path, the
        /// open OleDb connection and the stop flag that most loops check. Every instance built on
        /// the same object therefore uses the same mode and the same database.
        /// </summary>
        internal EdbEngine.ApplicationVariables m_appVariables;
        private object lockObject;
        #region Variables
        /// <summary>
        /// Leaf Page Collection dictionaries
        /// </summary>
       internal Dictionary<TKey, TValue>[] m_DictArrList;

        /// <summary>
        /// LocalKey Collection list
        /// </summary>
       internal ArrayList[] m_arlLocalKeys;

        /// <summary>
        /// Dictionary Capacity of dictionary
        /// </summary>
        internal int g_iTotalCollectionCount = 10;

        /// <summary>
        /// Total Count of Leaf pages
        /// </summary>
        internal int m_iTotalCount = 0;

        /// <summary>
        /// Counter for monitoring insertion and finding position
        /// </summary>
        internal int m_iCurrentDictInUse = 0;
        private FileInfo exeFile;
        #endregion        

        #region Edb
        /// <summary>
        /// Bool to check if flag is set or not
        /// </summary>
        private bool IsTableIdSet;

        /// <summary>
        ///  Hard Coded Table Id
        /// </summary>
        private int TableId;

        /// <summary>
        /// File size limit to use the optimized collection in GB 
        /// </summary>
        private int LIMIT = 5;

        /// <summary>
        /// One Giga Byte value
        /// </summary>
        private int GBCOUNT = 1024 * 1024 * 1024;
        #endregion
        /// <summary>
        /// To get total count
        /// </summary>
        public int Count
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // Raised by each Add that reports success and lowered by each successful Remove;
                // Clear sets it to zero. In database mode it counts inserts, because those Adds
                // also report success.
                return m_iTotalCount;
            }
        }

        /// <summary>
        /// To get value for the key, default value if key is not found
        /// </summary>
        /// <param name="key">Key to be found</param>
        public TValue this[TKey key]
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                TValue value = default(TValue);
                // A missing key yields default(TValue), so a stored default value and an absent
                // key look the same here; TryGetValue tells them apart.
                TryGetValue(key, out value);
                return value;
            }
        }

        /// <summary>
        /// Enumerator over the dictionary and key-list arrays, built only by the in-memory branch
        /// of the constructor. Clear, Remove and GetEnumerator all go through it.
        /// </summary>
        internal PrinoVexDictEnum<TKey, TValue> m_SysIEnum;

        /// <summary>
        /// Entries allowed in one dictionary before Add moves to the next slot. With ten slots,
        /// memory mode holds at most 200,000,000 entries, or fewer if an OutOfMemoryException
        /// forces an earlier move.
        /// </summary>
        const int MAX_LIMIT = 20000000;

        #region [Constructor]

        /// <summary>
        /// Constructor to initialize Leaf Node Collection
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public LeafNodeDictionaryCollection(ApplicationVariables p_appVariables)
        {
            try
            {
                m_appVariables = p_appVariables;
                // The mode is decided only once per ApplicationVariables; every later instance
                // reuses the flag that the first instance set.
                if (!m_appVariables.IsPersistSet)
                {
                    FileInfo fileInfo = new FileInfo(m_appVariables.m_strEdbPath);
                    // Integer division drops the fraction. A 4.9 GB file gives 4 and stays in
                    // memory. A file of exactly 5,368,709,120 bytes gives 5 and switches to the
                    // database.
                    long GBytesInFileSize = fileInfo.Length / GBCOUNT;
                    if (GBytesInFileSize < LIMIT)
                    {
                        m_appVariables.m_blPersist = false;
                    }
                    else
                    {
                        m_appVariables.m_blPersist = true;
                    }
                    fileInfo = null;
                    m_appVariables.IsPersistSet = true;
                }

                /// In case of lesser rpage files use simple dictionary to hold leaf page objects
                if (!m_appVariables.m_blPersist)
                {
                    m_iTotalCount = 0;
                    m_iCurrentDictInUse = 0;

                    // All ten slots are reserved here but only slot zero is allocated. Add
                    // allocates each later slot when it moves on, so slots above
                    // m_iCurrentDictInUse stay null.
                    m_DictArrList = new Dictionary<TKey, TValue>[g_iTotalCollectionCount];

                    m_arlLocalKeys = new ArrayList[g_iTotalCollectionCount];

                    // Slot zero must exist before the first Add, TryGetValue or Search, because
                    // each of them indexes the current slot directly.
                    m_DictArrList[m_iCurrentDictInUse] = new Dictionary<TKey, TValue>();
                    m_arlLocalKeys[m_iCurrentDictInUse] = new ArrayList();

                    // This is the only place the enumerator is built, so in database mode
                    // m_SysIEnum stays null.
                    m_SysIEnum = new PrinoVexDictEnum<TKey, TValue>(m_DictArrList, m_arlLocalKeys);
                }
                else
                {
                    // Database mode builds no dictionaries: m_DictArrList and m_arlLocalKeys stay
                    // null, and the methods below branch on m_blPersist to use the table instead.
                    ADOX.Tables Tables = null;
                    string Query = "";                    

                    /// Create temporary database for storing leaf page objects to reduce complexity of code in case of heavyfiles
                    if (!m_appVariables.m_blIsDBCreated)
                    {
                        // The file is named after the reader's GUID inside the destination folder.
                        // This setup runs only for the first database-mode instance; later ones
                        // find m_blIsDBCreated set and skip it.
                        m_appVariables.DBPath = m_appVariables.m_strDestFolderPath + "\\" + m_appVariables.m_ReaderGuid + ".mdb";
                        ObjectHolder.m_objLogFile.Info("Path : "+m_appVariables.DBPath);
                        ADOX.CatalogClass dbCatalogClass = new ADOX.CatalogClass();

                        #region Create database from scratch and drop tables if exists
                        // A missing file is created. An existing one is attached to the catalog
                        // instead, so that the tables already in it can be listed and dropped
                        // below.
                        if (!File.Exists(m_appVariables.DBPath))
                        {
                            dbCatalogClass.Create("Provider = Microsoft.Jet.OLEDB.4.0;Data Source = " + m_appVariables.DBPath + ";Jet OLEDB:Engine Type = 5");
                        }
                        else
                        {
                            dbCatalogClass.ActiveConnection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + m_appVariables.DBPath + ";";
                        }
                        
                        #region Open schema
                        
                        // Connection
                        {
                            // A connection is opened only if none exists. It stays open in the
                            // shared object for Add and the searches to use.
                            if (m_appVariables.m_oleDbObjects.m_objConnection == null)
                            {
                                m_appVariables.m_oleDbObjects.m_objConnection = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + m_appVariables.DBPath + ";");
                                m_appVariables.m_oleDbObjects.m_objConnection.Open();
                                m_appVariables.IsConnected = true;
                            }
                        }

                        Tables = dbCatalogClass.Tables;
                        // Names starting with MSys are Jet system tables and are kept. Every other
                        // table already in the file is dropped, so the CREATE TABLE in Add meets
                        // no existing table.
                        for (int i = 0; i < Tables.Count; i++)
                        {
                            if (Tables[i].Name.ToString().StartsWith("MSys"))
                            {
                                continue;
                            }
                            Query = "DROP table " + Tables[i].Name.ToString();
                            m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand(Query, m_appVariables.m_oleDbObjects.m_objConnection);
                            m_appVariables.m_oleDbObjects.m_objCommand.ExecuteNonQuery();
                        }
        
                        #endregion connection to database to create tables  

                        m_appVariables.m_blIsDBCreated = true;
                        ObjectHolder.m_objLogFile.Info("Database created successfully");   
                        //Dropping out table write permission access in database
                        {
                            // The connection is reopened only when it is null and was never marked
                            // connected.
                            if ((m_appVariables.m_oleDbObjects.m_objConnection == null) && (!m_appVariables.IsConnected))
                            {
                                m_appVariables.m_oleDbObjects.m_objConnection = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + m_appVariables.DBPath + ";");
                                m_appVariables.m_oleDbObjects.m_objConnection.Open();
                            }
                            if (dbCatalogClass != null)
                            {
                                // A second pass over the catalog drops every table whose name is
                                // not one of the four listed system tables.
                                Tables = dbCatalogClass.Tables;

                                for (int i = 0; i < Tables.Count; i++)
                                {
                                    if (Tables[i].Name.ToString() != "MSysACEs")
                                    {
                                        if (Tables[i].Name.ToString() != "MSysObjects")
                                        {
                                            if (Tables[i].Name.ToString() != "MSysQueries")
                                            {
                                                if (Tables[i].Name.ToString() != "MSysRelationships")
                                                {
                                                    Query = "DROP table " + Tables[i].Name.ToString();
                                                    m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand(Query, m_appVariables.m_oleDbObjects.m_objConnection);
                                                    m_appVariables.m_oleDbObjects.m_objCommand.ExecuteNonQuery();
                                    
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (dbCatalogClass!=null)
                        {
                            // The ADOX catalog is a COM object, so it is released explicitly
                            // rather than left to the garbage collector.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(dbCatalogClass);
                        }
                        dbCatalogClass = null;
                        Tables = null;
                        Query = null;
                        m_appVariables.m_blIsDBCreated = true;
                        #endregion Create database from scratch and drop tables if exists

                    }
                }           
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message); ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                // The error is logged and then rethrown, so a failed setup stops construction
                // instead of returning an instance.
                throw;
            }
        }

        #endregion
        /// <summary>
        /// To establish connection to Database
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool createDBConnetion(ApplicationVariables m_appVariables)
        {
            // Static setup that rebuilds the connection objects. It tries to create the file at
            // DBPath, replaces m_oleDbObjects and opens a new connection, then drops every table
            // in the catalog with no filter on names. It returns true only when the connection
            // opened; a failed drop is logged but does not change the result.
            bool blReturn = false;
            try
            {

                ADOX.Tables Tables = null;
                string Query = "";
                #region Create database if not found

                ADOX.CatalogClass dbCatalogClass = new ADOX.CatalogClass();
                
                try
                {
                    // Any failure here, such as the file already existing, is swallowed, and the
                    // code goes on with whatever file is at DBPath.
                    dbCatalogClass.Create("Provider = Microsoft.Jet.OLEDB.4.0;Data Source = " + m_appVariables.DBPath + ";Jet OLEDB:Engine Type = 5");
                }
                catch (Exception ex){}
               
                #region Connection
                try
                {
                    // m_oleDbObjects is replaced before the connection is made, so the connection
                    // opened below belongs to the new object.
                    m_appVariables.m_oleDbObjects = new OleDbObjects();                         
                    if(m_appVariables.m_oleDbObjects.m_objConnection == null)
                    {
                        m_appVariables.m_oleDbObjects.m_objConnection = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + m_appVariables.DBPath + ";");
                        m_appVariables.m_oleDbObjects.m_objConnection.Open();
                        // IsConnected and the return value are set only after Open succeeds. The
                        // catch below clears both.
                        m_appVariables.IsConnected = true;
                        blReturn = true;
                    }
                }
                catch (Exception Ex)
                {
                    ObjectHolder.m_objLogFile.Error("Error in connection of database...");
                    ObjectHolder.m_objLogFile.Error(Ex.Message); ObjectHolder.m_objLogFile.Error(Ex.StackTrace);
                    m_appVariables.IsConnected = false;
                    blReturn = false;
                }
                #endregion Connection
                Tables = dbCatalogClass.Tables;
                // Each drop runs in its own try, so a table that cannot be dropped is logged and
                // the loop goes on to the next one.
                for (int i = 0; i < Tables.Count; i++)
                {
                    try
                    {
                        Query = "DROP table " + Tables[i].Name.ToString();
                        m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand(Query, m_appVariables.m_oleDbObjects.m_objConnection);
                        m_appVariables.m_oleDbObjects.m_objCommand.ExecuteNonQuery();
                    }
                    catch (Exception exAppTab)
                    {
                        ObjectHolder.m_objLogFile.Error("Error in deleting table : " + Tables[i].Name.ToString());
                        ObjectHolder.m_objLogFile.Error(exAppTab.Message); ObjectHolder.m_objLogFile.Error(exAppTab.StackTrace);
                    }
                }
                if (dbCatalogClass != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(dbCatalogClass);
                }
                dbCatalogClass = null; 
                #endregion Create database if not found

            }
            catch (Exception e)
            {
                ObjectHolder.m_objLogFile.Error(e.Message); ObjectHolder.m_objLogFile.Error(e.StackTrace);
                blReturn = false;
            }
            return blReturn;
        }
        #region [Method]
        /// <summary>
        /// Method to get value from dictionary
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="value">Value if key is found</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool TryGetValue(TKey key, out TValue value)
        {
            // Scans slots 0 through m_iCurrentDictInUse in order, skipping empty ones, and returns
            // the first hit. A key that Add placed in two slots yields the earlier slot's value.
            // In database mode m_DictArrList is null, so the lookup throws; the exception is
            // logged and the result is false with value at its default.
            bool blStatus = false;
            value = default(TValue);

            try
            {
                for (int iIndexInUse = 0; iIndexInUse <= m_iCurrentDictInUse; iIndexInUse++)
                {
                    // Empty slots are skipped, so the cost grows only with the number of filled
                    // slots.
                    if (m_DictArrList[iIndexInUse].Count > 0)
                    {
                        blStatus = m_DictArrList[iIndexInUse].TryGetValue(key, out value);
                        if (blStatus)
                        {
                            break;
                        }
                    }
                }
                   
            }
            catch (Exception Ex)
            {
                ObjectHolder.m_objLogFile.Info(Ex.Message); ObjectHolder.m_objLogFile.Info(Ex.StackTrace);
                return false;
            }

            return blStatus;
        }

        /// <summary>
        /// To check if key exists or not
        /// </summary>
        /// <param name="key">Key to be found</param>
        /// <returns>True Key Found False if not Found</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool ContainsKey(TKey key)
        {
            // In database mode this returns false without querying the table; only memory mode
            // looks the key up.
            TValue value = default(TValue);
            bool status = false;
            if (!m_appVariables.m_blPersist)
            {
                try
                {
                    status = TryGetValue(key, out value);
                }
                catch (Exception Ex)
                {
                    ObjectHolder.m_objLogFile.Info(Ex.Message); ObjectHolder.m_objLogFile.Info(Ex.StackTrace);
                    return false;
                }
            }
            return status;
        }

        /// <summary>
        /// To add into dictionary
        /// </summary>
        /// <param name="key">Key to be added</param>
        /// <param name="value">Value to be added</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool Add(int tabId, TKey key, TValue value)
        {
            // In memory mode the entry goes into the current slot's dictionary first and into its
            // key list only afterwards, so a key is listed only once the dictionary insert has
            // succeeded. In database mode the entry becomes a row of the table fixed by the first
            // call. Only a successful Add raises m_iTotalCount.
            bool status = false;

            try
            {
                if (!m_appVariables.m_blPersist)
                {
                    // Once the current slot holds MAX_LIMIT entries, the else branch opens the
                    // next slot. When all ten slots are used, the entry is dropped, logged as
                    // fatal, and false is returned.
                    if (m_DictArrList[m_iCurrentDictInUse].Count < MAX_LIMIT)
                    {                       
                        try
                        {
                            // Dictionary.Add throws on a duplicate key. That exception reaches the
                            // catch, is logged as a collection error, and returns false without
                            // touching the key list or the count.
                            m_DictArrList[m_iCurrentDictInUse].Add(key, value);
                            m_arlLocalKeys[m_iCurrentDictInUse].Add(key);
                            status = true;
                            
                        }
                        catch (Exception Ex)
                        {
                            new OutOfMemoryException();
                            // Only an OutOfMemoryException, matched by its full type name, moves
                            // to a fresh slot and retries the insert there. Example: if slot 2
                            // throws it, slot 3 is allocated, receives this entry, and takes all
                            // later Adds.
                            if (Ex.GetType().ToString().CompareTo("System.OutOfMemoryException") == 0)
                            {
                                if ((m_iCurrentDictInUse + 1) < g_iTotalCollectionCount)
                                {
                                    m_iCurrentDictInUse = m_iCurrentDictInUse + 1;
                                    m_DictArrList[m_iCurrentDictInUse] = new Dictionary<TKey, TValue>();
                                    m_arlLocalKeys[m_iCurrentDictInUse] = new ArrayList();
                                    m_DictArrList[m_iCurrentDictInUse].Add(key, value);
                                    m_arlLocalKeys[m_iCurrentDictInUse].Add(key);
                                    status = true;
                                    ObjectHolder.m_objLogFile.Fatal("New dictionary added. New count : " + m_iCurrentDictInUse.ToString());
                                }
                                else
                                {
                                    ObjectHolder.m_objLogFile.Fatal("last dictionary reached");
                                }
                            }
                            else
                            {
                                ObjectHolder.m_objLogFile.Error("Collection error");
                                ObjectHolder.m_objLogFile.Error(Ex.Message); ObjectHolder.m_objLogFile.Error(Ex.StackTrace);
                            }
                        }
                    }
                    else
                    {
                        // The duplicate check covers only the current slot. A key already held in
                        // an earlier slot can therefore be added again into the new one.
                        if ((m_iCurrentDictInUse + 1) < g_iTotalCollectionCount)
                        {
                            m_iCurrentDictInUse = m_iCurrentDictInUse + 1;
                            m_DictArrList[m_iCurrentDictInUse] = new Dictionary<TKey, TValue>();
                            m_arlLocalKeys[m_iCurrentDictInUse] = new ArrayList();
                            m_DictArrList[m_iCurrentDictInUse].Add(key, value);
                            m_arlLocalKeys[m_iCurrentDictInUse].Add(key);
                            status = true;
                            ObjectHolder.m_objLogFile.Fatal("New dictionary added. New count : " + m_iCurrentDictInUse.ToString());
                        }
                        else
                        {
                            ObjectHolder.m_objLogFile.Fatal("last dictionary reached");
                        }
                    }                    
                }
                else
                {
                    try
                    {
                        String sQuery = "";
                        int result = 0;
                        // The first call fixes TableId from tabId and creates the table. Later
                        // calls ignore tabId and insert into that same table.
                        if (!IsTableIdSet)
                        {
                            try
                            {
                                TableId = tabId;
                                IsTableIdSet = true;
                                
                                // The table is named by the number alone. LocalKey holds
                                // key.ToString() and PageNumber holds the value.
                                sQuery = "create table " + TableId + "(LocalKey varchar,PageNumber int)";
                                result = -1;

                                m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand(sQuery,m_appVariables.m_oleDbObjects.m_objConnection);
                                result = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteNonQuery();

                                // The id is also recorded in the shared m_arlTables list.
                                m_appVariables.m_arlTables.Add(TableId);

                            }
                            catch (Exception e)
                            {
                                // If CREATE TABLE fails, for example because a table of that name
                                // exists, the table is adopted anyway and this first record is
                                // inserted here. Status then becomes true, so the insert below is
                                // skipped and the record is written once.
                                TableId = tabId;
                                IsTableIdSet = true;
                                m_appVariables.m_arlTables.Add(TableId);
                                sQuery = "insert into " + TableId + " values(?,?)";
                                result = -1;
                                m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand(sQuery, m_appVariables.m_oleDbObjects.m_objConnection);
                                // OleDb binds ? placeholders by position, so the key must be added
                                // before the value. The parameter names play no part in matching.
                                m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@LocalKey", key.ToString());
                                m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@PageNumber", value);
                                result = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteNonQuery();

                                status = true;
                                if(result!=1)
                                {
                                    ObjectHolder.m_objLogFile.Info("Error in inserting record :");
                                    ObjectHolder.m_objLogFile.Info("Table : " + TableId.ToString() + "\tkey : " + key.ToString() + "\tvalue : " + value.ToString());
                                }
                            }
                        }
                        // Runs when the table was just created or was fixed by an earlier call;
                        // status false here means nothing has been inserted yet.
                        if (!status)
                        {
                        sQuery = "insert into " + TableId + " values(?,?)";
                        result = -1;
                        m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand(sQuery, m_appVariables.m_oleDbObjects.m_objConnection);
                        m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@LocalKey", key.ToString());
                        m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@PageNumber", value);
                        result = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteNonQuery();

                        status = true;
                        // A row count other than one is only logged; the Add still counts as a
                        // success.
                        if (result != 1)
                        {
                            ObjectHolder.m_objLogFile.Info("Error in inserting record :");
                                    ObjectHolder.m_objLogFile.Info("Table : " + TableId.ToString() + "\tkey : " + key.ToString() + "\tvalue : " + value.ToString());
                        }
                        }
                        
                    }
                    catch (Exception ex)
                    {
                        // A failing insert is logged here. The call returns false only if status
                        // was not already set before the failure.
                        ObjectHolder.m_objLogFile.Info(ex.Message); ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                    }
                }
            }
            catch (Exception Ex)
            {
                status = false;
                ObjectHolder.m_objLogFile.Info(Ex.Message); ObjectHolder.m_objLogFile.Info(Ex.StackTrace);
            }
            if (status)
            {
                m_iTotalCount++;
            }
            return status;
        }
        /// <summary>
        /// To sort the local key lists of all dictionaries in use
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void SortAllArrayLists()
        {
            // Only memory mode has key lists. Each list is sorted in place with ArrayList's
            // default comparer, which SearchKey's binary search needs. The dictionaries themselves
            // are unaffected. A list goes out of order again if Add appends to it after sorting.
            if (m_appVariables.m_blPersist)
            {
                return;
            }
            int intDict = 0;
            try
            {
                for (intDict = 0; intDict <= m_iCurrentDictInUse; intDict++)
                {
                    // A raised stop event leaves the remaining lists unsorted.
                    if (m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    m_arlLocalKeys[intDict].Sort();
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Info(ex.Message); ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
        }

        /// <summary>
        /// To search the leaf page records nearest to the search key
        /// </summary>
        /// <param name="key">Search Key</param>
        /// <param name="value1">Value of the found record</param>
        /// <param name="value2">Value of the previous record</param>
        /// <returns>True if the record is found in memory</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool Search(TKey key, out TValue value1, out TValue value2)
        {
            // In memory mode, an exact key in the current slot is returned at once in value1, with
            // true. Otherwise each slot's sorted key list is binary-searched, and the loop stops
            // at a slot holding the exact key or at the last slot in use. value1 then gets the
            // first key not below the search key and value2 the key before it. Only when the
            // search key is above every key is the result true; the in-range case fills the
            // outputs but returns false.
            value1 = default(TValue);
            value2 = default(TValue);
            bool blResult = false;

            int iIndex = 0;
            int intDict = 0;
            if (!m_appVariables.m_blPersist)
            {
                try
                {
                    if (m_DictArrList[m_iCurrentDictInUse].ContainsKey(key))
                    {
                        value1 = m_DictArrList[m_iCurrentDictInUse][key];
                        blResult = true;
                        return blResult;
                    }

                    /// Search through all dictionaries in list for searching record in Leaf Page
                    for (intDict = 0; intDict <= m_iCurrentDictInUse; intDict++)
                    {
                        if (m_appVariables.isStopEventRaised)
                        {
                            break;
                        }
                        // The high bound is Count, not Count-1, so SearchKey can return Count to
                        // mean that every key in the list is below the search key.
                        iIndex = SearchKey(0, m_arlLocalKeys[intDict].Count, m_arlLocalKeys[intDict], key);
                        if (iIndex != -1 && (m_DictArrList[intDict].ContainsKey(key) || intDict == m_iCurrentDictInUse))
                        {                            
                            break;
                        }
                    }

                    // Example: sorted keys 0A, 1F, 2C map to 100, 200, 300. A search for 20 gets
                    // index 2, so value1 = 300 and value2 = 200. A search for 30 gets index 3,
                    // equal to Count, so it gets the same values and returns true.
                    if (iIndex != -1)
                    {
                        /// If the search index is equal to the last dictionary index then Record is in Last record of the specified
                        /// dictionary index
                        if (iIndex == m_arlLocalKeys[intDict].Count)
                        {
                            // With a single key only value1 is set. With an empty list both
                            // outputs stay default, yet true is still returned.
                            if ((iIndex - 1) >= 0)
                            {
                                key = (TKey)m_arlLocalKeys[intDict][iIndex - 1];
                                value1 = m_DictArrList[intDict][key];
                            }

                            if ((iIndex - 2) >= 0)
                            {
                                key = (TKey)m_arlLocalKeys[intDict][iIndex - 2];
                                value2 = m_DictArrList[intDict][key];
                            }

                            blResult = true;
                            return blResult;
                        }
                        else
                        {
                            // The value at the index belongs to the first key not below the search
                            // key; at index zero there is no earlier key, so value2 stays default.
                            key = (TKey)m_arlLocalKeys[intDict][iIndex];
                            value1 = m_DictArrList[intDict][key];

                            /// if index is equal to Zero then record is Already at pos 1 of dictionary
                            if ((iIndex - 1) >= 0)
                            {
                                key = (TKey)m_arlLocalKeys[intDict][iIndex - 1];
                                value2 = m_DictArrList[intDict][key];
                            }
                        }
                    }
                    else
                    {
                        ObjectHolder.m_objLogFile.Info("Wrong Index from Arraylist, SearchKey fail");
                    }
                }
                catch (Exception Ex)
                {
                    ObjectHolder.m_objLogFile.Info(Ex.Message); ObjectHolder.m_objLogFile.Info(Ex.StackTrace);
                }
            }
            else
            {
                #region Database Search
                // Database mode loads the whole table on every call. It builds a dictionary from
                // each LocalKey, parsed as hexadecimal, to its PageNumber, and a list of the raw
                // key strings. This branch returns false on every path, leaving the results only
                // in the out values.
                String query = "";
                try
                {
                    try
                    {
                        ArrayList alTableData = new ArrayList();
                        Dictionary<Oyster.Math.IntX, TValue> dict = new Dictionary<Oyster.Math.IntX, TValue>();

                        try
                        {
                            if (m_appVariables.isStopEventRaised)
                            {
                                return false;
                            }
                            query = "select * from " + TableId;

                            m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand(query, m_appVariables.m_oleDbObjects.m_objConnection);
                            OleDbDataAdapter da = new OleDbDataAdapter(m_appVariables.m_oleDbObjects.m_objCommand);
                            OleDbDataReader dr = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteReader();

                            while (dr.Read())
                            {
                                if (m_appVariables.isStopEventRaised)
                                {
                                    break;
                                }
                                // Keys are compared by numeric value. Strings such as 0A and 00A
                                // parse to the same number, so only the first row's value is kept,
                                // although both strings go into the key list.
                                if (!dict.ContainsKey(Oyster.Math.IntX.Parse(dr.GetValue(0).ToString(), 16)))
                                {
                                    dict.Add(Oyster.Math.IntX.Parse(dr.GetValue(0).ToString(), 16), (TValue)dr.GetValue(1));
                                }
                                alTableData.Add(dr.GetValue(0));
                            }
                            dr.Close();
                            // CustomComparer sets the list order, and SearchKey's binary search
                            // depends on that order.
                            alTableData.Sort(new CustomComparer());

                            // Here the high bound is Count-1, so the index never points past the
                            // end. An empty table makes the bounds 0 and -1; the key reads then
                            // fail, the exception is logged, and both outputs stay default.
                            int index = SearchKey(0, alTableData.Count - 1, alTableData, key);
                            String key1 = "";
                            String key2 = "";
                            // key1 is the key before the index and key2 the key at it, or key1
                            // alone when the index is 0, which is the reverse of memory mode's
                            // order. Example: with keys sorted as 0A, 1F, 2C, a search for 20
                            // gives index 2, so key1 = 1F and key2 = 2C.
                            if (index == 0)
                            {
                                key1 = (String)alTableData[index];
                            }
                            else
                            {
                                key1 = (String)alTableData[index - 1];
                                key2 = (String)alTableData[index];
                            }
                            if (m_appVariables.isStopEventRaised)
                            {
                                return false;
                            }
                            // A second pass over the table matches raw key strings against key1
                            // and key2. Their values are then taken from the dictionary built in
                            // the first pass.
                            query = "select * from " + TableId;

                            m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand(query, m_appVariables.m_oleDbObjects.m_objConnection);
                            new OleDbDataAdapter(m_appVariables.m_oleDbObjects.m_objCommand);
                            dr = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteReader();
                            String temp = "";
                            while (dr.Read())
                            {
                                if (m_appVariables.isStopEventRaised)
                                {
                                    break;
                                }
                                temp = dr.GetValue(0).ToString();
                                if (temp.Equals(key1))
                                {
                                    dict.TryGetValue(Oyster.Math.IntX.Parse(key1, 16), out value1);
                                }

                                if (temp.Equals(key2))
                                {
                                    dict.TryGetValue(Oyster.Math.IntX.Parse(key2, 16), out value2);
                                }
                            }
                            dr.Close();
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Info(ex.Message); ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                        }
                    }
                    catch (Exception ex)
                    {
                        ObjectHolder.m_objLogFile.Info(ex.Message); ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                    }
                    #endregion
                }
                catch (Exception Ex)
                {
                    ObjectHolder.m_objLogFile.Info(Ex.Message); ObjectHolder.m_objLogFile.Info(Ex.StackTrace);
                }
                
            }
            return blResult;
        }
        /// <summary>
        /// Modified to incorporate New Key and get latest leaf pages
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private int SearchKey(int p_intLow, int p_intHigh, ArrayList p_arlKeys, TKey p_Key)
        {
            // Recursive lower-bound binary search from p_intLow to p_intHigh. The search key and
            // each probed entry are turned into strings and parsed as hexadecimal integers, and
            // the range narrows until one index is left. It returns the first index whose key is
            // not below the search key, or p_intHigh if none is. It returns -1 on the stop event
            // or when an entry fails to parse. The list must be sorted ascending by that numeric
            // value.
            int intPageNo = -1;
            string strKey = p_Key.ToString();
            // This parse runs outside the try, so a search key that is not valid hexadecimal
            // throws to the caller instead of producing -1.
            Oyster.Math.IntX TempKey = Oyster.Math.IntX.Parse(strKey, 16);
            try
            {
                if (m_appVariables.isStopEventRaised)
                {
                    return intPageNo;
                }
                // When one index is left it is the answer. Each step halves the range, so
                // recursion stays near log2 of the length, about 25 levels for 20,000,000 keys.
                if (p_intLow == p_intHigh)
                {
                    return p_intLow;
                }
                
                else
                {
                    // Example: keys 0A, 1F, 2C with low 0 and high 3, searching for 20. Index 1
                    // holds 1F, below 20, so low becomes 2. Index 2 holds 2C, not below 20, so
                    // high becomes 2, and 2 is returned.
                    if ((Oyster.Math.IntX.Parse(p_arlKeys[p_intLow + (p_intHigh - p_intLow) / 2].ToString(),16)) >= TempKey)
                    {
                        p_intHigh = p_intLow + (p_intHigh - p_intLow) / 2;
                    }
                    else
                    {
                        p_intLow = p_intLow + (p_intHigh - p_intLow) / 2 + 1;
                    }
                    return SearchKey(p_intLow, p_intHigh, p_arlKeys, p_Key);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Info(ex.Message); ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
            return intPageNo;
        }

        /// <summary>
        /// To get all leaf page numbers stored in the temporary database
        /// </summary>
        /// <returns>List of leaf page numbers</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public ArrayList GetAllLeafPages()
        {
            // Reads the PageNumber column of every row in the table fixed by the first Add, in the
            // order the reader returns the rows. It therefore covers database mode only;
            // memory-mode entries never appear. A raised stop event or any exception ends the
            // read, and the partial list is returned.
            ArrayList alLeafPages = new ArrayList();
            OleDbDataReader dr;
            String query="";
            try
            {
                if (m_appVariables.isStopEventRaised)
                {
                    return alLeafPages;
                }                                                    
                query = "select * from " + TableId;
                m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand(query, m_appVariables.m_oleDbObjects.m_objConnection);
                OleDbDataAdapter da = new OleDbDataAdapter(m_appVariables.m_oleDbObjects.m_objCommand);
                dr = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteReader();
                while (dr.Read())
                {
                    if (m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    alLeafPages.Add(dr.GetValue(1));
                }
                dr.Close();
            }
            catch (Exception Ex)
            {
                ObjectHolder.m_objLogFile.Info(Ex.Message); ObjectHolder.m_objLogFile.Info(Ex.StackTrace);
            }

            return alLeafPages;

        }

        /// <summary>
        /// Has an empty body, so calling it changes nothing.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void CloseCollection()
        {
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool SearchTest(TKey key, out TValue value1, out TValue value2, out TValue value3)
        {
            // Variant of Search that also returns the key after the found one. In memory mode it
            // stops at the first slot whose search did not fail and makes no exact-match or
            // stop-event check. value1 is the entry at the index, value2 the one before it and
            // value3 the one after it. The result is false on every path in both modes, so callers
            // must judge success from the out values.
            value1 = default(TValue);
            value2 = default(TValue);
            value3 = default(TValue);

            bool blResult = false;

            int iIndex = 0;
            int intDict = 0;
            if (!m_appVariables.m_blPersist)
            {
                try
                {
                    /// Search through all dictionaries in list for searching record in Leaf Page
                    for (intDict = 0; intDict <= m_iCurrentDictInUse; intDict++)
                    {
                        iIndex = SearchKey(0, m_arlLocalKeys[intDict].Count, m_arlLocalKeys[intDict], key);
                        if (iIndex != -1)
                        {
                            break;
                        }
                    }

                    // An index equal to Count is pulled back to the last key. Example: keys 0A,
                    // 1F, 2C and a search for 30 give index 3, which becomes 2, so value1 and
                    // value2 come from 2C and 1F and value3 stays default. An empty first slot
                    // gives index 0, which becomes -1 and is logged.
                    if (iIndex != -1 && iIndex == m_arlLocalKeys[intDict].Count)
                    {
                        iIndex = iIndex - 1;
                    }
                    if (iIndex != -1)
                    {
                        key = (TKey)m_arlLocalKeys[intDict][iIndex];
                        value1 = m_DictArrList[intDict][key];

                        /// if index is equal to Zero then record is Already at pos 1 of dictionary
                        if ((iIndex - 1) >= 0)
                        {
                            key = (TKey)m_arlLocalKeys[intDict][iIndex - 1];
                            value2 = m_DictArrList[intDict][key];
                        }

                        // value3 is read only when a key exists after the index, so at the last
                        // key it stays default.
                        if ((iIndex + 1) <= (m_arlLocalKeys[intDict].Count - 1))
                        {
                            key = (TKey)m_arlLocalKeys[intDict][iIndex + 1];
                            value3 = m_DictArrList[intDict][key];
                        }

                    }
                    else
                    {
                        ObjectHolder.m_objLogFile.Info("Wrong Index from Arraylist, SearchKey fail");
                    }
                }
                catch (Exception Ex)
                {
                    ObjectHolder.m_objLogFile.Info(Ex.Message); ObjectHolder.m_objLogFile.Info(Ex.StackTrace);
                }
            }
            else
            {
                #region Database Search
                // Mirrors Search's database branch without its stop-event checks, and never sets
                // value3.
                String query = "";
                try
                {
                    try
                    {
                        ArrayList alTableData = new ArrayList();
                        Dictionary<Oyster.Math.IntX, TValue> dict = new Dictionary<Oyster.Math.IntX, TValue>();

                        try
                        {
                            query = "select * from " + TableId;

                            m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand(query, m_appVariables.m_oleDbObjects.m_objConnection);
                            OleDbDataAdapter da = new OleDbDataAdapter(m_appVariables.m_oleDbObjects.m_objCommand);
                            OleDbDataReader dr = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteReader();

                            while (dr.Read())
                            {
                                if (!dict.ContainsKey(Oyster.Math.IntX.Parse(dr.GetValue(0).ToString(), 16)))
                                {
                                    dict.Add(Oyster.Math.IntX.Parse(dr.GetValue(0).ToString(), 16), (TValue)dr.GetValue(1));
                                }
                                alTableData.Add(dr.GetValue(0));
                            }
                            dr.Close();
                            alTableData.Sort(new CustomComparer());

                            int index = SearchKey(0, alTableData.Count - 1, alTableData, key);
                            String key1 = "";
                            String key2 = "";
                            if (index == 0)
                            {
                                key1 = (String)alTableData[index];
                            }
                            else
                            {
                                key1 = (String)alTableData[index - 1];
                                key2 = (String)alTableData[index];
                            }

                            query = "select * from " + TableId;

                            m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand(query, m_appVariables.m_oleDbObjects.m_objConnection);
                            new OleDbDataAdapter(m_appVariables.m_oleDbObjects.m_objCommand);
                            dr = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteReader();

                            String temp = "";
                            while (dr.Read())
                            {
                                temp = dr.GetValue(0).ToString();
                                if (temp.Equals(key1))
                                {
                                    dict.TryGetValue(Oyster.Math.IntX.Parse(key1, 16), out value1);
                                }

                                if (temp.Equals(key2))
                                {
                                    dict.TryGetValue(Oyster.Math.IntX.Parse(key2, 16), out value2);
                                }
                            }
                            dr.Close();
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Info(ex.Message); ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                        }
                    }
                    catch (Exception ex)
                    {
                        ObjectHolder.m_objLogFile.Info(ex.Message); ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                    }
                    #endregion
                }
                catch (Exception Ex)
                {
                    ObjectHolder.m_objLogFile.Info(Ex.Message); ObjectHolder.m_objLogFile.Info(Ex.StackTrace);
                }
                
            }
            return blResult;
        }

        /// <summary>
        /// To Get Enumerator to for dictionary object
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public PrinoVexDictEnum<TKey, TValue> GetEnumerator()
        {

            // Returns the single enumerator built by the constructor, not a new one; in database
            // mode this is null.
            return m_SysIEnum;
        }

        /// <summary>
        /// Clear Infomartion from Dictionary
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            // Delegates to the enumerator, then zeroes Count. In database mode m_SysIEnum is null,
            // so the call throws inside the try and is logged; Count keeps its value and the table
            // is not touched.
            try
            {
                m_SysIEnum.Clear();
                m_iTotalCount = 0;
            }
            catch (Exception Ex)
            {
                ObjectHolder.m_objLogFile.Info(Ex.Message); ObjectHolder.m_objLogFile.Info(Ex.StackTrace);
            }
        }

        /// <summary>
        /// To Remove Item from Dictionary
        /// </summary>
        /// <param name="key">Key to be Removed</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool Remove(TKey key)
        {
            // Count drops only when the enumerator reports a removal, and never below zero. In
            // database mode m_SysIEnum is null, so the call is logged and returns false.
            bool blResult = false;
            try
            {
                blResult = m_SysIEnum.Remove(key);
                if (blResult)
                {
                    if (m_iTotalCount > 0)
                    {
                        m_iTotalCount--;
                    }
                }
            }
            catch (Exception Ex)
            {
                ObjectHolder.m_objLogFile.Info(Ex.Message); ObjectHolder.m_objLogFile.Info(Ex.StackTrace);
                return false;
            }
            return blResult;
        }
        #endregion [Methods]
    }
}
