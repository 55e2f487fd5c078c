/*
 * Stores key/value pairs across an array of ordinary Dictionary instances, filling each one up to
 * 20,000,000 entries before moving to the next, and keeps its own running count. Lookups and
 * removals scan the dictionaries in array order and stop at the first match. The constructor
 * builds one PrinoVexDictEnum over the same array, and the store uses it both for iteration and
 * for Clear and Remove, so both objects always see the same data. Failures are caught, written to
 * a shared ExceptionLogger and turned into false or default results instead of being thrown.
 * MailItemType lists the item kinds with fixed integer values.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Logger;

namespace TORTEZA.SysReader2Helper
{
    /// <summary>
    /// Dictionary Data Structure to store BTree structure.
    /// Will be faster to store and retrive when number of objects are too many.
    /// </summary>
    [Serializable]
    public class LeafNodeDictionary<TKey, TValue>
    {
        /// <summary>
        /// Static, so every instance of the same closed generic type writes to one logger; each log
        /// call passes CLASS_NAME and METHOD_NAME to tag the entry.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("TORTEZA.OLMReader");

        /// <summary>
        /// Static, so one value is shared by all instances with the same TKey and TValue; every
        /// constructor overwrites it and uses it to size the new array.
        /// </summary>
        internal static int g_iNoOfDicts = 5;
        /// <summary>
        /// Inner dictionaries in fill order; the same array reference goes to m_SysIEnum, so both
        /// objects read and change the same data.
        /// </summary>
        internal Dictionary<TKey, TValue>[] m_DictArrList;
        /// <summary>
        /// TryGetValue, Add, Remove and Clear lock on this object.
        /// </summary>
        private object lockObject;
        // Max elements in dictionary
        private static int MAX_LIMIT = 20000000;
        /// <summary>
        /// Kept by hand in Add, Remove and Clear rather than summed from the dictionaries, so Count
        /// reflects only what those methods recorded.
        /// </summary>
        internal int m_iTotalCount;

        private PrinoVexDictEnum<TKey, TValue> m_SysIEnum = null;

        //For tracking exceptions
        public string CLASS_NAME = "LeafNodeDictionary";
        /// <summary>
        /// Set at the start of each method so the catch blocks log which method failed; a nested
        /// call, such as ContainsKey calling TryGetValue, leaves the inner method's name here.
        /// </summary>
        public string METHOD_NAME = string.Empty;

        /// <summary>
        /// Number of elements added to the dictionary
        /// </summary>
        public int Count
        {
            get
            {
                return m_iTotalCount;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LeafNodeDictionary()
        {
            METHOD_NAME = "LeafNodeDictionary";
            m_iTotalCount = 0;
            g_iNoOfDicts = 5;
            // With 5 dictionaries and MAX_LIMIT at 20,000,000, Add finds no dictionary with room
            // after 100,000,000 entries.
            m_DictArrList = new Dictionary<TKey, TValue>[g_iNoOfDicts];
            for (int iCount = 0; iCount < g_iNoOfDicts; iCount++)
            {
                m_DictArrList[iCount] = new Dictionary<TKey, TValue>();
            }

            m_SysIEnum = new PrinoVexDictEnum<TKey, TValue>(m_DictArrList);
            lockObject = new Object();
        }

        /// <summary>
        /// Constructor with the number of inner dictionaries
        /// </summary>
        /// <param name="p_iDictArraySize">Number of inner dictionaries; 5 is used when not positive</param>
        public LeafNodeDictionary(int p_iDictArraySize)
        {
            METHOD_NAME = "LeafNodeDictionary";
            m_iTotalCount = 0;
            // Zero or negative sizes fall back to 5, so the array always has at least one
            // dictionary.
            if(p_iDictArraySize > 0)
            {
                g_iNoOfDicts = p_iDictArraySize;
            }
            else
            {
                g_iNoOfDicts = 5;
            }
            m_DictArrList = new Dictionary<TKey, TValue>[g_iNoOfDicts];

            for (int iCount = 0; iCount < g_iNoOfDicts; iCount++)
            {
                m_DictArrList[iCount] = new Dictionary<TKey, TValue>();
            }
            m_SysIEnum = new PrinoVexDictEnum<TKey, TValue>(this.m_DictArrList);
            lockObject = new Object();
        }

        /// <summary>
        /// Value overridden Indexes
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public TValue this[TKey key]
        {
            get
            {
                // Unlike Dictionary's indexer, a missing key gives default(TValue) instead of
                // throwing, so only TryGetValue can tell a missing key from a stored default
                // value.
                TValue value = default(TValue);
                TryGetValue(key, out value);
                return value;
            }
        }
        /// <summary>
        /// Gets the value stored for the given key
        /// </summary>
        /// <param name="key">key to be searched</param>
        /// <param name="value">value found, default otherwise</param>
        /// <returns>true if found, false otherwise</returns>
        public bool TryGetValue(TKey key, out TValue value)
        {
            METHOD_NAME = "TryGetValue";
            bool bRes = false;
            value = default(TValue);
            
            int iCounter = 0;

            try
            {
                lock (lockObject)
                {
                    for (iCounter = 0; iCounter < m_DictArrList.Length; iCounter++)
                    {
                        // Empty dictionaries are skipped, so a null key reaches
                        // Dictionary.TryGetValue, which throws ArgumentNullException into the
                        // catch, only when some dictionary holds data.
                        if (m_DictArrList[iCounter].Count > 0)
                        {
                            // On a miss Dictionary.TryGetValue sets value to default, so value
                            // ends as default(TValue) when no dictionary has the key; the first
                            // dictionary holding the key wins.
                            bRes = m_DictArrList[iCounter].TryGetValue(key, out value);
                            if (bRes)
                            {
                                break;
                            }
                        }
                    }
                }
                return bRes;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Checks if given key is present in dictionary
        /// </summary>
        /// <param name="key">key to be searched</param>
        /// <returns>true if found, false otherwise</returns>
        public bool ContainsKey(TKey key)
        {
            METHOD_NAME = "ContainsKey";
            TValue value = default(TValue);
            bool bRes = false;
            try
            {
                // TryGetValue catches its own exceptions, so this catch is seldom reached; the
                // found value is discarded.
                bRes = TryGetValue(key, out value);
                return bRes;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Adds a new element to dictionary
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="value">Value</param>
        public void Add(TKey key, TValue value)
        {
            try
            {
                METHOD_NAME = "Add";
                int iCounter = 0;

                lock (lockObject)
                {
                    // A key already held by any of the dictionaries, full or not, ends the add
                    // with ArgumentException, which skips the count increment and is logged by the
                    // outer catch.
                    if (ContainsKey(key))
                    {
                        throw new ArgumentException("An item with the same key has already been added.");
                    }
                    for (iCounter = 0; iCounter < m_DictArrList.Length; iCounter++)
                    {
                        // The first dictionary with fewer than MAX_LIMIT entries takes the pair;
                        // once dictionary 0 holds 20,000,000 entries, the next key goes to
                        // dictionary 1. If every dictionary is full, the loop ends without adding
                        // or counting anything.
                        if (m_DictArrList[iCounter].Count < MAX_LIMIT)
                        {
                            try
                            {
                                m_DictArrList[iCounter].Add(key, value);
                            }
                            catch (OutOfMemoryException)
                            {
                                // After an out-of-memory failure, a collection is forced and the
                                // pair is tried once more in the next dictionary, if one exists.
                                System.GC.Collect();
                                if ((m_DictArrList.Length - iCounter) > 1)
                                {
                                    iCounter++;
                                    m_DictArrList[iCounter].Add(key, value);
                                }
                                else
                                {
                                    m_objLogFile.LogDebug("Fatal:last dictionary reached");
                                    break;
                                }
                            }
                            // The break stops the loop, so a pair is stored in one dictionary
                            // only.
                            m_iTotalCount++;
                            break;
                        }
                    }

                }
                
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the custom iterator that walks all inner dictionaries one after another
        /// </summary>
        /// <returns>Iterator over all elements</returns>
        public PrinoVexDictEnum<TKey, TValue> GetEnumerator()
        {            
                // Every call returns the same enumerator, reset here so each walk starts at the
                // first dictionary. foreach accepts it because it exposes MoveNext and Current.
                m_SysIEnum.Reset();
                return m_SysIEnum;
        }

        /// <summary>
        /// Empty out the dictionary element
        /// </summary>
        public void Clear()
        {
            METHOD_NAME = "Clear";
            try
            {
                // Clears the inner dictionaries through the iterator, which holds the same array,
                // then zeroes the counter.
                lock (lockObject)
                {
                    m_SysIEnum.Clear();
                    m_iTotalCount = 0;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.StackTrace);
            }
        }

        /// <summary>
        /// This function removes the dictionary element from the list
        /// </summary>
        /// <param name="key">key to be removed</param>
        /// <returns>Returns true on element exists else returns false</returns>
        public bool Remove(TKey key)
        {
            METHOD_NAME = "Remove";
            bool bResult = false;
            try
            {
                lock (lockObject)
                {
                    bResult = m_SysIEnum.Remove(key);
                    // The count drops only when a pair was actually removed, and the check keeps it
                    // from going below zero.
                    if (bResult && m_iTotalCount > 0)
                    {
                        m_iTotalCount--;
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.StackTrace);
                return false;
            }
            return bResult;   
        }
    }

    /// <summary>
    /// Custom Iterator class that will traverse all inner dictionaries as if they were a single list
    /// </summary>
    [Serializable]
    public class PrinoVexDictEnum<TKey, TValue> : IEnumerator
    {
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("TORTEZA.OLMReader");
        /// <summary>
        /// Same array reference as the owning LeafNodeDictionary, so adds, removes and clears made
        /// there show up here.
        /// </summary>
        internal Dictionary<TKey, TValue>[] m_DictArrList;
        /// <summary>
        /// Enumerator of the dictionary being walked; it is null until the first MoveNext or Reset.
        /// </summary>
        internal IEnumerator<KeyValuePair<TKey, TValue>> m_IEnum;
        internal int m_iCurrentdict;

        /// <summary>
        /// Last pair produced by a successful MoveNext; it holds the default pair before that.
        /// </summary>
        private KeyValuePair<TKey, TValue> m_CurrentElement;

        //For tracking exceptions
        public string CLASS_NAME = "PrinoVexDictEnum";
        public string METHOD_NAME = string.Empty;

        public PrinoVexDictEnum(Dictionary<TKey, TValue>[] p_dictArray)
        {
            m_DictArrList = p_dictArray;
            m_iCurrentdict = 0;
        }

        /// <summary>
        /// Current key value pair
        /// </summary>
        public object Current
        {
            get
            {
                // Returned as object, so the KeyValuePair is boxed and callers must cast it back.
                return m_CurrentElement;
            }
        }
        
        /// <summary>
        /// Moves to the next element, continuing in the next dictionary when the current one is finished
        /// </summary>
        public bool MoveNext()
        {
            METHOD_NAME = "MoveNext";
            bool isMoveNext = false;
            try
            {
                // Creates the enumerator lazily on the first call. With an empty array m_IEnum
                // stays null, and the call below throws NullReferenceException, which is logged
                // and gives false.
                if (m_IEnum == null && m_DictArrList.Length > 0)
                {
                    m_IEnum = m_DictArrList[m_iCurrentdict].GetEnumerator();
                }

                // A Dictionary enumerator throws InvalidOperationException if its dictionary
                // changed after it was created; the catch then ends the walk with false.
                isMoveNext = m_IEnum.MoveNext();
                // While the current dictionary is used up and another follows, the iterator
                // switches to the next index and tries that dictionary's first element in the
                // same call, so empty dictionaries are passed over; with 5 dictionaries and
                // m_iCurrentdict at 4, the difference is 1, so false is returned.
                while (!isMoveNext && (m_DictArrList.Length - m_iCurrentdict) > 1)
                {
                    m_IEnum = m_DictArrList[++m_iCurrentdict].GetEnumerator();
                    isMoveNext = m_IEnum.MoveNext();
                }
                
                if (isMoveNext)
                {
                    // Current changes only on success, so after the walk ends it still holds the
                    // last pair.
                    m_CurrentElement = m_IEnum.Current;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.StackTrace);
            }
            return isMoveNext;
        }

        /// <summary>
        /// Resets the iterator to the first dictionary
        /// </summary>
        public void Reset()
        {
            METHOD_NAME = "Reset";
            try
            {
                for (int iCounter = 0; iCounter < m_DictArrList.Length; iCounter++)
                {
                    if(m_DictArrList[iCounter].Count > 0)
                    {
                        m_IEnum = m_DictArrList[iCounter].GetEnumerator();
                        m_IEnum.Reset();
                    }
                }
                // Leaves m_IEnum on a fresh enumerator of dictionary 0 so the next MoveNext starts
                // there; m_iCurrentdict is set back to 0.
                if (m_DictArrList.Length > 0)
                {
                    m_IEnum = m_DictArrList[0].GetEnumerator();
                    m_iCurrentdict = 0;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.StackTrace);
            }
        }
        // Clear the entry in the dictionary
        public void Clear()
        {
            METHOD_NAME = "Clear";
            try
            {
                // Because the array is shared, this empties the owning store too; the owner resets
                // its own count.
                for (int iCounter = 0; iCounter < m_DictArrList.Length; iCounter++)
                {
                    m_DictArrList[iCounter].Clear();
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.StackTrace);
            }

        }

        // Remove the key & corresponding value from the list.
        public bool Remove(TKey key)
        {
            METHOD_NAME = "Remove";
            bool bResult = false;
            try
            {
                for (int iCounter = 0; iCounter < m_DictArrList.Length; iCounter++)
                {
                    // Stops at the first dictionary that held the key; a null key makes
                    // Dictionary.Remove throw ArgumentNullException, which is logged and gives
                    // false.
                    bResult = m_DictArrList[iCounter].Remove(key);
                    if (bResult)
                    {
                        break;
                    }
                }             
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex.StackTrace);
                return false;
            }
            return bResult;
        }

    }
    /// <summary>
    /// Mail Item Type.
    /// </summary>
    [Serializable]
    public enum MailItemType
    {
        /// <summary>
        /// Explicit numbers fix each kind's integer value, and Invalid is 0, so a MailItemType left
        /// at its default reads as Invalid.
        /// </summary>
        Invalid = 0,

        Contact = 1,

        Appointment = 2,

        DistList = 3,

        Note = 4,

        StickyNote = 5,

        Task = 6,

        MessageManager = 7,

        MicrosoftMigrationStatus = 8,

        RuleOrganizer = 9,

        RuleMessage = 10,

        ExtendedRuleMessage = 11,

        ConfigurationRssRule = 12,

        Journal = 13,

        // The names the readers pass for the same kinds (mail is Note, as in IPMClassType).
        MAIL = Note, TORTEZA_MAIL = Note,
        TASK = Task, TASKITEM = Task, TORTEZA_TASK = Task,
        CALENDAR = Appointment, CALENDARITEM = Appointment, TORTEZA_APPOINTMENTITEM = Appointment,
        CONTACT = Contact
    }
}
