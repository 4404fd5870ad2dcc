using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Operations;
using Rensatix.Windows.UI.Framework;
using ALBEZO.Localization;
using ALBEZO.Controls;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.DataFacade;
using ALBEZO;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using ALBEZO.Common.Security;
using ALBEZO.Common.FunctionalConfiguration;

namespace ALBEZO.Modules.Todo
{
    [SystemModuleSecurityAttribute(Roles.MyContractor)]
    [SystemVersionSecurityAttribute(Versions.Professional)]
    [SystemVersionSecurityAttribute(Versions.Express)]
    [SystemModuleSecurityAttribute(Roles.Internal)]
    [TodoListUsing]
    [ModuleDescription("ToDoList", CacheOptions.Very, "ToDoList.png")]
    public class ToDoList : Rensatix.Windows.UI.Framework.Module, IUpdateViewActions
    {
        /// <summary>
        /// Created once in the constructor and kept for the module's lifetime, so each load shows
        /// the same view again.
        /// </summary>
        private ToDoListView tdListView;

        public ToDoList()
        {
            this.UpdateViewActions = new BaseModuleUpdateActions();
            this.tdListView = new ToDoListView();
            if (Shell.ViewManager != null) Shell.ViewManager.SubscribeEvents(this.tdListView);

        }

        #region Module Members

        public override void OnLoad()
        {
            // Actions are refreshed before the view appears, and the view is then recorded as the
            // view manager's last view.
            this.tdListView.UpdateActions();
            this.tdListView.Show();
            Shell.ViewManager.LastView = this.tdListView;

        }

        public override void OnUnload()
        {
            this.tdListView.Hide();
        }

        #endregion
        #region IUpdateViewActions Members

        public IUpdateActions UpdateViewActions
        {
            get
            {
                return this.updateViewActions;
            }
            private set
            {
                this.updateViewActions = value;
            }
        }

        private IUpdateActions updateViewActions;

        #endregion

    } /* end ToDoList Class */

    class TodoListUsingAttribute : SystemFunctionalUsingAttribute
    {
        public override bool IsUsing
        {
            // This is read again on each access, so a change to the switch takes effect the next
            // time it is checked.
            get { return FunctionalUsingManager.IsTodoListUsing; }
        }
    }

    // Recurring ToDos
    public class DailyReccuring : IRecurringTodo
    {
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public DateTime LastGenerateDate
        {
            get { return _lastGenerateDate; }
            set { _lastGenerateDate = value; }
        }

        public ToDoList ToDo
        {
            get { return _todo; }
            set { _todo = value; }
        }

        /// <summary>
        /// The days the to-do recurs on since it was last generated, up to today: each day after
        /// LastGenerateDate, or today alone when it was never generated.
        /// </summary>
        public List<DateTime> ToDoDates
        {
            get
            {
                List<DateTime> dates = new List<DateTime>();
                // Both start values are at midnight. For example, if the last generation was
                // Monday 14:00 and today is Thursday, the list holds Tuesday, Wednesday and
                // Thursday. If it was last generated today, the list is empty.
                DateTime day = _lastGenerateDate == DateTime.MinValue ? DateTime.Today : _lastGenerateDate.Date.AddDays(1);
                for (; day <= DateTime.Today; day = day.AddDays(1))
                    dates.Add(day);
                return dates;
            }
        }

        private int _id = 0;
        private DateTime _lastGenerateDate = DateTime.MinValue;
        private ToDoList _todo = null;
    } /* end DailyReccuring Class */ 

} /* end ToDo namespace */
