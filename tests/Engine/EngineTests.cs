/*
 * Checks the engine's standalone helpers on hand-built bytes: how the factory picks a reader from
 * a two-page file header, how the header is read, how compressed RTF is decoded, and how recipient
 * and sender blobs are parsed. Each test instance makes its own temporary folder in the
 * constructor and removes it in Dispose, so the header files written there go with it. The blob
 * tests build their input with Blob, which lays out counts, type bytes and length-prefixed strings
 * one after another.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using EdbEngine;
using PrinoVex.Recovery.Edb;
using TORTEZA.Reader;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Tests.Engine
{
    public class EngineTests : IDisposable
    {
        /// <summary>
        /// Passed unchanged to the factory in the header test; with it, the revision 20 and 21
        /// headers give no reader.
        /// </summary>
        private const string PROGRAM_KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        /// <summary>
        /// A new Guid per instance, and xUnit makes one instance per test, so tests never share a
        /// folder.
        /// </summary>
        private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "EngineTests-" + Guid.NewGuid());

        public EngineTests()
        {
            Directory.CreateDirectory(m_strFolder);
        }

        public void Dispose()
        {
            // Recursive, so the header file written inside goes with the folder.
            Directory.Delete(m_strFolder, true);
        }

        /// <summary>
        /// Writes the file header (and its shadow copy one page further) of an ESE file: signature at
        /// offset 4, format revision at 232, page size at 236.
        /// </summary>
        private string WriteHeader(int p_iRevision, int p_iPageSize, bool p_bSignature)
        {
            // Two pages, because the header is written once at offset 0 and again at the start of
            // the second page.
            byte[] btFile = new byte[2 * p_iPageSize];
            foreach (int iStart in new[] { 0, p_iPageSize })
            {
                if (p_bSignature)
                {
                    // Left out when asked, to check that the header is still read from the main
                    // copy without it.
                    BitConverter.GetBytes(0x89ABCDEF).CopyTo(btFile, iStart + 4);
                }
                BitConverter.GetBytes(p_iRevision).CopyTo(btFile, iStart + 232);
                BitConverter.GetBytes(p_iPageSize).CopyTo(btFile, iStart + 236);
            }
            // A fixed name, so a second call in the same test overwrites the first file.
            string strPath = Path.Combine(m_strFolder, "Mailbox.edb");
            File.WriteAllBytes(strPath, btFile);
            return strPath;
        }

        [Theory]
        [InlineData(9, 4096, typeof(Edb2003))]
        [InlineData(12, 8192, typeof(Edb2007))]
        [InlineData(17, 32768, typeof(Edb2010))]
        [InlineData(21, 32768, null)]
        [InlineData(20, 32768, null)]
        public void FactoryPicksTheReaderByTheFormatRevisionAndRefuses2013WithTheProgramKey(int p_iRevision, int p_iPageSize, Type p_objReaderType)
        {
            string strPath = WriteHeader(p_iRevision, p_iPageSize, true);

            // The factory reads the header at the path; the second argument is the destination
            // folder.
            IReader objReader = new EDBFactory().CreateInstance(strPath, m_strFolder, PROGRAM_KEY);

            // Revisions 20 and 21, both with 32768-byte pages, expect null rather than a reader.
            if (p_objReaderType == null)
            {
                Assert.Null(objReader);
            }
            else
            {
                Assert.IsType(p_objReaderType, objReader);
                // The reader keeps the source path it was created from.
                Assert.Equal(strPath, objReader.m_strSrcFilePath);
            }
        }

        [Fact]
        public void HeaderWithoutSignatureIsReadFromTheMainHeader()
        {
            string strPath = WriteHeader(12, 8192, false);

            int iRevision;
            // Returns the page size and hands back the revision through the out parameter: 8192
            // and 12 for this header.
            int iPageSize = EdbHelper.ReadFileHeader(strPath, out iRevision);

            Assert.Equal(8192, iPageSize);
            Assert.Equal(12, iRevision);
        }

        [Fact]
        public void CompressedRtfIsDecompressed()
        {
            // MS-OXRTFCP example: "{\rtf1\ansi\ansicpg1252\pard hello world}\r\n", compressed with
            // references into the fixed dictionary and an end reference.
            byte[] btCompressed = ("2d 00 00 00 2b 00 00 00 4c 5a 46 75 f1 c5 c7 a7 03 00 0a 00 72 63 70 67 31 32 35 42 32 0a f3 20 "
                + "68 65 6c 09 00 20 62 77 05 b0 6c 64 7d 0a 80 0f a0").Split(' ').Select(s => Convert.ToByte(s, 16)).ToArray();

            string strRtf;
            // The decoder reports success as its result and gives the text through the out
            // parameter.
            Assert.True(EdbHelper.lzfuDecoder(btCompressed, out strRtf));

            // StartsWith, because the decoded text also carries the trailing line break.
            Assert.StartsWith(@"{\rtf1\ansi\ansicpg1252\pard hello world}", strRtf);
        }

        [Fact]
        public void RecipientsBlobFillsToCcAndBcc()
        {
            // count, then per recipient: type (1 To, 2 CC, 3 BCC), name, address
            byte[] btBlob = Blob(new object[] { (ushort)3, (byte)1, "Ann Lee", "ann@example.org", (byte)2, "", "bob@example.org", (byte)1, "Carl", "" });
            Mail objMail = new Mail();

            // The blob goes in as hex text with no separators, the form BitConverter.ToString
            // gives once its dashes are removed.
            EdbRecipient.GetRecepients(BitConverter.ToString(btBlob).Replace("-", ""), ref objMail);

            // A name with an address gives "Name <address>", a name alone stays bare, and
            // recipients of one type are joined by semicolons.
            Assert.Equal("Ann Lee <ann@example.org>;Carl", objMail.To);
            Assert.Equal("bob@example.org", objMail.CC);
            // No type 3 entries, so BCC is set to an empty string.
            Assert.Equal("", objMail.BCC);
        }

        [Fact]
        public void SenderWithoutDisplayNameKeepsItsAddress()
        {
            // four bytes, the name's length (0), then the address's length and the address
            byte[] btFrom = new byte[] { 0, 0, 0, 0, 0, 17 }.Concat(Encoding.ASCII.GetBytes("carol@example.com")).ToArray();

            EdbRecipient objFrom;
            // 65001 is the UTF-8 code page; the name length of 0 must leave the address as the
            // sender's email.
            Assert.True(N67b6.GetFromValueWithCodePage(btFrom, out objFrom, 65001));

            Assert.Equal("carol@example.com", objFrom.strEmail);
        }

        /// <summary>
        /// Lays the parts out in order: a ushort as two bytes in the machine's byte order, a byte
        /// as itself, a string as a one-byte length and then its UTF-8 bytes.
        /// </summary>
        private static byte[] Blob(object[] p_arrParts)
        {
            MemoryStream objStream = new MemoryStream();
            foreach (object objPart in p_arrParts)
            {
                byte[] btPart = objPart is ushort ? BitConverter.GetBytes((ushort)objPart)
                    : objPart is byte ? new[] { (byte)objPart } : Encoding.UTF8.GetBytes((string)objPart);
                if (objPart is string)
                {
                    // The length fits in one byte only while a string stays under 256 UTF-8 bytes,
                    // which holds for every string these tests pass.
                    objStream.WriteByte((byte)btPart.Length);
                }
                objStream.Write(btPart, 0, btPart.Length);
            }
            return objStream.ToArray();
        }
    }
}
