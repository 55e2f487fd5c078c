using System.IO;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Reads the settings XML files. They ship in plain form, so the text is returned as it is.
    /// </summary>
    internal class FileProtection
    {
        /// <summary>
        /// Gets the XML text of a settings file.
        /// </summary>
        internal string DecryptXMLFile(string p_strFilePath)
        {
            return File.ReadAllText(p_strFilePath);
        }
    }
}
