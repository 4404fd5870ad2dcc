/*
 * Reads a custom configuration section into the static Configuration fields, handling each child
 * element by name and skipping unknown ones. DataProvider elements map a mode string to a loaded
 * assembly. Provider later takes the entry whose key is the name of StorageMode and instantiates
 * an IDataProvider type from it. Create must therefore run before Provider, or ConnectionManager,
 * which uses it, is read. MapperAssembly elements also construct each exported concrete mapper
 * type once, and a TypeResolve handler sends failed type lookups to that assembly.
 */
using System;
using System.Xml;
using System.Configuration;
using System.Reflection;
using System.Runtime.Remoting;
using System.Diagnostics;
using Solvetix.Core.Mapping;

namespace Solvetix.Core
{
    public class SolvetixConfigSectionHanlder : System.Configuration.IConfigurationSectionHandler
    {
        /// <summary>
        /// Only the simple name is set, with no version, culture or key, so the runtime resolves
        /// the assembly by probing; a missing one raises FileNotFoundException.
        /// </summary>
        public static Assembly LoadAssembly(string strName)
        {
            AssemblyName an = new AssemblyName();
            an.Name = strName;

            return AppDomain.CurrentDomain.Load(an);
        }
		
        public object Create(object parent, object configContext, XmlNode section)
        {
            // The handler is added on every call to Create, and it reads MapperAssembly, which
            // stays null until a MapperAssembly element has been processed.
            AppDomain.CurrentDomain.TypeResolve += new ResolveEventHandler(Configuration.TypeResolveError);
			
			//delegate to the configuration class the loadingof the assemblies and the initializarion of the objects
			foreach(XmlNode n in section.ChildNodes)
			{
                
				switch(n.Name)
				{
					case "Profiler":
						// Only the exact value "on" turns profiling on; "ON", "true" or any other
						// value turns it off, and a missing value attribute throws
						// NullReferenceException.
						if(n.Attributes["value"].Value == "on")
						{
							Configuration.UseProfiler = true;
							continue;
						}
						else
						{
							Configuration.UseProfiler = false;
							continue;
						}
					case "Storage":
						// A mode other than "Access" or "SQL" leaves StorageMode as it was, which
						// for an untouched static field is Access, the first enum member.
						switch(n.Attributes["mode"].Value)
						{
							case "Access":
								Configuration.StorageMode = Configuration.StorageModeEnum.Access;
								break;
							case "SQL":
								Configuration.StorageMode = Configuration.StorageModeEnum.SQL;
								break;
						}
						if (n.Attributes["connectionString"] != null)
						{
							Configuration.ConnectionString = n.Attributes["connectionString"].Value;
                        }

						continue;
					case "DataProvider":
						string mode = n.Attributes["mode"].Value;
						string asmName = n.Attributes["assembly"].Value;

						if(Configuration.DataProviders == null)
							Configuration.DataProviders = new System.Collections.Hashtable();

						// The mode is the key Provider later looks up with StorageMode.ToString(),
						// so it must match an enum name such as "SQL". A repeated mode makes
						// Hashtable.Add throw ArgumentException, which the general catch only
						// traces, so the first entry is kept.
						try
						{
							Configuration.DataProviders.Add(mode, LoadAssembly(n.Attributes["assembly"].Value));
						}
						catch(System.IO.FileNotFoundException)
						{
                            throw new System.IO.FileNotFoundException("Cannot load the specified data provider");
						}
						catch(Exception e)
						{
                            Trace.WriteLine(e.ToString());
						}

						continue;
					case "EntityAssembly":
						// Only the name is kept; the load checks that the assembly can be found,
						// and its result is discarded.
						Configuration.EntityAssembly = n.Attributes["name"].Value;
                        LoadAssembly(Configuration.EntityAssembly);
						continue;
					case "MapperAssembly":
						Assembly asm = LoadAssembly(n.Attributes["name"].Value);
                        Configuration.MapperAssembly = asm;

                        Type[] types = asm.GetExportedTypes();

                        for(int i = 0; i < types.Length; ++i)
                        {
                            Type t = (Type)types[i];
                            // Each exported, non-abstract subclass of MapperBase is constructed
                            // once through its parameterless constructor and the instance is
                            // discarded, so only the constructor's side effects remain.
                            if((t.IsSubclassOf(typeof(Mapping.MapperBase))) && (!t.IsAbstract))
                            {
                                try
                                {
                                    ConstructorInfo ci = t.GetConstructor(new System.Type[0]);
                                    ci.Invoke(new object[0]);
                                }
                                catch (Exception ex)
                                {
                                    // Exceptions thrown by a constructor arrive wrapped in
                                    // TargetInvocationException; the wrapper layers are peeled off
                                    // so the inner exception names the real failure.
                                    throw new ConfigurationErrorsException(
                                        @"Error during startup. See inner exception for details", 
                                        traverseToFindInnerException(ex));
                                }
                            }
                        }
						continue;
					case "FileHelper":
						asm = LoadAssembly(n.Attributes["assembly"].Value);
						string provider = n.Attributes["provider"].Value;

						// provider is a full type name; Assembly.CreateInstance returns null when
						// no such type exists, leaving FileHelper null, while a type that does not
						// implement IFileHelper fails the cast.
						Configuration.FileHelper = (Interfaces.IFileHelper)asm.CreateInstance(provider);
						
						continue;

					default:
						continue;
				}
			}
		
