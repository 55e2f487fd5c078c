using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// This static class holds the application paths and XML tag names used when parsing data,
    /// and builds the column layouts of the item views. It uses ExceptionLogger class to handle exceptions.
    /// </summary>
    internal static class UserInput
    {
        internal static class RdrWriXMlAttributes
        {
            static RdrWriXMlAttributes()
            {
                Name = "Name";
                Extensions = "Extensions";
                Dll = "Dll";
                ClassName = "ClassName";
                Version = "Version";
            }
            internal static string Name;
            internal static string Extensions;
            internal static string Dll;
            internal static string ClassName;
            internal static string Version;
        }

        #region Member Variables
        private const string Class_Name = "UserInput";
        private static Logger.ExceptionLogger LogObj;
        internal static string ReaderXmlFilePath;
        internal static string WriterXmlFilePath;
        internal static string NamingConvXMLFilePath;
        internal static string AttachmentIconXMLFIlePath;
        internal static string AppDirname;
        internal static string ReaderXMLTagName;
        internal static string WriterXMLTagName;
        internal static string DynamicDllPath;
        internal static string TempFolderPath;
        internal static string NoPreviewAvailableFilePath;
        internal static string HomeImage;
        internal static string DSOFramerDllPath;

        #endregion

        static UserInput()
        {
            ReaderXmlFilePath = Path.GetDirectoryName
                (Assembly.GetExecutingAssembly().Location) + @"\XML\Reader.xml";
            WriterXmlFilePath = Path.GetDirectoryName
                (Assembly.GetExecutingAssembly().Location) + @"\XML\Writer.xml";
            NamingConvXMLFilePath = Path.GetDirectoryName
                (Assembly.GetExecutingAssembly().Location) + @"\XML\NamingConvention.xml";
            AttachmentIconXMLFIlePath = Path.GetDirectoryName
                (Assembly.GetExecutingAssembly().Location) + @"\XML\Category.xml";
            AppDirname = "BRASATRO";
            ReaderXMLTagName = "Reader";
            WriterXMLTagName = "Writer";
            DynamicDllPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            TempFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                             @"\" + AppDirname + @"\Temp";
            NoPreviewAvailableFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) +
                                         @"\Images\NoPreviewAvailable.gif";
            HomeImage = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) +
                        @"\Images\edb-viewer.png";
            DSOFramerDllPath = UserInput.DynamicDllPath + @"\dsoframer.ocx";

            LogObj = new Logger.ExceptionLogger(Class_Name);
            Init();
        }

        #region Methods
        internal static System.Data.DataTable GetDataTable(string ViewName)
        {
            System.Data.DataTable dTable = null;
            try
            {
                switch (ViewName)
                {
                    case "MailsViewUserControl":
                        dTable = MailsDataTable();
                        break;
                    case "CalendarsViewUserControl":
                        dTable = CalendarsDataTable();
                        break;
                    case "ContactsViewUserControl":
                        dTable = ContactsDataTable();
                        break;
                    case "NotesViewUserControl":
                        dTable = NotesDataTable();
                        break;
                    case "TasksViewUserControl":
                        dTable = TasksDataTable();
                        break;
                    case "JournalsViewUserControl":
                        dTable = JournalDataTable();
                        break;
                }
            }
            catch (Exception ex)
            {
                UserInput.LogObj.LogError(Class_Name, "GetColDataTables", ex);
            }
            return dTable;
        }

        private static void Init()
        {
        }

        private static System.Data.DataTable MailsDataTable()
        {
            System.Data.DataTable dTable = null;

            try
            {
                // Create a new DataTable.
                dTable = new System.Data.DataTable();

                // Declare DataColumn variable.
                System.Data.DataColumn column;

                // Create new DataColumn, set DataType,  
                // ColumnName and add to DataTable.
                column = new System.Data.DataColumn("Select All",
                    Type.GetType("System.Boolean"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create second column.
                column = null;
                column = new System.Data.DataColumn("Icon",
                    typeof(System.Drawing.Bitmap));
                column.ExtendedProperties.Add("Hidden", false);
                column.ExtendedProperties.Add("Image", Properties.Resources.page);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create third column.
                column = null;
                column = new System.Data.DataColumn("Image",
                    typeof(System.Drawing.Bitmap));
                column.ExtendedProperties.Add("Hidden", false);
                column.ExtendedProperties.Add("Image", Properties.Resources.Attachment);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("From",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Subject",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("To",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType,  
                // ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Sent",
                    Type.GetType("System.DateTime"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType,  
                // ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Received",
                    Type.GetType("System.DateTime"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Size(KB)", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create Tag column.
                column = null;
                column = new System.Data.DataColumn("Tag",
                    Type.GetType("System.Object"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create Type column.
                column = null;
                column = null;
                column = new System.Data.DataColumn("Type",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);
            }
            catch (Exception ex)
            {
                LogObj.LogError(Class_Name, "MailsDataTable", ex);
            }

            return dTable;
        }

        private static System.Data.DataTable CalendarsDataTable()
        {
            System.Data.DataTable dTable = null;

            try
            {
                // Create a new DataTable.
                dTable = new System.Data.DataTable();

                // Declare DataColumn variable.
                System.Data.DataColumn column;

                // Create new DataColumn, set DataType,  
                // ColumnName and add to DataTable.
                column = new System.Data.DataColumn("Select All",
                    Type.GetType("System.Boolean"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create second column.
                column = null;
                column = new System.Data.DataColumn("Icon",
                    typeof(System.Drawing.Bitmap));
                column.ExtendedProperties.Add("Hidden", false);
                column.ExtendedProperties.Add("Image", Properties.Resources.page);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create third column.
                column = null;
                column = new System.Data.DataColumn("Image",
                    typeof(System.Drawing.Bitmap));
                column.ExtendedProperties.Add("Hidden", false);
                column.ExtendedProperties.Add("Image", Properties.Resources.Attachment);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Subject",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Location",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType,  
                // ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Start",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType,  
                // ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("End",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Recurrence Pattern",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Categories",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create Tag column.
                column = null;
                column = new System.Data.DataColumn("Tag",
                    Type.GetType("System.Object"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create Type column.
                column = null;
                column = null;
                column = new System.Data.DataColumn("Type",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);
            }
            catch (Exception ex)
            {
                LogObj.LogError(Class_Name, "CalendarsdataTable", ex);
            }

            return dTable;
        }

        private static System.Data.DataTable ContactsDataTable()
        {
            System.Data.DataTable dTable = null;

            try
            {
                // Create a new DataTable.
                dTable = new System.Data.DataTable();

                // Declare DataColumn variable.
                System.Data.DataColumn column;

                // Create new DataColumn, set DataType,  
                // ColumnName and add to DataTable.
                column = new System.Data.DataColumn("Select All",
                    Type.GetType("System.Boolean"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create second column.
                column = null;
                column = new System.Data.DataColumn("Icon",
                    typeof(System.Drawing.Bitmap));
                column.ExtendedProperties.Add("Hidden", false);
                column.ExtendedProperties.Add("Image", Properties.Resources.page);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create third column.
                column = null;
                column = new System.Data.DataColumn("Image",
                    typeof(System.Drawing.Bitmap));
                column.ExtendedProperties.Add("Hidden", false);
                column.ExtendedProperties.Add("Image", Properties.Resources.Attachment);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Full Name",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Company",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType,  
                // ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("File As",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Business Phone",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Business Fax",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Home Phone",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Mobile Phone",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Journal", Type.GetType("System.Boolean"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Categories",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create Tag column.
                column = null;
                column = new System.Data.DataColumn("Tag",
                    Type.GetType("System.Object"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create Type column.
                column = null;
                column = null;
                column = new System.Data.DataColumn("Type",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);
            }
            catch (Exception ex)
            {
                LogObj.LogError(Class_Name, "ContactsDataTable", ex);
            }

            return dTable;
        }

        private static System.Data.DataTable NotesDataTable()
        {
            System.Data.DataTable dTable = null;

            try
            {
                // Create a new DataTable.
                dTable = new System.Data.DataTable();

                // Declare DataColumn variable.
                System.Data.DataColumn column;

                // Create new DataColumn, set DataType,  
                // ColumnName and add to DataTable.
                column = new System.Data.DataColumn("Select All",
                    Type.GetType("System.Boolean"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create second column.
                column = null;
                column = new System.Data.DataColumn("Icon",
                    typeof(System.Drawing.Bitmap));
                column.ExtendedProperties.Add("Hidden", false);
                column.ExtendedProperties.Add("Image", Properties.Resources.page);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Subject", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Created", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Categories", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create Tag column.
                column = null;
                column = new System.Data.DataColumn("Tag",
                    Type.GetType("System.Object"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create Type column.
                column = null;
                column = null;
                column = new System.Data.DataColumn("Type",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);
            }
            catch (Exception ex)
            {
                LogObj.LogError(Class_Name, "NotesDataTable", ex);
            }

            return dTable;
        }

        private static System.Data.DataTable TasksDataTable()
        {
            System.Data.DataTable dTable = null;

            try
            {
                // Create a new DataTable.
                dTable = new System.Data.DataTable();

                // Declare DataColumn variable.
                System.Data.DataColumn column;

                // Create new DataColumn, set DataType,  
                // ColumnName and add to DataTable.
                column = new System.Data.DataColumn("Select All",
                    Type.GetType("System.Boolean"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create second column.
                column = null;
                column = new System.Data.DataColumn("Icon",
                    typeof(System.Drawing.Bitmap));
                column.ExtendedProperties.Add("Hidden", false);
                column.ExtendedProperties.Add("Image", Properties.Resources.page);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create third column.
                column = null;
                column = new System.Data.DataColumn("Image",
                    typeof(System.Drawing.Bitmap));
                column.ExtendedProperties.Add("Hidden", false);
                column.ExtendedProperties.Add("Image", Properties.Resources.Attachment);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Task Subject", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Status", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Due Date", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                column = null;
                column = new System.Data.DataColumn("% Date", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Categories", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("In Folder", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create Tag column.
                column = null;
                column = new System.Data.DataColumn("Tag",
                    Type.GetType("System.Object"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create Type column.
                column = null;
                column = null;
                column = new System.Data.DataColumn("Type",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);
            }
            catch (Exception ex)
            {
                LogObj.LogError(Class_Name, "NotesDataTable", ex);
            }

            return dTable;
        }

        private static System.Data.DataTable JournalDataTable()
        {
            System.Data.DataTable dTable = null;

            try
            {
                // Create a new DataTable.
                dTable = new System.Data.DataTable();

                // Declare DataColumn variable.
                System.Data.DataColumn column;

                // Create new DataColumn, set DataType,  
                // ColumnName and add to DataTable.
                column = new System.Data.DataColumn("Select All",
                    Type.GetType("System.Boolean"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create second column.
                column = null;
                column = new System.Data.DataColumn("Icon",
                    typeof(System.Drawing.Bitmap));
                column.ExtendedProperties.Add("Hidden", false);
                column.ExtendedProperties.Add("Image", Properties.Resources.page);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create third column.
                column = null;
                column = new System.Data.DataColumn("Image",
                    typeof(System.Drawing.Bitmap));
                column.ExtendedProperties.Add("Hidden", false);
                column.ExtendedProperties.Add("Image", Properties.Resources.Attachment);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Entry Type", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Subject", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Start", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Duration", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", false);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Contact", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                column = null;
                column = new System.Data.DataColumn("Categories", Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create Tag column.
                column = null;
                column = new System.Data.DataColumn("Tag",
                    Type.GetType("System.Object"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);

                // Create Type column.
                column = null;
                column = null;
                column = new System.Data.DataColumn("Type",
                    Type.GetType("System.String"));
                column.ExtendedProperties.Add("Hidden", true);
                // Add the Column to the DataColumnCollection.
                dTable.Columns.Add(column);
            }
            catch (Exception ex)
            {
                LogObj.LogError(Class_Name, "JournalDataTable", ex);
            }

            return dTable;
        }
        #endregion

        #region Datatable column names
        internal static class CalendarDtColumns
        {
            #region Constants
            internal const string Select_All = "Select All";
            internal const string Icon = "Icon";
            internal const string Image = "Image";
            internal const string Subject = "Subject";
            internal const string Location = "Location";
            internal const string Start = "Start";
            internal const string End = "End";
            internal const string Recurrence_Pattern = "Recurrence Pattern";
            internal const string GroupBySubject = "Categories";
            internal const string Tag = "Tag";
            internal const string Type = "Type";
            #endregion
        }

        internal static class ContactDtColumns
        {
            #region Constants
            internal const string Select_All = "Select All";
            internal const string Icon = "Icon";
            internal const string Image = "Image";
            internal const string Subject = "Subject";
            internal const string Location = "Location";
            internal const string Start = "Start";
            internal const string End = "End";
            internal const string Recurrence_Pattern = "Recurrence Pattern";
            internal const string Categories = "Categories";
            internal const string Tag = "Tag";
            internal const string Type = "Type";
            #endregion
        }

        internal static class JournalsDtColumns
        {
            #region Constants
            internal const string Select_All = "Select All";
            internal const string Icon = "Icon";
            internal const string Image = "Image";
            internal const string Entry_Type = "Entry Type";
            internal const string Subject = "Subject";
            internal const string Start = "Start";
            internal const string Duration = "Duration";
            internal const string Contact = "Contact";
            internal const string Categories = "Categories";
            internal const string Tag = "Tag";
            internal const string Type = "Type";
            #endregion
        }

        internal static class MailsDtColumns
        {
            #region Constants
            internal const string Select_All = "Select All";
            internal const string Icon = "Icon";
            internal const string Image = "Image";
            internal const string From = "From";
            internal const string Subject = "Subject";
            internal const string To = "To";
            internal const string Sent = "Sent";
            internal const string Received = "Received";
            internal const string Size = "Size(KB)";
            internal const string GroupBySubject = "GroupBySubject";
            internal const string Tag = "Tag";
            internal const string Type = "Type";
            #endregion
        }

        internal static class NotesDtColumns
        {
            #region Constants
            internal const string Select_All = "Select All";
            internal const string Icon = "Icon";
            internal const string Subject = "Subject";
            internal const string Created = "Created";
            internal const string Categories = "Categories";
            internal const string Tag = "Tag";
            internal const string Type = "Type";
            #endregion
        }

        internal static class TasksDtColumns
        {
            #region Constants
            internal const string Select_All = "Select All";
            internal const string Icon = "Icon";
            internal const string Image = "Image";
            internal const string Task_Subject = "Task Subject";
            internal const string Status = "Status";
            internal const string Due_Date = "Due Date";
            internal const string Percent_Date = "% Date";
            internal const string Categories = "Categories";
            internal const string In_Folder = "In Folder";
            internal const string Tag = "Tag";
            internal const string Type = "Type";
            #endregion
        }
        #endregion
        
    }
}
