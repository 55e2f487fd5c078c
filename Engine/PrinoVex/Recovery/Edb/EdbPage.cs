/*
 * Represents one page as a body byte array paired with a header of page numbers, modification
 * time, space counters and flags.
 */
using System;
using Oyster.Math;

namespace PrinoVex.Recovery.Edb
{
    internal struct EdbPage
    {
        internal Header m_pgHead;
        internal byte[] pageBody;

        /// <summary>
        /// Allocates a zero-filled body of the given size and a header whose fields are all zero; a
        /// default EdbPage skips this and leaves pageBody null.
        /// </summary>
        internal EdbPage(int intBodySize)
        {
            pageBody = new byte[intBodySize];
            m_pgHead = new Header();
        }

        internal struct Header
        {
            internal int CheckSumPriority;
            internal int PageNumber;
            internal long LastModified;
            internal int PreviousPageNumber;
            internal int NextPageNumber;
            internal int FDPno;
            internal short FreePageSpace;
            internal short PageCommittedSpace;
            internal short MicFree;
            internal short TagMicFree;
            internal int Flags;
        }
    }
}
