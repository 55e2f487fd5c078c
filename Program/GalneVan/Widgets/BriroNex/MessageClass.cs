namespace GalneVan.Widgets.BriroNex
{
    /// <summary>
    /// Paths the preview controls work with.
    /// </summary>
    internal static class MessageClass
    {
        /// <summary>
        /// XML file of the attachment icons by message class.
        /// </summary>
        internal static string m_AttachIconPathXML;
        /// <summary>
        /// Folder of the preview files (.mht of an HTML body).
        /// </summary>
        internal static string str_AppFilePreviewPath;
        /// <summary>
        /// Folder of the .eml files made from the mails.
        /// </summary>
        internal static string str_AppDestinationPath;
    }
}
