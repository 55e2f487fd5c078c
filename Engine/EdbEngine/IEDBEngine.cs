using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;

namespace EdbEngine
{
	/// <summary>
	/// A reader of one version of the Exchange database (Edb2003, Edb2007, Edb2010, Edb2013);
	/// EDBFactory hands it out both as an IReader and as an IReader2.
	/// </summary>
	public interface IEDBEngine : IReader, IReader2
	{
	}
}
