using System;
using System.IO;

namespace jallaTia.Net.Mail.IO
{
	/// <summary>
	/// In-memory stream holding a part's body or MIME source; any write marks it modified.
	/// </summary>
	public class MessageStream : MemoryStream
	{
		private bool m_modified = false;

		public MessageStream(int capacity) : base(capacity)
		{
		}

		public bool Modified
		{
			get { return m_modified; }
			set { m_modified = value; }
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			m_modified = true;
			base.Write(buffer, offset, count);
		}

		public override void WriteByte(byte value)
		{
			m_modified = true;
			base.WriteByte(value);
		}

		public override void SetLength(long value)
		{
			m_modified = true;
			base.SetLength(value);
		}
	}
}
