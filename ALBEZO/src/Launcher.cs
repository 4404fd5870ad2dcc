/*
 * Starts the application and shows its splash screen while the rest of the program loads. Main
 * reads or creates the database connection string, prepares, checks and upgrades the database,
 * checks file permissions and the licence, and then runs the Launcher splash form on the main
 * thread. When the splash control loads, it starts a second STA thread
 * (processApplicationDownload) that logs the user in and enforces the licensed user count. That
 * thread then passes the splash to the main form type by reflection and runs ALBEZOContext as its
 * own message loop. Meanwhile, assembly-load events are marshalled back to the splash thread to
 * advance the progress bar, and the two threads share NavigationHelper.CurrentUser, MainSettings
 * and Gateway.ConnectionString.
 */
using System;
using System.Threading;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Security.Principal;
using System.Runtime.InteropServices;

using ALBEZO.Common;
using ALBEZO.Common.Properties;
using ALBEZO.DataFacade;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessLogic.Entities;
using System.Diagnostics;
using ALBEZO.Common.Security;
using Infragistics.Win.Misc;
using Infragistics.Win;
using System.Security.AccessControl;
using System.Collections;
using ALBEZO.Localization;
using ALBEZO.Common.GUI;
using ALBEZO.Controls;
using ALBEZO.TALDANEX.ClientForms;
using ALBEZO.TALDANEX.UIHelper;
using System.IO;
using System.Configuration;
using RenmeVio.Licensing;
using System.Security.Cryptography;

namespace ALBEZO.GUI
{
    public class Launcher : Form
    {
        private SplashControl splashControl1;
        private Infragistics.Win.UltraWinProgressBar.UltraProgressBar _pbLoading;
        /// <summary>
        /// Number of assembly loads the progress bar counts as full; it becomes the bar's Maximum
        /// in setLoadedAssembly.
        /// </summary>
        private int dllsCount = 35;
        /// <summary>
        /// Counts assembly-load notifications processed so far; it is incremented only inside
        /// setLoadedAssembly, which runs on the splash form's thread.
        /// </summary>
        public int loadedDllsCount = 0;

        #region WinAuthTest

        /// <summary>
        /// Win32 lookup of a top-level window by class name and/or title; returns IntPtr.Zero when
        /// no window matches.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Win32 call that asks for the given window to become the foreground window; returns false
        /// if the request is refused.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
#endregion

        private System.ComponentModel.Container components = null;

        public Launcher()
        {
            //
            // Required designer support
            //
            InitializeComponent();

            // Using BackColor as TransparencyKey makes every pixel of that colour see-through, so
            // only the splash image and progress bar are visible on the borderless form.
            this.TopLevel = true;
            this.TransparencyKey = this.BackColor;
            this.ShowInTaskbar = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            // The progress bar was added to Controls before the splash control, and bringing it to
            // front again keeps it drawn over the splash image.
            this._pbLoading.BringToFront();
            this._pbLoading.Visible = true;
            // Applies localized texts to this form's controls through the shared globalizator.
            GlobalizatorRegisrty.Globalizator.Translate(this);
            this.BringToFront();
        }

