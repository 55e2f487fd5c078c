/*
 * Reads an edb file at a low level. It finds a header copy near the start of the file to learn the
 * page size and format version, builds EdbPage objects from single pages, and decodes several
 * packed formats: 7-bit text, a flag-word back-reference scheme, and LZFu-compressed RTF.
 * ProcessAdvanceScan drives the main work: AdvanceScan splits the file into page ranges and calls
 * Scan on each, and Scan walks the pages in one-megabyte chunks, adding each qualifying leaf
 * page's FDP number, key and page number to the Hashtables held in the shared m_appVariables under
 * EdbHelper_locker. After that scan, the MSysObjects, Mailbox and folder tables are read through
 * EdbTable and EdbEngine.ObjectHolder, and progress goes out through updateScanStatus (0–40 for
 * the page scan, then 45, 48 and 50). The isStopEventRaised flag is checked between steps, so a
 * stop request ends loops early; the 2013 helpers at the end read small length-prefixed records
 * and keys from byte buffers.
 */
using System;
using System.IO;
using System.Text;
using Oyster.Math;
using System.Collections;
using System.Reflection;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using log4net;
#region EDB
namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Instances carry per-scan state (the chunk buffer and the status event), while the decoding
    /// and record helpers are static and only need the arguments they are given.
    /// </summary>
    internal class EdbHelper
    {
        /// <summary>
        /// Holds the current chunk of up to one megabyte that Scan reads from the memory-mapped
        /// file; pages are copied out of it one page-size slice at a time. It is set back to null
        /// before each new chunk is read and when Scan ends. Because it is an instance field, each
        /// EdbHelper running Scan needs its own instance, which is why AdvanceScan creates a new
        /// helper per range.
        /// </summary>
        private byte[] m_readOneMBBufferData = null;

        /// <summary>
        /// Shared recovery state: page and header sizes, edb path, stop flag, lock object, page
        /// counters and the leaf, long-value, table-name and mailbox collections that the scan
        /// fills and the table readers consume.
        /// </summary>
        EdbEngine.ApplicationVariables m_appVariables;

        /// <summary>
        /// The argument is a whole-number percentage of the overall recovery, not of one range; for
        /// example, Scan reports 40 when its range is done.
        /// </summary>
        public delegate void ScanStatusUpdateHandler(int p_intPercent);


        /// <summary>
        /// Event to update scan staus
        /// </summary>
        public event ScanStatusUpdateHandler updateScanStatus;

         /// <summary>
         /// Only stores the shared state; updateScanStatus has no handlers until a caller attaches
         /// one, as AdvanceScan does for each per-range helper.
         /// </summary>
         [MethodImpl(MethodImplOptions.NoInlining)]
        internal EdbHelper(EdbEngine.ApplicationVariables p_appVariables)
        {
            m_appVariables = p_appVariables; 
        }

        /// <summary>
        /// Finds the file header of edb. 
        /// Edb has a copy of edb file header at the end of the file. This can be used to check the pages in edb are 4k or 8k
        /// </summary>
        /// <param name="p_strPath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int FindCopyOfFileHeader(string p_strPath, out int p_formatVersion)
        {
            // Both readers are closed in finally on every path; if the file cannot be opened,
            // x_binReader stays null and only the memory reader, if created, is closed.
            BinaryReader x_binReader = null;
            BinaryReader x_binReaderMemoryStream = null;
            int intPageSize = 0;
            try
            {
                // Set first, so the out value stays zero unless a header copy passes the page-size
                // check below.
                p_formatVersion = 0;
                byte[] x_dataArr = null;
                string searchPattern = "EFCDAB89";
                try
                {
                    // Opened read-only with FileShare.Read, so other readers may hold the file
                    // open at the same time.
                    x_binReader = new BinaryReader(new FileStream(p_strPath, FileMode.Open, FileAccess.Read, FileShare.Read));
                }
                catch (Exception)
                {
                    // Any open failure becomes error 0xE0000001; the EdbException catch below
                    // re-raises it with the same code and message.
                    throw new EdbException(0xE0000001, "Could not open file");
                }
                // Only the first 65536 bytes are searched. ReadBytes returns a shorter array when
                // the file is smaller, and all later steps work on this in-memory copy rather than
                // on the file.
                x_dataArr = x_binReader.ReadBytes(65536);
                Stream monoemory = new MemoryStream(x_dataArr);
                x_binReaderMemoryStream = new BinaryReader(monoemory);
                ArrayList indices = new ArrayList();
                // BitConverter.ToString gives pairs like "AB-CD-"; with the dashes removed, each
                // byte becomes exactly two hex characters. A match at character index i is
                // therefore at byte offset i/2, but only when i is even. For example, index 4096
                // is byte 2048, while an odd index means the pattern straddles two bytes and is
                // dropped at the Add below.
                string monoemoryString = BitConverter.ToString(x_dataArr);
                monoemoryString = monoemoryString.Replace("-", "");
                // After each hit the search resumes 8 characters (four bytes) later, so the same
                // occurrence is not counted twice; the loop ends when IndexOf returns -1.
                for (int index = 0; ((index = monoemoryString.IndexOf(searchPattern, index)) != -1); index = index + 8 )
                {
                    index = monoemoryString.IndexOf(searchPattern, index);
                    if (index % 2 == 0) indices.Add(index / 2);
                }
                    
                // No occurrence at all gives error 0xE0000002, the same code and message used when
                // occurrences exist but none passes the checks below.
                if(indices.Count == 0)
                    throw new EdbException(0xE0000002, "File header shadow not found");

                bool blnShowFileHeaderFound = false;
                foreach (object index in indices)
                {
                    // Entries come back from the ArrayList boxed as object, so they are converted
                    // back to int.
                    int offset = Convert.ToInt32(index);

                    // Occurrences in the first 2048 bytes are ignored.
                    if (offset >= 2048)
                    {
                        // Two little-endian 32-bit values follow at 228 bytes past the match: the
                        // first is taken as the format version, the second as the page size. If a
                        // match lies so close to the buffer end that these reads run past it,
                        // ReadInt32 throws and the generic catch below reports 0xE0000003.
                        x_binReaderMemoryStream.BaseStream.Seek(offset + 228, SeekOrigin.Begin);
                        int intFormatVersion = x_binReaderMemoryStream.ReadInt32();
                        int intPageHeaderShadowSize = x_binReaderMemoryStream.ReadInt32();
                        // Any multiple of 4096 no larger than 32768 is accepted, e.g. 8192 or
                        // 32768, while 10000 or 65536 fail and that match is skipped.
                        if ((intPageHeaderShadowSize <= 32768) && (intPageHeaderShadowSize % 4096 == 0))
                        {
                            // The loop does not stop at the first hit, so when several matches
                            // pass, the last one in the buffer supplies both outputs.
                            p_formatVersion = intFormatVersion;
                            intPageSize = intPageHeaderShadowSize;
                            blnShowFileHeaderFound = true;
                        }
                    }
                }
                if(!blnShowFileHeaderFound)
                    throw new EdbException(0xE0000002, "File header shadow not found");
            }
            catch (EdbException p_objEDBEx)
            {
                // Errors raised above keep their codes (0xE0000001 or 0xE0000002), so callers can
                // tell them apart from the general read failure 0xE0000003 below.
                throw new EdbException(p_objEDBEx.m_uintErrorCode, p_objEDBEx.m_strErrorMsg); 
            }
            catch (Exception)
            {
                throw new EdbException(0xE0000003, "Error occurred while reading file header");
                
            }
            finally
            {
                if (x_binReader != null)
                {
                    x_binReader.Close();
                    x_binReader = null;
                }
                if (x_binReaderMemoryStream != null)
                {
                    x_binReaderMemoryStream.Close();
                    x_binReaderMemoryStream = null;
                }
            }
            // Reached only after a match was accepted; every failure path above throws instead of
            // returning.
            return intPageSize;
        }

        /// <summary>
        /// Reads page size from file header. This method first looks for the copy of file header at end of edb. 
        /// If file header copy is not found in edb then this method reads from out of page shadow
        /// </summary>
        /// <param name="p_strPath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ReadFileHeader(String p_strPath, out int p_formatVersion)
        {
            int intPageSize = 0;
            BinaryReader x_binReader = null;
            p_formatVersion = 0;
            try
            {
                try
                {
                    // The header copy is tried first; any exception from it, including its
                    // EdbExceptions, falls through to reading the primary header from the start of
                    // the file.
                    intPageSize = FindCopyOfFileHeader(p_strPath, out p_formatVersion);
                }
                catch (Exception)
                {
                    x_binReader = new BinaryReader(new FileStream(p_strPath, FileMode.Open, FileAccess.Read, FileShare.Read));

                    // The stream is new, so seeking from Current equals seeking from the start.
                    // Byte 232 holds the format version and the next four bytes the page size,
                    // both read as unsigned 32-bit values and cast to int.
                    x_binReader.BaseStream.Seek(232, SeekOrigin.Current);
                    p_formatVersion = (int)x_binReader.ReadUInt32();
                    // Unlike the copy search, the page size read here is not checked against the
                    // 4096-multiple rule before being returned.
                    intPageSize = (int)x_binReader.ReadUInt32(); 
                    
                }
            }
            catch (Exception) {
                // Any failure in the fallback, such as an unopenable file or one shorter than 240
                // bytes, becomes 0xE0000002 for the caller.
                throw new EdbException(0xE0000002, "File header not found");
            }
            finally
            {
                if (x_binReader != null)
                {
                    x_binReader.Close();
                    x_binReader = null;
                }
            }
            return intPageSize;
        }
        
        /// <summary>
        /// Method returns true/false if the specified chars(in searchParam obj) are found in the binary obj
        /// Depending on the specified params it search for the chars left to right(or right to left) in the binary obj
        /// </summary>
        /// <param name="p_memStrm">Remember to set the binaryReader to correct offset in the memStrm before calling this </param>
        /// <param name="p_binRead">you need to pass this along to read Unicode chars from binary array</param>
        /// <param name="searchParam">all the search related param are in here</param>
        /// <returns>true/false if the search passed or failed accordingly </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool searchSpecifiedChars(ref Stream p_memStrm, ref BinaryReader p_binRead, ref SearchCriteria searchParam)
        {
            bool found = false;
            if (p_memStrm == null && p_binRead == null && searchParam.bResetPos == null && searchParam.i16charsTosearch == null
                && searchParam.bsearchDir == null && searchParam.bIsUnicodeChar == null
                && searchParam.i16charsTosearch.Length != searchParam.bsearchDir.Length
                && searchParam.bsearchDir.Length != searchParam.bIsUnicodeChar.Length
                && searchParam.bIsUnicodeChar.Length != searchParam.bResetPos.Length)
                
                return found;
            
            int i = 0;
            int index = 0;
            short nextData;
            bool forcedStreamPositonchange = false;
            // One result slot per search character; each ends as the stream offset where that
            // character matched, or -1 if the last attempt for it failed.
            searchParam.lPosfound = new long[searchParam.i16charsTosearch.Length];
            // The stream is rewound to offset 0 before the loop (i is still 0 here), so the search
            // does not start from any position set by the caller.
            p_memStrm.Position = i;
            while (i < searchParam.i16charsTosearch.Length) 
            {
                // For a backward search with bResetPos set, the jump to the end happens once per
                // character: forcedStreamPositonchange blocks repeats until a match clears it. The
                // next character's backward search then starts again from the end.
                if (searchParam.bResetPos[i] && searchParam.bsearchDir[i])
                    p_memStrm.Position = 0;
                else if (searchParam.bResetPos[i] && !searchParam.bsearchDir[i] && !forcedStreamPositonchange)
                {
                    p_memStrm.Seek(-2, SeekOrigin.End); //this will set the 'starting posn' to last 2nd char 
                    forcedStreamPositonchange = true;
                }

                // Characters flagged as Unicode are read as 16-bit little-endian values and the
                // others as single bytes; when too few bytes remain for the next read, the search
                // ends as not found.
                if (searchParam.bIsUnicodeChar[i] && (p_memStrm.Position + 2) <= p_memStrm.Length)
                {
                    nextData = (short)p_binRead.ReadUInt16(); //returns dat in LE
                    index += 2;
                }
                else if (!searchParam.bIsUnicodeChar[i] && (p_memStrm.Position + 1) <= p_memStrm.Length)
                {
                    nextData = p_binRead.ReadByte();
                    index += 1;
                }
                else
                {
                    found = false;
                    break;
                }

                // A single byte is widened before the comparison, so a non-Unicode search value
                // must lie in 0–255 to ever match.
                if (nextData == searchParam.i16charsTosearch[i])
                {
                    //FOUND
                    if (searchParam.bIsUnicodeChar[i])
                        searchParam.lPosfound[i] = p_memStrm.Position - 2;
                    else
                        searchParam.lPosfound[i] = p_memStrm.Position - 1;

                    forcedStreamPositonchange = false;
                    // Success needs every character to match in turn; a match on the last one ends
                    // the search at once with true.
                    if ((i + 1) == searchParam.i16charsTosearch.Length)
                    {
                        found = true;
                        break; // reached last 'char'
                    }
                    i++; //set to next char to searc for
                }
                else
                    searchParam.lPosfound[i] = -1;

                // A backward search stops as not found once the position is within the first three
                // bytes, because the three-byte step back below would go before the start.
                if (!searchParam.bsearchDir[i] && p_memStrm.Position <= 3)
                    break;

                // After a forward two-byte read, stepping back one makes the next read start one
                // byte later, so values at odd offsets are found too: reading bytes 10–11 leaves
                // position 12, which becomes 11, and the next read covers 11–12.
                if (searchParam.bIsUnicodeChar[i] && searchParam.bsearchDir[i])
                    //continue the search
                    p_memStrm.Position -= 1; //So that we can find Unicode chars properly after read 2 bytes from any valid position 
                else if (searchParam.bIsUnicodeChar[i] && !searchParam.bsearchDir[i] && (p_memStrm.Position - 3) > 0)
                    //continue the search
                    p_memStrm.Position -= 3; //So that we can find Unicode chars properly after read 2 bytes from any valid position 
            }
            return found;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EdbPage GetEdbPageInstance(int p_intPgNum, EdbEngine.ApplicationVariables m_appVariables)
        {
            // This default page is what the caller gets when the stop flag is set or any step
            // below fails, so the method does not return null.
            EdbPage pgNode = new EdbPage();
            byte[] pgHeadArr = null;
            byte[] pgBodyArr = null;
            BinaryReader binReader = null;
            try
            {
               
                if (m_appVariables.isStopEventRaised) 
                    return pgNode;
                
                // Go to the pg number (intPageNum) and read the header and body and form edb pg obj
                long pgOffset = ((long)p_intPgNum + 1) * (long)m_appVariables.m_intPageSize;
                // The file is opened per call. The read offset skips one page-sized block before
                // page 0, so page n starts at (n + 1) × page size: with 8192-byte pages, page 0 is
                // read from 8192 and page 5 from 49152, which matches the numbering Scan uses.
                binReader = new BinaryReader(new FileStream(m_appVariables.m_strEdbPath, FileMode.Open, FileAccess.Read, FileShare.Read));
                binReader.BaseStream.Seek(pgOffset, SeekOrigin.Begin);
                // The first m_intHeaderSize bytes go to the header and the rest of the page to the
                // body; near the end of the file ReadBytes returns shorter arrays instead of
                // throwing.
                pgHeadArr = binReader.ReadBytes(m_appVariables.m_intHeaderSize);
                pgBodyArr = binReader.ReadBytes(m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize);

                //populate pgHeader
                GCHandle userDefinedStruct_Ptr = GCHandle.Alloc(pgHeadArr, GCHandleType.Pinned);
                // The header array is pinned so that its address can be passed to
                // Marshal.PtrToStructure, which copies the bytes into an EdbPage.Header value; the
                // pin is released straight after the copy.
                pgNode = new EdbPage(m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize);
                pgNode.m_pgHead = (EdbPage.Header)(Marshal.PtrToStructure(userDefinedStruct_Ptr.AddrOfPinnedObject(), typeof(EdbPage.Header)));
                userDefinedStruct_Ptr.Free();

                //populate page body arr
                pgNode.pageBody = pgBodyArr;

            }
            
            catch (Exception err)
            {
                // Errors are logged and swallowed, and the caller receives whatever pgNode held at
                // that moment: the default page or a partly filled one.
                EdbEngine.ObjectHolder.m_objLogFile.Error(err.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(err.StackTrace);
            }
            finally
            {
                if (binReader != null)
                {
                    binReader.Close();
                    binReader = null;
                }
                pgBodyArr = null;
                pgHeadArr = null;
            }
            return pgNode;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte[] HexStringToByteArray(String Hex)
        {
            // Two hex characters make one byte, so the input is expected to have even length; with
            // an odd length the last pass reads past the end of the string and throws.
            byte[] bytes = new byte[Hex.Length / 2];
            // The table is indexed by the upper-cased character minus '0': '0'–'9' give indices
            // 0–9, ':' to '@' give 10–16, and 'A'–'F' give 17–22. For "3f", '3' gives 3 and 'F'
            // gives index 22, which is 0x0F, so the byte is 3 << 4 | 15 = 0x3F. Characters outside
            // '0'..'F' index outside the table and throw.
            int[] hexValue = new int[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F };
            int x = 0;
            for (int i_loopVar = 0; i_loopVar < Hex.Length; i_loopVar += 2)
            {
                bytes[x] = (byte)(hexValue[(char.ToUpper(Hex[i_loopVar + 0])) - '0'] << 4 |
                                                 hexValue[(char.ToUpper(Hex[i_loopVar + 1])) - '0']);
                x++;
            }

            return bytes;
        } 

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String GenerateEmlPath()
        {
            String emlPath = "";
            try
            {
                // Builds a path of the form assembly folder\temp\new GUID.eml and creates the temp
                // folder if needed (CreateDirectory does nothing when it exists); the .eml file
                // itself is not created here.
                emlPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                emlPath += @"\temp";
                Directory.CreateDirectory(emlPath);
                emlPath = emlPath + @"\" + Guid.NewGuid().ToString() + ".eml";
            }
            catch (Exception err)
            {
                // On failure the error is logged and the path built so far is returned, which may
                // be empty or only a folder path.
                EdbEngine.ObjectHolder.m_objLogFile.Error(err.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(err.StackTrace.ToString());
            }

            return emlPath;
        }


        #region EDBDeCompressionAlgorithms

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String AsciiDeCompressionAlgorithm(ref byte[] p_btData)
        {
            // Any exception, including a null array, is swallowed at the end, so callers get an
            // empty string rather than an error.
            String returnString = "";
            try
            {
                byte srcByteHigherBytePos = 0;
                byte srcByteLowerBytePos = 0;
                byte resultByte = 0;
                byte destBytePos = 0;
                // destByteIncreaseupon carries the high bits left over from the previous input
                // byte, and destBytePos counts how many such bits are carried, from 0 to 7.
                byte destByteIncreaseupon = 0;

                StringBuilder retStrBlder = new StringBuilder();
                // Decoding starts at index 1, so the first byte is never turned into text. Each
                // character uses 7 bits. Worked trace with bytes after the first of 0xC8, 0x34:
                // 0xC8 keeps its low 7 bits (0x48, 'H') and carries its top bit (1). Then 0x34's
                // low 6 bits give 0x34 << 1 = 0x68, which OR the carry 1 to make 0x69 ('i'), so
                // the result is "Hi".
                for (int i = 1; i < p_btData.Length; i++)
                {
                    srcByteLowerBytePos = p_btData[i];

                    resultByte = destByteIncreaseupon;

                    // After seven bytes the carry holds seven bits, a whole character by itself.
                    // It is emitted, the carry is cleared, and i-- makes the loop read the same
                    // input byte again with an empty carry.
                    if (destBytePos == 7)
                    {
                        retStrBlder.Append(char.ConvertFromUtf32(resultByte));

                        destByteIncreaseupon = 0;
                        destBytePos = 0;
                        i--;
                    }
                    else
                    {
                        // Shifting the byte left by k+1 inside eight bits and back right keeps
                        // only its low 7-k bits; the final shift by k places them above the k
                        // carried bits.
                        srcByteHigherBytePos = (byte)(((srcByteLowerBytePos) << (destBytePos + 1)));
                        srcByteHigherBytePos >>= (destBytePos + 1);
                        srcByteHigherBytePos <<= destBytePos;

                        resultByte |= srcByteHigherBytePos;

                        destBytePos++;

                        // After the increment, the top destBytePos bits of the byte become the
                        // carry for the next character.
                        destByteIncreaseupon = (byte)(((srcByteLowerBytePos) >> (8 - destBytePos)));

                        retStrBlder.Append(char.ConvertFromUtf32(resultByte));
                    }

                    resultByte = 0;
                    srcByteHigherBytePos = 0;
                    srcByteLowerBytePos = 0;
                }

                // When the input ends exactly after a seventh byte, the full seven-bit carry is
                // still pending and is emitted as the last character.
                if (destBytePos == 7)
                    retStrBlder.Append(char.ConvertFromUtf32(destByteIncreaseupon));

                returnString = retStrBlder.ToString();

            }
            catch (Exception)
            {
            }

            return returnString;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DecompressWin2k3(ref byte[] inputData, out byte[] outputBuffer)
        {
            // compressedLength holds the decoded size read from the header. nibble holds the
            // current 32-bit flag word, and nibbleIndex remembers where a shared half-byte length
            // field lives, with 0 meaning none is pending.
            uint dataLength, readPosition, nibbleIndex, bitPosition, compressedLength, runLength, address, nibble;

            Stream sourceStrm = null;
            BinaryReader binReader = null;
            bool retVal = false;
            dataLength = 0;
            readPosition = 0;
            nibbleIndex = 0;
            bitPosition = 0;
            runLength = 0;
            address = 0;
            nibble = 0;
            
            outputBuffer = null;

            try
            {
                sourceStrm = new MemoryStream(inputData);
                binReader = new BinaryReader(sourceStrm);

                // Byte 0 is skipped, bytes 1–2 give the decoded size as a little-endian 16-bit
                // value, and everything after them is the compressed stream.
                binReader.BaseStream.Position += 1;
                compressedLength = binReader.ReadUInt16();

                byte[] source = binReader.ReadBytes(inputData.Length - 3);
                // The output is sized from the header, and decoding stops once exactly that many
                // bytes have been produced.
                outputBuffer = new byte[compressedLength];

                while (dataLength < compressedLength)
                {
                    // Every 32 items a new little-endian 32-bit flag word is read. Its bits are
                    // used from the most significant down, with 0 marking a literal byte and 1 a
                    // back-reference.
                    if (bitPosition == 0)
                    {
                        nibble = (uint)(((source[readPosition + 3] << 24)) + ((source[readPosition + 2] << 16)) + ((source[readPosition + 1] << 8)) + ((source[readPosition])));
                        readPosition += 4;
                        bitPosition = 32;
                    }

                    bitPosition--;

                    if (((nibble >> ((int)bitPosition)) & 1) == 0)
                    {
                        outputBuffer[dataLength] = (source[readPosition]);
                        readPosition++;
                        dataLength++;
                    }
                    else
                    {
                        // A reference is a little-endian 16-bit value: the low 3 bits are the
                        // length minus 3, and the rest is the distance minus 1. For example, 35
                        // gives address 4 and length bits 3, so 6 bytes are copied from 5 bytes
                        // back.
                        runLength = ((uint)(source[readPosition + 1] << 8) + (source[readPosition]));
                        readPosition += 2;
                        address = (runLength / 8);
                        runLength = (runLength % 8);

                        // A length value of 7 means more length follows. Two such references share
                        // one extra byte: the first uses its low four bits and records where it
                        // is, and the next uses its high four bits and clears nibbleIndex.
                        if (runLength == 7)
                        {
                            if (nibbleIndex == 0)
                            {
                                nibbleIndex = readPosition;
                                runLength = ((uint)(source[readPosition] % 16));
                                readPosition++;
                            }
                            else
                            {
                                runLength = (((uint)source[nibbleIndex]) / 16);
                                nibbleIndex = 0;
                            }

                            // A half-byte value of 15 extends into the next byte, and a byte of
                            // 255 into the next 16-bit value. With the additions, the 16-bit form
                            // yields exactly that value + 3, since -22 +15 +7 +3 cancel, and
                            // unsigned wraparound cancels too for values under 22. Examples: a
                            // half-byte 4 gives 4+7+3 = 14, and a half-byte 15 followed by byte 10
                            // gives 10+15+7+3 = 35.
                            if (runLength == 15)
                            {
                                runLength = (source[readPosition]);
                                readPosition++;
                                if (runLength == 255)
                                {
                                    runLength = (((uint)(source[readPosition + 1]) << 8) + ((source[readPosition])));
                                    readPosition += 2;
                                    runLength -= 22;
                                }
                                runLength += 15;
                            }
                            runLength += 7;
                        }
                        // Every reference copies at least three bytes.
                        runLength += 3;
                        // Copying one byte at a time lets a reference overlap the bytes it is
                        // producing: after "a", a distance of 1 (address 0) with length 5 yields
                        // "aaaaa".
                        while (runLength-- != 0)
                        {
                            outputBuffer[dataLength] = outputBuffer[dataLength - address - 1];
                            dataLength++;
                        }
                    }
                }
                retVal = true;
            }
            catch (Exception)
            {
                retVal = false;
            }
            finally
            {
                if (binReader != null)
                {
                    binReader.Close();
                    binReader = null;
                }
            }
            return retVal;
        }

        #region Lzfu Decompression
        /// <summary>
        /// Checks whether the buffer holds LZFu compressed data
        /// </summary>
        /// <param name="p_InBufferArr"></param>
        /// <returns></returns>
         [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isLzfuDecoderVersion2Data(byte[] p_InBufferArr)
         {
             // The 16-byte header is read as four little-endian Int32 values, and only the third,
             // the magic value, is tested. Input shorter than 16 bytes throws inside the try and
             // yields false, and the other magic accepted by LzfuDecoderVersion2 also gives false
             // here.
             MemoryStream memStrm = new MemoryStream(p_InBufferArr);
             BinaryReader binReader = new BinaryReader(memStrm);
             try
             {
                 int i32CpSize = binReader.ReadInt32();
                 int i32UncpSize = binReader.ReadInt32();
                 int i32CppMagic = binReader.ReadInt32();
                 int i32ReservedCrc = binReader.ReadInt32();

                 if (i32CppMagic == 0x75465A4C) // means lzfu decession version 2 to be done
                     return true;
             }
             catch (Exception) { }
             finally
             {
                 if (binReader != null)
                 {
                     binReader.Close();
                     binReader = null;
                 }
                 if (memStrm != null)
                 {
                     memStrm.Close();
                     memStrm = null;
                 }
             }
             return false;

         }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool LzfuDecoderVersion2(byte[] p_InBufferArr, out string p_StrValue)
        {
            p_StrValue = null;
            byte[] uncompressedMsgBody = null;
            byte[] tmpBuffer = null;
            byte[] outputBuffer = new byte[4096];
            // The ring dictionary starts with this fixed text, so early back-references can point
            // into it before any output exists.
            string fixedString =
                "{\\rtf1\\ansi\\mac\\deff0\\deftab720{\\fonttbl;}" +
                "{\\f0\\fnil \\froman \\fswiss \\fmodern \\fscript \\fdecor MS Sans SerifSymbolArialTimes New RomanCourier{\\colortbl\\red0\\green0\\blue0\r\n\\par \\pard\\plain\\f0\\fs20\\b\\i\\u\\tab\\tx";
          
            MemoryStream memStrm = new MemoryStream(p_InBufferArr);
            BinaryReader binReader = new BinaryReader(memStrm);

            try
            {
                // Signature is used to determine if the buffer contains
                // compressed data or not. If not, it is not processed.
                int i32CpSize = binReader.ReadInt32();
                int i32UncpSize = binReader.ReadInt32();
                int i32CppMagic = binReader.ReadInt32();
                int i32ReservedCrc = binReader.ReadInt32();

                if (i32CppMagic == 0x75465A4C)
                {
                    // every input byte yields at most nine output bytes, so the buffer never needs to be larger
                    uncompressedMsgBody = new byte[Math.Min((long)i32UncpSize, (long)p_InBufferArr.Length * 9)];
                    int nCurMsgBodyBufPos = 0;
                    try
                    {
                        // The text is plain ASCII, so its UTF-8 bytes number exactly
                        // fixedString.Length, and the copy takes all of it into the 4096-byte
                        // ring.
                        tmpBuffer = Encoding.UTF8.GetBytes(fixedString);
                        Array.Copy(tmpBuffer, 0, outputBuffer, 0, fixedString.Length);
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                    }

                    // New bytes are written into the ring right after the fixed text, wrapping at
                    // 4096.
                    int i32WriteOffset = fixedString.Length;

                    // Compressed items start after the 16-byte header.
                    int pCurIn = 16;
                    // Decoding stops two bytes before the end of the input or once the output
                    // buffer is full, whichever comes first.
                    while (pCurIn < (p_InBufferArr.Length - 2) && (nCurMsgBodyBufPos < uncompressedMsgBody.Length))
                    {
                        // Each control byte covers up to eight items, read from its least
                        // significant bit: 1 marks a two-byte dictionary reference, 0 a literal
                        // byte.
                        int flagCount = p_InBufferArr[pCurIn++] & 0xFF;
                        for (int bitCountLoop = 0 ; (bitCountLoop < 8) && (nCurMsgBodyBufPos < uncompressedMsgBody.Length); flagCount >>= 1, bitCountLoop++)
                        {
                            bool bFlagBit = ((flagCount & 1) == 1);
                            if (bFlagBit)
                            {
                                int refOffset = p_InBufferArr[pCurIn++] &0xFF;
                                int refbyte = p_InBufferArr[pCurIn++] & 0xFF;
                                // The reference is big-endian: the top 12 bits are an absolute
                                // ring position and the low 4 bits the length minus 2. Bytes 0x12
                                // 0x34 give position 0x123 (291) and length 4 + 2 = 6.
                                int offset = (refOffset << 4) | (refbyte >> 4);
                                int len = (refbyte & 0x0F) + 2;
                                try
                                {
                                    // Each copied byte is also written back at the ring's write
                                    // position, so later references, and the rest of this one, can
                                    // see it.
                                    int i = offset;
                                    for (int j = 0; j < len && (nCurMsgBodyBufPos < uncompressedMsgBody.Length); j++)
                                    {
                                        uncompressedMsgBody[nCurMsgBodyBufPos++] = (byte)(outputBuffer[i]);
                                        outputBuffer[i32WriteOffset] = outputBuffer[i];
                                        i32WriteOffset++;
                                        i32WriteOffset = i32WriteOffset % 4096;
                                        i = (i + 1) % 4096;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure inside one reference is logged and decoding
                                    // continues with the next flag bit instead of ending.
                                    EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                                    EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                                }
                            }
                            else
                            {
                                // A literal goes both into the ring, at the write position, and
                                // into the output.
                                outputBuffer[i32WriteOffset] = p_InBufferArr[pCurIn];
                                i32WriteOffset++;
                                i32WriteOffset = i32WriteOffset % 4096;
                                uncompressedMsgBody[nCurMsgBodyBufPos++] = p_InBufferArr[pCurIn++];
                            }

                        }
                    }
                    // A size mismatch is only logged; the method still returns true with what was
                    // decoded.
                    if (nCurMsgBodyBufPos != i32UncpSize)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Error decompressing RTF! Expected " + i32UncpSize + " bytes, got " + nCurMsgBodyBufPos + "bytes");
                    }

                    // The whole output buffer is decoded, so when fewer bytes were produced than
                    // it holds, the string ends in zero characters.
                    p_StrValue = Encoding.UTF8.GetString(uncompressedMsgBody);

                    return true;
                }
                else if (i32CppMagic == 0x414C454D) // MELA that means lzfu decession version 1 to be done
                {
                    // The other magic value means the body after the 16-byte header is stored as
                    // is, so it is copied and decoded without decompression.
                    uncompressedMsgBody = new byte[p_InBufferArr.Length - 16];
                    Array.Copy(p_InBufferArr, 16, uncompressedMsgBody, 0, (p_InBufferArr.Length - 16));
                    p_StrValue = Encoding.UTF8.GetString(uncompressedMsgBody);
                    return true;
                }
            }
            catch (Exception) { }
            finally
            {
                if (binReader != null)
                {
                    binReader.Close();
                    binReader = null;
                }
                if (memStrm != null)
                {
                    memStrm.Close();
                    memStrm = null;
                }
                uncompressedMsgBody = null;
                tmpBuffer = null;
                outputBuffer = null;
            }

            return false;
        }

         [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool lzfuDecoder(byte[] p_InBufferArr, out string p_StrValue)
        {
            p_StrValue = null;
           
            // The 4096-byte ring dictionary, prefilled below with the fixed text and then grown
            // with every decoded byte.
            byte[] dictCopy = new byte[4096];
            uint writeOffset = 0;

            lzfuheader headerInfo = new lzfuheader();
            byte flagCount;
            int msgBodyCurPos = 0;

            // Concatenated, this is the same 207-character text used by LzfuDecoderVersion2; each
            // character is stored as one byte.
            string fixedString =
                @"{\rtf1\ansi\mac\deff0\deftab720{\fonttbl;}" +
                @"{\f0\fnil \froman \fswiss \fmodern \fscrip" +
                @"t \fdecor MS Sans SerifSymbolArialTimes New Rom" +
                @"anCourier{\colortbl\red0\green0\blue0" + "\r\n" +
                @"\par \pard\plain\f0\fs20\b\i\u\tab\tx";

                for (int i = 0; i < fixedString.Length; i++)
                {
                    dictCopy[i] = (byte)fixedString[i];
                }

            // These reads sit outside the try, so an array shorter than 16 bytes throws to the
            // caller instead of returning false. Only cbSize and cbRawSize steer the decoding
            // below.
            headerInfo.cbSize = BitConverter.ToUInt32(p_InBufferArr, 0);
            headerInfo.cbRawSize = BitConverter.ToUInt32(p_InBufferArr, 4);
            headerInfo.dwMagic = BitConverter.ToUInt32(p_InBufferArr, 8);
            headerInfo.dwCRC = BitConverter.ToUInt32(p_InBufferArr, 12);

            // 207 is the length of fixedString, so writes into the ring continue right after the
            // prefilled text.
            uint specialDictSize = 207;

            try
            {
                UInt16 offset, dictRefOffset, tokenLen;
                
                byte dictByte;

                writeOffset = specialDictSize;
                msgBodyCurPos = 0;
                // curInputPos counts from the end of the 16-byte header, which is why every array
                // index below adds 16.
                uint curInputPos = 0;
                // every input byte yields at most nine output bytes, so the buffer never needs to be larger
                long rawSize = Math.Min((long)headerInfo.cbRawSize, (long)p_InBufferArr.Length * 9);
                // The extra 20 bytes leave room for the three bytes appended after the loop.
                byte[] resultByteArr = new byte[(rawSize + 20)]; 
               
                
                // The loop is bounded by the header's cbSize rather than by the array length; a
                // cbSize larger than the array makes an index run past the end and ends in false.
                while (curInputPos + 16 + 1 < headerInfo.cbSize)
                {
                    // we  always read at least one 16 bit chunk
                    // we  always read at least one 8 bit flags
                    flagCount = (p_InBufferArr[curInputPos + 16]);
                    curInputPos++;

                    // flagBit takes the values 1, 2, 4 … 128 and becomes 0 after 128 because of
                    // the byte cast, which ends the inner loop after eight items.
                    for (byte flagBit = 1; flagBit != 0 && (curInputPos + 16 + 1) < headerInfo.cbSize; flagBit = (byte)(flagBit << 1))
                    {
                        // check for flagBit->then token
                        if ((flagBit & (flagCount)) == flagBit)
                        {
                            // The token is stored big-endian, so the bytes are swapped after the
                            // little-endian read: bytes 0x12 0x34 become 0x1234, giving ring
                            // position 0x123 (291) and length 4 + 2 = 6.
                            dictRefOffset = (BitConverter.ToUInt16(p_InBufferArr, ((int)(curInputPos + 16))));
                            curInputPos += 2;
                            // get the dictref->offset, len
                            dictRefOffset = (UInt16)((((dictRefOffset & 0xFF00) >> 8) + ((dictRefOffset & 0xFF) << 8)));
                            offset = (UInt16)((dictRefOffset >> 4) & 0xFFF);
                            tokenLen = (UInt16)((dictRefOffset & 0xF) + 2);
                            // copy

                            for (uint tokenLoop = 0; tokenLoop < tokenLen; tokenLoop++)
                            {
                                // The position is absolute in the ring and wraps at 4096. Each
                                // byte is written back at writeOffset as it is copied, so a
                                // reference may run into bytes it is itself producing.
                                dictByte = (byte)dictCopy[(int)((offset + tokenLoop) % 4096)];
                                dictCopy[writeOffset] = dictByte;
                                writeOffset = (writeOffset + 1) % 4096;
                                resultByteArr[msgBodyCurPos++] = dictByte;
                            }
                        }
                        else
                        {
                            dictByte = (byte)p_InBufferArr[curInputPos + 16];
                            curInputPos++;

                            // place rawdata in outputBuffer~
                            dictCopy[writeOffset] = dictByte;
                            writeOffset = (writeOffset + 1) % 4096;
                            resultByteArr[msgBodyCurPos++] = dictByte;
                        }
                    }
                }

                // Two 0x7D bytes and a zero byte are appended after the decoded data; the zero and
                // the unused rest of the buffer are removed by the TrimEnd below.
                resultByteArr[msgBodyCurPos++] = 0x7D;
                resultByteArr[msgBodyCurPos++] = 0x7D;
                resultByteArr[msgBodyCurPos++] = 0x00;

                // Bytes are read as ISO-8859-1, where each byte maps to exactly one character,
                // then converted to UTF-8 and decoded. Bytes above 127 therefore come back as
                // their Latin-1 characters rather than being lost.
                p_StrValue = Encoding.UTF8.GetString((Encoding.Convert(Encoding.GetEncoding("iso-8859-1"), Encoding.UTF8, resultByteArr)));
                p_StrValue = p_StrValue.TrimEnd(new char[] { '\0' });

            }
            catch (Exception)
            {
                // Any failure inside the try returns false with p_StrValue still null.
                return false;
            }

            return true;
        }

        #endregion Lzfu Decompression


        #endregion EDBDeCompressionAlgorithms
        #region ScanForTables

        /// <summary>
        /// Scans the whole edb file for leaf pages and processes them accordingly
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ProcessAdvanceScan()
        {
            bool retVal = false;
            LeafNodeDictionaryCollection<IntX, int> localKeys = null;
            ArrayList pageNumbers = new ArrayList();
            try
            {
                //When EDB is ready for recovery scan edb and get all leaf pages and for each leaf page store record in leaf page collection
                AdvanceScan();
                // After the page scan, only the stop flag decides whether to go on.
                if (m_appVariables.isStopEventRaised) {
                    return false;
                }

                //sort all keys
                EdbEngine.ObjectHolder.SortAllKeysArrayLists(m_appVariables.m_hshLeafPages, m_appVariables);
                // Both collections are sorted before any key lookup below.
                EdbEngine.ObjectHolder.SortAllKeysArrayLists(m_appVariables.m_hshLongValuePages, m_appVariables);

                //first read all leaf pages for MSysObjects
                localKeys = ((LeafNodeDictionaryCollection<IntX, int>)m_appVariables.m_hshLeafPages[2]);

                // Entry 2 of m_hshLeafPages, the collection stored under FDP number 2, is read
                // here as the MSysObjects table. If no page with FDP 2 was found, localKeys is
                // null, this loop throws, and the outer catch returns false.
                for (int leafPgCntr = 0; leafPgCntr < localKeys.g_iTotalCollectionCount; leafPgCntr++)
                {
                    if (m_appVariables.isStopEventRaised)
                    {
                        return false;
                    }
                    if (localKeys.m_arlLocalKeys != null)
                    {
                        // A null slot marks the end of the filled key lists, so the loop stops
                        // there.
                        if (localKeys.m_arlLocalKeys[leafPgCntr] == null)
                        {
                            break;
                        }
                        else
                        {
                            // Each stored key is looked up to get its page number, so the pages
                            // are gathered in key order.
                            for (int localKeyCntr = 0; localKeyCntr < localKeys.m_arlLocalKeys[leafPgCntr].Count; localKeyCntr++)
                            {
                                IntX ix = (IntX)localKeys.m_arlLocalKeys[leafPgCntr][localKeyCntr];
                                int pagenumber;
                                int pageval;

                                localKeys.Search(ix, out pagenumber, out pageval);

                                pageNumbers.Add(pagenumber);
                            }
                        }

                    }
                    else // inserted in unsorted order
                    {
                        // Without separate key lists, one call returns all pages of the collection
                        // and the loop ends.
                        pageNumbers = localKeys.GetAllLeafPages();
                        break; // not required to iterate more as all entries from hash table are in same arraylist
                    }
                }
                
                if (pageNumbers != null && pageNumbers.Count > 0)
                {
                    try
                    {
                        // A failed MSysObjects read is only logged; retVal still becomes true so
                        // the steps below run.
                        EdbTable tables = new EdbTable(m_appVariables);
                        tables.m_strTableName = "MSysObjects";

                        tables.Init(pageNumbers);

                        if (!tables.ReadLeafPagesForTable(ref pageNumbers))
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error("Error in reading msysobject");

                        }

                        retVal = true;
                    }
                    catch (Exception err)
                    {
                        retVal = false;
                        EdbEngine.ObjectHolder.m_objLogFile.Error(err.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(err.StackTrace);
                    }
                }

                // When the table-name map has no "Mailbox" entry, the edb is handled as a public
                // folder store; this choice decides which of the steps below run.
                if (!m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox"))
                {
                    m_appVariables.isPublicFolderScan = true;
                }
                else
                {
                    m_appVariables.isPublicFolderScan = false;
                }

                if (updateScanStatus != null)
                    updateScanStatus(45);

                //then read Mailbox repository
                if (!m_appVariables.isPublicFolderScan)
                {
                    if (m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox"))
                    {
                        // Each ReadTableLeafPages call overwrites retVal, so the value finally
                        // returned reflects the last read, the Folders table, not these earlier
                        // ones.
                        if (EdbEngine.ObjectHolder.ReadTableLeafPages("Mailbox", m_appVariables))
                            retVal = true;
                        else
                            retVal = false;
                    }
                    else
                    {
                        throw new EdbException(0xE0000033, "Could find Mailbox repository");
                    }
                }

                if (updateScanStatus != null)
                    updateScanStatus(48);

                // Add default value to EDBPublicFolder for public folders
                if (m_appVariables.isPublicFolderScan)
                {
                    // Public folder stores get a default EDBPublicFolder under key 0.
                    EDBPublicFolder stroeObj = new EDBPublicFolder(m_appVariables);
                    m_appVariables.hshEDBPublicFolder[0] = stroeObj;
                }

                //for each mailbox read its corresponding tables 
                if (m_appVariables.m_formatVersion == 17)
                {
                    // With format version 17, a mailbox's folder table is named "Folders-" plus
                    // GetFormattedId of its id; version 20 uses "Folder_" plus the raw id.
                    // Mailboxes without a matching table are skipped, and other versions read no
                    // per-mailbox tables.
                    if (m_appVariables.hshMailbox.Count != 0)
                    {
                        foreach (string mailboxId in m_appVariables.hshMailbox.Keys)
                        {
                            // Breaking out on stop leaves only this loop; the Folders read below
                            // still runs.
                            if (m_appVariables.isStopEventRaised)
                            {
                                // Scan stop event has been raised
                                break;
                            }

                            EdbMailbox edbMailbox = (EdbMailbox)m_appVariables.hshMailbox[mailboxId];
                            string mailboxidinint = EdbMailbox.GetFormattedId(edbMailbox.strMailBoxId);
                            
                            if (m_appVariables.m_hshTabNameMap.ContainsKey("Folders-" + mailboxidinint))
                            {
                                if (EdbEngine.ObjectHolder.ReadTableLeafPages("Folders-" + mailboxidinint, m_appVariables))
                                    retVal = true;
                                else
                                    retVal = false;
                            }
                        }
                    }
                }
                else if (m_appVariables.m_formatVersion == 20)
                {
                    if (m_appVariables.hshMailbox.Count != 0)
                    {
                        foreach (string mailboxId in m_appVariables.hshMailbox.Keys)
                        {
                            if (m_appVariables.isStopEventRaised)
                            {
                                // Scan stop event has been raised
                                break;
                            }

                            EdbMailbox edbMailbox = (EdbMailbox)m_appVariables.hshMailbox[mailboxId];
                            String folderTableName = "Folder_" + edbMailbox.strMailBoxId;

                            if (m_appVariables.m_hshTabNameMap.ContainsKey(folderTableName))
                            {
                                if (EdbEngine.ObjectHolder.ReadTableLeafPages(folderTableName, m_appVariables))
                                    retVal = true;
                                else
                                    retVal = false;
                            }
                        }
                    }
                }

                //then read Folders table for all mailboxes
                if (EdbEngine.ObjectHolder.ReadTableLeafPages("Folders", m_appVariables))
                    retVal = true;
                else
                    retVal = false;

                if (updateScanStatus != null)
                    updateScanStatus(50);
            }
            catch (Exception err)
            {
                // Any exception, including a missing FDP 2 collection or the missing-Mailbox
                // error, is logged and gives false.
                retVal = false;
                EdbEngine.ObjectHolder.m_objLogFile.Error(err.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(err.StackTrace);
            }

            finally
            {
                localKeys = null;

                if (pageNumbers != null)
                {
                    // The page list is emptied in finally, whether the method succeeded or failed.
                    pageNumbers.Clear();
                    pageNumbers = null;
                }

            }
            return retVal;
        }


        /// <summary>
        /// Scans the whole edb file for leaf pages and adds thier info in data structure
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AdvanceScan()
        {
            bool retVal = false;
            long filesize = 0;
            long intTotalNoOfPages = 0;
            long intPagesPerThread = 0;
            long intPagesPerThreadBytes = 0;
            long startOffset = 0, endOffset = 0;

            // With one range, the single range covers the whole file, and Scan runs on the calling
            // thread; doneEvents are still used so the wait below covers each range.
            int intNoOfThread = 1;
            ManualResetEvent[] doneEvents = new ManualResetEvent[intNoOfThread];
            AdvScanThreadParam m_threadInput = null;
            FileStream[] edbFileStream = new FileStream[intNoOfThread];
            // Opened only to read the file length, and closed again right after.
            FileStream edbFile = new FileStream(m_appVariables.m_strEdbPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                //Get the total number of pages and the pages to scan per thread
                m_appVariables.m_intCurrentPage = 0;
                filesize = edbFile.Length;
                if (edbFile != null)
                {
                    edbFile.Close();
                    edbFile = null;
                }
                // Integer division drops a partial trailing page; for example, a 100 MB file with
                // 8192-byte pages gives 12800 pages.
                intTotalNoOfPages = filesize / m_appVariables.m_intPageSize;
                m_appVariables.m_lngTotalNoOfPages = intTotalNoOfPages;
                intPagesPerThread = intTotalNoOfPages / intNoOfThread;
                m_appVariables.m_lngPagesPerThread = intPagesPerThread;

                intPagesPerThreadBytes = intPagesPerThread * m_appVariables.m_intPageSize;

                for (int thrdCnt = 0; thrdCnt < intNoOfThread; thrdCnt++)
                {
                    try
                    {
                        if (m_appVariables.isStopEventRaised)
                        {
                            break;
                        }
                        doneEvents[thrdCnt] = new ManualResetEvent(false);

                        // The first range starts at twice the page size. In Scan this gives
                        // pgNumber 2 × size / size − 1 = 1, matching the (n + 1) × page size
                        // layout used by GetEdbPageInstance.
                        if (thrdCnt == 0)
                            startOffset = m_appVariables.m_intPageSize * 2;
                        else
                            startOffset = thrdCnt * intPagesPerThreadBytes;

                        // The last range ends at the file size, so pages lost to integer division
                        // in the per-range split are still scanned.
                        if (thrdCnt == intNoOfThread - 1)
                            endOffset = filesize;
                        else
                            endOffset = (thrdCnt + 1) * intPagesPerThreadBytes;

                        // Each range gets its own memory-mapped reader, which Scan disposes when
                        // it finishes.
                        TORTEZA.Reader.CMemoryMappedFile edbFile1 = new TORTEZA.Reader.CMemoryMappedFile(m_appVariables.m_strEdbPath, "");
                        m_threadInput = new AdvScanThreadParam(startOffset, endOffset, edbFile1, doneEvents[thrdCnt]);
                        // A separate helper per range gives each its own chunk buffer. Its status
                        // events are forwarded to this instance's subscribers through
                        // EdbEngine_UpdateScanStatus.
                        EdbHelper tmpObjEdbHelper = new EdbHelper(m_appVariables);
                        tmpObjEdbHelper.updateScanStatus += new ScanStatusUpdateHandler(this.EdbEngine_UpdateScanStatus);
                        tmpObjEdbHelper.Scan(m_threadInput);
                    }
                    catch (Exception err)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error("Thread " + thrdCnt.ToString() + " failed.");
                        EdbEngine.ObjectHolder.m_objLogFile.Error(err.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(err.StackTrace);
                        // If setup for a range throws, its event is set here so that WaitAll does
                        // not wait for it.
                        doneEvents[thrdCnt].Set();
                    }
                }
                // Scan sets each range's event in its finally, so this returns once all ranges are
                // done. If the stop flag ends the loop before an event was created, the array
                // holds a null, WaitAll throws, and the catch returns false.
                WaitHandle.WaitAll(doneEvents);
                retVal = true;
            }
            catch (Exception err)
            {
                retVal = false;
                EdbEngine.ObjectHolder.m_objLogFile.Error(err.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(err.StackTrace);
            }
            finally
            {
                try
                {
                    for (int threadCounter = 0; threadCounter < intNoOfThread; threadCounter++)
                    {
                        if (edbFileStream[threadCounter] != null)
                            edbFileStream[threadCounter].Close();
                    }
                    for (int noOfEvents = 0; noOfEvents < doneEvents.Length; noOfEvents++)
                    {
                        if (doneEvents[noOfEvents] != null)
                        {
                            doneEvents[noOfEvents].Close();
                            doneEvents[noOfEvents] = null;
                        }
                    }

                    if (edbFile != null)
                    {
                        edbFile.Close();
                        edbFile = null;
                    }

                }
                catch (Exception err)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Error(err.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(err.StackTrace);
                }
            }
            return retVal;
        }


        /// <summary>
        /// Update Scan status
        /// </summary>
        /// <param name="p_intPer"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void EdbEngine_UpdateScanStatus(int p_intPer)
        {
            // Relays a range helper's progress to this instance's subscribers; exceptions thrown
            // by subscribers are swallowed so they cannot end the scan.
            try
            {
                if (updateScanStatus != null)
                    updateScanStatus(p_intPer);

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Scans the file between the given start and end offsets
        /// </summary>
        /// <param name="p_ThreadParam">Start and End Offset</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Scan(object p_ThreadParam)
        {
            AdvScanThreadParam data = (AdvScanThreadParam)p_ThreadParam;
            BinaryReader binReader = null;
            long ofst, i_ofst, i_extMax;
            int intMB = 1048576;
            ofst = data.StartOffset;
            i_ofst = data.StartOffset;
            i_extMax = data.EndOffset;
            // pgNumber is the number of the first page in the range: offset / page size − 1. With
            // 8192-byte pages, a start offset of 16384 gives page 1.
            int pgNumber = (int)(i_ofst / m_appVariables.m_intPageSize) - 1;
            // totalReadBytes is the offset of the next page inside the current chunk; 0 means a
            // new chunk must be read first.
            long totalReadBytes = 0;
            byte[] pg = null;
            int iPgCnt = 0;
            int intPercentComplete = 0;
            int fdpType;
            short pageFlag = 0;
            short dataOffset = 0;
            short common_key_size = 0;

            // The page count at the last forced garbage collection.
            int forcedgabagecollect = 0;

            try
            {
                iPgCnt = 1;
                // The loop runs while chunks remain in the range or fewer pages than the file
                // total have been handled; the actual exits are the breaks inside.
                while (ofst < i_extMax || (iPgCnt <= m_appVariables.m_lngTotalNoOfPages))
                {
                    // A fresh, zero-filled page buffer is allocated on every pass.
                    pg = new byte[m_appVariables.m_intPageSize];
                    //read one MB
                    //MB is always multiple of page size
                    try
                    {
                        // At a chunk boundary a new chunk of up to one megabyte is read at ofst,
                        // and its first page is copied out. ofst then moves on a full megabyte
                        // even when the read returned less.
                        if (totalReadBytes == 0)
                        {
                            m_readOneMBBufferData = null;
                            // ofst equals the range end only when the previous chunk ended exactly
                            // there.
                            if (ofst == i_extMax)
                                break;

                            long intBuffSize = 0;
                            
                            ((AdvScanThreadParam)p_ThreadParam).m_fileStream.ReadData(ref m_readOneMBBufferData, ofst, intMB, ref intBuffSize);
                            Array.Copy(m_readOneMBBufferData, 0, pg, 0, m_appVariables.m_intPageSize);

                            ofst += intMB;
                            totalReadBytes += m_appVariables.m_intPageSize;

                        }
                        else
                        {
                            // A short final chunk is used up when its length equals the bytes
                            // already consumed; that ends the scan of this range.
                            if (m_readOneMBBufferData.Length == totalReadBytes)
                            {
                                break; // end of file reached
                            }
                            Array.Copy(m_readOneMBBufferData, totalReadBytes, pg, 0, m_appVariables.m_intPageSize);
                            totalReadBytes += m_appVariables.m_intPageSize;
                            // After the last page of a full megabyte, the offset goes back to 0 so
                            // the next pass reads a new chunk; with 8192-byte pages that is every
                            // 128 pages.
                            if (totalReadBytes == intMB)
                            {
                                totalReadBytes = 0;
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // A failed read or copy is logged and the page, still all zeros, is parsed
                        // below anyway.
                        EdbEngine.ObjectHolder.m_objLogFile.Error(err.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(err.StackTrace);
                    }

                    // Each page gets its own reader over pg, so every position below is relative
                    // to the start of this page.
                    binReader = new BinaryReader(new MemoryStream(pg));

                    if (m_appVariables.isStopEventRaised)
                    {
                        break;
                    }

                    byte[] pageTag = null;
                    byte[] intPageTag = new byte[4];
                    byte[] offsetPageTag = new byte[4];
                    long pageOffset = 0;
                    IntX actualLeafKey = 0;
                    IntX local_key = 0;
                    short keySize = 0;
                    short PageTagPosition = 0;
                    int FDPNo;
                    string commonkey = "";
                    string tmp = "";
                    if ((binReader.BaseStream.Position + m_appVariables.m_intPageSize) <= i_extMax)
                    {
                        //skip 24 bytes that give info abt page number of this page & checksum
                        binReader.BaseStream.Seek(24, SeekOrigin.Current);
                    }
                    else if (binReader.BaseStream.Position == i_extMax)
                    {
                        break;
                    }

                    if (m_appVariables.isStopEventRaised)
                    {
                        break;
                    }

                    // The FDP number is read at byte 24; 8 bytes are then skipped and the page
                    // flags are read at byte 36.
                    FDPNo = binReader.ReadInt32();

                    // Logs every page at Debug level.
                    EdbEngine.ObjectHolder.m_objLogFile.Debug("f_intFDPNo = " + FDPNo + "\t pageno = " + iPgCnt);
                    binReader.BaseStream.Seek(8, SeekOrigin.Current);
                    fdpType = binReader.ReadInt32();

                    //check page is leaf page
                    if (((fdpType & 0x0802) == 0x0802) && ((fdpType & 0x0020) != 0x0020) && ((fdpType & 0x0040) != 0x0040) && ((fdpType & 0x0008) != 0x0008))
                    {
                        // A page is processed only when both bits of 0x0802 are set and 0x0008,
                        // 0x0020 and 0x0040 are all clear. For example, flags 0x0882 pass and go
                        // to the long-value collection because 0x0080 is set, while 0x0822 fails
                        // on 0x0020.
                        try
                        {
                            pageTag = null;
                            intPageTag = null;
                            offsetPageTag = null;
                            actualLeafKey = -1;
                            local_key = -1;
                            pageOffset = 0;

                            // The last 8 bytes of the page hold two 4-byte tags: the first is read
                            // as offsetPageTag and the second as intPageTag, after which the
                            // position is at the page end.
                            binReader.BaseStream.Seek(m_appVariables.m_intPageSize - 8, SeekOrigin.Begin);

                            offsetPageTag = binReader.ReadBytes(4);
                            intPageTag = binReader.ReadBytes(4);

                            if (m_appVariables.isStopEventRaised)
                            {
                                break;
                            }

                            //Read LeafKeys
                            if (EdbTable.ScanPageTag(ref intPageTag, out dataOffset, out pageFlag, out keySize, m_appVariables.m_intPageSize))
                            {

                                // From the page end the reader moves back m_intPgBodySize bytes
                                // and then forward dataOffset bytes. When m_intPgBodySize equals
                                // the page size minus m_intHeaderSize, this lands dataOffset bytes
                                // past the header, where the common key starts.
                                long setPos1 = (-1) * m_appVariables.m_intPgBodySize + dataOffset;

                                binReader.BaseStream.Seek(setPos1, SeekOrigin.Current);
                                
                                // The common key is kept as an upper-case hex string, two
                                // characters per byte, and parsed as a base-16 IntX. With keySize
                                // 0 it stays empty and local_key stays -1.
                                if (keySize > 0)
                                    commonkey = BitConverter.ToString(binReader.ReadBytes(keySize)).Replace("-", "");

                                if (commonkey != "")
                                    local_key = IntX.Parse(commonkey, 16);

                                if (m_appVariables.isStopEventRaised)
                                {
                                    break;
                                }
                                //Read Data Offset
                                if (EdbTable.ScanPageTag(ref offsetPageTag, out dataOffset, out pageFlag, out common_key_size, m_appVariables.m_intPageSize))
                                {
                                    //Set position to get final key 
                                    if (dataOffset >= 0)
                                    {
                                        // The target is header size + dataOffset from the page
                                        // start, taken from the second tag. neworiginoffset is the
                                        // distance from the current position, and a distance of
                                        // zero needs no seek.
                                        pageOffset = binReader.BaseStream.Position;

                                        long neworiginoffset = dataOffset + m_appVariables.m_intHeaderSize - pageOffset;
                                        if (neworiginoffset != 0)
                                            binReader.BaseStream.Seek(neworiginoffset, SeekOrigin.Current);
                                    }
                                    // common_key_size from the second tag is used as the length of
                                    // the record read here. pageFlag goes to getFinalKey, which
                                    // may replace it for 16 KB and 32 KB pages.
                                    pageTag = binReader.ReadBytes(common_key_size);
                                    PageTagPosition = pageFlag;
                                    if (pageTag != null)
                                        tmp = getFinalKey(ref pageTag, ref PageTagPosition, ref commonkey);
                                    else
                                        tmp = "";

                                    pageTag = null;
                                    // With no key text, actualLeafKey stays -1, and the page is
                                    // still offered to the collection under that key.
                                    if (tmp != "")
                                        actualLeafKey = IntX.Parse(tmp, 16);

                                    if (m_appVariables.isStopEventRaised)
                                    {
                                        break;
                                    }

                                    //Add to Long Value Tree
                                    if ((fdpType & 0x0080) == 0x0080)
                                    {
                                        // The lock is needed because these Hashtables are shared
                                        // with every other range helper.
                                        lock (m_appVariables.EdbHelper_locker)
                                        {
                                            bool b = AddToCollection(pgNumber, FDPNo, actualLeafKey, ref m_appVariables.m_hshLongValuePages);
                                            if (b == false)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info("Error in adding record in collection for long leaf page : " + pgNumber);
                                            }
                                        }
                                    }
                                    //Add to Leaf Tree
                                    else
                                    {
                                        lock (m_appVariables.EdbHelper_locker)
                                        {
                                            bool b = AddToCollection(pgNumber, FDPNo, actualLeafKey, ref m_appVariables.m_hshLeafPages);
                                            if (b == false)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info("Error in adding record in collection for leaf page : " + pgNumber);
                                            }
                                        }
                                    }
                                }
                                else
                                    EdbEngine.ObjectHolder.m_objLogFile.Info("Error in reading page tag for local key");
                            }
                            else
                                EdbEngine.ObjectHolder.m_objLogFile.Info("Error in reading page tag for common key");
                        }
                        catch (Exception err)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error(err.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(err.StackTrace);
                        }
                    }

                    //Go to End of the page - move 'n' bytes to next page
                    pageOffset = binReader.BaseStream.Position;
                    // Seeking forward by page size minus the current position always lands at the
                    // page size, the end of this page's stream.
                    binReader.BaseStream.Seek(m_appVariables.m_intPageSize - pageOffset, SeekOrigin.Current);

                    if (m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    if ((binReader.BaseStream.Position) % m_appVariables.m_intPageSize != 0)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Base stream position is incorrect..." + binReader.BaseStream.Position);
                        long diff = binReader.BaseStream.Position % m_appVariables.m_intPageSize;
                        binReader.BaseStream.Seek(diff, SeekOrigin.Current);
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Base stream position is corrected , new position : " + diff);
                    }

                    if (m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    //update progress status

                    lock (m_appVariables.EdbHelper_locker)
                    {
                        // m_intCurrentPage is shared by all ranges, so it and the percentage are
                        // updated under the lock.
                        pgNumber++;
                        iPgCnt++;
                        i_ofst += m_appVariables.m_intPageSize;
                        pageTag = null;
                        intPageTag = null;
                        m_appVariables.m_intCurrentPage++;

                        // The page scan is mapped onto 0–40 percent. For example, page 6400 of
                        // 12800 gives 6400 × 40 / 12800 = 20; status is sent only when this whole
                        // number changes.
                        m_appVariables.m_lngNewPercentage = (m_appVariables.m_intCurrentPage * 40) / m_appVariables.m_lngTotalNoOfPages;

                        if (m_appVariables.isStopEventRaised)
                        {
                            // Breaking here leaves the lock and ends the page loop.
                            break;
                        }

                        if (updateScanStatus != null)
                        {
                            if (intPercentComplete != m_appVariables.m_lngNewPercentage)
                                updateScanStatus((int)m_appVariables.m_lngNewPercentage);

                            intPercentComplete = (int)m_appVariables.m_lngNewPercentage;
                        }


                    }

                    // A full garbage collection is forced every 20000 pages, under the shared
                    // lock.
                    if ((iPgCnt - forcedgabagecollect) >= 20000)
                    {
                        lock (m_appVariables.EdbHelper_locker)
                        {
                            GC.Collect();
                        }
                        forcedgabagecollect = iPgCnt;
                    }

                }
            }
            catch (Exception err)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(err.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(err.StackTrace);
            }
            finally
            {
                if (binReader != null)
                {
                    binReader.Close();
                    binReader = null;
                }
                // The range's memory-mapped reader is disposed here, so an AdvScanThreadParam
                // cannot be scanned twice.
                if (((AdvScanThreadParam)p_ThreadParam).m_fileStream != null)
                {
                    ((AdvScanThreadParam)p_ThreadParam).m_fileStream.Dispose();
                    ((AdvScanThreadParam)p_ThreadParam).m_fileStream = null;
                }
                // The done event is set in finally, so AdvanceScan's wait returns even after an
                // error or a stop.
                data.DoneEvent.Set();
                if (this.m_readOneMBBufferData != null)
                {
                    m_readOneMBBufferData = null;
                }
                // Each range reports 40 when it ends, whatever the outcome.
                if (updateScanStatus != null)
                    updateScanStatus(40);
            }
        }


        #region LocalKeys
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getFinalKey(ref byte[] f_btRec, ref short p_i16TagFlg, ref string m_strCommonKey)
        {
            string finalKey = "";
            string tmp = "";
            short commonKeySize = 0;
            short keySize = 0;
            byte[] bLkey = null;

            MemoryStream ms = null;
            BinaryReader binrd = null;

            try
            {
                if (f_btRec.Length != 0)
                {
                    ms = new MemoryStream(f_btRec);
                    binrd = new BinaryReader(ms);

                    // For 32 KB and 16 KB pages, the tag flags are taken from the record's first
                    // two bytes through GetPageTagFlag instead of from the caller, and the
                    // caller's value is updated through ref. The position then goes back two bytes
                    // so those bytes are read again as a size below.
                    if (m_appVariables.m_intPageSize == 32768 || m_appVariables.m_intPageSize == 16384)
                    {
                        ushort tag = binrd.ReadUInt16();
                        p_i16TagFlg = (short)EdbTable.GetPageTagFlag(ref tag);
                        binrd.BaseStream.Position = binrd.BaseStream.Position - 2;
                    }

                    // When bit 0x4 is set, a 16-bit common-key size comes first. Both sizes keep
                    // only their low 13 bits, so they fall in 0–8191.
                    if ((short)(p_i16TagFlg & 0x4) == 0x4)
                    {
                        commonKeySize = (short)(binrd.ReadInt16() & 0x1FFF);
                    }

                    keySize = (short)(binrd.ReadInt16() & 0x1FFF);
                    if (keySize < 0)
                    {
                        throw (new EdbException(0xE0000004, "Invalid key-size value in record"));
                    }
                    else if (keySize != 0)
                    {
                        // The record's own key bytes become an upper-case hex string, two
                        // characters per byte.
                        bLkey = binrd.ReadBytes(keySize);
                        finalKey = BitConverter.ToString(bLkey);
                        finalKey = finalKey.Replace("-", "");
                    }

                    // The final key is the first commonKeySize bytes of the page's common key
                    // followed by the record's own bytes. With common key "0A0B0C", commonKeySize
                    // 2 and key byte 1F, the result is "0A0B1F". If the common key is shorter than
                    // requested, no prefix is used.
                    if ((commonKeySize != 0) && ((commonKeySize * 2) <= m_strCommonKey.Length))
                    {
                        tmp = m_strCommonKey.Substring(0, commonKeySize * 2);
                    }
                    tmp += finalKey;
                }
            }
            catch (EdbException appEx)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error("Error :" + appEx.m_uintErrorCode.ToString() + " " + appEx.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Error(appEx.StackTrace.ToString());
            }
            catch (Exception err)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(err.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(err.StackTrace);
            }
            finally
            {
                if (binrd != null)
                {
                    binrd.Close();
                    binrd = null;
                }
            }

            // An empty record or any exception yields an empty string, because tmp is only filled
            // in the last steps.
            return tmp;
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddToCollection(int p_intPageNumber, int p_intFDPNo, IntX p_ixFinalKey, ref Hashtable p_hshTableIDs)
        {
            bool retVal = false;
            LeafNodeDictionaryCollection<IntX, int> leafColl = null;
            try
            {
                if (m_appVariables.isStopEventRaised)
                {
                    return false;
                }
                // Each FDP number has one LeafNodeDictionaryCollection, and the first page seen
                // for an FDP creates it.
                if (p_hshTableIDs.ContainsKey(p_intFDPNo))
                {
                    try
                    {
                        leafColl = (LeafNodeDictionaryCollection<IntX, int>)p_hshTableIDs[p_intFDPNo];
                        if (leafColl != null)
                        {
                            // A key already present is not added again and the method returns
                            // false, which Scan logs as an error for that page.
                            if (!leafColl.ContainsKey(p_ixFinalKey))
                            {
                                if (leafColl.Add(p_intFDPNo, p_ixFinalKey, p_intPageNumber))
                                {
                                    retVal = true;
                                }
                                else
                                {
                                    retVal = false;
                                    EdbEngine.ObjectHolder.m_objLogFile.Error("Error updating leaf page collection");
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        retVal = false;
                        EdbEngine.ObjectHolder.m_objLogFile.Error(err.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(err.StackTrace);
                    }
                }
                else
                {
                    try
                    {
                        leafColl = new LeafNodeDictionaryCollection<IntX, int>(m_appVariables);
                        if (!leafColl.ContainsKey(p_ixFinalKey))
                        {
                            // For a new FDP number the entry is added and the collection stored,
                            // and true is returned whatever Add reports.
                            leafColl.Add(p_intFDPNo, p_ixFinalKey, p_intPageNumber);
                        }
                        // Hashtable.Add throws on an existing key; the caller's lock keeps the
                        // ContainsKey check above and this Add from interleaving with another
                        // range.
                        p_hshTableIDs.Add(p_intFDPNo, leafColl);
                        retVal = true;
                    }
                    catch (Exception err)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error("Error updating leaf page collection");
                        EdbEngine.ObjectHolder.m_objLogFile.Error(err.StackTrace);
                        
                    }
                }
            }
            catch (Exception err)
            {
                retVal = false;
                EdbEngine.ObjectHolder.m_objLogFile.Error(err.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(err.StackTrace);
            }
            finally
            {
                if (leafColl != null)
                {
                    leafColl = null;
                }
            }

            return retVal;
        }

        #endregion ScanForTables


        #region 2013
        /// <summary>
        /// Get Record Index in hex for Attachment and message
        /// </summary>
        /// <param name="recordIndex"></param>
        /// <param name="p_isAttachment"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetEdb2013RecordIndex(string recordIndex, bool p_isAttachment)
        {
            int totalGreatestByteSize = 10; //There are total 5 bytes -> 10 hex characters = 4 bytes for  '7F80' that mean at least 1 byte is required o/w '7F80' is confused as data
            string srecordIndex = string.Empty;
            if (!string.IsNullOrEmpty(recordIndex))
            {
                if (p_isAttachment)
                    totalGreatestByteSize = 18;
                
                // The index is padded with zeros so that "7F80" plus padding plus index reaches 10
                // characters for messages or 18 for attachments. For example, "1A2B" gives
                // "7F80001A2B" for a message and ten zeros of padding for an attachment. A longer
                // index gets no padding, and a null or empty index returns an empty string.
                for (int i = totalGreatestByteSize - (recordIndex.Length + 4); i > 0; i--)
                {
                    srecordIndex += "0"; // make the unused Length Dynamic | for example in message we need to make srecordIndex equals to len 10 and we need to pad untill tht point only 
                }
                srecordIndex = "7F80" + srecordIndex + recordIndex;
            }
            return srecordIndex;
        }

        /// <summary>
        /// Read the Multi Value rcord
        /// </summary>
        /// <param name="p_btData">Edb data</param>
        /// <param name="p_intRecordLocation">Record Location</param>
        /// <param name="p_strData">concatenated multivalue string</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadMultivaluedData_2013(byte[] p_btData, uint p_intRecordLocation, out string p_strData)
        {
            MemoryStream ms = new MemoryStream(p_btData);
            BinaryReader binrd = new BinaryReader(ms);

            short recordType = 0x0;
            short noOfValue = 0x0;
            short valueLength = 0x0;
            p_strData = null;

            // The first byte at the location is the record type, and only 0xC9 is decoded; any
            // other type leaves p_strData null. A location at or past the end makes ReadByte throw
            // to the caller.
            ms.Position = p_intRecordLocation;
            recordType = binrd.ReadByte();

            if (0xC9 == recordType)
            {
                // The next byte is the number of values; each value is preceded by one skipped
                // byte and a one-byte length.
                noOfValue = binrd.ReadByte();

                while (noOfValue > 0)
                {
                    ms.Position += 1;
                    if ((binrd.BaseStream.Length - binrd.BaseStream.Position) >= 1)
                        valueLength = binrd.ReadByte();
                    // A value that does not fit in the remaining bytes is skipped, but it still
                    // counts toward the number of values. Values are decoded as UTF-7 and joined
                    // with commas, so "ab" and "cd" end as "ab,cd" once the trailing comma is
                    // removed below.
                    if ((binrd.BaseStream.Length - binrd.BaseStream.Position) >= valueLength)
                        p_strData += Encoding.UTF7.GetString(binrd.ReadBytes(valueLength)) + ",";

                    noOfValue--;
                }

                if (p_strData != null && p_strData.EndsWith(","))
                {
                    p_strData = p_strData.Remove(p_strData.Length - 1);
                }

            }
        }

        /// <summary>
        /// Skips the 0x5050 filler entries and returns the position of the next valid value
        /// </summary>
        /// <param name="p_objReader"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long GetNextValidPosition(BinaryReader p_objReader)
        {
            long l_lOffset = 0;
            ushort tem = 0;
            // Entries equal to 0x5050 are 8-byte fillers: their first two bytes are read and the
            // other six skipped. The first other value ends the loop, and its offset is returned
            // with the reader left two bytes past it. For example, filler at 100 and data at 108
            // returns 108 with the reader at 110. Reaching the end of the stream first makes
            // ReadUInt16 throw to the caller.
            while (true)
            {
                //Get 2 bytes
                tem = p_objReader.ReadUInt16();
                if (tem != 0x5050)
                {
                    l_lOffset = p_objReader.BaseStream.Position - 2;
                    break;
                }
                else
                {
                    p_objReader.BaseStream.Position += 6;
                }
            }
            return l_lOffset;
        }

        /// <summary>
        /// Read record from 2013 edb
        /// </summary>
        /// <param name="p_btData">edb buffer</param>
        /// <param name="p_intPosition">Starting position of the column</param>
        /// <param name="p_byteRecord">Column data</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadRecord(byte[] p_btData, uint p_intPosition, out byte[] p_byteRecord)
        {
            p_byteRecord = null;
            short strLength = 0;
            MemoryStream ms = new MemoryStream(p_btData);
            BinaryReader binrd = new BinaryReader(ms);

            // Layout is one type byte (ignored), one length byte (0–255), then that many data
            // bytes. If fewer bytes remain than the length, p_byteRecord stays null; a position
            // exactly at the end yields an empty array.
            binrd.BaseStream.Position = p_intPosition;
            //Get One Byte as its the Record Type
            if ((binrd.BaseStream.Length - binrd.BaseStream.Position) >= 1)
                binrd.ReadByte();

            //Get One Byte as its the Record Length
            if ((binrd.BaseStream.Length - binrd.BaseStream.Position) >= 1)
                strLength = binrd.ReadByte();

            //Read String as per Length
            if ((binrd.BaseStream.Length - binrd.BaseStream.Position) >= strLength)
                p_byteRecord = binrd.ReadBytes(strLength);
        }



        /// <summary>
        /// Read record from 2013 edb
        /// </summary>
        /// <param name="p_btData">edb buffer</param>
        /// <param name="p_intPosition">Starting position of the column</param>
        /// <param name="p_strRecord">Column data</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadRecord(byte[] p_btData, uint p_intPosition, out string p_strRecord)
        {
            p_strRecord = "";
            short strLength = 0;
            MemoryStream ms = new MemoryStream(p_btData);
            BinaryReader binrd = new BinaryReader(ms);

            // Uses the same layout as the byte overload. Bytes are decoded as ASCII, so any byte
            // above 127 becomes '?', and a record that does not fit leaves the empty string.
            binrd.BaseStream.Position = p_intPosition;
            //Get One Byte as its the Record Type
            if ((binrd.BaseStream.Length - binrd.BaseStream.Position) >= 1)
                binrd.ReadByte();

            //Get One Byte as its the Record Length
            if ((binrd.BaseStream.Length - binrd.BaseStream.Position) >= 1)
                strLength = binrd.ReadByte();

            //Read String as per Length
            if ((binrd.BaseStream.Length - binrd.BaseStream.Position) >= strLength)
                p_strRecord = Encoding.ASCII.GetString(binrd.ReadBytes(strLength));
        }

        /// <summary>
        /// Read record from 2013 edb
        /// </summary>
        /// <param name="p_btData">edb buffer</param>
        /// <param name="p_intPosition">Starting position of the column</param>
        /// <param name="p_strRecord">Column data</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadRecord(byte[] p_btData, uint p_intPosition, int p_internetCodePage, out string p_strRecord)
        {
            p_strRecord = "";
            short strLength = 0;
            MemoryStream ms = new MemoryStream(p_btData);
            BinaryReader binrd = new BinaryReader(ms);

            // Uses the same layout as the other overloads, decoded with the given code page. A
            // code page the runtime does not support makes GetEncoding throw to the caller.
            binrd.BaseStream.Position = p_intPosition;
            //Get One Byte as its the Record Type
            if ((binrd.BaseStream.Length - binrd.BaseStream.Position) >= 1)
                binrd.ReadByte();

            //Get One Byte as its the Record Length
            if ((binrd.BaseStream.Length - binrd.BaseStream.Position) >= 1)
                strLength = binrd.ReadByte();

            //Read String as per Length
            if ((binrd.BaseStream.Length - binrd.BaseStream.Position) >= strLength)
                p_strRecord = Encoding.GetEncoding(p_internetCodePage).GetString(binrd.ReadBytes(strLength));
        }

        #endregion 2013

    }
}
#endregion EDB
