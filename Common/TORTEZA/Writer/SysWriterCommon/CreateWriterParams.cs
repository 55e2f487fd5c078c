/*
 * Holds the settings a writer is created from: an output path, a Mode, a file password, a size
 * limit, an HTML flag, a Version and a writer subtype, all stored without any checks.
 */
using System;

namespace TORTEZA.Writer.SysWriterCommon
{
    public enum Version
    {
        /// <summary>
        /// The only member is 1, so a field that is never assigned holds default 0, which matches
        /// no named Version.
        /// </summary>
        LN8_5 = 1
    }
    public enum Mode{
        CREATE,
        APPEND,
        Organized
    }

    public enum WriterSubTypes
    {
        PST_ASPOSE_WRITER,
        PST_REDEMPTION_WRITER,
        MSG_ASPOSE_WRITER,
        MSG_MAILB_WRITER
    }

    public class CreateWriterParams
    {
        public string p_strPath;
        public Mode objMode;
        public string FilePassword;
        private long longSizeLimit;
        public bool IsHtml;
        public Version objVersion;
        public WriterSubTypes objWriterSubTypes;

        public long SizeLimit
        {
            get { return longSizeLimit; }
            set { longSizeLimit = value; }
        }
    }
}
