using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.InternetExplorer.Interop;

namespace ALBEZO.Controls.MHT
{
	/// <summary>
	/// How the browser's document is saved: SAVETYPE_ARCHIVE is one web archive file (MHT) that
	/// holds the page and the files it links to.
	/// </summary>
	public enum SaveType
	{
		SAVETYPE_ARCHIVE
	}

	/// <summary>
	/// Saves the document shown in a browser as a web archive (MIME multipart/related): the page,
	/// then each local file it links to (style sheet, images), each with its Content-Location.
	/// </summary>
	public class SaveAsWebbrowser
	{
		private IWebBrowser2 _browser;
		private string _path;
		private SaveType _saveType;

		public void Init(IWebBrowser2 browser, string path, SaveType saveType)
		{
			_browser = browser;
			_path = path;
			_saveType = saveType;
		}

		public void SaveAsMHT()
		{
			string page = _browser.LocationURL;
			string folder = Path.GetDirectoryName(Path.GetFullPath(page));
			string html = File.ReadAllText(page);
			string boundary = "----=_NextPart_" + Guid.NewGuid().ToString("N");

			StringBuilder mht = new StringBuilder();
			mht.Append("MIME-Version: 1.0\r\n");
			mht.AppendFormat("Content-Type: multipart/related; boundary=\"{0}\"; type=\"text/html\"\r\n\r\n", boundary);
			AppendPart(mht, boundary, "text/html; charset=\"utf-8\"", new Uri(Path.GetFullPath(page)).AbsoluteUri, Encoding.UTF8.GetBytes(html));

			List<string> linked = new List<string>();
			foreach (Match link in Regex.Matches(html, "(?:href|src)\\s*=\\s*[\"']([^\"']+)[\"']", RegexOptions.IgnoreCase))
			{
				string target = link.Groups[1].Value;
				string file = target.StartsWith("file:///") ? target.Substring(8) : Path.Combine(folder, target);
				if (linked.Contains(target) || target.Contains("://") && !target.StartsWith("file:///") || !File.Exists(file))
					continue;
				linked.Add(target);
				AppendPart(mht, boundary, ContentType(file), target, File.ReadAllBytes(file));
			}
			mht.AppendFormat("--{0}--\r\n", boundary);
			File.WriteAllText(_path, mht.ToString(), Encoding.ASCII);
		}

		private static void AppendPart(StringBuilder mht, string boundary, string contentType, string location, byte[] data)
		{
			mht.AppendFormat("--{0}\r\n", boundary);
			mht.AppendFormat("Content-Type: {0}\r\n", contentType);
			mht.Append("Content-Transfer-Encoding: base64\r\n");
			mht.AppendFormat("Content-Location: {0}\r\n\r\n", location);
			mht.Append(Convert.ToBase64String(data, Base64FormattingOptions.InsertLineBreaks));
			mht.Append("\r\n\r\n");
		}

		private static string ContentType(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".css": return "text/css";
				case ".png": return "image/png";
				case ".gif": return "image/gif";
				case ".jpg":
				case ".jpeg": return "image/jpeg";
				case ".bmp": return "image/bmp";
				default: return "application/octet-stream";
			}
		}
	}
}
