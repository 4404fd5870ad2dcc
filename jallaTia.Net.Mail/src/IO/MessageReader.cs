using System;
using System.IO;
using System.Text;

namespace jallaTia.Net.Mail.IO
{
	/// <summary>
	/// Reads message text line by line and keeps the line ending each line had ("\r\n", "\n",
	/// "\r", or "" at the end of the data), so the text can be written back as it came.
	/// </summary>
	public class MessageReader : TextReader
	{
		private StreamReader m_reader;
		private string m_lineEnd = "";

		public MessageReader(Stream stream, Encoding encoding)
		{
			m_reader = new StreamReader(stream, encoding, true);
		}

		public MessageReader(Stream stream) : this(stream, Encoding.Default)
		{
		}

		public MessageReader(string fileName)
		{
			m_reader = new StreamReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default, true);
		}

		/// <summary>
		/// The line ending that followed the line last returned by ReadLine.
		/// </summary>
		public string LineEnd
		{
			get { return m_lineEnd; }
		}

		public Encoding CurrentEncoding
		{
			get { return m_reader.CurrentEncoding; }
		}

		public override int Peek()
		{
			return m_reader.Peek();
		}

		public override int Read()
		{
			return m_reader.Read();
		}

		public override string ReadLine()
		{
			if (m_reader.Peek() < 0)
				return null;

			StringBuilder line = new StringBuilder();
			m_lineEnd = "";
			int c;
			while ((c = m_reader.Read()) >= 0)
			{
				if (c == '\n')
				{
					m_lineEnd = "\n";
					break;
				}
				if (c == '\r')
				{
					if (m_reader.Peek() == '\n')
					{
						m_reader.Read();
						m_lineEnd = "\r\n";
					}
					else
						m_lineEnd = "\r";
					break;
				}
				line.Append((char)c);
			}
			return line.ToString();
		}

		public override string ReadToEnd()
		{
			return m_reader.ReadToEnd();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_reader.Dispose();
			base.Dispose(disposing);
		}
	}
}
