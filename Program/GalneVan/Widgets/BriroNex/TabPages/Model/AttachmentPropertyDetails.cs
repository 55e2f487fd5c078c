namespace GalneVan.Widgets.BriroNex.TabPages.Model
{
    /// <summary>
    /// General properties of an attachment, as the attachment property view shows them.
    /// </summary>
    internal class AttachmentPropertyDetails
    {
        public string Name { get; set; }
        public string SizeInBytes { get; set; }
        public string CreationTime { get; set; }
        public string LastModificationTime { get; set; }
    }
}
