using System;
using System.IO;

namespace TORTEZA.Reader
{
	/// <summary>
	/// Reads blocks of a large file at given offsets (the advanced scan reads the whole store
	/// this way, one megabyte at a time).
	/// </summary>
	public class CMemoryMappedFile : IDisposable
	{
		#region Variables
		private FileStream m_objFileStream;
		#endregion

		#region Constructor
		/// <summary>
		/// Opens the file for shared reading.
		/// </summary>
		/// <param name="p_strFilePath">file to read</param>
		/// <param name="p_strMapName">name of the view; not needed to read the file</param>
		public CMemoryMappedFile(string p_strFilePath, string p_strMapName)
		{
			m_objFileStream = new FileStream(p_strFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Reads up to p_iCount bytes from p_lOffset into a new buffer; the buffer is as long as
		/// what was read, so it is shorter than p_iCount at the end of the file.
		/// </summary>
		/// <param name="p_bytBuffer">gets the bytes read</param>
		/// <param name="p_lOffset">where to start reading</param>
		/// <param name="p_iCount">how many bytes to read</param>
		/// <param name="p_lBytesRead">gets the number of bytes read</param>
		public void ReadData(ref byte[] p_bytBuffer, long p_lOffset, int p_iCount, ref long p_lBytesRead)
		{
			byte[] l_bytData = new byte[p_iCount];
			int l_iRead = 0;
			int l_iTotal = 0;

			m_objFileStream.Seek(p_lOffset, SeekOrigin.Begin);
			while (l_iTotal < p_iCount && (l_iRead = m_objFileStream.Read(l_bytData, l_iTotal, p_iCount - l_iTotal)) > 0)
			{
				l_iTotal += l_iRead;
			}
			if (l_iTotal < p_iCount)
			{
				Array.Resize(ref l_bytData, l_iTotal);
			}
			p_bytBuffer = l_bytData;
			p_lBytesRead = l_iTotal;
		}

		/// <summary>
		/// Closes the file.
		/// </summary>
		public void Dispose()
		{
			if (m_objFileStream != null)
			{
				m_objFileStream.Dispose();
				m_objFileStream = null;
			}
		}
		#endregion
	}
}
