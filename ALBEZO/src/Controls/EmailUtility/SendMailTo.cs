/*
 * Builds a mail message from the recipients and attachment paths added to the instance and hands
 * it to the mail program's editing window through MAPISendMail. SendMailPopup packs the recipient
 * and file descriptors into unmanaged blocks with Allocate, makes the call, and frees every block
 * in its finally clause. The result code and any text for a missing mail system are stored for
 * GetLastError, so that call is meaningful only after SendMailPopup. The two lists are never
 * cleared, so a later send on the same instance carries the earlier recipients and attachments
 * too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace ALBEZO.Controls.EmailUtility
{
	/// <summary>
	/// Hands a message with its recipients and attachments to the desktop's mail program through
	/// Simple MAPI (MAPISendMail of mapi32.dll), which shows it for the user to edit and send.
	/// Where no mail program answers (no mapi32.dll), SendMailPopup returns MAPI_E_FAILURE and
	/// GetLastError tells why.
	/// </summary>
	public class SendMailTo
	{
		/// <summary>
		/// MAPI_LOGON_UI lets the mail program ask the user to log on, and MAPI_DIALOG shows the
		/// message for editing instead of sending it at once.
		/// </summary>
		private const int MAPI_LOGON_UI = 0x00000001;
		private const int MAPI_DIALOG = 0x00000008;
		private const int MAPI_TO = 1;
		/// <summary>
		/// This code is also used as the result when mapi32.dll or its entry point cannot be
		/// loaded.
		/// </summary>
		private const int MAPI_E_FAILURE = 2;

		/// <summary>
		/// Indexed by the MAPI result code, for example 1 gives "The user cancelled the message.";
		/// codes outside the array are formatted by GetLastError instead.
		/// </summary>
		private static readonly string[] _errors = new string[] {
			"OK", "The user cancelled the message.", "No mail program answered, or it failed.",
			"The mail program could not log on.", "The disk is full.", "There is not enough memory.",
			"Access was denied.", "", "There are too many sessions open.",
			"There are too many attachments.", "There are too many recipients.",
			"An attachment was not found.", "An attachment could not be opened.",
			"An attachment could not be written.", "A recipient is unknown.",
			"A recipient type is wrong.", "There are no messages.", "The message is invalid.",
			"The text is too large.", "The session is invalid.", "The type is not supported.",
			"A recipient name is ambiguous.", "The message is in use.", "The network failed.",
			"The edit fields are invalid.", "The recipients are invalid.", "The request is not supported." };

		private readonly List<string> _recipientsTo = new List<string>();
		private readonly List<string> _attachments = new List<string>();
		private int _lastError;
		/// <summary>
		/// When set, this text takes precedence over the table text for _lastError; it is cleared
		/// before each call.
		/// </summary>
		private string _lastErrorText;

		public void AddRecipientTo(string email)
		{
			_recipientsTo.Add(email);
		}

		public void AddAttachment(string path)
		{
			_attachments.Add(path);
		}

		/// <summary>
		/// Opens the mail program's window with the message; returns the MAPI result code (0 sent,
		/// 1 cancelled by the user, above 1 an error, see GetLastError).
		/// </summary>
		public int SendMailPopup(string subject, string body)
		{
			MapiMessage message = new MapiMessage();
			message.subject = subject;
			message.noteText = body;
			// Holds each unmanaged block as soon as it is allocated, so the finally clause can
			// free it even if a later allocation or the call throws.
			List<IntPtr> blocks = new List<IntPtr>();
			try
			{
				message.recipCount = _recipientsTo.Count;
				message.recips = Allocate(blocks, _recipientsTo, delegate(string email)
					{ MapiRecipDesc r = new MapiRecipDesc(); r.recipClass = MAPI_TO; r.name = email; r.address = "SMTP:" + email; return r; });
				message.fileCount = _attachments.Count;
				// A position of -1 keeps the attachment out of the body text, and the name shown
				// is the file name only, so "C:\docs\report.pdf" is shown as "report.pdf".
				message.files = Allocate(blocks, _attachments, delegate(string path)
					{ MapiFileDesc f = new MapiFileDesc(); f.position = -1; f.path = path; f.name = Path.GetFileName(path); return f; });
				_lastErrorText = null;
				_lastError = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
			}
			catch (Exception ex)
			{
				// Only a missing DLL or entry point becomes a result code; any other exception
				// propagates after the blocks are freed.
				if (!(ex is DllNotFoundException) && !(ex is EntryPointNotFoundException))
					throw;
				_lastError = MAPI_E_FAILURE;
				_lastErrorText = "No mail program answered (MAPI is not available on this computer).";
			}
			finally
			{
				foreach (IntPtr block in blocks)
					Marshal.FreeHGlobal(block);
			}
			return _lastError;
		}

		public string GetLastError()
		{
			if (_lastErrorText != null)
				return _lastErrorText;
			// Negative codes and codes past the table end fall through, so 30 gives "MAPI error
			// 30.".
			if (_lastError >= 0 && _lastError < _errors.Length)
				return _errors[_lastError];
			return string.Format("MAPI error {0}.", _lastError);
		}

		/// <summary>
		/// Lays the descriptors one after another in one unmanaged block, as MAPI reads them.
		/// </summary>
		private static IntPtr Allocate<T>(List<IntPtr> blocks, List<string> items, Converter<string, T> make)
		{
			// An empty list gives a null pointer, which matches its count of 0.
			if (items.Count == 0)
				return IntPtr.Zero;
			int size = Marshal.SizeOf(typeof(T));
			IntPtr block = Marshal.AllocHGlobal(size * items.Count);
			blocks.Add(block);
			// Item i is written at byte offset i times the descriptor size, so the descriptors
			// form the contiguous array that the count field describes.
			for (int i = 0; i < items.Count; i++)
				Marshal.StructureToPtr(make(items[i]), new IntPtr(block.ToInt64() + i * size), false);
			return block;
		}

		/// <summary>
		/// ANSI marshalling matches the MAPISendMail entry point; the message is a class and is
		/// therefore passed as a pointer.
		/// </summary>
		[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
		private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

		/// <summary>
		/// Field order and types must follow the native Simple MAPI layout, because the structure
		/// is marshalled field by field in sequence.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiMessage
		{
			public int reserved;
			public string subject;
			public string noteText;
			public string messageType;
			public string dateReceived;
			public string conversationID;
			public int flags;
			public IntPtr originator;
			public int recipCount;
			public IntPtr recips;
			public int fileCount;
			public IntPtr files;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiRecipDesc
		{
			public int reserved;
			public int recipClass;
			public string name;
			public string address;
			public int eIDSize;
			public IntPtr entryID;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiFileDesc
		{
			public int reserved;
			public int flags;
			public int position;
			public string path;
			public string name;
			public IntPtr type;
		}
	}
}
