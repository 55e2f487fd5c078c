namespace TORTEZA.Writer.SysWriterCommon
{
    public class CreateMailboxWriterParams
    {
        public GenericUserInfo userInfo;
        public string tempPath;
        /// <summary>
        /// This is credentials of admin with which import is done
        /// </summary>
        public Credentials UserAdmin;
    }
}
