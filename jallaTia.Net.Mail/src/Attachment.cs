#region Using directives

using System;
using System.ComponentModel;
using System.IO;
using jallaTia.Net.Mail.Parsing;
using jallaTia.Net.Mail.Utils;

#endregion

namespace jallaTia.Net.Mail
{
	/// <summary>
	/// The attachment class
	/// </summary>
	[Serializable()]
	public class Attachment : ICloneable
	{
		#region SingleMessage Members

		private MailPart m_innerPart;
		internal string m_proposedFilename;
		internal static int m_newAttachmentNo = 0;

		#endregion

		#region Constructor

		public Attachment()
		{
			m_innerPart = CreateInnerMailPart();
		}

		internal Attachment(MailPart mailPart)
		{
			m_innerPart = mailPart;
			m_innerPart.m_ownerIsAttachment = true;
			ProposeFilename();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Attachment"/> class.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <param name="altText">The alt text.</param>
		/// <param name="isInline">if set to <c>true</c> [is inline].</param>
		/// <param name="contentId">The content id.</param>
		public Attachment(Stream stream, string altText, bool isInline, string contentId)
		{
			Initialize(altText, isInline, contentId);
			LoadFromStream(stream);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Attachment"/> class.
		/// </summary>
		/// <param name="stream">The stream.</param>
		public Attachment(Stream stream) :
			this(stream, null, false, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Attachment"/> class.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <param name="inline">if set to <c>true</c> [inline].</param>
		public Attachment(Stream stream, bool inline) :
			this(stream, null, inline, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Attachment"/> class.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <param name="inline">if set to <c>true</c> [inline].</param>
		/// <param name="contentId">The content id.</param>
		public Attachment(Stream stream, bool inline, string contentId) :
			this(stream, null, inline, contentId)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Attachment"/> class.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="altText">The alt text.</param>
		/// <param name="isInline">if set to <c>true</c> [is inline].</param>
		/// <param name="contentId">The content id.</param>
		public Attachment(string fileName, string altText, bool isInline, string contentId)
		{
			Initialize(altText, isInline, contentId);
			LoadFromFile(fileName);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Attachment"/> class.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		public Attachment(string fileName) :
			this(fileName, null, false, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Attachment"/> class.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="inline">if set to <c>true</c> [inline].</param>
		public Attachment(string fileName, bool inline) :
			this(fileName, null, inline, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Attachment"/> class.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="inline">if set to <c>true</c> [inline].</param>
		/// <param name="contentId">The content id.</param>
		public Attachment(string fileName, bool inline, string contentId) :
			this(fileName, null, inline, contentId)
		{
		}

		#endregion

		#region Properties

		public MailPart InnerPart
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_innerPart; }
		}

		public string AltName
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return m_innerPart.m_contentType_Name;
			}
			set
			{
				m_innerPart.ContentType_Name = value;
				ProposeFilename();
			}
		}

		public string Location
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return m_innerPart.m_contentLocation;
			}
			set
			{
				m_innerPart.ContentLocation = value;
				ProposeFilename();
			}
		}

		public string Description
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return m_innerPart.m_contentDescription;
			}
			set
			{
				m_innerPart.ContentDescription = value;
				ProposeFilename();
			}
		}

