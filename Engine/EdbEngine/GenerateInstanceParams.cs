/*
 * Carries one creation request from a CreateInstance overload to GenerateInstance, and which
 * source, destination, type and deserialise fields are non-empty selects the branch. The
 * constructor empties the strings, so unset ones read as absent.
 */
using System.Runtime.CompilerServices;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using PrinoVex.Recovery.Edb;
namespace EdbEngine
{
	public class GenerateInstanceParams
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal GenerateInstanceParams()
		{
			this.m_strSourcePath = string.Empty;
			this.m_strFileType = string.Empty;
			this.m_DestFolderPath = string.Empty;
			this.m_objCreateParams = null;
			this.m_objReader2 = null;
			this.m_strkey = string.Empty;
		}

		internal string m_strSourcePath;

		internal string m_strFileType;

		internal string m_DestFolderPath;

		internal DeSerialiseParams m_objDeSerialiseParams;

		internal CreateParam m_objCreateParams;

		internal IReader2 m_objReader2;

		internal string m_strkey;
	}
}
