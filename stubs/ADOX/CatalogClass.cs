// Stand-in for ADOX (Microsoft ADO Extensions for DDL and Security, a Windows COM library), which
// can't be had here. The engine uses ADOX.CatalogClass only to create the temporary Jet database of an
// advanced scan of a file of 5 GB or more, and to list its tables. This plain catalog creates the
// database file named by "Data Source" in the connection string and lists no tables of its own.
using System;
using System.Collections.Generic;
using System.IO;

namespace ADOX
{
    /// <summary>
    /// A table of the catalog.
    /// </summary>
    public class Table
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// The tables of the catalog.
    /// </summary>
    public class Tables
    {
        private readonly List<Table> m_lstTables = new List<Table>();

        public int Count
        {
            get { return m_lstTables.Count; }
        }

        public Table this[object p_objIndex]
        {
            get { return m_lstTables[Convert.ToInt32(p_objIndex)]; }
        }
    }

    /// <summary>
    /// Catalog of a database: creates the database file.
    /// </summary>
    public class CatalogClass
    {
        private readonly Tables m_objTables = new Tables();

        public Tables Tables
        {
            get { return m_objTables; }
        }

        /// <summary>
        /// The connection string of an existing database the catalog is opened on.
        /// </summary>
        public object ActiveConnection { get; set; }

        /// <summary>
        /// Creates the (empty) database file named by "Data Source" in the connection string.
        /// </summary>
        public object Create(string p_strConnectString)
        {
            foreach (string strPart in p_strConnectString.Split(';'))
            {
                string[] arrKeyValue = strPart.Split(new char[] { '=' }, 2);
                if (arrKeyValue.Length == 2 && arrKeyValue[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    string strPath = arrKeyValue[1].Trim();
                    if (File.Exists(strPath))
                    {
                        throw new IOException("Database already exists: " + strPath);
                    }
                    File.WriteAllBytes(strPath, new byte[0]);
                    return strPath;
                }
            }
            throw new ArgumentException("No Data Source in the connection string");
        }
    }
}