			// These checks run after every element has been read, so the order of elements in the
			// section does not affect them.
			if(Configuration.DataProviders == null || Configuration.DataProviders.Count == 0)
				throw new System.Configuration.ConfigurationErrorsException("No data providers loaded");

			if(Configuration.EntityAssembly == null || Configuration.EntityAssembly.Trim() == string.Empty)
				throw new System.Configuration.ConfigurationErrorsException("Entity assembly not loaded. Check your config file");

			// The section object handed back to the caller is null; all results live in the static
			// Configuration fields.
			return null;
        }

        /// <summary>
        /// Если src == TargetInvocationException, то возвращает InnerException.
        /// Продолжает рекурсивный поиск до тех пор, пока src не перестанет быть TargetInvocationException
        /// или не будет равен null.
        /// </summary>
        private Exception traverseToFindInnerException(Exception src)
        {
            // The comparison is on the exact type, so a subclass of TargetInvocationException is
            // returned as is. Example: TargetInvocationException wrapping
            // TargetInvocationException wrapping InvalidOperationException yields the
            // InvalidOperationException.
            if(src.GetType() != typeof(TargetInvocationException))
                return src;
            else
                if(src.InnerException == null)
                    return src;
                else
                    return traverseToFindInnerException(src.InnerException);
        }
    }
    
    /// <summary>
    /// Методы управлеия соединениями
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// Сборка с описанием привязок
        /// </summary>
        public static System.Reflection.Assembly MapperAssembly;
        /// <summary>
        /// Имя сборки с описанием объектов
        /// </summary>
        public static string EntityAssembly;
        /// <summary>
        /// Строка соединения с БД
        /// </summary>
        public static string ConnectionString;

        /// <summary>
        /// Coming types hte Solvetix framework supports
        /// </summary>
        public enum StorageModeEnum 
        {
            /// <summary>
            /// Microsoft Access
            /// </summary>
            Access,
            /// <summary>
            /// Microsoft SQL Server
            /// </summary>
            SQL, 
            /// <summary>
            /// MySQL
            /// </summary>
            MySQL, 
            /// <summary>
            /// Могут использоваться удаленные сервисы
            /// </summary>
            WebService, 
            /// <summary>
            /// XML
            /// </summary>
            XML
        };

        /// <summary>
        /// Версия библиотеки для работы с источником.
        /// </summary>
        public static StorageModeEnum StorageMode;
        /// <summary>
        /// Доступные значения
        /// </summary>
        public static System.Collections.Hashtable DataProviders;

