namespace jallaTia.Net.Mail 
{
	using System;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Diagnostics;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Xml;
	using System.Collections;
	using System.Data;
	using System.Configuration;

	using jallaTia.Net.Mail.IO;
	using jallaTia.Net.Mail.Utils;
	using jallaTia.Net.Mail.Codecs;
	using jallaTia.Net.Mail.DesignTime;


	/// <summary>
	/// <para>Represents a mime part. Use this class (or the derived <see cref="MailMessage"/> class) to work
	/// directly with a text/xml stream (i.e. common SMTP, NNTP, or POP3
	/// traffic) that conforms to one of these standards:</para>
	/// <list type="bullet">
	/// <item>
	/// <description>RFC 2045 - <i>Multipurpose Internet Mail Extensions (MIME) Part One: Format of Internet Message Bodies</i></description> 
	/// </item>
	/// <item>
	/// <description>RFC 2046 - <i>Multipurpose Internet Mail Extensions (MIME) Part Two: Media Types</i></description> 
	/// </item>
	/// <item>
	/// <description>RFC 2047 - <i>Multipurpose Internet Mail Extensions (MIME) Part Three: Message Header Extensions for Non-ASCII Text</i></description> 
	/// </item>
	/// <item>
	/// <description>RFC 2231 - <i>Multipurpose Internet Mail Extensions (MIME) Part Two: Media Types</i></description> 
	/// </item>
	/// </list>
	/// </summary>
	[Serializable]
	[LicenseProvider(typeof(DevMailLicenseProvider))]
	[TypeConverter(typeof(jallaTia.Net.Mail.DesignTime.MailPartConverter))]
	public partial class MailPart : ICloneable 
	{
		internal static string NextPart = "----=_EDNP_";
		[NonSerialized] internal static DevMailLicenseProvider.devMailLicense m_license = null;

		/// <summary>
		/// Default content type preference when the MailPart is a Mime message, and the body parts
		/// are available in multiple formats ...
		/// </summary>
		public static string[] DefaultContentTypePreference = new string[] {
			"multipart/alternative",
			"multipart",
			"text/html",
			"text/plain", 
			"text",
			"image",
			"sound",
			"video"
		};

		/// <summary>
		/// Default preference of content types to consider 
		/// <see cref="MailMessage.BodyText"/> and <see cref="MailMessage.BodyHtml"/> 
		/// when loading a mime message
		/// ... Note: Any other "multipart/" content, or any other content not specified in 
		/// the displayable content types is considered as an attachment.
		/// </summary>
		public static string[] DefaultDisplayableContentTypes = new string[] {
			"text",
			"image"
		};
		

		/*============================ Hidden members ... ============================*/
		internal MailPart  m_ownerPart = null;
		internal MailMessage m_ownerMessage = null;
		
		internal string m_charset = null;
		internal string m_charsetEdition = null;
		internal string m_charsetExtension = null;
		internal string m_mimeBoundary = null;
		internal string m_contentType = null;
		internal string m_contentType_Type = null;
		internal string m_contentType_Name = null;
		internal string m_contentDisposition = null;
		internal string m_contentDispositionFilename = null;
		internal string m_contentTransferEncoding = null;
		internal string m_contentID = null;
		internal string m_contentLocation = null;
		internal string m_contentDescription = null;
		internal string m_contentLanguage = null;
		internal MessageHeaders m_headers = null;
		internal MailPartCollection  m_subParts = null;

		internal MessageStream m_bodyStream = null;
		internal MessageStream m_mimeStream = null;

		internal DataRow m_currentRow = null;

		internal string[]  m_contentTypePreference = DefaultContentTypePreference;
		internal string[]  m_displayableContentTypes = DefaultDisplayableContentTypes;
		internal bool   m_isAttachment = false;
		internal bool   m_isInline = false;
		internal bool   m_ownerIsAttachment = false;
		internal bool   m_demoMode = false;
		internal int    m_licenseMode = 0;
		internal string m_tagPrefix = "%%";
		internal string m_tagSuffix = "%%";

		internal bool    m_headerDownloaded = false;
		internal bool    m_messageDownloaded = false;


		internal bool   m_modified = false;

		internal Encoding  m_readerEncoding = System.Text.Encoding.Default;
	/*============================ Hidden members ... ============================*/


		/// <summary>
		/// A design-time/Internal constructor.
		/// </summary>
		/// <param name="ownerMessage">Owner message of this mail part</param>
		/// <param name="ownerPart">Owner part is this mail part is a part of a higher level mail part</param>
		public MailPart(MailMessage ownerMessage, MailPart ownerPart) : this()
		{
			this.m_ownerMessage = ownerMessage;
			this.m_ownerPart = ownerPart;
		}

		/// <summary>
		/// A standard constructor
		/// </summary>
		public MailPart() 
		{
			// License validation runs once per process and is then shared by all parts through a
			// static field.
			if (m_license == null)
				m_license = (DevMailLicenseProvider.devMailLicense)LicenseManager.Validate(this.GetType(), this);
			m_demoMode = m_license.DemoMode;

			Initialize();
		}

		
		/// <summary>
		/// Mime Stream of this mail part...
		/// </summary>
		public Stream MimeStream
		{
			get
			{
				EnsureMessageDownloaded();
				// A modified part rebuilds its mime stream before it is returned. Readers
				// therefore never see stale output.
				if (Modified) 
					BuildMimeStream(true);
				return m_mimeStream;
			}

			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				if (!value.CanRead)
					throw new Exception("Unable to read data from supplied stream!");

				m_modified = true;
				// The supplied stream is copied from its current position. The data is not seeded
				// from position zero.
				MailUtils.CopyStream(value, m_mimeStream);
			}

		}

		/// <summary>
		/// Mime data stream of this mail part as a string...
		/// </summary>
		[Browsable(false)]
		public string MimeSource
		{
			get
			{
				MimeStream.Seek(0, SeekOrigin.Begin);
				MessageReader rdr = new MessageReader(m_mimeStream, m_readerEncoding);
				// The mime source is read in the reader encoding, not the body charset.
				return rdr.ReadToEnd();
			}

			set
			{
				m_modified = true;
				m_mimeStream.SetLength(0);
				if (value != null && value.Length > 0) 
				{
					StreamWriter wtr = new System.IO.StreamWriter(m_mimeStream, m_readerEncoding);
					wtr.Write(value);
					wtr.Flush();
				}
			}

		}

