/*
 * Builds an Exchange EDB reader and returns it as IReader or IReader2. Each public CreateInstance
 * overload copies its arguments into a GenerateInstanceParams and passes it to GenerateInstance.
 * GenerateInstance picks Edb2003, Edb2007, Edb2010 or Edb2013 from an explicit type string, from
 * the version read from the file header, or from deserialisation parameters. Errors during
 * creation are logged through ObjectHolder.m_objLogFile, and the caller gets null instead of an
 * exception.
 */
using System;
using System.Runtime.CompilerServices;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using PrinoVex.Recovery.Edb;
namespace EdbEngine
{
	public class EDBFactory : IReaderFactory2
	{
		/// <summary>
		/// With source, destination and a non-empty type, GenerateInstance takes its explicit-type
		/// branch. If the type is empty, it falls through to header detection instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IReader CreateInstance(string p_strEdbPath, string p_strDestFolderPath, string p_strFileType, string p_strkey)
		{
			GenerateInstanceParams generateInstanceParams = null;
			IEDBEngine result = null;
			try
			{
				generateInstanceParams = new GenerateInstanceParams();
				generateInstanceParams.m_strSourcePath = p_strEdbPath;
				generateInstanceParams.m_DestFolderPath = p_strDestFolderPath;
				generateInstanceParams.m_strFileType = p_strFileType;
				generateInstanceParams.m_strkey = p_strkey;
				result = this.GenerateInstance(generateInstanceParams);
				generateInstanceParams = null;
			}
			catch (Exception exception)
			{
				ObjectHolder.m_objLogFile.Error(exception.Message + "[CreateInstance+srcPath+destPath+fileType]");
				ObjectHolder.m_objLogFile.Error(exception.StackTrace.ToString());
			}
			return result;
		}

		/// <summary>
		/// m_strFileType keeps the empty string set by the GenerateInstanceParams constructor, so
		/// GenerateInstance skips the explicit-type branch and reads the version from the file
		/// header.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IReader CreateInstance(string p_strEdbPath, string p_strDestFolderPath, string p_strkey)
		{
			GenerateInstanceParams generateInstanceParams = null;
			IEDBEngine result = null;
			try
			{
				generateInstanceParams = new GenerateInstanceParams();
				generateInstanceParams.m_strSourcePath = p_strEdbPath;
				generateInstanceParams.m_DestFolderPath = p_strDestFolderPath;
				generateInstanceParams.m_strkey = p_strkey;
				result = this.GenerateInstance(generateInstanceParams);
				generateInstanceParams = null;
			}
			catch (Exception exception)
			{
				ObjectHolder.m_objLogFile.Error(exception.Message + "[CreateInstance:srcPath+DestPath]");
				ObjectHolder.m_objLogFile.Error(exception.StackTrace.ToString());
				result = null;
			}
			return result;
		}

		/// <summary>
		/// The source path stays empty, so GenerateInstance skips both path branches and reaches
		/// the deserialise branch, which needs a non-empty file path and type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IReader CreateInstance(DeSerialiseParams p_objDeSerialiseParams, string p_strkey)
		{
			GenerateInstanceParams generateInstanceParams = null;
			IEDBEngine result = null;
			try
			{
				generateInstanceParams = new GenerateInstanceParams();
				generateInstanceParams.m_objDeSerialiseParams = p_objDeSerialiseParams;
				generateInstanceParams.m_strkey = p_strkey;
				result = this.GenerateInstance(generateInstanceParams);
				generateInstanceParams = null;
			}
			catch (Exception exception)
			{
				ObjectHolder.m_objLogFile.Error(exception.Message + "[CreateInstance:DeSerialiseParams]");
				ObjectHolder.m_objLogFile.Error(exception.StackTrace.ToString());
			}
			return result;
		}

