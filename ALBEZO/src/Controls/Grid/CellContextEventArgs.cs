/*
 * Event data carrying one SourceGrid CellContext through a plain property.
 */
using System;


using SourceGrid3;

namespace ALBEZO.Controls.Grid
{
	public class CellContextEventArgs : EventArgs
	{
		private CellContext mCellContext;
		public CellContext CellContext
		{
			get { return mCellContext; }
			set { mCellContext = value; }
		}
	}
}
