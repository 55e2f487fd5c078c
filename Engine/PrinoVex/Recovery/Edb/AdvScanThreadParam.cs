using System.Runtime.CompilerServices;
using System.Threading;
using TORTEZA.Reader;

namespace PrinoVex.Recovery.Edb
{
	/// <summary>
	/// Input of one advanced-scan page walk: the byte range of the file, the file, and the event set
	/// when the walk is done.
	/// </summary>
	internal class AdvScanThreadParam
	{
		internal long StartOffset;

		internal long EndOffset;

		internal CMemoryMappedFile m_fileStream;

		internal ManualResetEvent DoneEvent;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AdvScanThreadParam(long p_lngStartOffset, long p_lngEndOffset, CMemoryMappedFile p_fileStream, ManualResetEvent p_doneEvent)
		{
			StartOffset = p_lngStartOffset;
			EndOffset = p_lngEndOffset;
			m_fileStream = p_fileStream;
			DoneEvent = p_doneEvent;
		}
	}
}
