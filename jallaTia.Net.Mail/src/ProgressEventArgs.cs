/*
 * Carries a position and a length for progress events. Both values are read-only and stay zero
 * when the parameterless constructor is used.
 */
#region Using directives

using System;

#endregion

namespace jallaTia.Net.Mail
{
	public class ProgressEventArgs : EventArgs
	{
		#region SingleMessage Members

		private int m_position;
		private int m_length;

		#endregion

		#region Constructor

		public ProgressEventArgs() : base()
		{
		}

		public ProgressEventArgs(int position, int length)
		{
			m_position = position;
			m_length = length;
		}

		#endregion

		#region Properties

		public int Position
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_position; }
		}

		public int Length
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_length; }
		}

		#endregion
	}
}
