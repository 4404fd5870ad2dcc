/*
 * Event data carrying a settable sequence of recent tasks, which stays null until assigned.
 */
#region using

using System.Collections.Generic;
using RenmeVio.ALBEZO.Timer.Model;

#endregion

namespace RenmeVio.ALBEZO.Timer.DataProvider
{
  #region using

  using System;

  #endregion

  public class RecentTasksEventArgs : EventArgs
  {
    public IEnumerable<RecentTask> RecentTasks { get; set; }
  }
}