        /// <summary>
        /// Releases designer components only on explicit disposal; the base class always runs so
        /// the window handle is freed on both paths.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-built layout: a thin 230 by 12 continuous progress bar over a 495 by 275 splash
        /// image. splashControl1.Load is wired to start the loading thread, and Closing to the
        /// fade-out handler.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Launcher));
            this._pbLoading = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.splashControl1 = new ALBEZO.GUI.SplashControl();
            this.SuspendLayout();
            // 
            // _pbLoading
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(208)))), ((int)(((byte)(201)))));
            this._pbLoading.Appearance = appearance1;
            this._pbLoading.BackgroundImageLayout = ImageLayout.None;
            appearance6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(196)))), ((int)(((byte)(70)))));
            appearance6.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(144)))), ((int)(((byte)(39)))));
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this._pbLoading.FillAppearance = appearance6;
            this._pbLoading.Location = new System.Drawing.Point(133, 215);
            this._pbLoading.Name = "_pbLoading";
            this._pbLoading.Size = new System.Drawing.Size(230, 12);
            this._pbLoading.Step = 5;
            this._pbLoading.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Continuous;
            this._pbLoading.TabIndex = 4;
            this._pbLoading.Text = "[Formatted]";
            this._pbLoading.TextVisible = false;
            // 
            // splashControl1
            // 
            this.splashControl1.BackgroundImage = ((Image)(resources.GetObject("splashControl1.BackgroundImage")));
            this.splashControl1.Fade = 0.05D;
            this.splashControl1.Location = new System.Drawing.Point(0, 0);
            this.splashControl1.Name = "splashControl1";
            this.splashControl1.Size = new System.Drawing.Size(495, 275);
            this.splashControl1.TabIndex = 0;
            this.splashControl1.Load += new System.EventHandler(this.splashControl1_Load);
            // 
            // Launcher
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(496, 276);
            this.Controls.Add(this._pbLoading);
            this.Controls.Add(this.splashControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Launcher";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Easy Time Tracking";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Launcher_Closing);
            this.ResumeLayout(false);

        }
        #endregion        

        #region Login Functions
        /// <summary>
        /// Returns true only when the registry holds a non-empty connection string; on false the
        /// out value is null or empty.
        /// </summary>
        private static bool TryGetConnectionString(out string connectionString)
        {
            connectionString = SecurityRegistry.ReadConnectionString();
            return !string.IsNullOrEmpty(connectionString);
        }
        #endregion

        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // With SingleInstance on, a second launch stops here when ApplicationInstance
                // reports an instance already running.
                if (MainSettings.Default.SingleInstance && ApplicationInstance.CheckIfExists(true)) return; 
                Application.EnableVisualStyles();
                Application.DoEvents();

                // The result is discarded; reading the section makes the configuration system
                // parse it, so a malformed section throws here and reaches the catch blocks.
                ConfigurationManager.GetSection("SolvetixConfig");

                NavigationHelper.WorkingFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);                
                
                // Tracing is forced on regardless of the switch's configured value, so every
                // Trace.WriteLineIf guarded by it below writes.
                LogHelper.BoolSwitch = new BooleanSwitch("albezoSwitch", "Switch in config file");
                LogHelper.BoolSwitch.Enabled = true;
                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, "enter main");
               
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                NavigationHelper.WorkingFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                
                DurationMeasureManager.Instance.DurationMeasureEnum = MainSettings.Default.DurationMeasure;
                // Each start resets the remembered date to today.
                MainSettings.Default.LastSelectedDate = DateTime.Today;

                string connectionString;
                if (!TryGetConnectionString(out connectionString))
                {
                    // The default database folder is the default location plus a space and the
                    // major.minor version. For example, version 3.2 gives "<DefaultDBLocation>
                    // 3.2", so each minor version gets its own folder.
                    string dbDefaultFullPath = String.Format("{0} {1}.{2}"
                        , NavigationHelper.DefaultDBLocation
                        , ApplicationInfo.AssemblyVersion.Major
                        , ApplicationInfo.AssemblyVersion.Minor);
                    if (!Directory.Exists(dbDefaultFullPath))
                    {
                        Directory.CreateDirectory(dbDefaultFullPath);
                    }
                    // The configured default connection string carries a {0} placeholder that
                    // receives the folder built above.
                    string defaultConnectionString = String.Format(MainSettings.Default.DefaultConnectionString, 
                        dbDefaultFullPath);
                    // The external DB utility stores the new connection string; if it reports
                    // failure the application exits before touching the database.
                    if (
                        !DbUtilityRunner.Run(string.Format("/s \"{0}\" /o {1}", defaultConnectionString, "ChangeConnectionString"))
                        )
                    {
                        Application.Exit();
                        return;
                    }
                    connectionString = defaultConnectionString;
                }
                // A stored connection string may contain {0}, which is replaced by the
                // executable's folder. Any other brace in the string makes string.Format throw,
                // which is handled by the generic catch below.
                Gateway.ConnectionString = string.Format(connectionString, NavigationHelper.WorkingFolder);
                if (string.IsNullOrEmpty(MainSettings.Default.PathToDBBackup))
                {
                    ConnectionStringHelper connectionStringHelper =
                        new ConnectionStringHelper(Gateway.ConnectionString);
                    // Without a configured backup path, backups default to the folder holding the
                    // database file named by Data Source. A Data Source of X:\Data\tt.mdb gives
                    // X:\Data.
                    MainSettings.Default.PathToDBBackup = Path.GetDirectoryName(connectionStringHelper.GetValue("Data Source"));
                }
                AlbezoSettingsManager.UpgradeAllSettings();
                ExporterHelper exporterHelper = new ExporterHelper();
                 
                // A new installation gets the database expanded and filled with default data; an
                // existing one is checked for permissions and schema version instead.
                if (exporterHelper.IsNewInstallation)
                {
                    exporterHelper.ExpandDB();
                    Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, "created new db");
                    DefaultDataService.Fill();
                }
                else
                {
                    if (MainSettings.Default.UpgradePermissionsEnabled)
                    {
                        WindowsIdentity currentUser = WindowsIdentity.GetCurrent();
                        if (currentUser != null)
                        {
                            string pathToDb = string.Empty;
                            // This flag is true when CheckWritePersmissionsForPath finds no rule
                            // for the current user granting both Modify and Write.
                            bool hasWritePersmissionsForUser =
                                !CheckWritePersmissionsForPath(exporterHelper.DbPath, currentUser.User);
                            bool isLocalDrive = IsLocalDrive(exporterHelper.DbPath);
                            // For a database on a network share or UNC path with that flag set,
                            // the user is told to add permissions and the application exits.
                            if (!isLocalDrive && hasWritePersmissionsForUser)
                            {
                                MessageBox.Show(string.Format(GetString("AddPermissionsForDb"), exporterHelper.DbPath), ApplicationInfo.EasyTimeTracking, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                Application.Exit();
                                return;
                            }
                            // For a local database with the flag set, the utility below is given
                            // the database path and the user's SID string with the
                            // PermissionUpgrade operation; a failed run exits the application.
                            if (hasWritePersmissionsForUser && isLocalDrive)
                            {
                                pathToDb = exporterHelper.DbPath;
                            }

                            bool hasWritePermissionsForEveryone = false;
                            if ((hasWritePersmissionsForUser && isLocalDrive) || hasWritePermissionsForEveryone)
                            {
                                if (
                                    !DbUtilityRunner.Run(string.Format
                                         ("/p {0} /id {1} /o {2}", pathToDb, currentUser.User.Value, "PermissionUpgrade"))
                                    )
                                {
                                    Application.Exit();
                                    return;
                                }
                            }
                        }
                    }
                    // An outdated schema is upgraded in place; the check after this block then
                    // covers both new and upgraded databases.
                    if (!exporterHelper.IsDBCorrect())
                    {
                        exporterHelper.DoUpgrade();
                        Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, "DB upgraded");
                    }
                }
                //Check application version correct with database version
                if (!exporterHelper.IsDBCorrect())
                {
                    MessageBox.Show(string.Format(GetString("incorrectVersion"), exporterHelper.LocalVersion, exporterHelper.CurrentVersion));
                    Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, "incorrect Version. Application exit");
                    Application.Exit();
                    return;
                }

                SecurityHelper.StartSecurity();
                // Only the pro version with a licence that is not OK shows the nag dialog, and any
                // result other than OK ends the application.
                if (!SecurityHelper.Licence._isOK && SecurityManager.IsProVersion())
                {
                    NagScreen nag = new NagScreen(true);

                    DialogResult ret = nag.ShowDialog();
                    if (ret != DialogResult.OK)
                    {
                        Application.Exit();
                        return;
                    }
                    nag.Dispose();
                    Thread.Sleep(100);
                }
                // Runs the splash form's message loop on this thread; the rest of start-up happens
                // on the thread started from splashControl1_Load.
                Application.Run(new Launcher());
            }
            catch (OleDbException ex)
            {
                // Database errors raised during this start-up sequence are reported with the
                // localized DBLocaleError text followed by the exception message.
                MessageBox.Show(GetString("DBLocaleError") + " " + ex.Message);
             }
            catch (Exception ex)
            {
                // Any other start-up failure shows the exception form and then requests exit.
                ExceptionInfo info = new ExceptionInfo(ex, ApplicationInfo.EasyTimeTrackingWithVersion);
                ExceptionForm frm = new ExceptionForm(info);
                frm.ShowDialog();
                Application.Exit();
            }
        }

        /// <summary>
        /// Returns false for UNC paths and for paths whose drive DriveInfo reports as a network
        /// drive, and true otherwise. new Uri throws for a relative path, so dbPath must be
        /// absolute.
        /// </summary>
        private static bool IsLocalDrive(string path)
        {
            Uri uriToDb = new Uri(path);
            if (uriToDb.IsUnc)
            {
                return false;
            }
            DriveInfo driveInfo = new DriveInfo(path);
            if (driveInfo.DriveType == DriveType.Network)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the file's ACL, including inherited rules, with identities given as
        /// SecurityIdentifier. The first rule whose identity equals secId decides the result: true
        /// only when its rights contain both the Modify and the Write bits. Later rules for that
        /// SID are not examined, and a SID with no rule gives false.
        /// </summary>
        private static bool CheckWritePersmissionsForPath(string dbPath, SecurityIdentifier secId)
        {
            FileSecurity fSecurity = File.GetAccessControl(dbPath);
            foreach (FileSystemAccessRule accessRule in fSecurity.GetAccessRules(true, true, secId.GetType()))
            {
                if (accessRule.IdentityReference == secId)
                {
                    return ((accessRule.FileSystemRights & FileSystemRights.Modify) == FileSystemRights.Modify &&
                           (accessRule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write);
                }
            }
            return false;
        }

        /// <summary>
        /// Shows the exception form for an exception raised on any thread of the domain;
        /// e.ExceptionObject is cast to Exception, so a non-Exception object would throw
        /// InvalidCastException here.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception) e.ExceptionObject;
            ExceptionInfo info = new ExceptionInfo(ex, ApplicationInfo.NameWithVersion);
            ExceptionForm frm = new ExceptionForm(info);
            frm.ShowDialog();
        }
        #region SplashScreen methods
        /// <summary>
        /// LoadedAssembly event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            // Runs on whichever thread loaded the assembly, so UI work is marshalled to the splash
            // form's thread below.
            try
            {
                Console.WriteLine(args.LoadedAssembly.GetName().Name);
                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled,
                        string.Format("Assembly loading : {0}, number : {1}", args.LoadedAssembly.GetName().Name,
                                      loadedDllsCount));

                // Invoke is synchronous, so the loading thread waits until the progress bar has
                // been updated; the check keeps a disposed splash from receiving the call.
                if (!this.IsDisposed && this.Handle != IntPtr.Zero)
                    this.Invoke(new setupLoadedAssemblyNameDelegate(setLoadedAssembly),
                                args.LoadedAssembly.GetName().Name);
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("Exception assembly loading : {0}", args.LoadedAssembly.GetName().Name));
                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("Message : {0}", ex.Message));
                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("Stack trace : {0}", ex.StackTrace));
                // After logging, the original exception is rethrown to the thread whose load
                // raised it.
                throw;
            }
        }

        private delegate void setupLoadedAssemblyNameDelegate(string assemblyFile);
        /// <summary>
        /// Sets the bar to the count before this load, capped at dllsCount, then increments the
        /// counter. For example, the 10th load shows 9; from the 36th load onward the bar stays at
        /// 35.
        /// </summary>
        private void setLoadedAssembly(string assemblyFile)
        {
            _pbLoading.Maximum = dllsCount;
            _pbLoading.Maximum = dllsCount;
            _pbLoading.Value = System.Math.Min(loadedDllsCount, dllsCount);
            _pbLoading.Value = System.Math.Min(loadedDllsCount, dllsCount);
            loadedDllsCount++;
        }
        /// <summary>
        /// Processes application download and starts main form
        /// </summary>
        private void processApplicationDownload()
        {
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, "enter processApplicationDownload");
            try
            {
                // Unhandled exceptions on this thread's windows go to Application_ThreadException,
                // which reports them and exits.
                Application.ThreadException += Application_ThreadException;
                // This thread runs the program's windows: what is posted back to it (the
                // BackgroundWorker completions) runs here, not on the splash's thread.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(new ThreadSynchronizationContext());
                if (GUIHelper.IsOSThemed())
                {
                    Application.EnableVisualStyles();
                    Application.DoEvents();
                }
                #region Login

                // The pro version logs users in from saved credentials, auto-login or the login
                // dialog; other versions log in as the administrator with the smallest id.
                if (SecurityManager.IsProVersion())
                {
                    // Two-slot buffer that ReadUserAccount fills with the saved user name and
                    // password.
                    string[] dbLoc = { "", "" };
                    if (SecurityRegistry.ReadUserAccount(dbLoc))
                    {
                        if (UserService.IsUserExist(dbLoc[0], dbLoc[1]))
                        {
                            bool succes = UserService.LogInEx(dbLoc[0], dbLoc[1], true, ref NavigationHelper.CurrentUser);
                        }
                    }
                    #region Auto Login

                    // Auto-login is tried only when the saved account did not produce a logged-in
                    // user.
                    if (NavigationHelper.CurrentUser == null)
                    {
                        User auto = GetUserForAutoLogin();
                        if (auto != null)
                            NavigationHelper.CurrentUser = auto;
                    }
                    #endregion

                    if (NavigationHelper.CurrentUser == null)
                    {
                        LoginForm lForm = new LoginForm();
                        // The dialog is shown again after each failed login; only a successful
                        // login or a non-OK dialog result leaves the loop.
                        while (NavigationHelper.CurrentUser == null)
                        {
                            if (lForm.ShowDialog() == DialogResult.OK)
                            {
                                UserService.LogInEx(lForm.User, lForm.Password, false, ref NavigationHelper.CurrentUser);

                                if (NavigationHelper.CurrentUser != null)
                                {
                                    // Remember password stores the name and password in the
                                    // registry for the next start; otherwise any stored account is
                                    // removed.
                                    if (lForm.RememberPassword)
                                    {
                                        string[] newLoc = { NavigationHelper.CurrentUser.UserName, NavigationHelper.CurrentUser.Password };
                                        SecurityRegistry.WriteUserAccount(newLoc);
                                    }
                                    else
                                        SecurityRegistry.DeleteUserAccount();
                                    break;
                                }
                            }
                            else
                            {
                                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, "login failed. Application exit");
                                Application.Exit();
                                return;
                            }
                        }
                    }
                }
                else
                {
                    User user = UserService.GetAdminWithMinId();
                    UserService.LogInEx(user.UserName, user.Password, true, ref NavigationHelper.CurrentUser);
                }
                #endregion
                // Reached with no user when a login path above failed to set CurrentUser; the
                // application stops with a localized message.
                if (NavigationHelper.CurrentUser == null)
                {
                    System.Windows.Forms.MessageBox.Show(GetString("NotLogged"), ApplicationInfo.ALBEZO,
                                                         MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    return;
                }
                MainSettings.Default.LastUser = NavigationHelper.CurrentUser.UserName;
                // On the first run the configuration wizard is shown once, then the first-run flag
                // is cleared.
                if (SecurityRegistry.IsFirstRun())
                {
                    ConfigurationWizard cw = new ConfigurationWizard(ConfigurationWizardMode.FromFirstLaunch);
                    cw.ShowDialog(this);
                    SecurityRegistry.WriteFirstRun(false);
                }


                UserCollection users = UserService.GetAllUsers();
                // With a valid licence, more registered users than MaxUsers blocks start-up. For
                // example, MaxUsers "5" with 7 users lets an admin trim users in
                // CorrectingUserCountForm, while other roles get a message and exit. A non-numeric
                // MaxUsers throws in int.Parse.
                if (SecurityHelper.Licence._isOK && int.Parse(SecurityHelper.Licence.MaxUsers) < users.Count)
                {
                    if (NavigationHelper.CurrentUser.RoleId == Roles.Admin)
                    {
                        CorrectingUserCountForm frm = new CorrectingUserCountForm(int.Parse(SecurityHelper.Licence.MaxUsers), users);
                        if (frm.ShowDialog() == DialogResult.Cancel)
                        {
                            Application.Exit();
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("The program could not be started, as there are more users registered in the database than your license permits. Login as Administrator to remove the extra users.");
                        Application.Exit();
                        return;
                    }
                }

                // From here on every assembly load advances the splash progress bar.
                AppDomain.CurrentDomain.AssemblyLoad += CurrentDomain_AssemblyLoad;

                Assembly currentAssembly = GetType().Assembly;
                // The main form type is found by name; its static SplashScreen property receives
                // this splash form so the main form can reach it.
                Type mainFormType = currentAssembly.GetType("ALBEZO.GUI.ALBEZOMainForm");
                if (mainFormType != null)
                {
                    PropertyInfo screenInfo = mainFormType.GetProperty("SplashScreen");
                    PropertyInfo statusLabel = mainFormType.GetProperty("SplashScreenStatusLabel");

                    if (screenInfo != null)
                    {
                        // A null target means SplashScreen is set as a static property.
                        screenInfo.SetValue(null, this, null);
                    }
                    else
                    {
                        Application.Exit();
                    }
                }
                else
                {
                    Application.Exit();
                }

                // Fills the object tree's data, then runs ALBEZOContext's message loop on this
                // thread; the call blocks until that context ends.
                ObjectsTree.FillData();
                Application.Run(ALBEZOContext.Instance);
            }
            catch ( OleDbException ex)
            {
                // A database error during login or loading shows the CheckDB warning and exits.
                MessageBox.Show(GetString("CheckDB"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit();
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, "Enternal error : ", ex.Message);
                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("Stack trace: {0}", ex.StackTrace));
                ExceptionInfo info = new ExceptionInfo(ex, ApplicationInfo.NameWithVersion);
                ExceptionForm frm = new ExceptionForm(info);
                frm.ShowDialog();
                Application.Exit();
            }
        }

        /// <summary>
        /// Auto-login applies only when the database has exactly one user whose login succeeds with
        /// an empty password. On success the collection's user object is returned; otherwise
        /// autoLoginUser is returned as LogInEx left it.
        /// </summary>
        private User GetUserForAutoLogin()
        {
            User autoLoginUser = null;
            UserCollection userCol = UserService.GetAllUsers();
            if (userCol.Count == 1 && UserService.LogInEx(((User)userCol[0]).UserName, "", false, ref autoLoginUser))
            {
                autoLoginUser = (User)userCol[0];
            }
            return autoLoginUser;
        }	
        #endregion

        private void splashControl1_Load(object sender, EventArgs e)
        {
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, " splashControl load ");
            // The loader needs its own STA thread because Windows Forms dialogs and message loops
            // require a single-threaded apartment; the splash thread stays free to repaint and
            // animate meanwhile.
            Thread thread = new Thread(new ThreadStart(processApplicationDownload));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        #region public methods
        public void SetLoadStatus(string text)
        {
        }
        #endregion


        #region Close functions
        /// <summary>
        /// The first close while Fade is positive is cancelled and Fade is negated, for example
        /// 0.05 becomes -0.05. A later close with Fade at zero or below goes through.
        /// </summary>
        private void Launcher_Closing(object sender, CancelEventArgs e)
        {
            if (splashControl1.Fade > 0)
            {
                splashControl1.Fade = -splashControl1.Fade;
                e.Cancel = true;
            }
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, "Launcher closing");
        }
        #endregion
        /// <summary>
        /// Looks up a localized string keyed by the Launcher type and the given name.
        /// </summary>
        static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(Launcher), name);
        }

        /// <summary>
        /// Logs the exception from a window on the loading thread, shows the exception form and
        /// exits; the exception message is passed as WriteLineIf's category argument.
        /// </summary>
        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {

            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, "Enternal error : ", e.Exception.Message);
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("Stack trace: {0}", e.Exception.StackTrace));
            ExceptionInfo info = new ExceptionInfo(e.Exception, ApplicationInfo.NameWithVersion);
            ExceptionForm form = new ExceptionForm(info);
            form.ShowDialog();
            Application.Exit();
        }
    }
}
