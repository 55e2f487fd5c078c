using System.Runtime.CompilerServices;

namespace PrinoVex.Recovery.Edb
{
	/// <summary>
	/// Input of the readers' folder-reading thread procedures.
	/// </summary>
	internal class ThreadParams
	{
		internal EdbFolder edbFolder;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ThreadParams(EdbFolder p_edbFolder)
		{
			edbFolder = p_edbFolder;
		}
	}
}
