using System;

namespace jallaTia.Net.Mail.Utils
{
	/// <summary>
	/// Maps file extensions to MIME content types and back.
	/// </summary>
	public class MimeInfo
	{
		private static readonly string[,] Types = new string[,] {
			{".txt", "text/plain"}, {".htm", "text/html"}, {".html", "text/html"}, {".css", "text/css"},
			{".csv", "text/csv"}, {".xml", "text/xml"}, {".rtf", "application/rtf"}, {".js", "application/x-javascript"},
			{".gif", "image/gif"}, {".jpg", "image/jpeg"}, {".jpeg", "image/jpeg"}, {".png", "image/png"},
			{".bmp", "image/bmp"}, {".ico", "image/x-icon"}, {".tif", "image/tiff"},
			{".pdf", "application/pdf"}, {".zip", "application/zip"}, {".doc", "application/msword"},
			{".xls", "application/vnd.ms-excel"}, {".eml", "message/rfc822"},
			{".wav", "audio/wav"}, {".mp3", "audio/mpeg"}, {".avi", "video/x-msvideo"}, {".mpg", "video/mpeg"}
		};

		/// <summary>
		/// Content type for an extension such as ".pdf"; unknown ones are application/octet-stream.
		/// </summary>
		public static string GetMimeType(string extension)
		{
			string ext = ("" + extension).ToLower(MailUtils.EnglishCulture);
			for (int i = 0; i < Types.GetLength(0); i++)
				if (Types[i, 0] == ext)
					return Types[i, 1];
			return "application/octet-stream";
		}

		/// <summary>
		/// Extension for a content type (its parameters ignored); unknown ones give ".dat".
		/// </summary>
		public static string GetSuitableExtension(string contentType)
		{
			string type = ("" + contentType).Split(';')[0].Trim().ToLower(MailUtils.EnglishCulture);
			for (int i = 0; i < Types.GetLength(0); i++)
				if (Types[i, 1] == type)
					return Types[i, 0];
			return ".dat";
		}

		/// <summary>
		/// Text is sent quoted-printable, everything else base64.
		/// </summary>
		public static MimeEncoding GetMimeEncodingForType(string contentType)
		{
			return ("" + contentType).ToLower(MailUtils.EnglishCulture).StartsWith("text") ? MimeEncoding.QuotedPrintable : MimeEncoding.Base64;
		}
	}
}
