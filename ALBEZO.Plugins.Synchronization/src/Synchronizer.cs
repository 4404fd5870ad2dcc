/*
 * Runs a two-way synchronization whose steps are supplied by subclasses. Start calls SynchInit,
 * fills the ALBEZO cache, then takes a pack from GetSynchPack. It applies remote-to-local changes
 * inside a TransactionScope and records the start and end times of that phase. It then builds
 * local-to-remote changes from the anchor and those times, and applies them without a transaction.
 * PerformSynchronization reports overall and per-pack progress through events. Any failure is
 * reported as progress and rethrown as SyncException.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using ALBEZO.BusinessLogic;
using ALBEZO.Common;
using Infragistics.Win;
using Solvetix.Core;

namespace ALBEZO.Plugins.Synchronization
{
	/// <summary>
	/// Представляет синхронизатор
	/// </summary>
	abstract class Synchronizer
	{
		private DateTime _anchor;
		private DateTime _startRemoteToLocalSynch;
		private DateTime _endRemoteToLocalSynch;
		private DateTime _startLocalToRemoteSynch;
		private DateTime _endLocalToRemoteSynch;

		public event EventHandler<SynchChangedEventArgs> SynchProgressChanged;
		public event EventHandler<SynchChangedEventArgs> SynchEntityChanged;
		public event EventHandler<EventArgs> SynchronizationStarted;
		public event EventHandler<EventArgs> SynchronizationEnded;
		public event EventHandler<EventArgs> ApplyServerChangesCompleted;
		public event EventHandler<EventArgs> ApplyClientChangesCompleted;

		/// <summary>
		/// Выполняется перед началом синхронизации
		/// </summary>
		public abstract SynchronizationPack GetSynchPack();

		/// <summary>
		/// Инициализирует синхронизацию.
		/// </summary>
		public abstract bool SynchInit(out string messageResult);

		/// <summary>
		/// Начинает синхронизацию
		/// </summary>
		public virtual void Start()
		{
			try
			{
				OnSynchronizationStarted(EventArgs.Empty);

				LogCurrentTime();
				SynchronizationContext.Logger.WriteLogLine(new LogItem("Synchronization start"));

				string messageResult;

				// A failed init throws SyncInitException, which the catch below wraps in a
				// SyncException carrying messageResult.
				if (SynchInit(out messageResult))
				{
					// Выполняем операции перед началом синхронизации
					SynchChangedEventArgs e = new SynchChangedEventArgs(ProgressType.SynchObjectChanged, "Synchronization preparing...", 0, true);
					OnSynchProgressChanged(e);

					e = new SynchChangedEventArgs(ProgressType.ProgressChanged, "Fill ALBEZO cache...", 0, true);
					OnSynchProgressChanged(e);

					AlbezoSynchObjectsCache.Fill();

					SynchronizationPack synchPack = GetSynchPack();

					// This timestamp and the end timestamp are later handed to ALBEZOChanges,
					// together with the anchor.
					StartRemoteToLocalSynch = DateTime.Now;

					e = new SynchChangedEventArgs(ProgressType.ProgressChanged, "Initialize synchronization and data loading...", 0, true);
					OnSynchProgressChanged(e);

					List<EntitySynchPack> remote = synchPack.BuildRemoteToLocalSynchPack();

					// All remote-to-local changes commit together: if PerformSynchronization
					// throws, Complete is skipped and disposing the scope rolls the transaction
					// back.
					using (TransactionScope tran = new TransactionScope())
					{
						ConnectionManager.SleepOnCommit = true;

						PerformSynchronization(remote);

						tran.Complete();
					}

					EndRemoteToLocalSynch = DateTime.Now;
					OnApplyServerChangesCompleted(EventArgs.Empty);

					// Local changes are gathered using the anchor and the window in which server
					// changes were applied.
					AlbezoSynchObjectsCache.ALBEZOChanges albezoChanges = new AlbezoSynchObjectsCache.ALBEZOChanges(SynchAnchor, StartRemoteToLocalSynch, EndRemoteToLocalSynch);

					StartLocalToRemoteSynch = DateTime.Now;
					// This phase runs outside the transaction scope, so objects synchronized
					// before a failure are not rolled back here.
					PerformSynchronization(synchPack.BuildLocalToRemoteSynchPack(albezoChanges));
					EndLocalToRemoteSynch = DateTime.Now;

					OnApplyClientChangesCompleted(EventArgs.Empty);

					e = new SynchChangedEventArgs(ProgressType.ProgressChanged, "Synchronization finish", 100);
					OnSynchProgressChanged(e);

					e = new SynchChangedEventArgs(ProgressType.SynchObjectChanged, string.Empty, 100);
					OnSynchProgressChanged(e);
					SynchronizationContext.Logger.WriteLogLine();

					SynchronizationContext.Logger.WriteLogLine(new LogItem("Synchronization finish"));

					OnSynchronizationEnded(EventArgs.Empty);
				}
				else
				{
					throw new SyncInitException(messageResult);
				}
			}
			catch (Exception ex)
			{
				// Listeners get the error as a progress message at 100 before the exception is
				// rethrown with the original as its inner exception.
				SynchChangedEventArgs e = new SynchChangedEventArgs(ProgressType.ProgressChanged, "Synch error: " + ex.Message, 100);
				OnSynchProgressChanged(e);

				throw new SyncException("Synch error: " + ex.Message, ex);
			}
			finally
			{
				// The time is logged on success and on failure.
				LogCurrentTime();
			}
		}

		#region Property

		public DateTime SynchAnchor
		{
			get { return _anchor; }
			private set { _anchor = value; }
		}

		public DateTime StartRemoteToLocalSynch
		{
			get { return _startRemoteToLocalSynch; }
			private set { _startRemoteToLocalSynch = value; }
		}

		public DateTime EndRemoteToLocalSynch
		{
			get { return _endRemoteToLocalSynch; }
			private set { _endRemoteToLocalSynch = value; }
		}

		public DateTime StartLocalToRemoteSynch
		{
			get { return _startLocalToRemoteSynch; }
			private set { _startLocalToRemoteSynch = value; }
		}

		public DateTime EndLocalToRemoteSynch
		{
			get { return _endLocalToRemoteSynch; }
			private set { _endLocalToRemoteSynch = value; }
		}
		#endregion

		protected Synchronizer(DateTime albezoAnchor)
		{
			// The anchor is set only here; its setter is private.
			SynchAnchor = albezoAnchor;
		}

		/// <summary>
		/// Производит синхронизацию объектов.
		/// </summary>
		protected void PerformSynchronization(List<EntitySynchPack> synchPack)
		{
			SynchronizationContext.Logger.WriteLogLine();
			// The total over all packs is the denominator for overall progress.
			int totalIteration = CalculateTotalIteration(synchPack);

			int curentIteration = 0;
			foreach (EntitySynchPack pack in synchPack)
			{
				// Packs with no objects are skipped and get no log header.
				if (pack.Count > 0)
				{
					SynchronizationContext.Logger.WriteLogLine();
					SynchronizationContext.Logger.WriteLogLine(new LogItem(string.Format("************** Synchronize [{0}] **************", pack.Description)));
					int currentIterationPackage = 0;
					foreach (ISynchronize synchObj in pack)
					{
						curentIteration++;
						currentIterationPackage++;

						// The package flag goes into both events raised for this object.
						bool objectIsPackage = synchObj.SynchObjectDescription.OperationType == SyncOperationType.PackageObjectSynchronization;

						// Overall progress truncates: the 3rd object of 8 gives 3/8 = 0.375, so
						// 37. Since only non-empty packs reach here, the total is at least 1.
						int progress = (int)((((float)curentIteration / totalIteration)) * 100);
						SynchChangedEventArgs e = new SynchChangedEventArgs(ProgressType.PackChanged, pack.Description, progress, objectIsPackage);
						OnSynchProgressChanged(e);

						// Progress within the pack: the 2nd object of 4 gives 50.
						progress = (int)((((float)currentIterationPackage / pack.Count)) * 100);
						e = new SynchChangedEventArgs(ProgressType.SynchObjectChanged, synchObj.SynchObjectDescription.ToString(), progress, objectIsPackage);
						OnSynchEntityChanged(e);

						// Events are raised before each object synchronizes, so listeners see an
						// object as current while it is still running.
						synchObj.Synchronize();
					}
				}
			}
		}

		private void FireEvent<T>(T e, EventHandler<T> handler)
				 where T : EventArgs
		{
			// The handler is null when nothing is subscribed, and then no event is raised.
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnSynchProgressChanged(SynchChangedEventArgs e)
		{
			FireEvent(e, SynchProgressChanged);
		}

		protected virtual void OnSynchEntityChanged(SynchChangedEventArgs e)
		{
			FireEvent(e, SynchEntityChanged);
		}

		protected virtual void OnSynchronizationStarted(EventArgs e)
		{
			FireEvent(e, SynchronizationStarted);
		}

		protected virtual void OnSynchronizationEnded(EventArgs e)
		{
			FireEvent(e, SynchronizationEnded);
		}

		protected virtual void OnApplyServerChangesCompleted(EventArgs e)
		{
			FireEvent(e, ApplyServerChangesCompleted);
		}

		protected virtual void OnApplyClientChangesCompleted(EventArgs e)
		{
			FireEvent(e, ApplyClientChangesCompleted);
		}

		private int CalculateTotalIteration(List<EntitySynchPack> synchPack)
		{
			int cnt = 0;
			// This sums Count over every pack, empty ones included; an empty list gives 0.
			synchPack.ForEach(pack => cnt += pack.Count);
			return cnt;
		}

		private void LogCurrentTime()
		{
			SynchronizationContext.Logger.WriteLogLine(new LogItem(string.Format("[{0}]", DateTime.Now)));
		}
	}
}
