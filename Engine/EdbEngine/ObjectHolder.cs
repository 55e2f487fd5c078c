using log4net;

namespace EdbEngine
{
	/// <summary>
	/// Holds what every part of the engine shares: the log file, and (ObjectHolder.Parser.cs) the
	/// helpers that read the leaf pages found by the advanced scan.
	/// </summary>
	public partial class ObjectHolder
	{
		#region class members

		/// <summary>
		/// The engine's log; the readers configure log4net in their constructors.
		/// </summary>
		public static ILog m_objLogFile = LogManager.GetLogger("EdbEngine");

		#endregion
	}
}