		/// <summary>
		/// A non-empty deserialise file path takes priority: the request goes to the deserialise
		/// branch even when a source path is also given.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IReader2 CreateInstance(CreateParam p_objCreateInstanceParams, string p_strkey)
		{
			GenerateInstanceParams generateInstanceParams = null;
			IEDBEngine result = null;
			try
			{
				generateInstanceParams = new GenerateInstanceParams();
				if (!string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDeSerialiseFilePath))
				{
					// DeSerialiseParams must be a struct, because its fields are assigned on an
					// unassigned local. It is stored by value in the params.
					DeSerialiseParams objDeSerialiseParams;
					objDeSerialiseParams.m_strDeserialiseFilePath = p_objCreateInstanceParams.m_strDeSerialiseFilePath;
					objDeSerialiseParams.m_strDestinationPath = p_objCreateInstanceParams.m_strDestinationPath;
					objDeSerialiseParams.m_strSourcePath = p_objCreateInstanceParams.m_strSourcePath;
					objDeSerialiseParams.m_strType = p_objCreateInstanceParams.m_strFileType;
					generateInstanceParams.m_objDeSerialiseParams = objDeSerialiseParams;
					generateInstanceParams.m_strkey = p_strkey;
				}
				else
				{
					generateInstanceParams.m_strSourcePath = p_objCreateInstanceParams.m_strSourcePath;
					generateInstanceParams.m_DestFolderPath = p_objCreateInstanceParams.m_strDestinationPath;
					generateInstanceParams.m_strFileType = p_objCreateInstanceParams.m_strFileType;
					generateInstanceParams.m_strkey = p_strkey;
				}
				result = this.GenerateInstance(generateInstanceParams);
			}
			catch (Exception exception)
			{
				ObjectHolder.m_objLogFile.Error(exception.Message + "[CreateInstance:CreateParam]");
				ObjectHolder.m_objLogFile.Error(exception.StackTrace.ToString());
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object InitialiseSession()
		{
			// Any call throws NotSupportedException, so callers must not rely on sessions from
			// this factory.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Branches are tried in order: source+destination+type, then source+destination, then
		/// deserialise path+type. The first whose inputs are all non-empty decides, and its own
		/// catch logs and returns null, so no later branch is tried. If none match, the result is
		/// null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private IEDBEngine GenerateInstance(GenerateInstanceParams p_oInstanceParams)
		{
			IEDBEngine result = null;
			try
			{
				if (!string.IsNullOrEmpty(p_oInstanceParams.m_strSourcePath) && !string.IsNullOrEmpty(p_oInstanceParams.m_DestFolderPath) && !string.IsNullOrEmpty(p_oInstanceParams.m_strFileType))
				{
					try
					{
						if (!string.IsNullOrEmpty(p_oInstanceParams.m_strFileType))
						{
							string strFileType = p_oInstanceParams.m_strFileType.ToUpper();
							// Example: type "2007" gives an Edb2007 with the fixed value 8192, in
							// the argument slot the header path fills from ReadFileHeader. Any
							// other string, such as "2016", throws EdbException, which the catch
							// turns into a logged null.
							if (strFileType == "2003")
							{
								result = new Edb2003(p_oInstanceParams.m_strSourcePath, p_oInstanceParams.m_DestFolderPath, 4096, p_oInstanceParams.m_strkey);
							}
							else if (strFileType == "2007")
							{
								result = new Edb2007(p_oInstanceParams.m_strSourcePath, p_oInstanceParams.m_DestFolderPath, 8192, p_oInstanceParams.m_strkey);
							}
							else if (strFileType == "2010")
							{
								result = new Edb2010(p_oInstanceParams.m_strSourcePath, p_oInstanceParams.m_DestFolderPath, 32768, p_oInstanceParams.m_strkey);
							}
							else
							{
								throw new EdbException(0xE000000Au, "Unknown EDB file format with Size " + 0.ToString());
							}
						}
						return result;
					}
					catch (Exception exception)
					{
						ObjectHolder.m_objLogFile.Error(exception.Message + "[GenerateInstance:srcPath+DestPath+FileType]");
						ObjectHolder.m_objLogFile.Error(exception.StackTrace.ToString());
						return null;
					}
				}
				if (!string.IsNullOrEmpty(p_oInstanceParams.m_strSourcePath) && !string.IsNullOrEmpty(p_oInstanceParams.m_DestFolderPath))
				{
					try
					{
						int iFormatVersion = 0;
						// ReadFileHeader returns the page size and reports the format version
						// through the out parameter, and both feed the chosen constructor.
						int iPageSize = EdbHelper.ReadFileHeader(p_oInstanceParams.m_strSourcePath, out iFormatVersion);
						// The version is bucketed by the FormatVersion members' GetHashCode
						// values. Up to EXCHANGE2003 gives Edb2003, above that up to EXCHANGE2007
						// gives Edb2007, and so on. For example, a version just above EXCHANGE2007
						// gives Edb2010.
						if (iFormatVersion <= FormatVersion.EXCHANGE2003.GetHashCode())
						{
							result = new Edb2003(p_oInstanceParams.m_strSourcePath, p_oInstanceParams.m_DestFolderPath, iPageSize, p_oInstanceParams.m_strkey);
							ObjectHolder.m_objLogFile.Info("Exchange version : 2003");
						}
						else if (iFormatVersion > FormatVersion.EXCHANGE2003.GetHashCode() && iFormatVersion <= FormatVersion.EXCHANGE2007.GetHashCode())
						{
							result = new Edb2007(p_oInstanceParams.m_strSourcePath, p_oInstanceParams.m_DestFolderPath, iPageSize, p_oInstanceParams.m_strkey);
							ObjectHolder.m_objLogFile.Info("Exchange version : 2007");
						}
						else if (iFormatVersion > FormatVersion.EXCHANGE2007.GetHashCode() && iFormatVersion <= FormatVersion.EXCHANGE2010.GetHashCode())
						{
							result = new Edb2010(p_oInstanceParams.m_strSourcePath, p_oInstanceParams.m_DestFolderPath, iPageSize, p_oInstanceParams.m_strkey);
							ObjectHolder.m_objLogFile.Info("Exchange version : 2010");
						}
						else
						{
							// This is reached only for versions above EXCHANGE2010, so it rejects
							// only versions above EXCHANGE2013. Those throw here and come back
							// from the catch as null.
							if (iFormatVersion <= FormatVersion.EXCHANGE2010.GetHashCode() || iFormatVersion > FormatVersion.EXCHANGE2013.GetHashCode())
							{
								throw new EdbException(0xE000000Au, "Unknown EDB file format with Size " + iFormatVersion.ToString());
							}
							result = new Edb2013(p_oInstanceParams.m_strSourcePath, p_oInstanceParams.m_DestFolderPath, iPageSize, p_oInstanceParams.m_strkey);
							ObjectHolder.m_objLogFile.Info("Exchange version : 2013");
						}
						return result;
					}
					catch (Exception exception)
					{
						ObjectHolder.m_objLogFile.Error(exception.Message + "[GenerateInstance:srcPath+destPath]");
						ObjectHolder.m_objLogFile.Error(exception.StackTrace.ToString());
						return null;
					}
				}
				// When this struct was never set, its string fields are null, which IsNullOrEmpty
				// treats as absent.
				if (!string.IsNullOrEmpty(p_oInstanceParams.m_objDeSerialiseParams.m_strDeserialiseFilePath) && !string.IsNullOrEmpty(p_oInstanceParams.m_objDeSerialiseParams.m_strType))
				{
					try
					{
						if (!string.IsNullOrEmpty(p_oInstanceParams.m_objDeSerialiseParams.m_strType))
						{
							string strType = p_oInstanceParams.m_objDeSerialiseParams.m_strType.ToUpper();
							if (strType == "2003")
							{
								// Same fixed per-type values as the explicit-type branch, but the
								// engine is built from the whole DeSerialiseParams.
								result = new Edb2003(p_oInstanceParams.m_objDeSerialiseParams, 4096, p_oInstanceParams.m_strkey);
							}
							else if (strType == "2007")
							{
								result = new Edb2007(p_oInstanceParams.m_objDeSerialiseParams, 8192, p_oInstanceParams.m_strkey);
							}
							else if (strType == "2010")
							{
								result = new Edb2010(p_oInstanceParams.m_objDeSerialiseParams, 32768, p_oInstanceParams.m_strkey);
							}
							else
							{
								throw new EdbException(0xE000000Au, "Unknown EDB file format with Size " + 0.ToString());
							}
						}
					}
					catch (Exception exception)
					{
						ObjectHolder.m_objLogFile.Error(exception.Message + "[GenerateInstance:DeSerialiseParams]");
						ObjectHolder.m_objLogFile.Error(exception.StackTrace.ToString());
						return null;
					}
				}
			}
			catch (Exception exception)
			{
				// Catches anything thrown outside the inner handlers, for example a null
				// p_oInstanceParams.
				ObjectHolder.m_objLogFile.Error(exception.Message + "[GenerateInstance]");
				ObjectHolder.m_objLogFile.Error(exception.StackTrace.ToString());
			}
			// The deserialise branch has no return of its own, so its successful result leaves
			// here.
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool CloseEDBEngine()
		{
			return false;
		}
	}
}
