using System;
using System.IO;

using jallaTia.Net.Mail;

namespace jallaTia.Net.Mail.IO
{
	/// <summary>
	///  Represents constant char reader.
	/// </summary>
	internal class ClientCharReader : ICharReader
	{
		/// <summary>
		/// Fills m_file from the reader in chunks as needed, so Pos and UnGet work on everything
		/// read so far.
		/// </summary>
		private TextReader m_reader   = null;
		private string m_file  = "";
		private int m_pos      = 0;
		private int m_chunkSize = 1024;


		public ClientCharReader(TextReader reader)
		{
			if(reader == null){
				throw new ArgumentNullException("reader");
			}

			m_reader = reader;
		}

		# region method public Pos

		/// <summary>
		/// Gets readig position where we are.
		/// </summary>
		public int Pos
		{
			get{
				return m_pos;
			}
		}

		#endregion

		# region method public ChunkSize

		/// <summary>
		/// Gets or sets chunk size that reader requests from source TCP stream.
		/// </summary>
		public int ChunkSize
		{
			get{
				return m_chunkSize;
			}

			set{
				m_chunkSize = value;
			}
		}

		#endregion

		#region method readBuffer

		/// <summary>
		/// Reads new buffer of data from the source reader.
		/// </summary>
		private int ReadBuffer()
		{
			char[] chunk = new char[m_chunkSize];
			int nCount = m_reader.Read(chunk,0,m_chunkSize);
			// Append all read bytes to data holding buffer.
			if(nCount > 0){
				// Each refill copies the whole accumulated text; memory grows with the total input
				// and is released only by Reset.
				System.Text.StringBuilder sb = new System.Text.StringBuilder(m_file.Length + m_chunkSize*2);
				sb.Append(m_file);
				sb.Append(chunk,0,nCount);
				m_file = sb.ToString();
			}

			return nCount;
		}

	    
		#endregion

		# region method Reset

		/// <summary>
		/// `Resets internal buffer and readBytes.
		/// </summary>
		public void Reset()
		{
			// Discards everything buffered, so UnGet cannot go back past this point.
			m_file = "";
			m_pos = 0;
		}
		
		#endregion		

		# region method GetNext

		/// <summary>
		/// Reads next char from buffer.
		/// </summary>
		public char GetNext()
		{
			if(this.Eof()){ 
				throw new Exception("warning : ClientCharReader.GetNext : Read char over eof.");
			}
		
			return m_file[m_pos++];
		}

		#endregion

		# region method Peek

		/// <summary>
		/// Returns next char from list without removing it from list.
		/// </summary>
		public char Peek()
		{
			if(this.Eof()){
				throw new Exception("warning : ClientCharReader.Peek: Read char over eof.");
			}
		
			return m_file[m_pos];
		}

		#endregion

		# region method UnGet

		/// <summary>
		/// Puts the last returned char back into stream.
		/// NOTE : Then you can read only last returned char back, if you try to do more unget, than throws error.
		/// </summary>
		public void UnGet()
		{
			--m_pos;
			if(m_pos < 0){
                throw new Exception("error : ClientCharReader.UnGet : ungetted first char");
			}
		}

		#endregion

		# region method Eof

		/// <summary>
		/// Returns true if end of file reached.
		/// </summary>
		public bool Eof()
		{
			// Eof refills the buffer when the position reaches its end. It can block on the source
			// reader, and the first condition short-circuits so no read happens while buffered
			// text remains.
			return (m_pos >= m_file.Length) && (this.ReadBuffer() <= 0 || m_pos >= m_file.Length);
		}

		#endregion


		internal bool HasFoldingWhiteSpace()
		{
			// Like Eof, this refills the buffer when fewer than three chars remain, so it can block
			// on the source reader.
			while((m_pos + 3) > m_file.Length && this.ReadBuffer() > 0){
			}
			if((m_pos + 3) <= m_file.Length){
				if(m_file.IndexOf("\r\n ",m_pos,3) >= 0){
					return true;
				}
				else if(m_file.IndexOf("\r\n\t",m_pos,3) >= 0){
					return true;
				}
			}

			return false;
		}

		public bool RemoveFoldingWhiteSpace()
		{
			if(this.HasFoldingWhiteSpace()){
				m_pos += 3;
				return true;
			}

			return false;
		}
	}
}
