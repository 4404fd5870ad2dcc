/*
 * Describes a module assembly loaded from a path or URL. The constructor scans the assembly for a
 * type carrying ModuleDescriptionAttribute, records its name, type name and cache option, loads
 * its image from a manifest resource, and builds a NavigationTree from its methods marked with
 * NavigationItemAttribute. Load creates the module instance by type name, or reuses the cached
 * one, and calls OnLoad. Unload calls OnUnload and drops the instance only under
 * CacheOptions.NoCache. Load failures are kept in LastError and LastErrorText instead of being
 * thrown.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Rensatix.Windows.UI.Framework
{
	public class ModuleInfo
	{
		#region Constructors
        public ModuleInfo(string url)
        {
	        try
			{
	            Assembly asm = Assembly.LoadFrom(url);
	 
	            this.assembly = asm;
	            
	            this.navTree = new NavigationTree();
	            
	            // Get all the types in the assembly
	            foreach(Type type in asm.GetTypes())
	            {
	                Object[] atts = type.GetCustomAttributes(typeof(ModuleDescriptionAttribute), true);
	                // Every type with the attribute overwrites name, type, url and cache option,
	                // so the last matching type in GetTypes order wins.
	                if (atts.Length > 0)
	                {
	                    ModuleDescriptionAttribute att = (ModuleDescriptionAttribute)atts[0];
	                    this.name = att.ModuleName;
	                    this.type = type.ToString();
	                    this.url = url;
	                    this.cacheoption = att.ModuleCacheOption;
	                    
	                    try
                        {
                            if (type != null)
                            {
                                // The resource name is the type's namespace and the image name
                                // joined by a dot; for example, namespace A.B and image logo.bmp
                                // give A.B.logo.bmp.
                                Stream s = type.Assembly.GetManifestResourceStream(String.Format("{0}.{1}", type.Namespace, att.ModuleImage));
                                Console.WriteLine(String.Format("{0}.{1}", type.Namespace, att.ModuleImage));
                                if (s != null)
                                {
                                    Bitmap bmp = new Bitmap(s);
                                    s.Close();
                                    this.image = bmp;
                                }
                                else 
                                {
                                    this.image = null; 
                                    Console.WriteLine("strem null");
                                }
                            }
                            else
                            {
                                Console.WriteLine("type null");
                                this.image = null;
                            }
                        }
                        catch (Exception ex) 
						{
							Console.WriteLine(ex.Message);
							// Image errors are caught here so they do not stop the navigation
							// scan.
							this.image = null; 
	                    }
	                    
	                    foreach(MemberInfo member in type.GetMembers())
	                    {
	                        foreach(System.Attribute attribute in member.GetCustomAttributes(typeof(NavigationItemAttribute), true))
	                        {
	                            NavigationItemAttribute navitemAtt = (NavigationItemAttribute) attribute;
	                            // GetMethod looks up by name alone, so an overloaded public method
	                            // name throws AmbiguousMatchException, which the outer catch
	                            // swallows and which ends the scan.
	                            NavigationItem navitem = new NavigationItem(navitemAtt.NavigationPath, navitemAtt.ItemName, type, navitemAtt.ItemImage, type.GetMethod(member.Name), this, navitemAtt.SmartCall);
	                            navTree.Add(navitem, navitemAtt.NavigationPath);
	                        }
	                    }
	                }
	            }
	        }
	        catch (Exception)
			{
			}
	        finally
			{
				// Any exception above is swallowed; the constructor fails only if no attributed
				// type was reached, which leaves name empty.
				if (this.name.Length == 0)
					throw new Exception("Not a snap-in module!");
			}
        }
		#endregion
		#region Public Methods
		public Module Load()
		{
			this.lastErrorText = String.Empty;
			this.lastError = null;
			
			// A cached instance is reused and OnLoad runs on it again.
			if (this.moduleInstance != null)
			{
				this.moduleInstance.OnLoad();
				return this.moduleInstance;
			}

			try
			{
				// CreateInstance returns null when the type is not found, so OnLoad then throws
				// and the error is recorded below; a type not derived from Module fails the cast
				// the same way.
				this.moduleInstance = (Module) assembly.CreateInstance(this.type);
				this.moduleInstance.OnLoad();
				return this.moduleInstance;
			}
			catch (Exception ex)
			{
				this.lastErrorText = ex.Message;
				this.lastError = ex;
				this.moduleInstance = null;
				return null;
			}
		}
		
		public void Unload()
		{
			if (moduleInstance != null)
				this.moduleInstance.OnUnload();
			// Under Cache the instance survives, so the next Load reuses it; NoCache forces a new
			// instance.
			if (this.cacheoption == CacheOptions.NoCache)
				moduleInstance = null;
		}
		#endregion
		
		#region Public Properties		
		public Assembly Assembly
		{
			get { return this.assembly; }
		}
		
		public CacheOptions CacheOption
		{
			get 
			{ 
				return cacheoption;
			}
			set
			{
				cacheoption = value; 
			}
		}
		
		public Image Image
		{
			get
			{
				return image;
			}
		}
		
		public int ImageIndex
		{
			get
			{
				return imageindex;
			}
			set
			{
				imageindex = value;
			}
		}
		
		public Exception LastError
		{
			get 
			{ 
				return lastError; 
			}
		}
		
		public string LastErrorText
		{
			get { return lastErrorText;}
		}
		
		public Module ModuleInstance
		{
			get 
			{
				return moduleInstance;
			}
			set 
			{
				moduleInstance = value;
			}
		}
		
		public string Name
		{
			get { return name; }
			set { this.name = value; }
		}
		
		public NavigationTree NavigationTree
		{
			get { return this.navTree;}
		}
		
		public string Type
		{
			get { return this.type; }
			set { this.type= value; }
		}
		
		public string Url
		{
			get { return this.url; }
			set { this.url = value; }
		}
		
		public string Version
		{
			get { return this.version; }
			set { this.version = value; }
		}
		#endregion
		#region Fields
		private Assembly assembly = null;
        private CacheOptions cacheoption = CacheOptions.Cache;
        private Image image;
        /// <summary>
        /// Stays -1 until a caller assigns an index.
        /// </summary>
        private int imageindex = -1;
        private Exception lastError = null;
        private string lastErrorText = "";
        private Module moduleInstance;
        private string name = "";
        private NavigationTree navTree;
        private string type = "";
        private string url = "";
        private string version = "";
		#endregion
	}
}
