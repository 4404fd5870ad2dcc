/*
 * Loads the whole input into one string at construction, then reads it through a cursor that
 * supports peek, single-step unget and skipping of folded line breaks; null input leaves an empty
 * buffer, so Eof is true at once.
 */
using System;
using System.IO;

namespace jallaTia.Net.Mail.IO
{
	internal class CharReader : ICharReader
	{
		private string m_file = string.Empty;
		private int m_pos     = 0;

		public CharReader(string input)
		{
			if(input != null){
				m_file = input;
			}
		}
		
		public CharReader(System.IO.Stream stream)
		{
			if(stream != null){
				StreamReader r = new StreamReader(stream);
				m_file = r.ReadToEnd();
			}
		}

		public CharReader(System.IO.TextReader reader)
		{
			if(reader != null){
				m_file = reader.ReadToEnd();
			}
		}

		public int Pos
		{
			get{ return m_pos; }
		}


		public char GetNext()
		{
			if(this.Eof()){
                throw new Exception("End of stream is past.");
			}

			return m_file[m_pos++];
		}

		public char Peek()
		{
			if(this.Eof()){
                throw new Exception("End of stream is past.");
			}

			return m_file[m_pos];
		}

		public void UnGet()
		{
			// The position is decremented before the check, so repeated ungets succeed until they
			// would go below zero.
			--m_pos;
			if(m_pos < 0){
                throw new Exception("error : StringCharReader.UnGet : ungetted first char");
			}
		}

		public bool Eof()
		{
			return m_pos >= m_file.Length;
		}


		internal bool HasFoldingWhiteSpace()
		{
			if((m_pos + 3) <= m_file.Length){
				// A three-char pattern searched in a three-char window can only match at m_pos
				// itself, e.g. "\r\n\tX" at m_pos matches, but "a\r\n" does not.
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
