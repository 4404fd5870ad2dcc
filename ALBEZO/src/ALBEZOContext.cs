/*
 * Runs the application as a tray-icon context that owns the main window. The private constructor,
 * reached through the lazily built Instance, first builds the notify icon and its fixed menu
 * items. It then creates the main form, hooks its events and the tray menu's Popup, and shows the
 * form with the saved state, size and location. The tray menu is rebuilt on every Popup, and the
 * pro version gets two favorite-task submenus. Closing the main form, directly or through Exit,
 * passes the running-timer check in the Closing handler and then ends the message loop in the
 * Closed handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using ALBEZO.Controls;
using ALBEZO.Common.Security;
using ALBEZO.Common.Properties;
using ALBEZO.Localization;

namespace ALBEZO.GUI
{
    public class ALBEZOContext : ApplicationContext
    {
        /// <summary>
        /// Orders favorite-task pairs by display title only, using the culture-aware
        /// String.CompareTo; the FavoriteTaskInfo key plays no part, so favorites with equal titles
        /// have no defined order after List.Sort.
        /// </summary>
        private class FTaskTitleComparer: IComparer<KeyValuePair<FavoriteTaskInfo, string>>
        {
            public int Compare(KeyValuePair<FavoriteTaskInfo, string> x, KeyValuePair<FavoriteTaskInfo, string> y)
            {
                return x.Value.CompareTo(y.Value);
            }     
        }
        
        private IContainer _Components = null;     

        internal JCMLib.NotifyIconEx _NotifyIcon;
        private ContextMenu _NotifyIconContextMenu;
        private MenuItem _HideThenMinimazedContextMenuItem;
        private MenuItem _ExitContextMenuItem;
        private System.Windows.Forms.Form _MainForm;
        /// <summary>
        /// Single shared instance, created on the first read of Instance; the constructor is
        /// private, so this is the only way to obtain the context.
        /// </summary>
        private static ALBEZOContext _instance = null;
        private Hashtable _MenuCommandList = new Hashtable();

        public static ALBEZOContext Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ALBEZOContext();

                return _instance;
            }
        }

        /// <summary>
        /// InitializeContext must run before CreateMainForm, because CreateMainForm subscribes to
        /// the Popup event of the context menu that InitializeContext creates. The icon hint set
        /// during initialization is replaced at the end by the application name, and the saved
        /// location is applied after the form is shown.
        /// </summary>
        private ALBEZOContext()
        {
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, "enter albezoContext constructor");
            
            InitializeContext();
            CreateMainForm();
            _MainForm.Show();
            
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, "main form showed");
            
            _MainForm.Location = MainSettings.Default.MainFormLocation;
            _NotifyIcon.Text = ApplicationInfo.ALBEZO;
        }

        /// <summary>
        /// Looks up localized text keyed by this class and the given resource name.
        /// </summary>
        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(ALBEZOContext), name);
        }

        private void InitializeContext()
        {
            _Components = new System.ComponentModel.Container();

            _NotifyIcon = new JCMLib.NotifyIconEx(this);
            _NotifyIconContextMenu = new ContextMenu();
            _HideThenMinimazedContextMenuItem = new MenuItem();
            _ExitContextMenuItem = new MenuItem();

            _NotifyIcon.ContextMenu = _NotifyIconContextMenu;

            // The tray icon image is read from the main form's resource file under the
            // "SysTrayIcon" key.
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ALBEZOMainForm));

            _NotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("SysTrayIcon")));
            _NotifyIcon.Visible = true;

            _NotifyIcon.DoubleClick += new EventHandler(_NotifyIcon_DoubleClick);
            _NotifyIcon.Click += new EventHandler(_NotifyIcon_Click);
            _NotifyIcon.Text = "Right-click to access additional controls.";

            // These two items are kept as fields and re-added by the Popup handler each time the
            // menu opens, so their place in the menu follows that handler's add order; the check
            // mark starts from the saved setting.
            _HideThenMinimazedContextMenuItem.Index = 2;
            _HideThenMinimazedContextMenuItem.Text = GetString("HideThenMinimazed");
            _HideThenMinimazedContextMenuItem.Checked = MainSettings.Default.IsHideThenMinimazed;
            _HideThenMinimazedContextMenuItem.Click 
                += new EventHandler(_HideThenMinimazedContextMenuItem_Click);

            _ExitContextMenuItem.Index = 1;
            _ExitContextMenuItem.Text = GetString("Exit");
            _ExitContextMenuItem.Click += new EventHandler(_ExitContextMenuItem_Click);
        }

        /// <summary>
        /// Registers the new form as the context's MainForm and restores the saved window state;
        /// the saved size is applied only when that state is not Maximized. Closing runs the
        /// running-timer check, Closed ends the message loop, and Resize hides the window on
        /// minimize.
        /// </summary>
        private void CreateMainForm()
        {
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, "enter Create main form");
            
            _MainForm = new ALBEZOMainForm();
            MainForm = _MainForm;
            
            string copyRight = ApplicationInfo.Version;

            _MainForm.WindowState = MainSettings.Default.MainFormState;
            if (_MainForm.WindowState != System.Windows.Forms.FormWindowState.Maximized)
            {
                _MainForm.Size = MainSettings.Default.MainFormSize;
            }

            _MainForm.Closed
                += new EventHandler(_MainForm_Closed);

            _MainForm.Closing
                += new System.ComponentModel.CancelEventHandler(_MainForm_Closing);

            _MainForm.Resize += new EventHandler(_MainForm_Resize);

            _NotifyIconContextMenu.Popup 
                += new EventHandler(_NotifyIconContextMenu_Popup);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Components != null)
                {
                    _Components.Dispose();
                }             
            }
        }

        /// <summary>
        /// Show undoes a Hide done by the Resize handler, setting Normal lifts the window out of
        /// Minimized, and BringToFront raises it. The Restore menu item shares this handler.
        /// Exceptions are only written to the trace when the log switch is on.
        /// </summary>
        private void _NotifyIcon_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (_MainForm == null)
                    return;

                _MainForm.Show();

                _MainForm.WindowState = FormWindowState.Normal;

                _MainForm.BringToFront();
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, 
                    String.Format(" ---- Exception. Message : {0} ", ex.Message));

                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, ex.StackTrace);
            }
        }

        /// <summary>
        /// Restores the main window the same way as a double-click, then opens the About form
        /// modally.
        /// </summary>
        private void _NotifyIcon_AboutClick(object sender, EventArgs e)
        {
            try
            {
                if (_MainForm == null)
                    return;

                _MainForm.Show();

                _MainForm.WindowState = FormWindowState.Normal;

                _MainForm.BringToFront();
                AboutForm aboutForm = new AboutForm();
                aboutForm.ShowDialog();
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, 
                    String.Format(" ---- Exception. Message : {0} ", ex.Message));

                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, ex.StackTrace);
            }
        }

        /// <summary>
        /// When a timer is running the user must confirm: OK stops the timer and lets the form
        /// close; Cancel sets e.Cancel, so the form stays open, Closed never fires and the
        /// application keeps running. Exit from the tray menu passes through here too, because it
        /// calls Close on the form.
        /// </summary>
        private void _MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (TimerController.Instance.IsStarted)
            {
                if (MessageBox.Show(GetString("StartedJob"), ApplicationInfo.ALBEZO, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    TimerController.Instance.StopTimer();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// With "Hide when minimized" set, a minimized main window leaves the taskbar; the tray
        /// icon's Restore brings it back.
        /// </summary>
        private void _MainForm_Resize(object sender, EventArgs e)
        {
            // The setting is read on every resize, so a change made from the tray menu applies at
            // the next minimize without a restart.
            if (_MainForm.WindowState == FormWindowState.Minimized && MainSettings.Default.IsHideThenMinimazed)
            {
                _MainForm.Hide();
            }
        }

        /// <summary>
        /// Ends the application's message loop once the main form has actually closed, which
        /// happens only when the Closing check did not cancel.
        /// </summary>
        private void _MainForm_Closed(object sender, EventArgs e)
        {
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, "main form closing");
            this.ExitThread();
        }

        /// <summary>
        /// Adds a disabled header item followed by a separator to the given submenu.
        /// </summary>
        private void AddMenuCaption(MenuItem _Item, string text)
        {
            MenuItem caption = _Item.MenuItems.Add(text);
            caption.Enabled = false;
            _Item.MenuItems.Add("-");
        }

        /// <summary>
        /// Rebuilds the whole tray menu each time it opens, so favorite lists and each favorite's
        /// enabled state reflect the current cache and timer state. Resulting order: Restore
        /// (default item, same handler as double-click), About, separator, Add time entry, the
        /// pro-only favorites-for-entry submenu, separator, Show Timer, the pro-only start-favorite
        /// submenu, separator, the hide-when-minimized toggle, separator, Exit.
        /// </summary>
        private void _NotifyIconContextMenu_Popup(object sender, EventArgs e)
        {
            _MenuCommandList.Clear();
            _NotifyIconContextMenu.MenuItems.Clear();

            _NotifyIconContextMenu.MenuItems.Add(GetString("Restore"), new EventHandler(_NotifyIcon_DoubleClick)).DefaultItem = true;
            _NotifyIconContextMenu.MenuItems.Add(GetString("About"), new EventHandler(_NotifyIcon_AboutClick));
            _NotifyIconContextMenu.MenuItems.Add("-");

            _NotifyIconContextMenu.MenuItems.Add(GetString("AddTimeEntry"), new EventHandler(_NotifyIcon_AddTimeEntryClick));

            if (SecurityManager.IsProVersion())
            {
                MenuItem favoriteTasks = new MenuItem(GetString("AddTimeEntryByFavorite"));
                FillFavoriteTaskMenu(favoriteTasks, new EventHandler(AddTimeEntryByFavorite_Click));
                _NotifyIconContextMenu.MenuItems.Add(favoriteTasks);
            }

            _NotifyIconContextMenu.MenuItems.Add("-");
            _NotifyIconContextMenu.MenuItems.Add("Show Timer", new EventHandler(ShowMultiTimer));

            if (SecurityManager.IsProVersion())
            {
                MenuItem fTaskMenuItem = new MenuItem(GetString("FavoriteTaskTitle"));
                FillFavoriteTaskMenu(fTaskMenuItem, new EventHandler(FavoriteTaskMenuItem_Click));
                _NotifyIconContextMenu.MenuItems.Add(fTaskMenuItem);
            }

            _NotifyIconContextMenu.MenuItems.Add("-");

            _NotifyIconContextMenu.MenuItems.Add(_HideThenMinimazedContextMenuItem);
            // Re-synced from settings on each popup so the check mark matches the stored value.
            _HideThenMinimazedContextMenuItem.Checked = MainSettings.Default.IsHideThenMinimazed;

            _NotifyIconContextMenu.MenuItems.Add("-");
            _NotifyIconContextMenu.MenuItems.Add(_ExitContextMenuItem);
        }

        /// <summary>
        /// Resolves each cached favorite's task, then its project, then its customer from
        /// ObjectsTree; a favorite is skipped when any link is missing, for example task 7 whose
        /// project 3 exists but whose customer 5 does not. Survivors become items titled by
        /// CreateTitle, sorted by that title, carrying their FavoriteTaskInfo in Tag for the click
        /// handler, and disabled while the timer is already running that task.
        /// </summary>
        private void FillFavoriteTaskMenu(MenuItem fTaskMenuItem, EventHandler itemClickHandler)
        {
            List<KeyValuePair<FavoriteTaskInfo, string>> favoriteTasks = new List<KeyValuePair<FavoriteTaskInfo, string>>();

            if (CacheFavoriteTasks.Instance.FavoriteTasksForUser.Count > 0)
            {
                foreach (FavoriteTask currFTask in CacheFavoriteTasks.Instance.FavoriteTasksForUser)
                {
                    if (ObjectsTree.AllTasks.ContainsKey(currFTask.TaskID))
                    {
                        int projectID = ((Task)ObjectsTree.AllTasks[currFTask.TaskID]).ProjectID;
                        if (ObjectsTree.AllProjects.ContainsKey(projectID))
                        {
                            int customerID = ((Project)ObjectsTree.AllProjects[projectID]).CustomerID;
                            if (ObjectsTree.Customers.ContainsKey(customerID))
                            {
                                FavoriteTaskInfo fTaskInfo = new FavoriteTaskInfo();
                                fTaskInfo.FTask = currFTask;
                                fTaskInfo.TaskForFTask = (Task)ObjectsTree.AllTasks[currFTask.TaskID];
                                fTaskInfo.ProjectForFTask = (Project)ObjectsTree.AllProjects[projectID];
                                fTaskInfo.CustomerForFTask = (Customer)ObjectsTree.Customers[customerID];

                                string fName = CreateTitle(fTaskInfo);
                                favoriteTasks.Add(new KeyValuePair<FavoriteTaskInfo, string>(fTaskInfo, fName));
                            }
                        }
                    }
                }

                favoriteTasks.Sort(new FTaskTitleComparer());
                favoriteTasks.ForEach(delegate(KeyValuePair<FavoriteTaskInfo, string> value)
                {
                    MenuItem item = new MenuItem(value.Value);
                    // The same items serve both submenus; only this handler differs, opening a
                    // time entry form in one and starting the timer in the other.
                    item.Click += new EventHandler(itemClickHandler);
                    item.Tag = value.Key;
                    item.Enabled = !(TimerController.Instance.IsTaskWorking(value.Key.TaskForFTask));

                    fTaskMenuItem.MenuItems.Add(item);
                });
            }

            // The submenu arrives empty from the Popup handler, so a count of zero means the cache
            // was empty or no favorite resolved; the disabled "None" item keeps the submenu from
            // showing nothing.
            if (fTaskMenuItem.MenuItems.Count == 0)
            {
                MenuItem item = new MenuItem("None");
                item.Enabled = false;
                fTaskMenuItem.MenuItems.Add(item);
            }
        }

        /// <summary>
        /// Opens a modal time-log entry form prefilled with the customer, project and task resolved
        /// for the clicked favorite.
        /// </summary>
        private void AddTimeEntryByFavorite_Click(object sender, EventArgs e)
        {
            FavoriteTaskInfo fTaskInfo = (FavoriteTaskInfo)((MenuItem)sender).Tag;

            EntityForm entityForm = new EntityForm(EntityType.TimeLog, fTaskInfo.CustomerForFTask, fTaskInfo.ProjectForFTask, fTaskInfo.TaskForFTask);
            entityForm.ShowDialog();
        }

        /// <summary>
        /// Hands the clicked favorite to the timer controller along with the main form; items whose
        /// task was already running were disabled when the menu was built.
        /// </summary>
        private void FavoriteTaskMenuItem_Click(object sender, EventArgs e)
        {
            FavoriteTaskInfo fTaskInfo = (FavoriteTaskInfo)((MenuItem)sender).Tag;
            TimerController.Instance.StartFavoriteTask(fTaskInfo, MainForm);
        }

        /// <summary>
        /// Joins customer company name, project name and task title with " -&gt; ", so names "A",
        /// "B" and "C" give "A -&gt; B -&gt; C"; this string is both the menu text and the sort
        /// key.
        /// </summary>
        private string CreateTitle(FavoriteTaskInfo fTaskInfo)
        {
            string fTitle = String.Format("{0} -> {1} -> {2}",
                fTaskInfo.CustomerForFTask.CompanyName,
                fTaskInfo.ProjectForFTask.Name,
                fTaskInfo.TaskForFTask.Title);

            return fTitle;
        }

        /// <summary>
        /// Runs the shared command registered under the AddTimeEntry action's name, the same lookup
        /// ShowMultiTimer uses.
        /// </summary>
        private void _NotifyIcon_AddTimeEntryClick(object sender, EventArgs e)
        {
            GUIHelper.Manager.Commands[Actions.AddTimeEntry.ToString()].Execute();
        }

        private void ShowMultiTimer(object sender, EventArgs e)
        {
            GUIHelper.Manager.Commands[Actions.ShowMultiTimer.ToString()].Execute();
        }

        /// <summary>
        /// Toggles the check mark and saves the new value in the settings.
        /// </summary>
        private void _HideThenMinimazedContextMenuItem_Click(object sender, EventArgs e)
        {
            _HideThenMinimazedContextMenuItem.Checked 
                = !_HideThenMinimazedContextMenuItem.Checked;

            MainSettings.Default.IsHideThenMinimazed
                = _HideThenMinimazedContextMenuItem.Checked;
            MainSettings.Default.Save();
        }

        /// <summary>
        /// Closes the main form instead of exiting directly, so the running-timer confirmation in
        /// the Closing handler still applies, and the Closed handler then ends the loop. Errors are
        /// traced only.
        /// </summary>
        private void _ExitContextMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                _MainForm.Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, 
                    String.Format(" ---- Exception. Message : {0} ", ex.Message));

                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, ex.StackTrace);
            }            
         }

        /// <summary>
        /// Single clicks do nothing; actions are reached by double-click or through the context
        /// menu.
        /// </summary>
        private void _NotifyIcon_Click(object sender, EventArgs e)
        {

        }
    }   
}