		/// <summary>
		/// Retrives or replaces the body data stream of this mail part...
		/// </summary>
		public Stream BodyStream
		{
			
			get
			{
				EnsureMessageDownloaded();
				return m_bodyStream;
			}

			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				if (!value.CanRead)
					throw new Exception("Unable to read data from supplied stream!");

				m_modified = true;
				m_bodyStream.SetLength(0);
				MailUtils.CopyStream(value, m_bodyStream);
			}

		}

		/// <summary>
		/// Retrieves or replaces the body of the mail part as a string...
		/// </summary>
		public string Body
		{
			get
			{			
				BodyStream.Seek(0, SeekOrigin.Begin);
				// The body text is decoded with the charset-derived encoding, so changing Charset
				// changes how Body reads.
				MessageReader rdr = new MessageReader(m_bodyStream, BodyEncoding);
				return rdr.ReadToEnd();
			}

			set
			{
				m_modified = true;
				// The body is truncated first. Setting null or an empty string leaves an empty
				// body.
				m_bodyStream.SetLength(0);
				if (value != null && value.Length > 0) 
				{
					StreamWriter wtr = new StreamWriter(m_bodyStream, BodyEncoding);
					wtr.Write(value);
					wtr.Flush();
				}
			}

		}

		/// <summary>
		/// Gets the size of the body stream in bytes...
		/// </summary>
		public int BodySize
		{
			get
			{
				// Bodies larger than int.MaxValue bytes would not fit this cast.
				return (int)BodyStream.Length;
			}
		}

		/// <summary>
		/// Headers of the mail part...
		/// </summary>
		public MessageHeaders Headers
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_headers;
			}
		}

		/// <summary>
		/// Returns True if the mail part was modified after downloading
		/// </summary>
		public virtual bool Modified
		{
			get
			{
				return IsModified();
			}

			set
			{
				this.SetModified(value);
			}
		}



		/*============================== Mime ==============================*/
		/// <summary>
		/// Mime: Gets or sets the charset for this mail part
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		[Category("Mime Related")]
		public string Charset
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_charset;
			}

			set
			{
				m_modified = true;
				m_charset = value;
			}

		}

		/// <summary>
		/// Mime: Gets or sets the Charset edition for this mailpart.
		/// For example, this is used in FAX messages
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		[Category("Mime Related")]
		public string CharsetEdition
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_charsetEdition;
			}

			set
			{
				m_modified = true;
				m_charsetEdition = value;
			}

		}

		/// <summary>
		/// Mime: Gets or sets the Charset extension tag for this mailpart.
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		[Category("Mime Related")]
		public string CharsetExtension
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_charsetExtension;
			}

			set
			{
				m_modified = true;
				m_charsetExtension = value;
			}

		}

		/// <summary>
		/// Mime: Gets or sets the content type for this mail part
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		[Category("Mime Related")]
		public string ContentType
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_contentType;
			}

			set
			{
				m_modified = true;
				m_contentType = value;
			}

		}
		internal string lowContentType
		{
			get
			{
				return (""+m_contentType).ToLower(MailUtils.EnglishCulture);
			}
		}

		/// <summary>
		/// Mime: Gets or sets the Media type for a file 
		/// </summary>
		[Category("Mime Related")]
		public string ContentType_Type
		{
			get 
			{
				EnsureHeaderDownloaded();
				return m_contentType_Type; 
			}

			set 
			{
				m_modified = true;
				m_contentType_Type = value; 
			}
		}

		/// <summary>
		/// Mime: Gets or sets the media name is the value assigned to the name attribute in a content-type header 
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		[Category("Mime Related")]
		public string ContentType_Name
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_contentType_Name;
			}

			set
			{
				m_modified = true;
				m_contentType_Name = value;
			}
		}

		/// <summary>
		/// Mime: Gets or sets the Mime-boundary for this mail part if it is multipart
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		[Category("Mime Related")]
		public string MimeBoundary
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_mimeBoundary;
			}

			set
			{
				m_modified = true;
				m_mimeBoundary = value;
			}

		}

		/// <summary>
		/// Mime: Gets or sets the Disposition for this mail part. This is "attachment" if the
		/// mail part is an attachment...
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		[Category("Mime Related")]
		public string ContentDisposition
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_contentDisposition;
			}

			set
			{
				m_modified = true;
				m_contentDisposition = value;
			}

		}
		internal string lowContentDisposition
		{
			get
			{
				return (""+m_contentDisposition).ToLower(MailUtils.EnglishCulture);
			}
		}

		/// <summary>
		/// Mime: Gets or sets the disposition filename for this mail part. This value is
		/// used if the mail part is an attachment
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		[Category("Mime Related")]
		public string ContentDispositionFilename
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_contentDispositionFilename;
			}

			set
			{
				m_modified = true;
				m_contentDispositionFilename = value;
			}

		}

		/// <summary>
		/// Mime: Gets or sets the content-transfer-encoding for this mail part...
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		[Category("Mime Related")]
		public string ContentTransferEncoding
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_contentTransferEncoding;
			}

			set
			{
				m_modified = true;
				m_contentTransferEncoding = value;
			}

		}	

	
		/// <summary>
		/// Mime: Gets or sets the content-id for this mail part...
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		[Category("Mime Related")]
		public string ContentId
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_contentID;
			}

			set
			{
				m_modified = true;
				m_contentID = value;
			}	
		}

		/// <summary>
		/// Mime: Gets or sets content location for this mail part...
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		[Category("Mime Related")]
		public string ContentLocation
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_contentLocation;
			}

			set
			{
				m_modified = true;
				m_contentLocation = value;
			}	
		}

		/// <summary>
		/// Mime: Gets or sets content description for this mail part...
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		[Category("Mime Related")]
		public string ContentDescription
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_contentDescription;
			}

			set
			{
				m_modified = true;
				m_contentDescription = value;
			}	
		}

		/// <summary>
		/// Mime: Gets or sets content language for this mail part...
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		[Category("Mime Related")]
		public string ContentLanguage
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_contentLanguage;
			}

			set
			{
				m_modified = true;
				m_contentLanguage = value;
			}

		}

		/// <summary>
		/// Mime: Gets or sets the mime content-transfer-encoding for this mail part ...
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		[Category("Mime Related")]
		public MimeEncoding Encoding
		{
			get
			{
				return MailUtils.GetMimeEncoding(ContentTransferEncoding);
			}

			set
			{
				m_modified = true;
				switch(value)
				{
					case (MimeEncoding.Base64):
						m_contentTransferEncoding = "base64";
						break;
					case (MimeEncoding.Bit8):
						m_contentTransferEncoding = "8bit";
						break;
					case (MimeEncoding.Bit7):
						m_contentTransferEncoding = "7bit";
						break;
					case (MimeEncoding.QuotedPrintable):
						m_contentTransferEncoding = "quoted-printable";
						break;
					default:
						m_contentTransferEncoding = null;
						// Any other value clears the encoding and removes the header, so the body
						// is written as is.
						m_headers.Remove("Content-Transfer-Encoding");
						break;
				}
			}
		}
		/*============================== Mime ==============================*/


		/// <summary>
		/// Returns True if this is a multipart mail part
		/// </summary>
		protected internal bool IsMultipart
		{
			get
			{
				// Any content type containing "multipart" counts, whatever the subtype.
				return ((""+ContentType).Length > 0 && !(m_contentType.ToLower(MailUtils.EnglishCulture).IndexOf("multipart") < 0));
			}
		}

		/// <summary>
		/// Gets or sets whether this mail part is an attachment
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		public bool IsAttachment
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_isAttachment;
			}
			set
			{
				m_modified = true;
				m_isAttachment = value;
			}
		}

		/// <summary>
		/// Gets or sets whether this mail part is an inline attachment, MailMessage
		/// provides a handy member function to add/delete inline attachments...
		/// When Mime properties are modified, <see cref="MailMessage.Modified"/> 
		/// or <see cref="MailPart.Modified"/>  must be set to True, although the MailPart 
		/// and the MailMessage are fail-safe by which anytime Mime is built, these will be set to True.
		/// </summary>
		public bool IsInlineAttachment
		{
			get
			{
				EnsureHeaderDownloaded();
				return m_isInline;
			}
			set
			{
				m_modified = true;
				m_isInline = value;
			}
		}


		/// <summary>
		/// Returns the sub parts of this mail part
		/// </summary>
		public MailPartCollection SubParts
		{
			get
			{
				EnsureMessageDownloaded();
				return m_subParts;
			}
		}

		/// <summary>
		/// Parent message that owns this part
		/// </summary>
		[Browsable(false)]
		public MailMessage OwnerMessage
		{
			get
			{
				return m_ownerMessage;
			}
			set
			{
				m_ownerMessage = value;
			}
		}

		/// <summary>
		/// Parent mail part that owns this mail part
		/// </summary>
		[Browsable(false)]
		public MailPart OwnerMailPart
		{
			get
			{
				return m_ownerPart;
			}
			set
			{
				m_ownerPart = value;
			}
		}


		/// <summary>
		/// Gets or sets the data row that is used for name-value replacements.
		/// If the CurrentRow is specified then any property that references a field name,
		/// for replacement will have it's value replaced with the value of the corresponding
		/// field in the row. For example, %%customer_name%% is replaced with the value of the 
		/// customer_name field. The prefix and suffix tags could be specified with 
		/// <see cref="jallaTia.Net.Mail.MailPart.TagPrefix"/> and 
		/// <see cref="jallaTia.Net.Mail.MailPart.TagSuffix"/>. Default prefix and the suffix tags are %%
		/// </summary>
		public DataRow CurrentRow
		{
			get
			{
				return m_currentRow;
			}
			set
			{
				// Assigning the same row does not mark the part as modified. A different row does,
				// and the row is pushed down to all sub-parts.
				m_modified = (m_currentRow != value);
				m_currentRow = value;
				for (int i = 0; i < m_subParts.Count; i++)
					if (m_subParts[i] != null)
						m_subParts[i].CurrentRow = value;
			}
		}


		/// <summary>
		/// Returns the proper body encoding. This is derived from the Charset ...
		/// </summary>
		public Encoding BodyEncoding
		{
			get
			{
				// The charset may itself hold tags. It is resolved against the current row before
				// it is mapped to an encoding.
				return MailUtils.GetEncoding(ReplaceTags(m_charset));
			}
			set
			{
				if (value != null)
					m_charset = value.BodyName;
			}
		}

		/// <summary>
		/// Returns true if the DevMail license is a demo license
		/// </summary>
		protected bool DemoMode
		{
			get
			{
				return m_license.DemoMode;
			}
		}

		/// <summary>
		/// Returns the current license mode (Standard, Professional, etc.)
		/// </summary>
		protected int LicenseMode
		{
			get
			{
				return m_license.LicenceMode;
			}
		}




		//---------------------------------------------------------------------
		private void Initialize()
		{
			m_bodyStream = new MessageStream(1024);
			m_mimeStream = new MessageStream(2048);
			m_headers = new MessageHeaders();
			m_readerEncoding = MailUtils.GetEncoding(System.Text.Encoding.Default.BodyName);
			m_subParts = new MailPartCollection(this);	
		}


		// A Supporter method used to copy-mime-feild from one mail part to another.
		internal void CopyMimeFields(MailPart srcPart, MailPart destPart)
		{
			destPart.m_charset 						= srcPart.m_charset;
			destPart.m_charsetEdition 				= srcPart.m_charsetEdition;
			destPart.m_charsetExtension 			= srcPart.m_charsetExtension;
			destPart.m_mimeBoundary 				= srcPart.m_mimeBoundary;
			destPart.m_contentType 					= srcPart.m_contentType;
			destPart.m_contentType_Type 			= srcPart.m_contentType_Type;
			destPart.m_contentType_Name 			= srcPart.m_contentType_Name;
			destPart.m_contentDisposition 			= srcPart.m_contentDisposition;
			destPart.m_contentDispositionFilename 	= srcPart.m_contentDispositionFilename;
			destPart.m_contentTransferEncoding 		= srcPart.m_contentTransferEncoding;
			destPart.m_contentID 					= srcPart.m_contentID;
			destPart.m_contentLanguage 				= srcPart.m_contentLanguage;
			destPart.m_contentLocation 				= srcPart.m_contentLocation;
			destPart.m_contentDescription 			= srcPart.m_contentDescription;		
			destPart.m_modified = true;
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Clones this part
		/// </summary>
		/// <returns></returns>
		public MailPart Clone()
		{
			MailPart cloneCopy = new MailPart();
			CloneTo(cloneCopy);
			return cloneCopy;
		}

		/// <summary>
		/// Clones this part and puts the result into a provided mail part
		/// </summary>
		/// <param name="cloneCopy">A MailPart object into which the clone of this object is put...</param>
		protected internal void CloneTo(MailPart cloneCopy)
		{
			m_mimeStream.Seek(0, SeekOrigin.Begin);
			// Fresh streams are created so the clone does not share buffers with this part.
			// Positions are reset first because the setters copy from the current position.
			cloneCopy.m_mimeStream = new MessageStream((int)m_mimeStream.Length);
			cloneCopy.MimeStream = m_mimeStream;
			
			m_bodyStream.Seek(0, SeekOrigin.Begin);
			cloneCopy.m_bodyStream = new MessageStream((int)m_bodyStream.Length);
			cloneCopy.BodyStream = m_bodyStream;

			cloneCopy.m_headers = m_headers.Clone();
			// Sub-parts are re-owned by the clone so that changes to them mark the clone as
			// modified.
			cloneCopy.m_subParts = m_subParts.Clone();
			cloneCopy.m_subParts.OwnerMailPart = cloneCopy;

			cloneCopy.m_isAttachment = m_isAttachment;
			cloneCopy.m_isInline = m_isInline;
			cloneCopy.m_tagPrefix = m_tagPrefix;
			cloneCopy.m_tagSuffix = m_tagSuffix;

			// Mime fields are copied last, which leaves the clone marked as modified.
			this.CopyMimeFields(this, cloneCopy);
		}



		/// <summary>
		/// Returns true if the part, its body, its headers or its sub parts were modified
		/// </summary>
		protected virtual bool IsModified()
		{
			// A part counts as modified if any of its own fields, its body, its headers or its
			// sub-part collection changed.
			if (m_modified || m_bodyStream.Modified || m_headers.Modified || m_subParts.Modified) 
				return true;

			return false;
		}

		/// <summary>
		/// Sets the modified state of the part, its body, its headers and its sub parts
		/// </summary>
		protected virtual void SetModified(bool value)
		{
			m_modified = value;
			m_bodyStream.Modified = value;
			m_headers.Modified = value;
			m_subParts.Modified = value;
		}



		/// <summary>
		/// Returns the (already decoded) content of the body stream.
		/// </summary>
		/// <returns>A byte array that contains the binary format of the mail content</returns>
		public byte[] GetBinaryBody()
		{
			EnsureMessageDownloaded();
			// The body must fit in an int-sized array, since Length is cast for the read.
			byte[] binaryContent = new byte[m_bodyStream.Length];
			m_bodyStream.Seek(0, SeekOrigin.Begin);			
			m_bodyStream.Read(binaryContent, 0, (int)m_bodyStream.Length);
			return binaryContent;
		}

		/// <summary>
		/// Replaces the content of the body with the given bytes. The body is encoded
		/// according to the "content-transfer-encoding" when the mime is built.
		/// Use the <see cref="ContentTransferEncoding"/> or <see cref="Encoding"/> to control
		/// the way the body will be encoded.
		/// </summary>
		/// <param name="value"></param>
		public void SetBinaryBody(byte[] value)
		{
			m_modified = true;
			m_bodyStream.SetLength(0);
			if (value != null && value.Length > 0) 
				m_bodyStream.Write(value, 0, value.Length);
		}

		

		/// <summary>
		/// Returns the body HTML content with normal CRLF replaced with the HTML BR tag.
		/// This is specially handy when building an HTML browser.
		/// </summary>
		/// <returns>String containing HTML content with CRLF replace with the HTML BR tag.</returns>
		public string GetBodyWithBR()
		{
			EnsureMessageDownloaded();
			m_bodyStream.Seek(0, SeekOrigin.Begin);
			MessageReader rdr = new MessageReader(m_bodyStream, BodyEncoding);
			StringWriter wtr = new StringWriter();
			// The charset in the meta tag is the reader's detected encoding, so a browser decodes
			// the page the same way.
			wtr.WriteLine("<html>\r\n<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset={0}\">\r\n</head>\r\n<body>", rdr.CurrentEncoding.BodyName);
			while(rdr.Peek() > -1)
			{
				string line = rdr.ReadLine();
				MailUtils.HtmlEncode(line, wtr);
				wtr.WriteLine("<br>");
			}
			wtr.WriteLine("</body>\r\n</html>");
			return wtr.GetStringBuilder().ToString();
		}




		/// <summary>
		/// Parses a mime stream for headers, body and parts
		/// </summary>
		/// <param name="hasHeaders">When set to true, the mail part's header will also be populated</param>
		internal void ParseMimeStream(bool hasHeaders)
		{
			m_mimeStream.Seek(0, SeekOrigin.Begin);
			MessageReader mimeReader = new MessageReader(m_mimeStream, m_readerEncoding);

			if (hasHeaders) 
			{
				// Retrieve the headers ...
				m_headers.LoadFromTextReader(mimeReader);
				// Fields are taken from the headers before the body is scanned, because boundary,
				// charset and encoding drive the scan.
				ParseHeaders();
			}

			// Now the body...
			bool outside = false;
			bool processingUUEncodedBoundary = false;
			string mimes_UUEncodedBoundary = "", startBoundary ="", endBoundary = "";
			
			// This flag is true for multipart parts. It is reassigned just below for parts that
			// have no content type, so that both kinds scan for a boundary inside the body loop.
			bool doesNotMime = IsMultipart;
			string nextLine = "";
			int demoLenDelta = 0;
			// Line lengths count characters here, not bytes, so the limit is in characters.
			int demoBytesMax = (m_isAttachment || m_isInline) ? 80000 : 5000;

			if (IsMultipart) 
			{
				startBoundary = "--" + m_mimeBoundary;
				endBoundary = startBoundary + "--";
			}
			else if (doesNotMime = ((""+m_contentType).Length == 0)) 
			{
				// Both markers are kept lower-case ASCII because lines are compared with
				// StartsWith directly, without a case conversion.
				startBoundary = ""+ "begin" +" "+"6"; // note: Must be lower-case (ASCII char) so that .ToLower is avoided...
				endBoundary = ""+"end";// note: Must be lower-case (ASCII char) so that .ToLower is avoided...
			}
			

			// The final encoding that will be used to decode the body stream.
			Encoding bodyEncoding = MailUtils.GetEncoding(m_charset);

			// The body is rebuilt from scratch on every parse. Without this, a second parse would
			// append to the previous body.
			m_bodyStream.SetLength(0);

			// a smart stream that auto-converts my read data from a specified encoding ...
			StreamDecoder bodyDecoder = new StreamDecoder(
				m_bodyStream, 
				bodyEncoding, 
				Encoding
				);
			bodyDecoder.Reset();

			
			while(mimeReader.Peek() > -1)
			{
				nextLine = mimeReader.ReadLine();
				// Each line is read as text in the reader's encoding, turned back into its
				// original bytes, and then decoded again with the part's charset. This way the
				// body text matches the declared charset rather than the encoding the stream was
				// read in.
				nextLine = bodyEncoding.GetString(mimeReader.CurrentEncoding.GetBytes(nextLine));

				if (doesNotMime) 
				// If the whole message doesn't specify a content-type, 
				// Then no boundaries will be found in the mime ...!?
				{
					// A multipart body ends at the first line that exactly equals "--boundary". A
					// part with no content type ends at the first line that starts with the
					// uuencode "begin" marker.
					bool isBoundary = (IsMultipart ? (nextLine == startBoundary) : (nextLine.StartsWith(startBoundary)));
					// The line that stopped the loop is remembered in "outside". The sub-part code
					// below then knows that the first boundary has already been consumed.
					outside = isBoundary;	// but next(and following ones) are boundaries of sub-parts

					if (isBoundary) 
						break;
				}

				if (m_demoMode) 
				{
					demoLenDelta += nextLine.Length;
					if (demoLenDelta > demoBytesMax) 
						break; // Demo mode is limited to "demoBytesMax" bytes...
					bodyDecoder.Post(nextLine, mimeReader.LineEnd);
				}
				else 
				{
					bodyDecoder.Post(nextLine, mimeReader.LineEnd);
				}
			}
			// The final block has to be posted before Flush. Otherwise a trailing partial encoded
			// group, such as an incomplete base64 quantum, would be lost.
			bodyDecoder.PostFinalBlock();
			bodyDecoder.Flush();


			if (m_demoMode) 
			{
				byte[] buffer;
				if (lowContentType.IndexOf("html")>0) 
				{
					buffer = bodyEncoding.GetBytes("<br><br><font color=#ff0000><b>devMail.Net Notice:</b> Limited functionality: The rest of the message is cropped.</font>");
				}
				else 
				{
					buffer = bodyEncoding.GetBytes("\r\ndevMail.Net Notice: Limited functionality: The rest of the message is cropped.");
				}
				m_bodyStream.Write(buffer, 0, buffer.Length);
			}



			
			//---------------------- MIME sub-parts ... ------------------------

			// Destroy the sub parts; the parsing below finds them again.
			m_subParts.Clear();

			MailPart thePart = null;
			StreamWriter thePartTxWtr = null;
			bool savedThisPart = false;

			if (doesNotMime) 
			{
				if (IsMultipart) 
				{
					while (mimeReader.Peek() > -1) 
					{
						// time to create a sub-part ???... 
						// Next lines are within the body of the sub-part ...
						if (outside) 
						{
							// A new sub-part starts on the line right after a start boundary. Its
							// raw lines are copied into its own mime stream, which it parses once
							// the next boundary arrives.
							m_subParts.Add(thePart = new MailPart(m_ownerMessage, this));
							savedThisPart = false;
							thePartTxWtr = new System.IO.StreamWriter(thePart.MimeStream, m_readerEncoding);
						}

						nextLine = mimeReader.ReadLine();
						// Boundaries are compared as whole lines. For boundary "b", only the line
						// "--b" opens a part and only "--b--" closes it.
						if (outside = (nextLine == startBoundary))	// but next(and following ones) are boundaries of sub-parts
						{
							if (thePart != null) 
							{
								savedThisPart = true;
								thePartTxWtr.Flush();
								thePart.ParseMimeStream(true);
							}
						}
						else if (nextLine == endBoundary)	
						{
							// An end boundary seen before any part was opened ends the scan and
							// creates no sub-part.
							if (thePart == null) 
								break;
							savedThisPart = true;
							thePartTxWtr.Flush();
							thePart.ParseMimeStream(true);
							break; // Escape...
						}
						else if (thePartTxWtr != null) 
						{
							thePartTxWtr.Write(nextLine);
							thePartTxWtr.Write(mimeReader.LineEnd);
						}
					}

					// Complete left mail part ???...
					if ((thePart != null) && (savedThisPart == false)) 
					{
						thePartTxWtr.Flush();
						thePart.ParseMimeStream(true);
						savedThisPart = true;
						// Returning here skips nothing, because this is the end of the method.
						// Nested parts are parsed recursively by the calls above.
						return; // the most-outside function will return immediately ...
					}
				}
				else 
				{
					bool isInBoundary = outside;
					string uuFileName = "";
					while (mimeReader.Peek() > -1) 
					{
						if (outside)
						{
							// The first uuencoded block turns this part into a multipart/mixed
							// container. The text read so far becomes the first text/plain
							// sub-part, and each block becomes a base64 attachment.
							if (mimes_UUEncodedBoundary == "") 
							{
								// A GUID in the boundary makes it unlikely to collide with any
								// line in the body text.
								mimes_UUEncodedBoundary = "__UUCODE_BOUNDARY_" + Guid.NewGuid() + "_";
								thePart = new MailPart(m_ownerMessage, this);
								m_subParts.Add(thePart);
								
								// Save uuencoded text part ...
								thePart.m_bodyStream.SetLength(0);
								m_bodyStream.Seek(0, SeekOrigin.Begin);
								MailUtils.CopyStream(m_bodyStream, thePart.m_bodyStream);							
								thePart.m_contentType = "text/plain";
								thePart.m_charset = m_charset;
								thePart.m_contentTransferEncoding = "quoted-printable";
							
								// Main message ...
								m_contentType = "multipart/mixed";
								// A boundary is needed for a multipart part. The rebuilt mime
								// output therefore uses this generated value to separate the
								// sub-parts.
								m_mimeBoundary = mimes_UUEncodedBoundary; // this will initiate a mime-part creation and binding
								m_bodyStream.SetLength(0);
								byte []buffer = bodyEncoding.GetBytes("This is a multi-part message in MIME format.");
								m_bodyStream.Write(buffer, 0, buffer.Length);
							}

							outside = false;

							// The file name is taken from character 10 onward of the "begin" line.
							// For example, "begin 644 a.txt" yields "a.txt". Shorter lines get a
							// random 8-character name ending in ".dat".
							if (nextLine != null && nextLine.Length > 10)
								uuFileName = nextLine.Substring(10).Trim(); 
							else
								uuFileName = Guid.NewGuid().ToString().Substring(0, 8) + @".dat"; 

							thePart = new MailPart(m_ownerMessage, this);
							m_subParts.Add(thePart);

							// Sets properties of the new part...like contentType, charset, etc based on the extension of file name
							thePart.m_contentDisposition = "attachment";
							thePart.m_isAttachment = true;
							thePart.m_contentTransferEncoding = "base64";
							FileInfo fi = new FileInfo(uuFileName);
							thePart.m_contentType = MimeInfo.GetMimeType(fi.Extension);
							thePart.m_contentDispositionFilename = fi.Name;
							thePart.m_bodyStream.SetLength(0);
							thePart.Modified = true;
						}


						// Normal Line ...
						nextLine = mimeReader.ReadLine();

						// Only lines inside a begin/end block are uudecoded into the current
						// attachment. Text between blocks is not kept.
						if (isInBoundary && thePart != null) 
						{
							byte[] converted = UUCodec.DecodeLine(nextLine);
							thePart.m_bodyStream.Write(converted, 0, converted.Length);
						}

						if (!isInBoundary) 
						{
							// The test is a prefix match because a uuencode "begin" line carries a
							// mode and a file name after the marker.
							if (isInBoundary = (nextLine.StartsWith(startBoundary)))
								outside = true;
						}

						// The "end" marker closes the block. Later text is skipped until another
						// "begin" line appears.
						if (isInBoundary && nextLine.StartsWith(endBoundary)) 
							isInBoundary = false;
					}
				}
			}
		}

		/// <summary>
		/// Copies references of the given mail part and all its sub-parts
		/// into the given mail part collection.
		/// </summary>
		/// <param name="mailParts">A mail paer collection that will receive this mail part, and all of its sub-parts...</param>
		internal void FlatOutSubParts(MailPartCollection mailParts)
		{
			mailParts.Add(this);
			for (int i = 0; i < m_subParts.Count; i++)
				m_subParts[i].FlatOutSubParts(mailParts);
		}

		/// <summary>
		/// Examines headers in the given message header collection to locate
		/// important mime fields and data
		/// </summary>
		public virtual void ParseHeaders()
		{
			// Missing headers become empty strings rather than null, through the "" + value
			// concatenation.
			m_charset = (""+m_headers.AttributeOf("Content-Type", "charset")).Trim();
			m_contentType = (""+m_headers.ValueOf("Content-Type")).Trim();
			m_contentType_Name = WordCodec.DecodeLine(""+m_headers.AttributeOf("Content-Type", "name"));
			m_contentType_Type = (""+m_headers.AttributeOf("Content-Type", "type")).Trim();
			m_mimeBoundary = (""+m_headers.AttributeOf("Content-Type", "boundary")).Trim();
			m_charsetEdition = ""+m_headers.AttributeOf("Content-Type", "charset-edition");
			m_charsetExtension = ""+m_headers.AttributeOf("Content-Type", "charset-extension");
			m_contentDisposition = (""+m_headers.ValueOf("Content-Disposition")).Trim();
			m_contentDispositionFilename = WordCodec.DecodeLine((""+m_headers.AttributeOf("Content-Disposition", "filename")).Trim());
			m_contentTransferEncoding = (""+m_headers.ValueOf("Content-Transfer-Encoding")).Trim();
			// Angle brackets and whitespace are trimmed from Content-Id and Content-Location so
			// that they can be compared directly.
			m_contentID = (""+m_headers.ValueOf("Content-Id")).Trim('<', '>', ' ', '\t');
			m_contentLocation = (""+m_headers.ValueOf("Content-Location")).Trim('<', '>', ' ', '\t');
			m_contentDescription = WordCodec.DecodeLine(""+m_headers.ValueOf("Content-Description"));
			m_contentLanguage = ""+m_headers.ValueOf("Content-Language");
			DiscriminateAttachments();
		}

		private void DiscriminateAttachments()
		{
			m_isAttachment = false;
			m_isInline = false;
		}


		/// <summary>
		/// A null or empty list accepts every type. Matching is a substring test on the lower-cased
		/// type, so "text" matches "text/html".
		/// </summary>
		internal static bool IsOneOf(string[] contentTypes, string contentType)
		{
			if (contentTypes == null || contentTypes.Length == 0) 
				return true;
			string myContentType = (""+contentType).ToLower(MailUtils.EnglishCulture);
			for (int i = 0; i < contentTypes.Length; i++) 
				if (myContentType.IndexOf(contentTypes[i]) >= 0)
					return true;
			return false;
		}

		// This function is a highly recursive from the built-in Load mechanism...
		// Only the specified content-types are displayable ... other types are attachments...
		// inlines & attchments should be exclusive (you unster attachments if you unenster inlines)
		internal void AnalyseStructure(ArrayList displayableParts, ArrayList attachments, ArrayList inlines, params string[] contentTypePreference)
		{
			// Flags are reset on every pass so that a second analysis does not keep stale
			// classifications.
			m_isInline = false;
			m_isAttachment = false;
			// A disposition of "attachment" takes precedence over the content type. The tests use
			// substring matching, so "attachment; filename=x" still matches.
			bool anAttachment = (lowContentDisposition.IndexOf("attachment")>=0);	// this overrides all others ...
			bool anInline = (lowContentDisposition.IndexOf("inline")>=0);			// this is an overrider like the above...

			// A part with no content type is treated as displayable text. This matches the MIME
			// default of text/plain.
			if (IsOneOf(m_displayableContentTypes, m_contentType) || lowContentType.Length == 0) 
			{							// if content type is explicitely displayable
				if (anAttachment) 			// then make it an attachment if necessary
				{							
					attachments.Add(this);	
					m_isAttachment = true;
					return;
				}
				
				// Inline parts are added to displayable, inline and attachment lists alike, so
				// callers can both show them and enumerate them.
				if (anInline) 
				{
					inlines.Add(this);		// or an inline if necessary
					displayableParts.Add(this);
					m_isInline = true;
					attachments.Add(this);
					return;
				}					
				
				// A displayable non-text part, such as an image, is both shown and listed as an
				// attachment.
				if (lowContentType.Length > 0 && (lowContentType.IndexOf("text")<0)) 
					attachments.Add(this);	// a Non text, displayable represent an attachment by default

				displayableParts.Add(this);	// in fact, nothing can be displayable except text/html/... 
				return;						// but this depends on the specified content types...
			}

			if (lowContentType.IndexOf("multipart/related")>=0) 
			{
				ArrayList parts = new ArrayList();
				for (int i = 0; i < m_subParts.Count; i++) 
					parts.Add(m_subParts[i]);

				// Basically, the display content-type must come first ...
				string startType = (""+m_contentType_Type).ToLower(MailUtils.EnglishCulture);
				// In multipart/related, the part named by the "start" parameter, or else the one
				// matching the "type" parameter, is analysed first as the root. Comparisons are
				// case-insensitive.
				string startId = (""+m_headers.AttributeOf("Content-Type", "start")).ToLower(MailUtils.EnglishCulture);
				int j = 0;
				while ((startId.Length > 0 || startType.Length > 0) && j < parts.Count) 
				{
					if (startId.Length > 0 && ((""+((MailPart) parts[j]).m_contentID).ToLower(MailUtils.EnglishCulture) == startId)) 
					{
						((MailPart) parts[j]).AnalyseStructure(displayableParts, attachments, inlines, contentTypePreference);
						parts.RemoveAt(j);
						// Setting j to -2 marks that a root was found, so the fallback below does
						// not also treat part 0 as the root.
						j = -2;
						break;
					}
						
					if (startType.Length > 0 && (((MailPart) parts[j]).lowContentType == startType)) 
					{
						((MailPart) parts[j]).AnalyseStructure(displayableParts, attachments, inlines, contentTypePreference);
						parts.RemoveAt(j);
						j = -2;
						break;
					}
					j++;
				}

				// With no start or type match, the first sub-part is taken as the root.
				if (j >= 0 && parts.Count > 0) 
				{
					((MailPart) parts[0]).AnalyseStructure(displayableParts, attachments, inlines, contentTypePreference);
					parts.RemoveAt(0);
				}

				for (j = 0; j < parts.Count; j++) // The rest ...
				{
					MailPart part = (MailPart)parts[j];
					if (part.IsMultipart) 
					{
						part.AnalyseStructure(displayableParts, attachments, inlines, contentTypePreference); // even this is not likely to happen ...
					}
					else 
					{
						if (part.lowContentDisposition.IndexOf("attachment")>=0) 
						{
							attachments.Add(part);
						}
						else 
						{
							// A non-multipart related resource without an attachment disposition
							// is treated as inline, for example an image referenced by the HTML
							// root.
							part.m_isInline = true;
							inlines.Add(part);
						}
					}
				}

				return;
			}


			if (lowContentType.IndexOf("multipart/alternative")>=0) 
			{
				ArrayList sorted = new ArrayList();
				ArrayList parts = new ArrayList();
				for (int i = 0; i < m_subParts.Count; i++) 
					parts.Add(m_subParts[i]);
				// Sub-parts are reordered by the preference list. A part joins the group of the
				// first preference it matches, and parts matching no preference are dropped from
				// alternative analysis.
				foreach (string t in contentTypePreference) 
				{
					// The list is walked from the end so that RemoveAt does not shift unvisited
					// items. The upper bound check guards j after a removal at the last index.
					for (int j = parts.Count - 1; j >= 0 && j < parts.Count; ) 
					{
						MailPart part = (MailPart)parts[j];
						if (part.lowContentType.IndexOf(t) >= 0) 
						{
							sorted.Add(part);
							parts.RemoveAt(j);
						}
						else 
						{
							j--;
						}
					}
				}
				for (int j = 0; j < sorted.Count; j++) 
				{
					int displayablePartsCount = displayableParts.Count;
					((MailPart)sorted[j]).AnalyseStructure(displayableParts, attachments, inlines, contentTypePreference);
					// Only the first alternative that adds a displayable part is used.
					// Lower-preference alternatives are ignored.
					if (displayableParts.Count > displayablePartsCount) 
						break; // the one we found is enough, no need to display multiple(alternative) content.
				}
				return;
			}


			if (IsMultipart) 
			{
				for (int i = 0; i < m_subParts.Count; i++)
					m_subParts[i].AnalyseStructure(displayableParts, attachments, inlines, contentTypePreference);
				return;
			}

			if (anInline) 
			{
				inlines.Add(this);
				m_isInline = true;
				attachments.Add(this);
				return;
			}

			// Any remaining content that is not displayable is treated as an attachment.
			attachments.Add(this);
			m_isAttachment = true;
		}


		/// <summary>
		/// Reconstructs the mime headers of the mail part ... to be serialized (written out)...
		/// </summary>
		public virtual void ReConstructHeaders()
		{
			ReConstructHeaders(false);
		}
		/// <summary>
		/// Reconstructs the mime headers of the mail part ... to be serialized (written out)...
		/// </summary>
		/// <param name="xmlSerialize">Should the headers be encoded in a manner suitable for xml serialization? meaning multi-byte
		/// unicode characters are not used?</param>
		protected internal virtual void ReConstructHeaders(bool xmlSerialize)
		{
			// An empty charset defaults to the system's default ANSI code page. The headers
			// therefore always declare a charset for text parts.
			if ((m_charset+"").Length == 0)
				m_charset = System.Text.Encoding.Default.BodyName;

			string charsetAscii = ""+ReplaceTags(m_charset);

			// A part with sub-parts but no type is written as multipart/mixed, so a boundary is
			// generated for it below.
			if (m_subParts.Count > 0 && (m_contentType+"").Length == 0)
				m_contentType = "multipart/mixed";
			
			if ((""+m_contentType).Length > 0)
			{
				MessageHeader ct = m_headers["Content-Type"];
				if (ct == null) 
					m_headers.Add(ct = new MessageHeader("Content-Type", m_contentType));
				else
				{
					m_headers.SetValueOf("Content-Type", m_contentType);
					ct = m_headers["Content-Type"];
				}
				// A fresh boundary is created only when none exists. A parsed boundary is kept
				// unchanged.
				if (this.IsMultipart && (""+m_mimeBoundary).Length == 0)
					m_mimeBoundary = NextPart + Guid.NewGuid().ToString();

				if ((""+m_mimeBoundary).Length > 0)
					ct.Attributes["boundary"] = m_mimeBoundary;
				else
					ct.Attributes.Remove("boundary");

				if ((""+m_contentType_Type).Length > 0)
					ct.Attributes["type"] = m_contentType_Type;
				else
					ct.Attributes.Remove("type");

				if ((""+m_contentType_Name).Length > 0)
					ct.Attributes["name"] = xmlSerialize ? m_contentType_Name : WordCodec.EncodeLine(m_contentType_Name, MimeEncoding.Base64, charsetAscii, false);
				else
					ct.Attributes.Remove("name");

				// Charset parameters are written only for plain body parts. Multipart containers,
				// inline parts and attachments have them removed.
				if (!IsMultipart && !m_isInline && !m_isAttachment) 
				{
					if (charsetAscii.Length > 0)
						ct.Attributes["charset"] = charsetAscii;
					else
						ct.Attributes.Remove("charset");

					charsetAscii = ""+ReplaceTags(m_charsetEdition);
					if (charsetAscii.Length > 0)
						ct.Attributes["charset-edition"] = charsetAscii;
					else
						ct.Attributes.Remove("charset-edition");

					charsetAscii = ""+ReplaceTags(m_charsetExtension);
					if (charsetAscii.Length > 0)
						ct.Attributes["charset-extension"] = charsetAscii;
					else
						ct.Attributes.Remove("charset-extension");
				}
				else
				{	
					ct.Attributes.Remove("charset");
					ct.Attributes.Remove("charset-edition");
					ct.Attributes.Remove("charset-extension");
				}
			}
			else
			{
				m_headers.Remove("Content-Type");
			}

			// Content headers ...

			if (m_ownerIsAttachment)
			{
				// Inside an attachment, an inline part with a Content-Id or Content-Location gets
				// no disposition. An inline part with neither keeps "inline", so the display hint
				// survives.
				if (!this.IsMultipart) 
				{			
					if (m_isInline) 	// Display-hint not lost due to parsing errors...
					{
						if ((""+m_contentID).Length > 0 || (""+m_contentLocation).Length > 0)
							m_contentDisposition = ""; 
						else
							m_contentDisposition = "inline"; 
					}
					else if (m_isAttachment) 
						m_contentDisposition = "attachment"; 
				} 
				else
				{
					m_contentDisposition = "";
				}
			}

			// Multipart containers never get a Content-Disposition or Content-Transfer-Encoding
			// header.
			if (!this.IsMultipart && (""+m_contentDisposition).Length > 0)
			{
				m_headers.SetValueOf("Content-Disposition", m_contentDisposition);
				if ((""+m_contentDispositionFilename).Length > 0) 
				{
					m_headers.SetAttributeOf("Content-Disposition", "filename", 
						xmlSerialize ? m_contentDispositionFilename
						: WordCodec.EncodeLine(m_contentDispositionFilename, MimeEncoding.Base64, charsetAscii, false)
						);
				}
			}
			else
			{
				m_headers.Remove("Content-Disposition");
			}

			if ((""+m_contentDescription).Length > 0) 
			{
				m_headers.SetValueOf("Content-Description", 
					xmlSerialize ? m_contentDescription
					: WordCodec.EncodeLine(m_contentDescription, MimeEncoding.QuotedPrintable, charsetAscii, false)
					);
			}
			else
			{
				m_headers.Remove("Content-Description");
			}




			if ((""+m_contentLocation).Length > 0)
				m_headers.SetValueOf("Content-Location", m_contentLocation);
			else
				m_headers.Remove("Content-Location");

			if ((""+m_contentLanguage).Length > 0) 
				m_headers.SetValueOf("Content-Language", m_contentLanguage);
			else
				m_headers.Remove("Content-Language");


			if (!IsMultipart && (""+m_contentTransferEncoding).Length > 0) 
				m_headers.SetValueOf("Content-Transfer-Encoding", m_contentTransferEncoding);
			else
				m_headers.Remove("Content-Transfer-Encoding");

			if ((""+m_contentID).Length > 0)
				m_headers.SetValueOf("Content-Id", string.Format(xmlSerialize ? "{0}" : "<{0}>", m_contentID));
			else
				m_headers.Remove("Content-Id");
		}

		/// <summary>
		/// Compiles the mail part and builds a mime stream
		/// of its contents (m_headers, body and sub parts).
		/// <see cref="Modified"/>
		/// </summary>
		/// <param name="clearMimeStream">When set to true, the MimeStream is
		/// cleared before rebuilding...</param>
		protected internal virtual void BuildMimeStream(bool clearMimeStream) 
		{					
			if (clearMimeStream)
				m_mimeStream.SetLength(0);

			// Headers must be reconstructed before they are saved. Otherwise changed fields would
			// not reach the output.
			ReConstructHeaders(false);
			m_headers.SaveToStream(m_mimeStream, true, true);
			// The body is written in its own charset, but boundaries and sub-parts are written
			// through a writer in the reader encoding.
			StreamWriter mimeWriter = new StreamWriter(m_mimeStream, BodyEncoding) { NewLine = "\r\n" };
			WriteBodyTo(mimeWriter);

			StreamWriter rawTxWtr = new StreamWriter(m_mimeStream, m_readerEncoding ) { NewLine = "\r\n" };
			for (int i = 0; i<m_subParts.Count; i++) 
			{
				// Each sub-part is introduced as CRLF "--boundary". The CRLF before the delimiter
				// belongs to the boundary, as MIME requires.
				rawTxWtr.WriteLine("\r\n--{0}", m_mimeBoundary);
				rawTxWtr.Flush();
				// Reading MimeStream rebuilds a modified sub-part before its bytes are copied.
				m_subParts[i].MimeStream.Seek(0, SeekOrigin.Begin);
				MailUtils.CopyStream(m_subParts[i].m_mimeStream, m_mimeStream, false);
			}
			if (m_subParts.Count > 0)
				rawTxWtr.WriteLine("\r\n--{0}--", m_mimeBoundary);
			rawTxWtr.Flush();

			// Clearing the flag after a build makes later MimeStream reads reuse this stream
			// instead of rebuilding it.
			Modified = false;
		}

		internal void WriteBodyTo(TextWriter writer) 
		{
			// Write a new body ...
			// Check for inline text strings ...
			string conTypLowCase = (""+m_contentType).ToLower(MailUtils.EnglishCulture);
			// Tag replacement applies only to text/plain or text/html parts that are neither
			// inline nor attachments.
			bool textAttachment = ((conTypLowCase.IndexOf("text/plain") >= 0) && (!m_isAttachment) && (!m_isInline));
			bool htmlAttachment = ((conTypLowCase.IndexOf("text/html") >= 0) && (!m_isAttachment) && (!m_isInline));

			string enc = ReplaceTags(m_charset);
			Encoding encoding = MailUtils.GetEncoding(enc);


			int demoInsAtIndx = (m_demoMode) ? -1 : 0; 
			int demoLenDelta = 0;
			// Without demo mode, the limit is the full body length, so every line passes the
			// check.
			int demoBytesMax = (m_demoMode) ? ((m_isAttachment || m_isInline) ? 50000 : 5000) : (int)m_bodyStream.Length;

			// Base64 and uuencode input is read in 57-byte chunks. Each chunk encodes to 76
			// characters, which keeps every output line within the mail line limit.
			byte[] databuff = new byte[57];
			string nextLine = null;
			int  bytesRead = 0;

			m_bodyStream.Seek(0, SeekOrigin.Begin);
			MessageReader bodyRdr = new MessageReader(m_bodyStream, encoding);
			switch(Encoding)
			{
				case (MimeEncoding.QuotedPrintable):
					while(bodyRdr.Peek() > -1) 
					{					
						nextLine = bodyRdr.ReadLine();
						
						demoLenDelta += nextLine.Length;

						// we add our notice at the first end-of-body tag we find
						// (handles html footers as well as text messages)
						if (htmlAttachment && demoInsAtIndx < 0) 
						{
							if ((demoInsAtIndx = nextLine.ToLower(MailUtils.EnglishCulture).IndexOf("</body>")) < 0)
								demoInsAtIndx = nextLine.ToLower(MailUtils.EnglishCulture).IndexOf("</html>");

							if (demoInsAtIndx >= 0) 
								nextLine = nextLine.Insert(
									demoInsAtIndx, 
									"<br><hr><br><font face=Verdana size=2>Powered by <b><a href=http://www.mailcomponent.example>devMail.Net</a></b> (Free Version) - The Most Powerful .Net Email Component.<br>devMail.Net is not the sender of this email nor responsible for the content.</font>"
								);
						}

						if (demoLenDelta <= demoBytesMax) 
						{
							string encoded;
							if (textAttachment || htmlAttachment)
								encoded = QPCodec.Encode(this.ReplaceTags(nextLine), encoding, 70, "");
							else
								encoded = QPCodec.Encode(nextLine, encoding, 70, "");
							writer.Write(encoded);
							writer.Write(bodyRdr.LineEnd);
						}
						else 
						{
							if (htmlAttachment) 
							{
								writer.WriteLine(QPCodec.Encode("<br><br><font color=#ff0000><b>devMail.Net Notice:</b> Limited functionality: The rest of the message is cropped.</font>", encoding));
							}
							else 
							{
								writer.WriteLine(QPCodec.Encode("devMail.Net Notice: Limited functionality: The rest of the message is cropped.", encoding));
							}
							break;
						}
					}
					
					if (m_demoMode) 
					{
						if (htmlAttachment && demoInsAtIndx < 0) 
						{
							writer.WriteLine(QPCodec.Encode("<br><hr><br><font face=Verdana size=2>Powered by <b><a href=http://www.mailcomponent.example>devMail.Net</a></b> (Free Version) - The Most Powerful .Net Email Component.<br>devMail.Net is not the sender of this email nor responsible for the content.</font>", encoding));
						} 
						else if (textAttachment) 
						{
							writer.WriteLine("");
							writer.WriteLine(QPCodec.Encode("_______________________________________________________________________________", encoding));
							writer.WriteLine(QPCodec.Encode("Powered by devMail.Net (Free Version) - The Most Powerful .Net Email Component.", encoding));
							writer.WriteLine(QPCodec.Encode("devMail.Net is not the sender of this email nor responsible for the content.", encoding));
						}
					}

					break;
				case (MimeEncoding.Base64):

					// The loop works on stream position rather than the reader, because base64
					// encodes raw bytes and not decoded text.
					while (m_bodyStream.Length - m_bodyStream.Position > 0)
					{
						demoLenDelta += bytesRead = m_bodyStream.Read(databuff, 0, 57);
						if (demoLenDelta <= demoBytesMax) 
						{
							writer.WriteLine(System.Convert.ToBase64String(databuff, 0, bytesRead));
						}
						else 
						{
							writer.WriteLine(System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes("devMail.Net Notice: Limited functionality: The rest of the message is cropped.")));
							break;
						}
					}

					if (m_demoMode) 
					{
						if (textAttachment) 
						{
							MemoryStream tmpBuffer = new MemoryStream();
							StreamWriter tw = new StreamWriter(tmpBuffer);
							tw.WriteLine();
							tw.WriteLine("_______________________________________________________________________");
							tw.WriteLine("Powered by devMail.Net (Free Version) - The Most Powerful .Net Email Component.");
							tw.WriteLine("devMail.Net is not the sender of this email nor responsible for the content.");
							tw.Flush();
							tmpBuffer.Seek(0, SeekOrigin.Begin);
							while (tmpBuffer.Length - tmpBuffer.Position > 0)
							{
								bytesRead = tmpBuffer.Read(databuff, 0, 57);
								writer.WriteLine(System.Convert.ToBase64String(databuff, 0, bytesRead));
							}
						}
					}
					// A blank line follows the base64 block so that the next boundary starts on
					// its own line.
					writer.WriteLine();
					break;
				case (MimeEncoding.XUUEncode):

					string uuEncodedName;
					// The uuencode file name comes from the disposition filename first, then from
					// the content-type name, and otherwise is a random name.
					if((""+m_contentDispositionFilename).Length > 0)
						uuEncodedName = m_contentDispositionFilename;
					else if((""+m_contentType_Name).Length > 0) 
						uuEncodedName = m_contentType_Name;
					else 
						uuEncodedName = "att"+Guid.NewGuid()+".txt";

					writer.WriteLine();
					writer.WriteLine("begin {0} {1}", "600", uuEncodedName);

					while (m_bodyStream.Length - m_bodyStream.Position > 0)
					{
						demoLenDelta += bytesRead = BodyStream.Read(databuff, 0, 57);
						if (demoLenDelta <= demoBytesMax) 
						{
							writer.WriteLine(UUCodec.EncodeLine(databuff, 0, bytesRead));
						}
						else 
						{
							writer.WriteLine(UUCodec.EncodeLine(System.Text.Encoding.Default.GetBytes("devMail.Net Notice: Limited functionality: The rest of the message is cropped.")));
							break;
						}
					}
					writer.WriteLine(""+"end");
					break;
				default:
					while(bodyRdr.Peek() > -1) 
					{
						nextLine = bodyRdr.ReadLine();

						demoLenDelta += nextLine.Length;
						if (demoLenDelta <= demoBytesMax) 
						{
							// Replace here...
							writer.Write(ReplaceTags(nextLine));
							writer.Write(bodyRdr.LineEnd);
						}
						else 
						{
							writer.WriteLine(""+"devMail.Net Notice: Limited functionality: The rest of the message is cropped.");
							break;
						}
					}
					if (m_demoMode) 
					{
						if (textAttachment) 
						{
							writer.WriteLine("");
							writer.WriteLine("_______________________________________________________________________");
							writer.WriteLine("Powered by devMail.Net (Free Version) - The Most Powerful .Net Email Component.");
							writer.WriteLine("devMail.Net is not the sender of this email nor responsible for the content.");
						}
					}

					break;
			} // switch ...
			writer.Flush();
		}


		/// <summary>
		/// Loads the body from the specified stream 
		/// </summary>
		/// <param name="stream"></param>
		public void LoadBodyFromStream(Stream stream)
		{
			m_bodyStream.SetLength(0);
			MailUtils.CopyStream(stream, m_bodyStream);
			Modified = true;
		}
		/// <summary>
		/// Loads the body from the specified file
		/// </summary>
		/// <param name="fileName"></param>
		public void LoadBodyFromFile(string fileName)
		{
			// The file is opened read-only and closed after the copy. An exception during the copy
			// leaves it open until it is collected.
			FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			LoadBodyFromStream(fs);
			fs.Close();
		}

		/// <summary>
		/// Saves the body to the specified stream 
		/// </summary>
		/// <param name="stream"></param>
		public void SaveBodyToStream(Stream stream)
		{
			m_bodyStream.Seek(0, SeekOrigin.Begin);
			MailUtils.CopyStream(m_bodyStream, stream);
		}
		/// <summary>
		/// Saves the body to a file
		/// </summary>
		/// <param name="fileName"></param>
		public void SaveBodyToFile(string fileName)
		{
			FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
			SaveBodyToStream(fs);
			fs.Close();
		}

		private void LoadBodyFromReader(MessageReader reader) 
		{
			Encoding bodyEncoding = this.BodyEncoding;

			m_bodyStream.SetLength(0);
			StreamDecoder bodyDecoder = new StreamDecoder(m_bodyStream, bodyEncoding, this.Encoding);
			string nextLine;
			int demoCount = 0;
			// The limit is larger for attachments and inline parts than for body text.
			int demoCountMax = (m_isAttachment || m_isInline) ? 80000 : 5000;
			bodyDecoder.Reset();
			while(reader.Peek() > -1) 
			{
				nextLine = reader.ReadLine();
				if (m_demoMode) 
				{
					demoCount += nextLine.Length;
					if (demoCount > demoCountMax) 
						break; // Demo mode is limited...
					bodyDecoder.Post(nextLine, reader.LineEnd);
				}
				else 
				{
					bodyDecoder.Post(nextLine, reader.LineEnd);
				}
			}
			bodyDecoder.PostFinalBlock();
			bodyDecoder.Flush();
			
			if (m_demoMode) 
			{
				byte[] buffer;
				if ((""+m_contentType).ToLower(MailUtils.EnglishCulture).IndexOf("html")>0) 
					buffer = bodyEncoding.GetBytes("<br><br><font color=#ff0000><b>devMail.Net Notice:</b> Limited functionality: The rest of the message is cropped.</font>");
				else 
					buffer = bodyEncoding.GetBytes("\r\ndevMail.Net Notice: Limited functionality: The rest of the message is cropped.");
				m_bodyStream.Write(buffer, 0, buffer.Length);
			}
		}
		




		/// <summary>
		/// Downloads the mail body from an HTTP web address in synchronuous mode. Properties
		/// like ExtensionResourceEmbeddingMode can change the way resources (html, etc...) are
		/// merged with the body. This function uses a built-in RemoteDownloadOptions struct that
		/// is created on the fly to specify embedding level
		/// </summary>
		/// <param name="url">Valid http/https URL</param>
		/// <returns>True if the download completed successfully</returns>
		public bool LoadBodyFromURL(string url) 
		{
			return LoadBodyFromURL(new RemoteDownloadOptions(url));
		}


		/// <summary>
		/// Downloads the mail body from an HTTP web address in synchronuous mode. Properties
		/// like ExtensionResourceEmbeddingMode can change the way resources (html, etc...) are
		/// merged with the body. This function uses a built-in RemoteDownloadOptions struct that
		/// is created on the fly to specify embedding level
		/// </summary>
		/// <param name="url">Valid http/https URL</param>
		/// <param name="downloadOptions">RemoteDownloadOptions parameter that gives additional control over the downloading process</param>
		/// <returns>True if the download completed successfully</returns>
		public bool LoadBodyFromURL(string url, RemoteDownloadOptions downloadOptions) 
		{
			try 
			{
				// Null options get defaults for the URL. Passed options have their URL
				// overwritten.
				if (downloadOptions == null) 
					downloadOptions = new RemoteDownloadOptions(url);
				else
					downloadOptions.URL = url;

				return LoadBodyFromURL(downloadOptions);
			}
			catch 
			{
				return false;
			}
		}

		/// <summary>
		/// Downloads the mail body from an HTTP web address 
		/// using a RemoteDownloadOptions struct
		/// </summary>
		/// <param name="downloadOptions">RemoteDownloadOptions parameter that gives additional control over the downloading process</param>
		/// <returns>True if the download completed successfully</returns>
		public bool LoadBodyFromURL(RemoteDownloadOptions downloadOptions) 
		{
			try 
			{
				// Event ...
				RemoteDownloadEventArgs thisEvent;
				{
					if (null !=(thisEvent = downloadOptions.DoOnState(RemoteDownloadState.RequestPrepare, this)))
						if (thisEvent.CancelCurrentOperation || thisEvent.CancelAll  ) 
						{ 
							downloadOptions.WriteLineToLog("Canceled by the user");
							return false; 
						}
				}

				downloadOptions.BoundMailpart = this;

				downloadOptions.CreateRequest();

				// Event ...
				downloadOptions.WriteLineToLog("{0}\tRequest created to {1}", DateTime.Now, downloadOptions.URL);
				{
					if (null !=(thisEvent = downloadOptions.DoOnState(RemoteDownloadState.Connected, this)))
					{
						if (thisEvent.CancelCurrentOperation || thisEvent.CancelAll  ) 
						{ 
							downloadOptions.WriteLineToLog("Canceled by the user");
							return false; 
						}
					}
				}

				bool doProcessRequest;

				// Event ...
				doProcessRequest = true;
				if (null !=(thisEvent = downloadOptions.DoOnState(RemoteDownloadState.Request, this)))
				{
					if (thisEvent.CancelAll) 
					{ 
						downloadOptions.WriteLineToLog("Canceled by the user");
						return false; 
					}
					doProcessRequest = !thisEvent.CancelCurrentOperation;
				}

				if (doProcessRequest) 
				{
					// A charset from the options wins over the part's own charset. The response
					// charset replaces it only when OverrideCharset is set.
					string charset = (downloadOptions.Charset+"").Length > 0 ? downloadOptions.Charset : m_charset;

					string contentType = downloadOptions.WebResponse.Headers["Content-Type"];
					if ((""+contentType).Length > 0)
					{
						MessageHeader h = new MessageHeader(string.Format("Content-Type: {0}", contentType));
						// An explicit content type in the options wins over the one sent by the
						// server.
						if ((""+downloadOptions.ContentType).Length == 0) 
							m_contentType = h.Value;
						else
							m_contentType = downloadOptions.ContentType;

						if ((""+h.Attributes["Charset"]).Length > 0 && downloadOptions.OverrideCharset) 
							charset = h.Attributes["Charset"];
					}

					m_charset = charset;
				
					if (downloadOptions.ResourceEmbeddingMode == ExtResourceEmbeddingMode.UseContentLocation 
						|| downloadOptions.ResourceEmbeddingMode == ExtResourceEmbeddingMode.UseContentIDAndLocation) 
						m_contentLocation = downloadOptions.URL;

					if ((""+downloadOptions.Name).Length > 0)
						m_contentType_Name = downloadOptions.Name;

					if ((""+downloadOptions.ContentID).Length > 0)
						m_contentID = downloadOptions.ContentID;
				}


				// Only HTML bodies are read into text so that scripts and comments can be
				// stripped. Other content is copied as raw bytes.
				if ((""+ContentType).ToLower().IndexOf("text/html") < 0) 
				{ 
					// this is not an html ...
					try 
					{
						downloadOptions.DoOnState(RemoteDownloadState.RequestSuccess, this);
						this.BodyStream.SetLength(0);
						// The copy is bounded by the response Content-Length.
						MailUtils.CopyStream(downloadOptions.WebResponse.GetResponseStream(), this.BodyStream, (int)downloadOptions.WebResponse.ContentLength);
						downloadOptions.DoOnState(RemoteDownloadState.Process, this);
					}
					catch (Exception ex) 
					{
						downloadOptions.ErrorsOccured = true;
						downloadOptions.WriteLineToLog( "ERROR: {0}", ex.Message);
						downloadOptions.DoOnState(RemoteDownloadState.Error, this, ex);
						throw ex;
					}
				}	
				else
				{
					try 
					{
						thisEvent = downloadOptions.DoOnState(RemoteDownloadState.RequestSuccess, this);
						this.BodyStream.SetLength(0);
						MailUtils.CopyStream(downloadOptions.WebResponse.GetResponseStream(), this.BodyStream, (int)downloadOptions.WebResponse.ContentLength);
						// The HTML is kept as text in the options so that the event handlers and
						// the cleanup steps below can edit it before it becomes the body.
						downloadOptions.m_content = this.Body;
						thisEvent = downloadOptions.DoOnState(RemoteDownloadState.Process, this);
					}
					catch(Exception ex) 
					{
						downloadOptions.ErrorsOccured = true;
						downloadOptions.WriteLineToLog( "ERROR: {0}", ex.Message);
						downloadOptions.DoOnState(RemoteDownloadState.Error, this, ex);
						throw ex;
					}
			

					if (downloadOptions.ClearScripts) 
					{
						bool shouldClearScripts = true;			
						if (null !=(thisEvent = downloadOptions.DoOnState(RemoteDownloadState.PreClearScript, this)))
						{
							if (thisEvent.CancelAll) 
							{ 
								downloadOptions.WriteLineToLog("Canceled by the user");
								return false; 
							}
							shouldClearScripts = !thisEvent.CancelCurrentOperation;
						}

						if (shouldClearScripts) 
						{
							for (Match m = Regex.Match(downloadOptions.m_content, @"<scr[iI]pt[^>]*>(.|\n)*?</scr[iI]pt>", RegexOptions.IgnoreCase); m.Success; m = m.NextMatch()) 
							{
								downloadOptions.WriteLineToLog("Cleared a script.");
							}
							// Script blocks are removed non-greedily, so each opening tag pairs
							// with the nearest closing tag.
							downloadOptions.m_content = Regex.Replace(downloadOptions.m_content, @"<scr[iI]pt[^>]*>(.|\n)*?</scr[iI]pt>", string.Empty, RegexOptions.IgnoreCase);
						}
					}

					if (downloadOptions.ClearRemarks) 
					{
						bool shouldClearComments = true;
						if (null !=(thisEvent = downloadOptions.DoOnState(RemoteDownloadState.PreClearComment, this)))
						{
							if (thisEvent.CancelAll) 
							{ 
								downloadOptions.WriteLineToLog("Canceled by the user");
								return false; 
							}
							shouldClearComments = !thisEvent.CancelCurrentOperation;
						}

						if (shouldClearComments) 
						{
							for (Match m = Regex.Match(downloadOptions.m_content, "<!--(.|\n)+?-->", RegexOptions.IgnoreCase); m.Success; m = m.NextMatch()) 
								downloadOptions.WriteLineToLog("Cleared a comment.");
							// Comments are matched non-greedily, so each one ends at its own
							// closing marker.
							downloadOptions.m_content = Regex.Replace(downloadOptions.m_content, @"<!--(.|\n)+?-->", "", RegexOptions.IgnoreCase);
						}
					}

					bool shouldLoadBody = true;
					if (null !=(thisEvent = downloadOptions.DoOnState(RemoteDownloadState.PreLoadBody, this)))
					{
						if (thisEvent.CancelAll) 
						{ 
							downloadOptions.WriteLineToLog("Canceled by the user");
							return false; 
						}
						shouldLoadBody = !thisEvent.CancelCurrentOperation;
					}

					if (shouldLoadBody) 
						this.Body = downloadOptions.m_content;
				}

				// The part is marked as modified even when the body load was skipped, so the
				// headers set above are rebuilt.
				this.Modified = true;
				thisEvent = downloadOptions.DoOnState(RemoteDownloadState.Done, this);
			}
			catch
			{
				// Any failure, including the rethrown download errors, is reported as false rather
				// than thrown.
				return false;
			}
	
			return true;
		}




		/// <summary>
		/// Called before the headers of the mail part are read ...
		/// Not used at this time, but will be used for future IMAP-Only operations...
		/// </summary>
		protected virtual bool  EnsureHeaderDownloaded()
		{
			return true;
		}
		/// <summary>
		/// Called before the body of the mail part has been read ...
		/// Not used at this time, but will be used for future IMAP-Only operations...
		/// </summary>
		protected virtual bool EnsureMessageDownloaded()
		{
			return true;
		}

		internal string ReplaceTags(string input)
		{
			// Nothing is replaced unless a row is set and the text holds a prefix followed later
			// by a suffix. This avoids building one regex per column on every line.
			if (m_currentRow != null && input != null && input.Length > 0) 
			{
				int prefixIndx =  input.IndexOf(m_tagPrefix);
				int prefixSpot = prefixIndx;
				if (prefixIndx >= 0 && input.Length > (prefixSpot + m_tagPrefix.Length)) 
				{
					int suffixIndx = input.IndexOf(m_tagSuffix, (prefixSpot + m_tagPrefix.Length));
					if (suffixIndx >= 0)
					{
						string pattern;
						string format;
						DataColumnCollection cols = m_currentRow.Table.Columns;
						foreach (DataColumn c in cols) 
						{
							// The pattern allows whitespace around the column name inside the tag.
							// With the default "%%", both "%%name%%" and "%% name %%" match.
							pattern = string.Format("{0}\\s*{1}\\s*{2}", m_tagPrefix, MailUtils.RegexCIPattern(c.ColumnName), m_tagSuffix);
							// A "Format" extended property on a column is used as a string.Format
							// pattern for its value, for example "{0:d}".
							format = (string)c.ExtendedProperties["Format"];
							for (Match m = Regex.Match(input, pattern, RegexOptions.Compiled); m.Success; m = m.NextMatch()) 
							{
								if (format == null || format == "")
									input = input.Replace(m.Value, m_currentRow[c].ToString());
								else
									input = input.Replace(m.Value, string.Format(format, m_currentRow[c]));
							}
						}
					}
				}
			}
			return input;
		}

		#region Xml Serialization...



		/// <summary>
		/// Serialize the raw email into a proper xml stream (content-type, body, parts) ...
		/// </summary>
		/// <param name="xmlWriter">The binded xml writer used to convert the raw mime to xml-mime</param>
		/// <param name="addMimeTag">Informs the function to (or not to) add the "MIME" handle for sub-level xmlization</param>
		protected virtual void SerializeAsXML(XmlTextWriter xmlWriter, bool addMimeTag)
		{
			if (addMimeTag) 
				xmlWriter.WriteStartElement("MIME");
			
			// Headers are rebuilt in XML mode, so names and descriptions are written raw rather
			// than as encoded words.
			this.ReConstructHeaders(true);
			m_headers.SerializeAsXml(xmlWriter);


			StringWriter bodyWriter = new StringWriter();
			WriteBodyTo(bodyWriter);

			xmlWriter.WriteStartElement("mime:BODY");
			// An application setting chooses between an element and CDATA for the body.
			if (("" + System.Configuration.ConfigurationSettings.AppSettings["jallaTia.Net.Mail\\XMTP\\BodyIn"]).ToLower() == "body-content")
			{
				xmlWriter.WriteElementString("Body-Content", bodyWriter.GetStringBuilder().ToString());
			}
			else
			{
				// Each "]]>" is altered before it is written, because that sequence would end the
				// CDATA section early.
				xmlWriter.WriteCData(bodyWriter.GetStringBuilder().ToString().Replace("]]>", "]_]>"));
			}
			xmlWriter.WriteWhitespace("\r\n");

			if (m_subParts.Count > 0)
			{
				xmlWriter.WriteStartElement("Parts");
				for (int i = 0; i < m_subParts.Count; i++) 
					if (m_subParts[i] != null)
						m_subParts[i].SerializeAsXML(xmlWriter, true);
				xmlWriter.WriteEndElement();
			}
			
			xmlWriter.WriteEndElement();

			if (addMimeTag)
				xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Converts a (safe) self-contained mime piece to xml-format
		/// </summary>
		/// <returns>The xml-version of the mime message ... as defined in the beta implementation...</returns>
		public string GetXML() 
		{
			StringWriter sw = new StringWriter();
			XmlTextWriter xw = new XmlTextWriter(sw);
			xw.Formatting = Formatting.Indented;
			SerializeAsXML(xw, true);
			xw.Close();
			return sw.GetStringBuilder().ToString();
		}


		/// <summary>
		/// Stores the XML into a stream ...
		/// </summary>
		/// <param name="stream">The stream to write the xml to</param>
		public void SaveXml(Stream stream) 
		{
			XmlTextWriter xw = new XmlTextWriter(stream, System.Text.Encoding.UTF8);
			xw.Formatting = Formatting.Indented;
			SerializeAsXML(xw, true);
			xw.Flush();
		}
		/// <summary>
		/// Stores the xml-formatted mime into a file
		/// </summary>
		/// <param name="fileName">The fileName String fileName value</param>
		public void SaveXml(string fileName)
		{
			FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
			SaveXml(fs);
			fs.Close();
		}


		/// <summary>
		/// Loads a self-contained mime piece from an xml-mime file format (beta implementation)
		/// </summary>
		/// <param name="xml">An xml value that is used to load the message up</param>
		public void SetXML(string xml) 
		{			
			XmlDocument x = new XmlDocument();
			// With no resolver, external entities and DTDs in the input are not fetched while
			// loading.
			x.XmlResolver = null;
			x.LoadXml(xml);

			XmlElement n;
			// Only a root element named "MIME" is accepted. Any other root throws.
			if ((n = x["MIME"]) != null)
			{
				DeSerializeXml(n);
			}
			else 
			{
				throw new Exception("Unrecognized XML Message format.");
			}
		}

		/// <summary>
		/// Loads XML file from a Stream ...
		/// </summary>
		/// <param name="stream">The stream to read the xml mimepiece from</param>
		public void LoadXml(Stream stream) 
		{
			XmlDocument x = new XmlDocument();
			x.XmlResolver = null;
			x.Load(stream);
			XmlElement n;
			if ((n = x["MIME"]) != null)
			{
				DeSerializeXml(n);
				return;
			}
			else 
			{
				throw new Exception("Unrecognized XML Message format.");
			}
		}
		/// <summary>
		/// Loads the Xml into this MailPart from a file
		/// </summary>
		/// <param name="fileName">The xml file fileName that holds the data</param>
		public void LoadXml(string fileName)
		{
			
			FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			LoadXml(fs);
			fs.Close();
		}

		
		/// <summary>
		/// Loads the Xml portion of a SMTP DATA-BODY or POP3 RETR-OK ...
		/// </summary>
		/// <param name="xMime">A valid MIME part object that contains XML node childs</param>
		public void LoadXml(XmlElement xMime)
		{
			DeSerializeXml(xMime);
		}


		#endregion
	}
}
