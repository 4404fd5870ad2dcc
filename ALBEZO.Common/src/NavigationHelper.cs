/*
 * Keeps the application's navigation state in process-wide static fields (current module, view,
 * item, presenters, main page and user) and builds shared and per-user folder paths. Other classes
 * read and write these fields directly: the timesheet presenter forwards commands to
 * CurrentMainPage and sets CurrentPresenter when it shows a new page. RaiseNavigating lets
 * subscribers veto a navigation step one handler at a time.
 */
using System;
using System.Data.OleDb;
using System.IO;
using ALBEZO.Common.GUI;
using ALBEZO.BusinessLogic.Entities;
using System.Windows.Forms;

namespace ALBEZO.Common
{
    public sealed class NavigationHelper
    {
        public static object CurrentModule = null;
        public static string CurrentView = null;
        public static object CurrentItem = null;
        public static IPresenter CurrentPresenter = null;
        public static object CurrentTreePresenter = null;
        public static IMainPage CurrentMainPage = null;
        public static int CustomersCount = 0;

        public static User CurrentUser = null;

        /// <summary>
        /// The private constructor means the class is used only through its static members.
        /// </summary>
        private NavigationHelper() {}

        public static string DefaultDBLocation
        {
            // This path is built from the machine-wide common application data folder, not the
            // per-user one, and the directory is neither checked nor created.
            get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Sample Vendor\Easy Time Tracking\DB"; }
        }

        public static string ApplicationDataFolder
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); }
        }

        public static string ReportStaticDataFolder
        {
            get 
            {
                string srpath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Sample Vendor\Easy Time Tracking\Reports\Static Data";
                if (!System.IO.Directory.Exists(srpath))
                {
                    // Unlike ReportFolderForUser, a missing directory is an error here instead of
                    // being created.
                    throw new Exception("Static data directory not found");
                }
                return srpath;
            }
        }

        static string _userApplicationDataFolder = string.Empty;
        public static string ReportFolderForUser 
        {
            get
            {
                // The path is computed once and cached, with an empty string marking it as not yet
                // computed.
                if (_userApplicationDataFolder == string.Empty)
                {
                    _userApplicationDataFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                    // CreateDirectory also creates any missing parents, so one call to the deepest
                    // folder covers all three checks.
                    if (!System.IO.Directory.Exists(_userApplicationDataFolder + @"\Sample Vendor")
                        || !System.IO.Directory.Exists(_userApplicationDataFolder + @"\Sample Vendor\Easy Time Tracking")
                        || !System.IO.Directory.Exists(_userApplicationDataFolder + @"\Sample Vendor\Easy Time Tracking\Reports"))
                        System.IO.Directory.CreateDirectory(_userApplicationDataFolder + @"\Sample Vendor\Easy Time Tracking\Reports");
                    // The cached value ends with a backslash, so callers can append a file name
                    // directly.
                    _userApplicationDataFolder += @"\Sample Vendor\Easy Time Tracking\Reports\";
                }
                return _userApplicationDataFolder;
            }
        }

        public static string WorkingFolder = string.Empty;

        public static event GlobalNavigatingEventHandler Navigating;
        public static void RaiseNavigating(NavigationEventArgs args)
        {
            if (Navigating != null)
            {
                foreach (Delegate del in Navigating.GetInvocationList())
                {
                    // Handlers run one at a time with a null sender, so the Cancel check can
                    // happen between them.
                    del.DynamicInvoke(new object[] { null, args });

                    if (args.Cancel)
                    {
                        // Handlers after the one that set Cancel are never called.
                        break;
                    }
                }
            }
        }
    }
}