		public string FileName
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return TryToMakeFilename(m_innerPart.m_contentDispositionFilename);
			}
			set
			{
				// The content type is taken from the new name's extension, so setting the file
				// name also changes the MIME type.
				m_innerPart.ContentType = MimeInfo.GetMimeType(Path.GetExtension(value));
				m_innerPart.m_contentDispositionFilename = Path.GetFileName(value);
				ProposeFilename();
			}
		}

		public int FileSize
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_innerPart.BodySize; }
		}

		public MimeEncoding Encoding
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_innerPart.Encoding; }
			set { m_innerPart.Encoding = value; }
		}

		[Browsable(false)]
		public string Body
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_innerPart.Body; }
			set { m_innerPart.Body = value; }
		}

		public string ContentType
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return m_innerPart.m_contentType;
			}
			set
			{
				m_innerPart.ContentType = value;
				ProposeFilename();
			}
		}

		public string ContentID
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return m_innerPart.m_contentID;
			}
			set
			{
				m_innerPart.ContentId = value;
				ProposeFilename();
			}
		}

		public bool Inline
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return m_innerPart.m_isInline;
			}
			set
			{
				// Inline and attachment flags are kept opposite; setting one clears the other.
				m_innerPart.m_isInline = value;
				m_innerPart.m_isAttachment = !value;
			}
		}

		public string ProposedFilename
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return m_proposedFilename;
			}
		}

		#endregion

		#region Functions

		/// <summary>
		/// Produces the name.
		/// </summary>
		/// <param name="contentType">Type of the content.</param>
		/// <returns></returns>
		internal static string ProduceName(string contentType)
		{
			// The counter is static and shared by every attachment, incremented before formatting,
			// so the first generated name is ATT00001 plus an extension chosen from the content
			// type; the increment is not synchronized.
			return string.Format("ATT{0:00000}{1}", m_newAttachmentNo += 1, MimeInfo.GetSuitableExtension(contentType));
		}

		/// <summary>
		/// Tries to make filename.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		internal static string TryToMakeFilename(string value)
		{
			try
			{
				// Concatenating with an empty string turns a null value into an empty one, so a
				// missing value yields an empty name instead of a null.
				return Path.GetFileName(string.Concat("", value));
			}
			catch
			{
				// If the first attempt throws on invalid path characters, they are stripped and
				// the name is tried again; a second failure gives an empty string so callers can
				// fall through to the next source.
				try
				{
					return Path.GetFileName(CharacterSets.RemoveInvalidChars(value, new string(Path.InvalidPathChars)));
				}
				catch
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Corrects the filename.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="contentType">Type of the content.</param>
		/// <returns></returns>
		internal static string CorrectFilename(string fileName, string contentType)
		{
			// An existing extension is kept as is; a name without one gets an extension derived
			// from the content type.
			return Path.HasExtension(fileName) ? fileName : fileName + MimeInfo.GetSuitableExtension(contentType);
		}

		#region Clonning

		object ICloneable.Clone()
		{
			return Clone();
		}

		public Attachment Clone()
		{
			// The shallow copy shares nothing mutable once the inner part is cloned, so edits to
			// the clone's part do not reach the original.
			Attachment attachment = (Attachment)MemberwiseClone();
			attachment.m_innerPart = m_innerPart.Clone();
			return attachment;
		}

		#endregion

		#region Initialization

		/// <summary>
		/// Initializes the specified alt text.
		/// </summary>
		/// <param name="altText">The alt text.</param>
		/// <param name="isInline">if set to <c>true</c> [is inline].</param>
		/// <param name="contentId">The content id.</param>
		private void Initialize(string altText, bool isInline, string contentId)
		{
			m_innerPart = CreateInnerMailPart();
			m_innerPart.m_contentType_Name = altText;
			// The assignment goes through the Inline setter, so the attachment flag is cleared
			// too; an inline part with a non-empty content id gets an empty disposition.
			if ((Inline = isInline) && string.Concat(contentId, "").Length > 0)
			{
				m_innerPart.m_contentDisposition = "";
			}
			m_innerPart.m_contentID = contentId;
		}

		/// <summary>
		/// Creates the inner mail part.
		/// </summary>
		/// <returns></returns>
		private MailPart CreateInnerMailPart()
		{
			MailPart mailPart = new MailPart();
			mailPart.m_ownerIsAttachment = true;
			mailPart.m_contentType = "application/octet-stream";
			mailPart.m_contentDisposition = "attachment";
			mailPart.Encoding = MimeEncoding.Base64;
			mailPart.m_isAttachment = true;
			return mailPart;
		}

		/// <summary>
		/// Proposes the filename.
		/// </summary>
		/// <returns></returns>
		internal string ProposeFilename()
		{
			string tmp;
			// The order sets the priority: disposition filename, then location, alt name, content
			// id, description, a message subject, and finally a generated ATTnnnnn name, so the
			// proposed name is never empty.
			if ((tmp = FileName).Length > 0)
			{
				return m_proposedFilename = tmp;
			}
			if ((tmp = TryToMakeFilename(Location)).Length > 0)
			{
				return m_proposedFilename = CorrectFilename(tmp, ContentType);
			}
			// Slashes, backslashes and colons in the alt name are replaced before the path step,
			// so "a/b:c" becomes "a_b;c" rather than being cut down to the last path segment.
			if ((tmp = TryToMakeFilename(string.Concat("", AltName).Replace("/", "_").Replace("\\", "_").Replace(":", ";"))).Length > 0)
			{
				return m_proposedFilename = CorrectFilename(tmp, ContentType);
			}
			if ((tmp = TryToMakeFilename(ContentID)).Length > 0)
			{
				return m_proposedFilename = CorrectFilename(tmp, ContentType);
			}
			if ((tmp = TryToMakeFilename(string.Concat("", Description).Replace("/", "_").Replace("\\", "_").Replace(":", ";")).Replace(" ", "_")).Length > 0)
			{
				return m_proposedFilename = CorrectFilename(tmp, ContentType);
			}
			if (m_innerPart is MailMessage)
			{
				if ((tmp = TryToMakeFilename(string.Concat("", ((MailMessage)m_innerPart).Subject).Replace("/", "_").Replace("\\", "_").Replace(":", ";")).Replace(" ", "_")).Length > 0)
				{
					return m_proposedFilename = CorrectFilename(tmp, ContentType);
				}
			}
			return m_proposedFilename = ProduceName(m_innerPart.m_contentType);
		}

		#endregion

		#region Data Manipulation

		/// <summary>
		/// Gets the binary data.
		/// </summary>
		/// <returns></returns>
		public byte[] GetBinaryData()
		{
			return m_innerPart.GetBinaryBody();
		}

		/// <summary>
		/// Sets the binary data.
		/// </summary>
		/// <param name="value">The value.</param>
		public void SetBinaryData(byte[] value)
		{
			m_innerPart.SetBinaryBody(value);
		}

		/// <summary>
		/// Load an attachment from a remote URL
		/// </summary>
		/// <param name="url"></param>
		public bool LoadFromURL(string url)
		{
			return LoadFromURL(new RemoteDownloadOptions(url));
		}

		/// <summary>
		/// Load an attachment from a remote URL
		/// </summary>
		/// <param name="url"></param>
		/// <param name="downloadOptions"></param>
		public bool LoadFromURL(string url, RemoteDownloadOptions downloadOptions)
		{
			if (downloadOptions == null)
			{
				downloadOptions = new RemoteDownloadOptions(url);
			}
			else
			{
				downloadOptions.URL = url;
			}
			return LoadFromURL(downloadOptions);
		}

		/// <summary>
		/// Loads from URL.
		/// </summary>
		/// <param name="downloadOptions">The download options.</param>
		/// <returns></returns>
		public bool LoadFromURL(RemoteDownloadOptions downloadOptions)
		{
			bool isSucceed = InnerPart.LoadBodyFromURL(downloadOptions);
			// The encoding is chosen from whatever content type the download left on the part, so
			// it is set after loading rather than before.
			InnerPart.Encoding = MimeInfo.GetMimeEncodingForType(InnerPart.ContentType);
			return isSucceed;
		}
		
		/// <summary>
		/// Load attachment from a file
		/// </summary>
		/// <param name="fileName"></param>
		public void LoadFromFile(string fileName)
		{
			// The stream is closed only after a successful load; if loading throws, the file
			// handle stays open until finalization.
			FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			LoadFromStream(stream);
			stream.Close();
			// The content type and file name are set after LoadFromStream, which resets the type
			// to application/octet-stream.
			m_innerPart.m_contentType = MimeInfo.GetMimeType(Path.GetExtension(fileName));
			m_innerPart.m_contentDispositionFilename = Path.GetFileName(fileName);
			ProposeFilename();
			// The alt name is filled from the file name only when it is still empty, keeping one
			// given to the constructor.
			if (string.Concat("", AltName).Length == 0)
			{
				AltName = Path.GetFileName(fileName);
			}
		}

		/// <summary>
		/// Load attachment from a stream
		/// </summary>
		/// <param name="stream"></param>
		public void LoadFromStream(Stream stream)
		{
			// Loading always resets the type to application/octet-stream with Base64, discarding
			// any type set earlier.
			m_innerPart.LoadBodyFromStream(stream);
			m_innerPart.m_contentType = "application/octet-stream";
			m_innerPart.Encoding = MimeEncoding.Base64;
			ProposeFilename();
		}

		public void SaveToFile(string fileName)
		{
			m_innerPart.SaveBodyToFile(fileName);
		}

		public void SaveToStream(Stream stream)
		{
			m_innerPart.SaveBodyToStream(stream);
		}

		#endregion

		#endregion
	}
}