		/// <summary>
		/// Статус профайлинга.
		/// </summary>
		public static bool UseProfiler = false;
        /// <summary>
        /// Core support for various file helpers
        /// </summary>
		public static Interfaces.IFileHelper FileHelper = null;

        /// <summary>
        /// Searches MapperAssembly for the requested name, ignoring case and without throwing;
        /// returning the assembly makes the runtime retry the lookup there, and returning null lets
        /// the lookup fail.
        /// </summary>
        public static Assembly TypeResolveError(object sender, ResolveEventArgs args)
        {
            Type t = MapperAssembly.GetType(args.Name, false, true);
            if (t == null)
                return null;
            else
                return MapperAssembly;
        }

        /// <summary>
        /// Возвращает текущую версию DataProvider
        /// </summary>
        [ContextStatic]
        static Data.IDataProvider _prov = null;

        /// <summary>
        /// Caches one provider per remoting context in the named data slot "_provider", building it
        /// the same way as Provider when the slot is empty; the built instance is also written to
        /// _prov.
        /// </summary>
        static Data.IDataProvider _providerInternal
        {
            get
            {
                LocalDataStoreSlot slot = System.Runtime.Remoting.Contexts.Context.GetNamedDataSlot("_provider");
                if (System.Runtime.Remoting.Contexts.Context.GetData(slot) as Data.IDataProvider == null) // сreate new instance //
                {
                    Assembly a = DataProviders[StorageMode.ToString()] as Assembly;
                    Type[] assemblyTypes = a.GetExportedTypes();
                    for (int i = 0; i < assemblyTypes.Length; ++i) // run through all types defined in assembly //
                    {
                        Type t = (Type)assemblyTypes[i];
                        Type[] implInterfaces = t.GetInterfaces();

                        for (int j = 0; j < implInterfaces.Length; ++j) // run through all interfaces implemented by current type //
                        {
                            Type iFace = (Type)implInterfaces[j];
                            if (iFace == typeof(Data.IDataProvider))// is data provider class? //
                            {
                                _prov = (Data.IDataProvider)Activator.CreateInstance(t);
                                break;
                            }
                        }
                    }
                    System.Runtime.Remoting.Contexts.Context.SetData(slot, _prov);
                }
                return System.Runtime.Remoting.Contexts.Context.GetData(slot) as Data.IDataProvider; // return instance //
            }
        }

        /// <summary>
        /// Возвращает текущую версию DataProvider
        /// </summary>
        public static Data.IDataProvider Provider
        {
            get
            {
                {
                    // _prov is [ContextStatic], so each remoting context builds and keeps its own
                    // provider on first read; if no type implements IDataProvider it stays null
                    // and the search repeats on every read.
                    if (_prov == null)
                    {
                        // DataProviders is keyed by the enum name, so a StorageMode with no loaded
                        // provider gives a null assembly and GetExportedTypes throws
                        // NullReferenceException.
                        Assembly a = DataProviders[StorageMode.ToString()] as Assembly;
                        Type[] assemblyTypes = a.GetExportedTypes();
                        for (int i = 0; i < assemblyTypes.Length; ++i) // run through all types defined in assembly //
                        {
                            Type t = (Type)assemblyTypes[i];
                            Type[] implInterfaces = t.GetInterfaces();

                            for (int j = 0; j < implInterfaces.Length; ++j) // run through all interfaces implemented by current type //
                            {
                                Type iFace = (Type)implInterfaces[j];
                                if (iFace == typeof(Data.IDataProvider))// is data provider class? //
                                {
                                    // break leaves only the interface loop; the outer loop goes
                                    // on, so every exported type implementing IDataProvider is
                                    // instantiated and the last one is kept.
                                    _prov = (Data.IDataProvider)Activator.CreateInstance(t);
                                    break;
                                }
                            }
                        }
                    }
                    return _prov;
                }
            }
        }
    }
}
