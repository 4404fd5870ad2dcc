/*
 * Navigation entry for a module method. It holds the entry's path, name, declaring type, target
 * method, owning ModuleInfo, a smart-call flag and an empty NavigationTree of sub-items.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.IO;

namespace Rensatix.Windows.UI.Framework
{
	public class NavigationItem
	{		
		#region Constructors
		public NavigationItem(string path, string name, Type type, string image, MethodInfo method, ModuleInfo module, bool smartCall)
		{
            this.itemName = name;

            try
            {
                if (type != null)
                {
                    // The image is a manifest resource named by the type's namespace, a dot and
                    // the image name. A missing stream, a null type or any load failure leaves
                    // Image null, so construction does not fail on the image.
                    Stream s = type.Assembly.GetManifestResourceStream(String.Format("{0}.{1}", type.Namespace, image));
                    if (s != null)
                    {
                        Bitmap bmp = new Bitmap(s);
                        s.Close();
                        this.image = bmp;
                    }
                    else
                        this.image = null;
                }
                else
                    this.image = null;
            }
            catch
            {
                this.image = null;
            }

            this.itemPath = path;
            this.classType = type;
            this.method = method;
            this.module = module;
            // Each item starts with its own empty sub-item tree.
            this.subItems = new NavigationTree();
            // ModuleInfo passes the attribute's SmartCall value here, which defaults to true.
            this.smartCall = smartCall;
		}
		#endregion
		
		#region Public Properties
		public Type ClassType
		{
			get
			{
				return classType;
			}
			set
			{
				classType = value;
			}
		}
		
		public Image Image
		{
			get
			{
				return image;
			}
			set
			{
				image = value;
			}
		}
		
		public string ItemName
		{
			get
			{
				return itemName;
			}
			set
			{
				itemName = value;
			}
		}
		
		public string ItemPath
		{
			get
			{
				return itemPath;
			}
			set
			{
				itemPath = value;
			}
		}
		
		public MethodInfo Method
		{
			get
			{
				return method;
			}
			set
			{
				method = value;
			}
		}
		
		public ModuleInfo Module
		{
			get
			{
				return module;
			}
			set
			{
				module = value;
			}
		}
		
		public bool SmartCall
		{
			get
			{
				return smartCall;
			}
			set
			{
				smartCall = value;
			}
		}
		
		public NavigationTree SubItems
		{
			get
			{
				return subItems;
			}
		}

		public string TreeNode
		{
			get
			{
				return treeNode;
			}
			set
			{
				treeNode = value;
			}
		}
		#endregion
		
		#region Fields
		private Type classType;
	    private Image image;
	    private string itemName;
	    private string itemPath;
	    private MethodInfo method;
	    private ModuleInfo module;
	    private bool smartCall;
	    private NavigationTree subItems;
		/// <summary>
		/// Not set by the constructor; stays null until assigned.
		/// </summary>
		private string treeNode;
		#endregion
	}
}
