/*
 * Declares delegate signatures for page state changes, save and cancel completion, a parameterless
 * check returning whether a time entry must be saved, and column reorder and drag notifications.
 */
using System;

namespace ALBEZO.Controls
{
	public delegate void ChangeStateEventHandler(object sender, EventArgs e);

	public delegate void AfterDoSaveEventHandler(object sender);

	public delegate void AfterDoCancelEventHandler(object sender);

	public delegate bool TimeEntryNeedToBeSavedEventHandler();

	public delegate void ColumnSequenceChangedEventHandler(object sender, ColumnSequenceChangedEventArgs e);

	public delegate void ColumnSequenceChangingEventHandler(object sender, ColumnSequenceChangingEventArgs e);

	public delegate void ColumnStartDragEventHandler(object sender, ColumnStartDragEventArgs e);

}
