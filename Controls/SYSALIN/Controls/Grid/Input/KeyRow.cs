/*
 * Holds the ordered, growable list of Key objects that make up one row; the constructor starts it
 * empty.
 */
using System;
using System.Collections.Generic;

namespace SYSALIN.Controls.Grid.Input
{
    /// <summary>
    /// Denotes the row
    /// </summary>
    public class KeyRow
    {
        private List<Key> keys = null;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public KeyRow()
        {
            this.keys = new List<Key>();
        }

        /// <summary>
        /// Gets the keys defined in the row
        /// </summary>
        public List<Key> Keys
        {
            // Returns the live list, so changes made through it skip Add and Remove.
            get { return keys; }
        }

        /// <summary>
        /// Adds a key to the row
        /// </summary>
        /// <param name="key"></param>
        public void Add(Key key)
        {
            // The same key can be added more than once, and the list keeps insertion order.
            keys.Add(key);
        }

        /// <summary>
        /// Removes a Key from the row
        /// </summary>
        /// <param name="key"></param>
        public void Remove(Key key)
        {
            // Only the first matching entry is removed, so a key added twice stays once; a key not
            // present is ignored.
            if (keys.Contains(key))
            {
                keys.Remove(key);
            }
        }
    }
}
