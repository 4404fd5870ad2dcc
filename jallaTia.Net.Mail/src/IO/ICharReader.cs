using System;

namespace jallaTia.Net.Mail.IO
{
	/// <summary>
	/// Character source for the header lexers: one character at a time, with one step back.
	/// </summary>
	internal interface ICharReader
	{
		int Pos { get; }
		char GetNext();
		char Peek();
		void UnGet();
		bool Eof();
		bool RemoveFoldingWhiteSpace();
	}
}
