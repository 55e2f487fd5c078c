using System.Runtime.CompilerServices;

namespace TORTEZA.ReaderManager
{
    /// <summary>
    /// Loads a reader DLL and creates its reader through the factory class named in XML\Reader.xml.
    /// The loading is the same as WriterManager's: the factory derives from an abstract base and its
    /// CreateInstance method takes the given parameters.
    /// </summary>
    public class ReaderManager : TORTEZA.WriterManager.WriterManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetReader(string p_strDLLFullPath, string FactoryClassName, object[] p_objParams)
        {
            return GetWriter(p_strDLLFullPath, FactoryClassName, p_objParams);
        }
    }
}
