/*
 * Loads a factory class from a DLL path at run time and returns the result of calling its
 * CreateInstance method. GetWriter checks that the file exists, loads the assembly and scans its
 * types for a non-interface class with the requested simple name whose direct base type is
 * abstract. It passes the first such type to Process, which builds an instance with the
 * parameterless constructor and invokes CreateInstance with arguments matched by their runtime
 * types. Each failure is logged through the log4net logger made in the constructor and ends in a
 * null result. DelegateBinder fills a type's static fields with delegates found from metadata
 * tokens of the assembly's manifest module.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Runtime.CompilerServices;

namespace TORTEZA.WriterManager
{
    public class WriterManager
    {
        /// <summary>
        /// This public logger is created once in the constructor and used by every method for
        /// progress and error messages.
        /// </summary>
        public log4net.ILog m_objLogFile;
        private const string CLASS_NAME = "WriterManager";

        #region Constructor
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WriterManager()
        {
            RuntimeSupport.ModuleInitializer.Initialize();
            this.m_objLogFile = log4net.LogManager.GetLogger(CLASS_NAME);
            this.m_objLogFile.Info("WriterManager() -> ");
            // Configure with no arguments reads the log4net settings from the application's
            // configuration file.
            log4net.Config.XmlConfigurator.Configure();
        }
        #endregion

        #region Check BaseType
        /// <summary>
        /// Walks up the base-type chain and returns true once a base class's simple name is exactly
        /// IWriterFactory; a type with no base, or a base named object in any casing, ends the walk
        /// with false. For example, C : B : IWriterFactory returns true after one recursive call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckBaseType(Type p_type)
        {
            if (p_type != null)
            {
                if (p_type.BaseType != null)
                {
                    if (p_type.BaseType.Name.ToLower().CompareTo("object") != 0)
                    {
                        if (p_type.BaseType.Name.CompareTo("IWriterFactory") == 0)
                        {
                           return true;
                        }
                        else
                        {
                            // Recursive
                            return CheckBaseType(p_type.BaseType);
                        }
                    }
                    else
                    {
                       return false;
                    }
                }
            }

            return false;
        }
        #endregion

        #region Load DLL : GetWriter
        /// <summary>
        /// p_objParams goes unchanged to Process as the CreateInstance arguments; null means the
        /// file was missing, loading or listing types failed, no type qualified, or Process itself
        /// failed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetWriter(string p_strDLLFullPath, string FactoryClassName, object[] p_objParams)
        {
            m_objLogFile.Info("ReaderManager -> GetReader()");
            // Assembly.LoadFile needs an absolute path; a missing file returns before any load is
            // tried.
            if (!File.Exists(p_strDLLFullPath))
            {
                m_objLogFile.Info("WriterManager() -> File does not Exists.");
                return null;
            }

            Assembly oAssembly = null;
            Exception exThrowned = null;
            try
            {
                oAssembly = Assembly.LoadFile(p_strDLLFullPath);
            }
            catch (Exception oEx)
            {
                exThrowned = oEx;
                m_objLogFile.Error(oEx.Message + "\n" + oEx.StackTrace);
            }

            // Next, we want all the types in the specific Assembly. 
            Type[] arrTypes = null;
            // If LoadFile failed, oAssembly is still null, so this call throws, the catch leaves
            // arrTypes null and the check below returns null.
            try
            {
                arrTypes = oAssembly.GetTypes();
            }
            catch (Exception oEx)
            {
                exThrowned = oEx;
                m_objLogFile.Error(oEx.Message + "\n" + oEx.StackTrace);
            }

            if (arrTypes == null)
            {
                return null;
            }

            foreach (Type type in arrTypes)
            {
                try
                {
                    // we want to match this class name
                    // class should be a class, not an interface
                    if (type.Name.ToString().Equals(FactoryClassName))
                    {
                        if (!type.IsInterface)
                        {
                            if (type.IsClass)
                            {
                                if (type.BaseType != null)
                                {
                                    // Only a class whose direct base is abstract is accepted; a
                                    // class deriving straight from Object is skipped, because
                                    // Object is not abstract.
                                    if (type.BaseType.IsAbstract)
                                    {
                                        // The result of Process is returned even when it is null,
                                        // so a later type with the same name is never tried.
                                        object handleResult = Process(type, type.Name, "CreateInstance", p_objParams);
                                        return handleResult;
                                    }
                                }

                            }
                        }
                    }
                }
                catch (Exception oEx)
                {
                    // An exception for one type is logged and the loop moves on to the next type.
                    exThrowned = oEx;
                    m_objLogFile.Error(oEx.Message);
                }
            }
            return null;
        }
        #endregion

        #region Process
        /// <summary>
        /// Any exception, such as a missing parameterless constructor or no CreateInstance overload
        /// matching the argument types, is logged here and the method returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private object Process(Type p_type, string className, string methodName, object[] parameterForTheMethod)
        {
            m_objLogFile.Info("WriterManager -> Process()");
            object ret = null;

            MethodInfo mi = null;
            ConstructorInfo ci = null;
            object o = null;
            Type _type = p_type;
            Type[] types = null;

            try
            {
                // For a one-dimensional array, GetUpperBound(0) + 1 is its length; for example,
                // args ("a", 5) give {String, Int32}, so CreateInstance(string, int) is looked up.
                // A null argument array throws at this point and ends in the catch.
                types = new Type[parameterForTheMethod.GetUpperBound(0) + 1];
                int i = 0;
                foreach (object tmp in parameterForTheMethod)
                {
                    if (tmp != null)
                        types[i] = tmp.GetType();

                    i++;
                }

                // Find the MethodInfo in the Type.
                mi = _type.GetMethod(methodName, types);

                // Using the Constructor Information from the Type, use the default Constructor to instantiate the Type.
                ci = _type.GetConstructor(Type.EmptyTypes);
                // Invoke(null) runs the parameterless constructor; without one, ci is null and
                // this call throws into the catch.
                o = ci.Invoke(null);
                ret = mi.Invoke(o, parameterForTheMethod);
            }
            catch (Exception ex)
            {
                this.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }
            finally
            {
                mi = null;
                ci = null;
                o = null;
                _type = null;
                types = null;
            }
            return ret;
        }
        #endregion
    }//end class
}//end namespace

namespace DelegateSupport {
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Assigns delegates to static fields by resolving types and methods through metadata tokens of
    /// this assembly's manifest module.
    /// </summary>
    internal class DelegateBinder {
        internal delegate void ObjectCallback(object o);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DelegateBinder() {
            RuntimeSupport.ModuleInitializer.Initialize();
        }

        /// <summary>
        /// Adds typeToken to 0x2000000, the TypeDef token table, to resolve a type. For each public
        /// field, it resolves a method from the field's metadata token plus a fixed offset, then
        /// stores a delegate of the resolved type bound to that method. The fields must be static,
        /// because SetValue is given a null target.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindDelegates(int typeToken) {
            Type type = module.ResolveType(0x2000000 + typeToken);
            FieldInfo[] fields = type.GetFields();
            int i = 0;
            while (i < fields.Length) {
                FieldInfo field = fields[i];
                MethodInfo method = (MethodInfo)module.ResolveMethod(field.MetadataToken + 100663296);
                field.SetValue(null, Delegate.CreateDelegate(type, method));
                i++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static DelegateBinder() {
            RuntimeSupport.ModuleInitializer.Initialize();
            module = typeof(DelegateBinder).Assembly.ManifestModule;
        }

        // Fields
        internal static Module module;
    }
}
namespace RuntimeSupport {
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Initialize has an empty body, so the calls made from the WriterManager and DelegateBinder
    /// constructors return without doing anything.
    /// </summary>
    internal class ModuleInitializer {
        private static bool initialized;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize() {
        }
    }
}
