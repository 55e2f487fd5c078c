/*
 * Round-trips id strings. For each item kind an AttachmentID is built, turned into its unique-id
 * string and parsed back. The item id inside that string is then parsed again on its own through
 * FolderID.GetObjectIdAndTheType. Further tests expect malformed strings to give null, and expect
 * FolderID equality to take the mailbox part into account.
 */
using System;
using System.Collections;

using TORTEZA.SysMessagingItems;
using Xunit;

namespace Tests.Common
{
    public class ItemIdTests
    {
        private const string READER = "0f8fad5b-d9cb-469f-a165-70867728950e";

        [Theory]
        [InlineData(IPMClassType.NOTE, typeof(MailID))]
        [InlineData(IPMClassType.APPOINTMENT, typeof(AppointmentID))]
        [InlineData(IPMClassType.CONTACT, typeof(ContactID))]
        [InlineData(IPMClassType.JOURNAL, typeof(JournalID))]
        [InlineData(IPMClassType.STICKYNOTE, typeof(NoteID))]
        [InlineData(IPMClassType.TASK, typeof(TaskID))]
        [InlineData(IPMClassType.DISTRIBUTIONLIST, typeof(DistributionListID))]
        public void IdsParsedFromTheirUniqueIdGiveTheSameParts(IPMClassType p_objKind, Type p_objIdType)
        {
            // The second and third arguments are the mailbox and folder parts, which the test
            // reads back at its end.
            AttachmentID objAttachmentID = new AttachmentID(READER, "0100000000000005", "0100000000000012", "7A3F", "2", p_objKind);
            string strAttachmentUID = objAttachmentID.GetUniqueID();

            AttachmentID objParsed = AttachmentID.GetAttachmentIDObject(strAttachmentUID);
            Assert.Equal(p_objKind, objParsed.m_objItemType);
            Assert.IsType(p_objIdType, objParsed.m_objItemID);
            Assert.Equal(strAttachmentUID, objParsed.GetUniqueID());

            // Cutting the string at the last underscore must give the item's own unique id, so an
            // attachment id is the item id plus one trailing part.
            string strItemUID = strAttachmentUID.Substring(0, strAttachmentUID.LastIndexOf('_'));
            IPMClassType objKind;
            GenericItemID objItemID = FolderID.GetObjectIdAndTheType(strItemUID, out objKind);
            Assert.Equal(p_objKind, objKind);
            Assert.IsType(p_objIdType, objItemID);
            // GetUniqueID is called through reflection on the type taken from InlineData, so the
            // test uses that id type's own method.
            Assert.Equal(strItemUID, p_objIdType.GetMethod("GetUniqueID").Invoke(objItemID, null));
            Assert.Equal("0100000000000012", objItemID.m_objFolderID.m_strFolderID);
            Assert.Equal("0100000000000005", objItemID.m_objFolderID.m_objMailboxId.m_strMailboxID);
        }

        [Fact]
        public void AnIdOfTheWrongShapeParsesToNothing()
        {
            IPMClassType objKind;
            // Strings with too few parts, or with parts of the wrong form, are expected to give
            // null rather than throw.
            Assert.Null(AttachmentID.GetAttachmentIDObject(READER + "_0100000000000005_2"));
            Assert.Null(FolderID.GetObjectIdAndTheType(READER + "_1_2_x_3", out objKind));
            Assert.Null(FolderID.GetFolderObject(string.Empty));
        }

        [Fact]
        public void AFolderOfNoMailboxIsFoundInAListOnlyByItself()
        {
            FolderID objFolder = new FolderID(READER, "0100000000000005", "0100000000000012");
            FolderID objOrphan = new FolderID(READER, null, "0100000000000013");

            // ArrayList.Contains compares with Equals. So a folder with a null mailbox must not
            // equal one that has a mailbox, and a copy made by the copy constructor must equal its
            // source.
            Assert.False(new ArrayList { objFolder }.Contains(objOrphan));
            Assert.True(new ArrayList { objFolder, objOrphan }.Contains(new FolderID(objOrphan)));
        }
    }
}
