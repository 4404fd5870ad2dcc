using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Data;
using System.Xml;
using System.Text.RegularExpressions;
using jallaTia.Net.Mail.Codecs;
using jallaTia.Net.Mail.IO;
using jallaTia.Net.Mail.Utils;

namespace jallaTia.Net.Mail
{
	/// <summary>
	/// Describes a mail message.
	/// </summary>
	[Serializable]
	[LicenseProvider(typeof(DevMailLicenseProvider))]
    public class MailMessage : MailPart, ICloneable
	{
		/// <summary>
		/// The host name is read once when the type loads. It is the domain part of generated
		/// Message-Id values.
		/// </summary>
		internal static string m_hostname = Dns.GetHostName();
		private static MimeEncoding m_subjectEncoding = MimeEncoding.QuotedPrintable;

		#region Protected fields
		internal AttachmentCollection m_attachments = null;
		internal AttachmentCollection m_inlineAttachments = null;
		internal MailPartCollection m_displayableParts = null;
		internal MailPart m_htmlMessage = null;
		internal MailPart m_plainMessage = null;
		internal string m_serverID = null;
		#endregion

		#region Private fields
		[NonSerialized]
		private POP3 m_pop3 = null;
		private MessageFormat m_messageFormat = MessageFormat.Automatic;
        
		private string m_subject = null;
		private string m_date = null;
		private string m_organization = null;
		private string m_messageID = null;

		internal Address m_from = null;
		internal Address m_replyTo = null;
		internal Address m_returnPath = null;
		internal Address m_dispositionNotificationTo = null;
		internal AddressCollection m_to = null;
		internal AddressCollection m_cc = null;
		internal AddressCollection m_bcc = null;

        /// <summary>
        /// Defaults to 1. The POP3 constructor overwrites this with the server index.
        /// </summary>
        internal int m_serverIndex = 1;
		internal int m_messageSize = 0;

        internal bool m_pop3MessageDeleted = false;
        internal bool m_pop3MessageInitiated = false;
        private MessagePriority m_priority = MessagePriority.None;
        private MessagePriorityUsage m_priorityUsage = MessagePriorityUsage.Priority | MessagePriorityUsage.XPriority;

		[NonSerialized]
		private SMTP m_SMTPServer = null;
		#endregion

		internal bool m_supressRestructure = false;

		/// <summary>
		/// Constructs a new <see cref="MailMessage"/> instance.
		/// </summary>
		public MailMessage()
		{
			Initialize();
		}

		internal MailMessage(POP3 pop3, int pop3MessageIndex) : this()
		{
			m_pop3 = pop3;
			m_serverIndex = pop3MessageIndex;
		}

		#region Public properties

		/// <summary>
		/// Gets or sets the default message subject encoding.
		/// </summary>
		public static MimeEncoding SubjectEncoding
		{
			get { return m_subjectEncoding; }
			set { m_subjectEncoding = value; }
		}

		/// <summary>
		/// Gets or sets the message index at POP3 server. If value
		/// is 0 then message was not loaded from POP3.
		/// </summary>
		public int POP3MessageIndex
		{
			get {
					return m_serverIndex;
				}
			set {
					m_serverIndex = value;
				}
		}

		/// <summary>
		/// Gets a boolean value that indicates whether 
		/// message was deleted at the server.
		/// </summary>
		public bool POP3MessageDeleted
		{
			get {
					return m_pop3MessageDeleted;
				}
		}

		/// <summary>
		/// Gets the server ID of the message. This method
		/// forces to get the server ID even if the message
		/// header was not downloaded yet.
		/// </summary>
		public string POP3MessageID
		{
			get {
					// Ensure the message header was downloaded
					EnsurePOP3MessageInitiated();
					return m_serverID;
				}
			set {
					m_serverID = value;
				}
		}

		/// <summary>
		/// Gets the total message size. If the message is on POP3 server
		/// then message header is downloaded if necessary.
		/// </summary>
		public int MessageSize
		{
			get {
					if(m_pop3 != null)
					{
						// Try to get the message size from POP3 server
						EnsurePOP3MessageInitiated();
						return m_messageSize;
					}

					// Outside POP3, the size is the length of the current MIME stream, which may
					// be stale until the stream is rebuilt.
					return (int)m_mimeStream.Length;
				}
		}

		/// <summary>
		/// Gets or sets the organization value.
		/// </summary>
		[Category("Mime Related")]
		public string Organization
		{
			get {
					// Ensure the message header was downloaded
					EnsureHeaderDownloaded();
					return m_organization;
				}
			set {
					m_organization = value; 
					m_modified = true;
				}
		}

		/// <summary>
		/// Gets or sets the message ID. If this property is set to null
		/// then value is generated internally.
		/// </summary>
		[Category("Mime Related")]
		public string MessageID
		{
			get {
					// Ensure the message header was downloaded
					EnsureHeaderDownloaded();
					return m_messageID; 
				}
			set {
					m_messageID = value; 
					m_modified = true;
				}
		}

		/// <summary>
		/// Gets or sets the subject.
		/// </summary>
		[Category("Mime Related")]
		public string Subject
		{
			get {
					// Ensure the message header was downloaded
					EnsureHeaderDownloaded();
					return m_subject;
				}
			set {
					m_subject = value; 
					m_modified = true;
				}
		}

		/// <summary>
		/// Gets or sets the message sender. If this property is set to null
		/// then new instance of <see cref="Address"/> is created.
		/// </summary>
		[Category("Mime Related")]
		public Address From
		{
			get {
					// Ensure the message header was downloaded
					EnsureHeaderDownloaded();
					return m_from; 
				}
			set {
					m_modified = true;
					if(value == null)
						m_from = new Address();
					else
						m_from = value;
				}
		}

		/// <summary>
		/// Gets or sets the reply-to address. If this property is set to null
		/// then new instance of <see cref="Address"/> is created.
		/// </summary>
		[Category("Mime Related")]
		public Address ReplyTo
		{
			get {
					// Ensure the message header was downloaded
					EnsureHeaderDownloaded();
					return m_replyTo;
				}
			set {
					m_modified = true;
					if(value == null)
						m_replyTo = new Address();
					else
						m_replyTo = value;
				}
		}

		/// <summary>
		/// Gets or sets the return-path address. If this property is set to null
		/// then new instance of <see cref="Address"/> is created.
		/// </summary>
		[Category("Mime Related")]
		public Address ReturnPath
		{
			get {
					EnsureHeaderDownloaded();
					return m_returnPath;
				}
			set {
					if(value == null)
						m_returnPath = new Address();
					else
						m_returnPath = value;
				}
		}

		/// <summary>
		/// Gets or sets the read-receipt address. If this property is set to null
		/// then new instance of <see cref="Address"/> is created.
		/// </summary>
		[Category("Mime Related")]
		public Address ReadReceiptTo
		{
			get {
					EnsureHeaderDownloaded();
					return m_dispositionNotificationTo;
				}
			set {
					if(value == null)
						m_dispositionNotificationTo = new Address();
					else
						m_dispositionNotificationTo = value;
					m_modified = true;
				}
		}

		/// <summary>
		/// Gets the collection of "To" receivers.
		/// </summary>
		[Category("Mime Related")]
		public AddressCollection To
		{
			get {
					// Ensure the message header was downloaded
					EnsureHeaderDownloaded();
					return m_to;
				}
		}

		/// <summary>
		/// Gets the collection of "Cc" receivers.
		/// </summary>
		[Category("Mime Related")]
		public AddressCollection Cc
		{
			get {
					// Ensure the message header was downloaded
					EnsureHeaderDownloaded();
					return m_cc;
				}
		}

		/// <summary>
		/// Gets the collection of "Bcc" receivers.
		/// </summary>
		[Category("Mime Related")]
		public AddressCollection Bcc
		{
			get {
					return m_bcc;
				}
		}

		/// <summary>
		/// Gets or sets the message date.
		/// </summary>
		[Category("Mime Related")]
		public string Date
		{
			get {
					EnsureHeaderDownloaded();
					return m_date;
				}
			set {
					m_date = value; 
					m_modified = true;
				}
		}

        /// <summary>
        /// Gets or sets the message date and time in the local time format. 
        /// If the message date is not valid then DateTime.MinDate value is returned.
        /// </summary>
        [Category("Mime Related")]
        public DateTime MessageDateTime
        {
            get 
            {
                try
                {
                    return MailUtils.ParseMimeDateTime(Date);
                }
                catch
                {
                    return DateTime.MinValue;
                }
            }
            set
            {
                // The date is stored as UTC in RFC 1123 form, whatever the kind of the DateTime
                // passed in.
                Date = value.ToUniversalTime().ToString("r");
            }
        }

        /// <summary>
        /// Gets or sets the message priority.
        /// </summary>
        [Category("Mime Related")]
        public MessagePriority Priority
        {
            get 
            {
                // Ensure the message header was downloaded
                EnsureHeaderDownloaded();
                return m_priority;
            }
            set
            {
                m_priority = value;
                m_modified = true;
            }
        }
        
        /// <summary>
        /// Gets or sets the usage of priority fields in the message header.
        /// </summary>
        public MessagePriorityUsage PriorityUsage
        {
            get
            {
                return m_priorityUsage;
            }
            set
            {
                m_priorityUsage = value;
            }
        }

        /// <summary>
        /// Gets the collection of attachments. 
        /// </summary>
        public AttachmentCollection Attachments
        {
			get {
					// Ensure the message header was downloaded
					EnsureMessageDownloaded();
					return m_attachments; 
                }
        }

		/// <summary>
		/// Gets the collection of inline attachments.
		/// </summary>
		public AttachmentCollection InlineAttachments
		{
			get {
					// Ensure the message header was downloaded
					EnsureMessageDownloaded();
					return m_inlineAttachments; 
				}
        }
        
        /// <summary>
        /// Gets a boolean value that indicates whether the message has attachments or not.
        /// </summary>
        public bool HasAttachments
        {
            get 
            {
                // Preserve downloading message just for HasAttachments
				if(m_pop3 != null && !m_messageDownloaded)
				{
					// Just ensure the header is downloaded
					EnsureHeaderDownloaded();
					return (m_contentType + "").ToLower(MailUtils.EnglishCulture).IndexOf("multipart/mixed") >= 0;
				}

                return m_attachments.Count > 0 || m_inlineAttachments.Count > 0;
            }
        }
        
		/// <summary>
		/// Gets the object that represents the HTML message.
		/// </summary>
        public MailPart HTMLMessage
        {
			get {
					// Ensure the message header was downloaded
					EnsureMessageDownloaded();

					if (m_htmlMessage == null)
						return m_htmlMessage = CreateHTMLPart();
					else
						return m_htmlMessage;
                }
        }

		/// <summary>
		/// Gets the object that represents the plain text message.
		/// </summary>
        public MailPart PlainMessage
        {
			get {
					// Ensure the message header was downloaded
					EnsureMessageDownloaded();
					if (m_plainMessage == null)
						return m_plainMessage = CreatePlainPart();
					else
						return m_plainMessage;
                }
		}

		/// <summary>
		/// Gets the HTML text.
		/// </summary>
		[Browsable(false)]
		public string AsHTML
		{
			get {

					// Ensure the message header was downloaded
					EnsureMessageDownloaded();

					// HTML is preferred. Plain text is wrapped in a pre element with line breaks
					// turned into br tags. With neither body it returns "".
					if(m_htmlMessage != null && m_htmlMessage.BodySize > 0)
						return m_htmlMessage.Body;

					if(m_plainMessage != null && m_plainMessage.BodySize > 0)
						return "<pre>" + m_plainMessage.GetBodyWithBR() + "</pre>";

					return "";
				}
		}
        
		/// <summary>
		/// Gets or sets a boolean value that indicates whether the message was modified.
		/// </summary>
        public override bool Modified 
        {
            get
            {
                return IsModified();
            }
            
			set
			{
				SetModified(value);
			}
        }         

		/// <summary>
		/// Gets or sets the message type. If the message type is automatic then message
		/// type is resolved according to what alternatives are presented.
		/// </summary>
        public MessageFormat MessageType
        {
            get 
            {
                return m_messageFormat;
            }
            set
            {
                m_messageFormat = value;
            }
        }

		/// <summary>
		/// Gets or sets the message source.
		/// </summary>
        [Browsable(false)]
        public string MessageSource
        {
			get {	return MimeSource; }
			set	{	MimeSource = value; }
        }

		/// <summary>
		/// Gets or sets the tag prefix.
		/// </summary>
		public string TagPrefix
		{
			get {
					return m_tagPrefix;
				}
			set {
					m_tagPrefix = value;
				}
		}

		/// <summary>
		/// Gets or sets the tag suffix.
		/// </summary>
		public string TagSuffix
		{
			get {
					return m_tagSuffix;
				}
			set {
					m_tagSuffix = value;
				}
		}

		/// <summary>
		/// Gets or sets the SMTP Server instance. If this property is not
		/// specified then new SMTP instance is created during the use.
		/// </summary>
		public SMTP SMTPServer
		{
			get {
					if(m_SMTPServer == null)
						return m_SMTPServer = new SMTP();
					
					return m_SMTPServer;
				}
			set {
					m_SMTPServer = value;
				}
		}

		/// <summary>
		/// Gets the machine specific code that can be also used when receiving licenses. 
		/// </summary>
		public string MachineCode
		{
			get {
					return m_license.MachineCode;
				}
		}
        
		/// <summary>
		/// Gets a boolean value that indicates that the component is in the demo mode.
		/// </summary>
        public bool DemoMode
        {
            get 
            {
                return m_license.DemoMode;
            }
        }
        
        /// <summary>
        /// Gets the component license level.
        /// </summary>
        public int LicenseMode
        {
            get 
            {
                return m_license.LicenceMode;
            }
        }
        
		/// <summary>
		/// Gets all body parts resolved so far. If numbering of parts was
		/// not assigned yet then it will assign the number for the message.
		/// </summary>
		public MailPartCollection AllParts
        {
            get
            {
				// Ensure the message is downloaded before any traverse
				EnsureMessageDownloaded();

				MailPartCollection items = new MailPartCollection();
				FlatOutSubParts(items);
				return items;
            }
        }

		/// <summary>
		/// Gets all displayable body parts. Displayable body parts are those that
		/// do not contain "Content-Disposition: attachment" or those that has attachment
		/// or have both key and value (but not both strings empty) set.
		/// </summary>
		public MailPartCollection DisplayableParts
		{
            get
            {
				// Ensure the message is downloaded before any traverse
				EnsureMessageDownloaded();

				return m_displayableParts;
            }
		}
		#endregion

		private void Initialize()
		{
			m_attachments = new AttachmentCollection();
			m_inlineAttachments = new AttachmentCollection();
			m_displayableParts = new MailPartCollection();
			m_from = new Address("", "");
			m_replyTo = new Address("", "");
			m_returnPath = new Address("", "");
			m_dispositionNotificationTo = new Address("", "");
			m_to = new AddressCollection();
			m_cc = new AddressCollection();
			m_bcc = new AddressCollection();
		}

		private MailPart CreatePlainPart()
		{
			MailPart newPart  = new MailPart(this, this);
			newPart.m_contentType = "text/plain";
			newPart.m_charset = m_charset;
			newPart.Encoding = MimeEncoding.QuotedPrintable;
			newPart.Modified = false;
			return newPart;
		}

		private MailPart CreateHTMLPart()
		{
			MailPart newPart  = new MailPart(this, this);
			newPart.m_contentType = "text/html";
			newPart.m_charset = m_charset;
			newPart.Encoding = MimeEncoding.QuotedPrintable;
			newPart.Modified = false;
			return newPart;
		}

		/// <summary>
		/// Return modified state.
		/// </summary>
		/// <returns></returns>
		protected override bool IsModified()
		{
			if(m_modified)
				return true;
			if(m_from.Modified)
				return true;
			if(m_replyTo.Modified)
				return true;
			if(m_returnPath.Modified)
				return true;
			if(m_to.Modified)
				return true;
			if(m_cc.Modified)
				return true;
			if(m_bcc.Modified)
				return true;
			if(m_plainMessage != null && m_plainMessage.Modified)
				return true;
			if(m_htmlMessage != null && m_htmlMessage.Modified)
				return true;
			return base.IsModified();
		}

		/// <summary>
		/// Sets the modified state.
		/// </summary>
		/// <returns></returns>
		protected override void SetModified(bool value)
		{
			m_modified = value;
			m_from.Modified = value;
			m_replyTo.Modified = value;
			m_returnPath.Modified = value;
			m_to.Modified = value;
			m_cc.Modified = value;
			m_bcc.Modified = value;
			if(m_plainMessage != null)
				m_plainMessage.Modified = value;
			if(m_htmlMessage != null)
				m_htmlMessage.Modified = value; 
			base.SetModified(value);
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Creates a identical cloned copy of this message.
		/// </summary>
		/// <returns>Cloned copy.</returns>
		public MailMessage Clone()
		{
			MailMessage cloneCopy = new MailMessage();
			CloneTo(cloneCopy);
			return cloneCopy;
		}

		/// <summary>
		/// Overrides base object method.
		/// </summary>
		/// <param name="cloneCopy">Destination copy.</param>
		protected internal void CloneTo(MailMessage cloneCopy)
		{
			base.CloneTo(cloneCopy);

			cloneCopy.m_from = m_from.Clone();
			cloneCopy.m_replyTo = m_replyTo.Clone();
			cloneCopy.m_returnPath = m_returnPath.Clone();
			cloneCopy.m_to = m_to.Clone();
			cloneCopy.m_cc = m_cc.Clone();
			cloneCopy.m_bcc = m_bcc.Clone();
			cloneCopy.m_plainMessage = m_plainMessage == null ? null : m_plainMessage.Clone();
			cloneCopy.m_htmlMessage = m_htmlMessage == null ? null : m_htmlMessage.Clone();
			cloneCopy.m_attachments = m_attachments.Clone();
			cloneCopy.m_inlineAttachments = m_inlineAttachments.Clone();
			cloneCopy.m_subject = m_subject;
			cloneCopy.m_date = m_date;
			cloneCopy.m_organization = m_organization;
			cloneCopy.m_messageID = m_messageID;
            cloneCopy.m_priority = m_priority;
            cloneCopy.m_priorityUsage = m_priorityUsage;
			cloneCopy.m_messageFormat = m_messageFormat;
			cloneCopy.m_serverID = m_serverID;
			cloneCopy.m_serverIndex = m_serverIndex;
		}


		/// <summary>
		/// Resolves MIME stream.
		/// </summary>
        public void ParseMessage()
        {
            // The order matters. The MIME tree has to be parsed before the well-known parts can be
            // picked out, and the charset is taken from inner parts before the headers are decoded
            // with it. The modified flags are cleared last, so that a freshly loaded message does
            // not count as changed.
            ParseMimeStream(true);
            
            // Extract wellknown parts according to ContentType header's value
            ExtractWellknownParts();

			// Message is completely ready and available now at this moment

			// Try to parse message headers
			if(CheckCharset())
				ParseHeaders(false);

			// Clean modified flags
			Modified = false;
        }

		/// <summary>
		/// Extracts wellknown parts identified by content type header field.
		/// </summary>
        private void ExtractWellknownParts()
        {
            // clear wellknown content
            m_plainMessage = null;
            m_htmlMessage = null;
            m_attachments.Clear();
            m_inlineAttachments.Clear();
			ArrayList displayableParts = new ArrayList();

			// Keep in mind following example for better understanding
			//multipart/mixed (base)
			// ->multipart/related
			//      ->multipart/alternative
			//      ->image/jpeg : name="Outlook-Logo.jpg"
			// ->application/msword : name="Brochure.doc"


			// Analyze every sub-message
			ArrayList attachments = new ArrayList();
			ArrayList inlineAttachments = new ArrayList();
			
			// Try to resolve all displayable mime parts
			AnalyseStructure(displayableParts, attachments, inlineAttachments, m_contentTypePreference);

			// Add all three collections to the mail message
			for(int i = 0; i < inlineAttachments.Count; i++) 
				m_inlineAttachments.Add(new Attachment((MailPart)inlineAttachments[i]));
			
			for(int i = 0; i < attachments.Count; i++) 
				m_attachments.Add(new Attachment((MailPart)attachments[i]));
			
			for(int i = 0; i < displayableParts.Count; i++) 
				m_displayableParts.Add((MailPart)displayableParts[i]);
			
			// Cleanups
			displayableParts.Clear();
			attachments.Clear();
			inlineAttachments.Clear();
            
			// plain text message
			AnalyseStructure(displayableParts, attachments, inlineAttachments,
				"multipart/related", "text/plain", "multipart"
				);

			foreach(MailPart part in displayableParts)
				if(part.lowContentType == "text/plain")
				{
					m_plainMessage = part;
					break;
				}
			// If no part is explicitly text/plain, the first part without any content type is
			// taken as the plain body, because an untyped part is read as plain text.
			if(m_plainMessage == null)
				foreach(MailPart part in displayableParts)
					if(part.lowContentType.Length == 0) // unspecified part type
					{
						m_plainMessage = part;
						break;
					}
                            
			// Cleanups
			displayableParts.Clear();
			attachments.Clear();
			inlineAttachments.Clear();

			// html text message
			AnalyseStructure(displayableParts, attachments, inlineAttachments,
				"multipart/related", "text/html", "multipart"
				);

			foreach(MailPart part in displayableParts)
				if(part.lowContentType == "text/html")
				{
					m_htmlMessage = part;
					break;
				}

			// if it is an internal format, instantiate plain part, copy fields and delete useless field data
			if(m_plainMessage is MailMessage)
			{
				MailPart oldPart = m_plainMessage;
				m_plainMessage = (MailPart)CreatePlainPart();
				CopyMimeFields(oldPart, m_plainMessage);
				oldPart.m_bodyStream.Seek(0, SeekOrigin.Begin);
				m_plainMessage.BodyStream = oldPart.m_bodyStream;
			}

			// if it is an internal format, instantiate html part, copy fields and delete useless field data
			if(m_htmlMessage is MailMessage)
			{
				MailPart oldPart = m_htmlMessage;
				m_htmlMessage = (MailPart)CreateHTMLPart();
				CopyMimeFields(oldPart, m_htmlMessage);
				oldPart.m_bodyStream.Seek(0, SeekOrigin.Begin);
				m_htmlMessage.BodyStream = oldPart.m_bodyStream;
			}
        }

		/// <summary>
		/// Enhanced base class method.
		/// Resolves the headers and substitutes character encoding.
		/// Applies character set resolved from the MIME header.
		/// </summary>
        public override void ParseHeaders()
        {
			ParseHeaders(true);
		}

		internal void ParseHeaders(bool parseBase)
		{
			// First parse base class data
			if(parseBase)
				base.ParseHeaders();



			// Get resolved header character set
			string charset = m_charset;

			// Decode subject
			m_subject = WordCodec.DecodeLine("" + m_headers.ContentOf("Subject"), ref charset);

			// Substitute empty charset in the message
			if(String.Empty + m_charset == String.Empty)
			{
				// Use valid charset we found in the header
				if(String.Empty + charset != String.Empty)
					m_charset = charset;
				// Use default Windows setting
				else
					charset = System.Text.Encoding.Default.BodyName;
			}

			m_organization = WordCodec.DecodeLine("" + m_headers.ValueOf("Organization"), ref charset);
			m_date = "" + m_headers.ContentOf("Date");
			// The Message-Id is stored without its angle brackets and spaces. ReConstructHeaders
			// adds the brackets back, except when serializing to XML.
			m_messageID = ("" + m_headers.ValueOf("Message-Id")).Trim(new char[] {'<', '>', ' '});

			m_from.Charset = charset; m_from.Parse(m_headers.ContentOf("From"));
			m_replyTo.Charset = charset; m_replyTo.Parse(m_headers.ContentOf("Reply-To"));
			m_returnPath.Charset = charset; m_returnPath.Parse(m_headers.ContentOf("Return-Path"));
			m_to.Parse(m_headers.ContentOf("To"), charset);
			m_cc.Parse(m_headers.ContentOf("Cc"), charset);
			m_bcc.Parse(m_headers.ContentOf("Bcc"), charset);
			m_dispositionNotificationTo.Charset = charset; m_dispositionNotificationTo.Parse(m_headers.ContentOf("Disposition-Notification-To"));

            // Extract priority
            ExtractPriority();
		}

        /// <summary>
        /// Priority headers are read in this order: Priority, then X-Priority, then
        /// X-MSMail-Priority. A header found later overwrites the priority set by an earlier one.
        /// m_priorityUsage records which headers were present, so the same set is written back out.
        /// </summary>
        private void ExtractPriority()
        {
            m_priority = MessagePriority.None;
            m_priorityUsage = 0;

            string prop = ("" + m_headers.ValueOf("Priority")).ToLower(MailUtils.EnglishCulture);
            if (("" + prop).Length > 0)
            {
                m_priorityUsage |= MessagePriorityUsage.Priority;
                // The check for "non-urgent" has to come before the check for "urgent", because
                // "non-urgent" contains "urgent" and would otherwise be read as High.
                if (prop.IndexOf("non-urgent") >= 0)
                    m_priority = MessagePriority.Low;
                else if (prop.IndexOf("normal") >= 0)
                    m_priority = MessagePriority.Normal;
                else if (prop.IndexOf("urgent") >= 0)
                    m_priority = MessagePriority.High;
            }

            prop = ("" + m_headers.ValueOf("X-Priority")).ToLower(MailUtils.EnglishCulture);
            if (("" + prop).Length > 0)
            {
                m_priorityUsage |= MessagePriorityUsage.XPriority;
                // X-Priority is matched by digit: 1–2 means High, 3 means Normal, and 4–7 means
                // Low. For example, "2 (High)" gives High. A value that contains several digits is
                // decided by the first rule in this order that matches.
                if (prop.IndexOfAny(new char[] { '1', '2' }) >= 0)
                    m_priority = MessagePriority.High;
                else if (prop.IndexOfAny(new char[] { '3' }) >= 0)
                    m_priority = MessagePriority.Normal;
                else if (prop.IndexOfAny(new char[] { '4', '5', '6', '7' }) >= 0)
                    m_priority = MessagePriority.Low;
            }

            prop = ("" + m_headers.ValueOf("X-MSMail-Priority")).ToLower(MailUtils.EnglishCulture);
            if (("" + prop).Length > 0)
            {
                m_priorityUsage |= MessagePriorityUsage.XMSMailPriority;
                if (prop.IndexOf("low") >= 0)
                    m_priority = MessagePriority.Low;
                else if (prop.IndexOf("normal") >= 0)
                    m_priority = MessagePriority.Normal;
                else if (prop.IndexOf("high") >= 0)
                    m_priority = MessagePriority.High;
            }
        }

		/// <summary>
		/// This returns true only when the message had no charset and one was found on some
		/// sub-part. In that case it copies the charset of the first such part, in flattened order.
		/// </summary>
		private bool CheckCharset()
		{
			if(m_charset == null || m_charset.Length == 0)
			{
				// Check whether the charset was not retrieved somewhere from inner parts
				MailPartCollection checkCharsetParts = new MailPartCollection();
				FlatOutSubParts(checkCharsetParts);
				for(int i = 0; i < checkCharsetParts.Count; i++) 
					if(checkCharsetParts[i].m_charset != null && checkCharsetParts[i].m_charset.Length > 0)
					{
						m_charset = checkCharsetParts[i].m_charset;
						return true;
					}
			}			
			return false;
		}

        /// <summary>
        /// Rebuilds the sub-part tree from the plain, HTML, attachment and inline collections
        /// before the stream is written. A single pending suppression flag skips exactly one call
        /// and is then cleared, so a caller that sets m_supressRestructure affects only the next
        /// build. Only MessageFormat.Automatic restructures; any other format leaves the current
        /// tree untouched.
        /// </summary>
        internal void ReStructureMessage()
        {
			if(m_supressRestructure)
			{
				m_supressRestructure = false;
				return;
			}
			m_supressRestructure = false;

			if(m_messageFormat == MessageFormat.Automatic)
			{
				// Identify what alternatives we have
				bool hasHTML = m_htmlMessage != null && m_htmlMessage.BodySize > 0;
				bool hasPlain = m_plainMessage != null && m_plainMessage.BodySize > 0;
				bool hasAttach = m_attachments.Count > 0;
				bool hasInlines = m_inlineAttachments.Count > 0;

				// One GUID is shared by every boundary made in this pass; the "0000_", "0001_" and
				// "0002_" prefixes keep the nesting levels apart, so an outer and an inner
				// boundary never collide.
				string boundaryID = Guid.NewGuid().ToString();

				// A body set directly on the message, with no separate plain part, is moved into a
				// new plain part. This only happens when the content type is empty or text/plain,
				// so a binary single-part body is never relabelled as text.
				if(!hasPlain && this.BodySize > 0)
				{
					// Create new plain part if body's MIME info type allows it
					if(lowContentType.Length == 0 || lowContentType.IndexOf("text/plain") >= 0)
					{
						m_plainMessage = CreatePlainPart();
						CopyMimeFields(this, m_plainMessage);
						m_plainMessage.m_contentType = "text/plain";
                        // The shared body stream is rewound before it is handed over; without the
                        // seek the new part would start reading at the old position and could come
                        // out empty.
                        m_bodyStream.Seek(0, SeekOrigin.Begin);
                        m_plainMessage.BodyStream = m_bodyStream;
						hasPlain = true;
					}
				}
				if(!hasHTML && this.BodySize > 0)
					if(lowContentType.IndexOf("text/html") >= 0)
					{
						// Create new html part
						m_htmlMessage = CreateHTMLPart();
						CopyMimeFields(this, m_htmlMessage);
						m_htmlMessage.m_contentType = "text/html";
						m_bodyStream.Seek(0, SeekOrigin.Begin);
						m_htmlMessage.BodyStream = m_bodyStream;
						hasHTML = true;
					}


				// The old tree is discarded here, and every branch below adds parts back in a
				// fixed order. Any branch that adds nothing leaves the message single-part.
				m_subParts.Clear();

				// $ Multipart/mixed (attachments present)
				if(hasAttach)
				{
					// Sub-alternatives
					if(hasHTML)
					{
						// Don't need sub parts here
						m_htmlMessage.m_subParts.Clear();

						// $ Multipart/alternative
						if(hasPlain)
						{
							// Don't need sub parts here
							m_plainMessage.m_subParts.Clear();

							// Plain text comes before HTML inside multipart/alternative because
							// readers show the last alternative they can render. Swapping the two
							// adds would make the plain text the preferred version.
							MailPart alternating = new MailPart(this, this);
							alternating.m_contentType = "multipart/alternative";
							alternating.m_subParts.Add(m_plainMessage);
							alternating.m_subParts.Add(m_htmlMessage);

							// Inlines or not
							if(hasInlines)
							{
								// $ Multipart/related
								MailPart relation = new MailPart(this, this);
								relation.m_contentType = "multipart/related";
								// This Content-Type "type" parameter names the root part of the
								// related group, so it has to match the type of the first sub-part
								// added, which here is the alternative part.
								relation.m_contentType_Type = "multipart/alternative";
								relation.m_mimeBoundary = NextPart + "0001_" + boundaryID;
								relation.m_subParts.Add(alternating);
								alternating.m_ownerPart = relation;
								alternating.m_mimeBoundary = NextPart + "0002_" + boundaryID;
								m_subParts.Add(relation);
								// In demo mode at most 2 of m_inlineAttachments are added. The
								// same bound is used in every attachment loop in this method.
								for(int i = 0; i < (m_demoMode ? Math.Min(2, m_inlineAttachments.Count) : m_inlineAttachments.Count); i++) 
								{
									relation.m_subParts.Add(m_inlineAttachments[i].InnerPart);
									// Each reused part is re-parented to this message and its new
									// container, because a part taken from an attachment
									// collection may still point at the owner it had before the
									// restructure.
									m_inlineAttachments[i].InnerPart.m_ownerMessage = this;
									m_inlineAttachments[i].InnerPart.m_ownerPart = relation;
								}
							}
							else
							{
								alternating.m_mimeBoundary = NextPart + "0001_" + boundaryID;
								m_subParts.Add(alternating);
							}
						}
							// $ Multipart/related
						else if(hasInlines)
						{
							MailPart relationPart = new MailPart(this, this);
							relationPart.m_contentType = "multipart/related";
							relationPart.m_contentType_Type = m_htmlMessage.m_contentType;
							relationPart.m_mimeBoundary = NextPart + "0001_" + boundaryID;
							m_subParts.Add(relationPart);
							relationPart.m_subParts.Add(m_htmlMessage);
							for(int i = 0; i < (m_demoMode ? Math.Min(2, m_inlineAttachments.Count) : m_inlineAttachments.Count); i++) 
							{
								relationPart.m_subParts.Add(m_inlineAttachments[i].InnerPart);
								m_inlineAttachments[i].InnerPart.m_ownerMessage = this;
								m_inlineAttachments[i].InnerPart.m_ownerPart = relationPart;
							}
						}
						else
						{
							// With attachments and HTML but no plain text and no inlines, the HTML
							// part is added as the only body alternative.
							m_subParts.Add(m_htmlMessage);
							// $ Plain text is omitted 
						}
					}
					else
					{
						if(hasPlain)
						{
							// $ Plain text
							m_subParts.Add(m_plainMessage);
						}
						for(int i = 0; i < (m_demoMode ? Math.Min(2, m_inlineAttachments.Count) : m_inlineAttachments.Count); i++) 
						{
							// $ Inlines
							m_subParts.Add(m_inlineAttachments[i].InnerPart);
							m_inlineAttachments[i].InnerPart.m_ownerMessage = this;
							m_inlineAttachments[i].InnerPart.m_ownerPart = this;
							// $ Must be inlined also without related
							m_inlineAttachments[i].InnerPart.m_contentDisposition = "inline";
						}
					}

					// Adjust top message type
					m_contentType = "multipart/mixed";
					m_contentType_Type = null;
					m_contentType_Name = null;
					m_mimeBoundary = NextPart + "0000_" + boundaryID;
					// This preamble text is for readers that do not understand MIME; readers that
					// do understand MIME skip it.
					Body = "This is a multi-part message in MIME format.\r\n";

					// Adding attachments
					for(int i = 0; i < (m_demoMode ? Math.Min(2, m_attachments.Count) : m_attachments.Count); i++) 
					{
						m_subParts.Add(m_attachments[i].InnerPart);
						m_attachments[i].InnerPart.m_ownerMessage = this;
						m_attachments[i].InnerPart.m_ownerPart = this;
					}

				}
				else
					// $ Multipart/alternative (no attachments)
					if(hasHTML)
				{
					// Don't need sub parts here
					m_htmlMessage.m_subParts.Clear();

					if(hasPlain)
					{
						// Don't need sub parts here
						m_plainMessage.m_subParts.Clear();

						// Inlines
						if(hasInlines)
						{
							// No need for sub parts
							m_contentType = "multipart/related";
							m_contentType_Type = "multipart/alternative";
							m_contentType_Name = null;
							m_mimeBoundary = NextPart + "0000_" + boundaryID;
							Body = "This is a multi-part message in MIME format.\r\n";

							MailPart alternating = new MailPart(this, this);
							alternating.m_contentType = "multipart/alternative";
							alternating.m_mimeBoundary = NextPart + "0001_" + boundaryID;
							alternating.SubParts.Add(m_plainMessage);
							alternating.SubParts.Add(m_htmlMessage);
							m_subParts.Add(alternating);

							for(int i = 0; i < (m_demoMode ? Math.Min(2, m_inlineAttachments.Count) : m_inlineAttachments.Count); i++) 
							{
								m_subParts.Add(m_inlineAttachments[i].InnerPart);
								m_inlineAttachments[i].InnerPart.m_ownerMessage = this;
								m_inlineAttachments[i].InnerPart.m_ownerPart = this;
							}
							// This returns early because the related and alternative tree is
							// complete here, and the fall-through code that follows would set a
							// different top-level content type.
							return;
						}

						// No need for sub parts
						m_contentType = "multipart/alternative";
						m_contentType_Name = null;
						m_mimeBoundary = NextPart + "0000_" + boundaryID;
						Body = "This is a multi-part message in MIME format.\r\n";

						m_subParts.Add(m_plainMessage);
						m_subParts.Add(m_htmlMessage);

					}
					else if(hasInlines)
					{
						// No need for sub parts
						m_contentType = "multipart/related";
						m_contentType_Type = m_htmlMessage.m_contentType;
						m_contentType_Name = null;
						m_mimeBoundary = NextPart + "0000_" + boundaryID;
						Body = "This is a multi-part message in MIME format.\r\n";

						m_subParts.Add(m_htmlMessage);
						for(int i = 0; i < (m_demoMode ? Math.Min(2, m_inlineAttachments.Count) : m_inlineAttachments.Count); i++) 
						{
							m_subParts.Add(m_inlineAttachments[i].InnerPart);
							m_inlineAttachments[i].InnerPart.m_ownerMessage = this;
							m_inlineAttachments[i].InnerPart.m_ownerPart = this;
						}

					}
					else
					{
						// Copy HTML part
						CopyMimeFields(m_htmlMessage, this);
						m_htmlMessage.m_bodyStream.Seek(0, SeekOrigin.Begin);
						this.BodyStream = m_htmlMessage.m_bodyStream;
					}
				} // $ Multipart/alternative (plain text exists, no attachments)
				else if(hasPlain)
				{
					// Inlines
					if(hasInlines)
					{
						// If no attachments, don't need sub parts
						m_subParts.Add(m_plainMessage);

						m_contentType = "multipart/mixed";
						m_contentType_Type = null;
						m_contentType_Name = null;
						m_mimeBoundary = NextPart + "0000_" + boundaryID;
						Body = "This is a multi-part message in MIME format.\r\n";

						for(int i = 0; i < (m_demoMode ? Math.Min(2, m_inlineAttachments.Count) : m_inlineAttachments.Count); i++) 
						{
							m_subParts.Add(m_inlineAttachments[i].InnerPart);
							m_inlineAttachments[i].InnerPart.m_ownerMessage = this;
							m_inlineAttachments[i].InnerPart.m_ownerPart = this;
						}

					}
					else
					{
						// Copy plain part
						CopyMimeFields(m_plainMessage, this);
						m_plainMessage.m_bodyStream.Seek(0, SeekOrigin.Begin);
						BodyStream = m_plainMessage.m_bodyStream;
					}
				} // $ Plain text exists, no attachments, no html
				else if(hasInlines)
				{
					// If no attachments, don't need sub parts
					if(("" + m_contentType).ToLower(MailUtils.EnglishCulture).IndexOf("text/plain") >= 0)
					{
						m_plainMessage = CreatePlainPart();
						CopyMimeFields(this, m_plainMessage);
						m_bodyStream.Seek(0, SeekOrigin.Begin);
						m_plainMessage.BodyStream = m_bodyStream;
						m_subParts.Add(m_plainMessage);
					}
					else if(("" + m_contentType).ToLower(MailUtils.EnglishCulture).IndexOf("text/html") >= 0)
					{
						m_htmlMessage = CreateHTMLPart();
						CopyMimeFields(this, m_htmlMessage);
						m_bodyStream.Seek(0, SeekOrigin.Begin);
						m_htmlMessage.BodyStream = m_bodyStream;
						m_subParts.Add(m_htmlMessage);
					}

					m_contentType = "multipart/mixed";
					m_contentType_Type = null;
					m_contentType_Name = null;
					m_mimeBoundary = NextPart + "0000_" + boundaryID;
					Body = "This is a multi-part message in MIME format.\r\n";

					for(int i = 0; i < (m_demoMode ? Math.Min(2, m_inlineAttachments.Count) : m_inlineAttachments.Count); i++) 
					{
						m_subParts.Add(m_inlineAttachments[i].InnerPart);
						m_inlineAttachments[i].InnerPart.m_ownerMessage = this;
						m_inlineAttachments[i].InnerPart.m_ownerPart = this;
						m_inlineAttachments[i].InnerPart.m_contentDisposition = "inline";
					}

				}
				else
				{
					// want to stay in what we are
					
					if(String.Empty + m_contentType == String.Empty)
						m_contentType = "text/plain";
					if(String.Empty + m_contentTransferEncoding == String.Empty)
						Encoding = MimeEncoding.QuotedPrintable;
				}					
			}
        }
        
		/// <summary>
		/// Enhanced base class method.
		/// Resolves message contents and encodes subject.
		/// </summary>
        public override void ReConstructHeaders()
        {
            ReConstructHeaders(false);
        }
        
        /// <summary>
        /// Enhanced base class method.
        /// Resolves message contents and encodes subject.
        /// </summary>
		/// <param name="xmlSerialize">A boolean value that indicates whether to
		/// skip encoding.</param>
        protected internal override void ReConstructHeaders(bool xmlSerialize)
        {
			// Attributes are cleared before the address headers are rewritten, so parameters left
			// from a parsed header are not kept with a new value.
			m_headers.ClearAttributes("From");
			m_headers.ClearAttributes("To");
			m_headers.ClearAttributes("Cc");
			m_headers.ClearAttributes("Bcc");
			m_headers.ClearAttributes("Subject");
			m_headers.ClearAttributes("Date");
			m_headers.ClearAttributes("Reply-To");
			
			// Encode addresses
			m_headers.Remove("Return-Path");
			string adrLine;
			if(m_returnPath != null && (adrLine = m_returnPath.MergedRaw(this)).Length > 0)
				m_headers.SetValueOf("Return-Path", adrLine);
			else
				m_headers.Remove("Return-Path");

			if(m_from != null && (adrLine = m_from.MergedRaw(this)).Length > 0)
				m_headers.SetValueOf("From", adrLine);
			else
				m_headers.Remove("From");
			if(m_replyTo != null && (adrLine = m_replyTo.MergedRaw(this)).Length > 0)
				m_headers.SetValueOf("Reply-To", adrLine);
			else
				m_headers.Remove("Reply-To");
			if(m_dispositionNotificationTo != null && (adrLine = m_dispositionNotificationTo.MergedRaw(this)).Length > 0)
				m_headers.SetValueOf("Disposition-Notification-To", adrLine);
			else
				m_headers.Remove("Disposition-Notification-To");

			AddressCollection merged;
			merged = m_to.ResolveMergedRaw(this);
			if((adrLine = merged.MergedRaw(this)).Length > 0)
				m_headers.SetValueOf("To", adrLine);
			else
				m_headers.Remove("To");
			merged = m_cc.ResolveMergedRaw(this);
			if((adrLine = merged.MergedRaw(this)).Length > 0)
				m_headers.SetValueOf("Cc", adrLine);
			else
				m_headers.Remove("Cc");
			merged = m_bcc.ResolveMergedRaw(this);
			if((adrLine = merged.MergedRaw(this)).Length > 0)
				m_headers.SetValueOf("Bcc", adrLine);
			else
				m_headers.Remove("Bcc");


			// Encode the header lines
			if(String.Empty + m_date != String.Empty)
				m_headers.SetValueOf("Date", m_date);
			else
				m_headers.SetValueOf("Date", DateTime.Now.ToUniversalTime().ToString("r"));
			if(String.Empty + m_organization != String.Empty)
				m_headers.SetValueOf("Organization", WordCodec.EncodeLine(ReplaceTags(m_organization), m_subjectEncoding, m_charset, true));
			else
				m_headers.Remove("Organization");
			
			if(String.Empty + m_messageID != String.Empty)
				m_headers.SetValueOf("Message-Id", String.Format(xmlSerialize ? "{0}" : "<{0}>", m_messageID));
			else
				m_headers.SetValueOf("Message-Id", String.Format("<{0}@{1}>", Guid.NewGuid().ToString("n"), m_hostname));

			if(String.Empty + m_subject != String.Empty)
				m_headers.SetValueOf("Subject", xmlSerialize ? ReplaceTags(m_subject) : WordCodec.EncodeLine(ReplaceTags(m_subject), m_subjectEncoding, m_charset, true));
			else
				m_headers.SetValueOf("Subject", "");
            
			m_headers.SetValueOf("Mime-Version", "1.0");

				m_headers.SetValueOf("X-Mailer", String.Format("devMail.Net ({0}-{1})", 
					Assembly.GetExecutingAssembly().GetName().Version.ToString(),
					0
				));

            // Generate message priority
            m_headers.Remove("Priority");
            m_headers.Remove("X-Priority");
            m_headers.Remove("X-MSMail-Priority");
            if ((m_priorityUsage & MessagePriorityUsage.Priority) == MessagePriorityUsage.Priority)
            {
                switch (m_priority)
                {
                    case MessagePriority.None: break;
                    case MessagePriority.Low: m_headers.SetValueOf("Priority", "Non-Urgent"); break;
                    case MessagePriority.Normal: m_headers.SetValueOf("Priority", "Normal"); break;
                    case MessagePriority.High: m_headers.SetValueOf("Priority", "Urgent"); break;
                }
            }
            if ((m_priorityUsage & MessagePriorityUsage.XPriority) == MessagePriorityUsage.XPriority)
            {
                switch (m_priority)
                {
                    case MessagePriority.None: break;
                    case MessagePriority.Low: m_headers.SetValueOf("X-Priority", "5"); break;
                    case MessagePriority.Normal: m_headers.SetValueOf("X-Priority", "3"); break;
                    case MessagePriority.High: m_headers.SetValueOf("X-Priority", "1"); break;
                }
            }
            if ((m_priorityUsage & MessagePriorityUsage.XMSMailPriority) == MessagePriorityUsage.XMSMailPriority)
            {
                switch (m_priority)
                {
                    case MessagePriority.None: break;
                    case MessagePriority.Low: m_headers.SetValueOf("X-MSMail-Priority", "Low"); break;
                    case MessagePriority.Normal: m_headers.SetValueOf("X-MSMail-Priority", "Normal"); break;
                    case MessagePriority.High: m_headers.SetValueOf("X-MSMail-Priority", "High"); break;
                }
            }

			base.ReConstructHeaders(xmlSerialize);
        }
        
        /// <summary>
        /// Enhanced base class method.
        /// Restructures message.
        /// </summary>
        protected internal override void BuildMimeStream(bool clearMimeStream)
        {
            // The tree is restructured before the stream is cleared. BuildMimeStream can rewrite
            // the body from the parts, so clearing the stream first would drop the data.
            ReStructureMessage();
            
            if (clearMimeStream)
				m_mimeStream.SetLength(0);

			// Let the base object (MailPart) to build stream
			base.BuildMimeStream(false);
            
			// Clean modified flags
			Modified = false;
        }
        
		/// <summary>
		/// Loads message from a file.
		/// </summary>
		/// <param name="fileName">File name.</param>
		public void LoadMessageFromFile(string fileName)
		{
			FileStream stream = new FileStream (fileName, FileMode.Open, FileAccess.Read );
			LoadMessageFromStream(stream);
			stream.Close();
		}


		/// <summary>
		/// Loads message from a stream.
		/// </summary>
		/// <param name="stream">Stream containing the message.</param>
		public void LoadMessageFromStream(Stream stream)
		{
			MimeStream = stream;
			ParseMessage();
		}

		/// <summary>
		/// Saves message to a file.
		/// </summary>
		/// <param name="fileName">File name.</param>
		public void SaveMessageToFile(string fileName)
		{
			SaveMessageToFile(fileName, false);
		}

		/// <summary>
		/// Saves message to a file. If merging is true, the message is stored
		/// for SMTP pickup with merged sender and receiver information.
		/// </summary>
		/// <param name="fileName">File name.</param>
		/// <param name="merging">Whether the message is stored for SMTP pickup.</param>
		public void SaveMessageToFile(string fileName, bool merging)
		{
			FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
			SaveMessageToStream(stream, merging);
			stream.Close();
		}

		/// <summary>
		/// Saves message to a stream.
		/// </summary>
		/// <param name="stream">Stream to be written.</param>
		public void SaveMessageToStream(Stream stream)
		{
			SaveMessageToStream(stream, false);
		}

		/// <summary>
		/// Saves message to a stream. If toSMTPPickupFolder is true, merged sender
		/// and receiver lines are written first and Bcc and Return-Path headers
		/// are stripped off.
		/// </summary>
		/// <param name="stream">Stream to be written.</param>
		/// <param name="toSMTPPickupFolder">A boolean value indicates whether the message is stored for SMTP pickup.</param>
		public void SaveMessageToStream(Stream stream, bool toSMTPPickupFolder)
		{
			// The message is read from the start of the stream no matter where an earlier read
			// left the position.
			MimeStream.Seek(0, SeekOrigin.Begin);

			// Save as stream
			if(!toSMTPPickupFolder)
			{
				MailUtils.CopyStream(MimeStream, stream);
				return;
			}

			// Create pickup info for SMTPReceiver
			MessageReader mimeReader = new MessageReader(MimeStream, this.m_readerEncoding);
			StreamWriter writer = new StreamWriter(stream, m_readerEncoding);

			// Prepare sender info
			string line;
			// When a Return-Path is set, it is used as the envelope sender, and From is only used
			// when there is none. Each recipient of To, Cc and Bcc becomes a separate x-receiver
			// line. Addresses that merge to empty are skipped.
			if(m_returnPath != null && (line = "" + m_returnPath.MergedEMail(this)).Length > 0)
				writer.WriteLine("x-sender: {0}", line);
			else if(m_from != null && (line = "" + m_from.MergedEMail(this)).Length > 0)
				writer.WriteLine("x-sender: {0}", line);

			// Prepare receviers info
			AddressCollection col;
			AddressCollection toStore = new AddressCollection();
			col = m_to.ResolveMergedRaw(this);
			AddressCollection ccStore = m_cc.ResolveMergedRaw(this);
			AddressCollection bccStore = m_bcc.ResolveMergedRaw(this);
			toStore.AddRange(col.ToArray());
			toStore.AddRange(ccStore.ToArray());
			toStore.AddRange(bccStore.ToArray());

			for(int i = 0; i < toStore.Count; i++) 
				if(toStore[i] != null)
					if((line = "" + toStore[i].MergedEMail(this)).Length > 0)
						writer.WriteLine("x-receiver: {0}", line);

			// Strip off unnecessary Bcc and headers and copy the rest
			bool skipHeader = false;
			bool checkLine = true;
			string headerLineEnd = "";
			while(mimeReader.Peek() > -1)
			{
				line = mimeReader.ReadLine();

				// The first empty line marks the end of the header block. Header filtering happens
				// only above that line, so body lines that start with "bcc" are kept.
				if(checkLine && line.Length == 0)
					checkLine = false;

				if(checkLine)
				{
					if(line.ToLower().StartsWith("bcc") || line.ToLower().StartsWith("return-path"))
					{
						skipHeader = true;
						continue;
					}
				
					// Continuation lines that start with a space or a tab belong to the header
					// just skipped, so they are dropped too.
					if(skipHeader && (line.StartsWith(" ") || line.StartsWith("\t")))
						continue;
				}

				skipHeader = false;

				// A line that starts with "." and comes after a CRLF line is written with an extra
				// leading ".". Dot-stuffing like this stops the line being read as the end-of-data
				// marker when the file is relayed over SMTP.
				if(headerLineEnd == "\r\n" && line.StartsWith(".") && mimeReader.LineEnd == "\r\n")
					writer.WriteLine(".{0}", line);
				else
				{
					writer.Write(line);
					writer.Write(mimeReader.LineEnd);
				}
				headerLineEnd = mimeReader.LineEnd;

			}
			writer.Flush();
		}

		/// <summary>
		/// Loads message body and embeded resources related to this body from URL.
		/// </summary>
		/// <param name="url">Html contents of a message</param>
		/// <returns>A boolean value indicating whether the method was successfully completed or not.</returns>
		public bool LoadMessageFromUrl (string url)
		{
			return LoadMessageFromUrl(new RemoteDownloadOptions(url));
		}

		/// <summary>
		/// Loads message body and embeded resources related to this body from URL.
		/// </summary>
		/// <param name="url">Html contents of a message</param>
		/// <param name="downloadOptions">Configuration to use for downloading resources</param>
		/// <returns>A boolean value indicating whether the method was successfully completed or not.</returns>
		public bool LoadMessageFromUrl (string url, RemoteDownloadOptions downloadOptions)
		{

			// This overload catches every exception and returns false. The one it calls already
			// does the same, so callers only ever get a bool.
			try
			{
				if (downloadOptions == null)
					downloadOptions = new RemoteDownloadOptions(url);
				else
					downloadOptions.URL = url; 
				return LoadMessageFromUrl(downloadOptions);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Loads message body and embeded resources related to this body from URL.
		/// </summary>
		/// <param name="downloadOptions">Configuration to use for downloading resources</param>
		/// <returns>A boolean value indicating whether the method was successfully completed or not.</returns>
		public bool LoadMessageFromUrl (RemoteDownloadOptions downloadOptions)
		{
			try
			{ 
				// Notify
				downloadOptions.DoOnState(RemoteDownloadState.StartDownloadBodyOnly, this);

				// Get message contents
				if (!LoadBodyFromURL(downloadOptions))
				{
					downloadOptions.WriteLineToLog("Error: Unable to load body data from url {0}", downloadOptions.URL);
					throw new Exception(String.Format("Error: Unable to load body from url {0}", downloadOptions.URL));
				}

				// If HTML mail found
				if (this.lowContentType.IndexOf("text/html") >= 0)
				{
					// Assign the source of the message body body to the html message body and reinitialize the source
					this.BodyStream.Seek(0, SeekOrigin.Begin);
					this.HTMLMessage.m_charset = this.m_charset;
					this.HTMLMessage.m_contentType = this.m_contentType;
					this.HTMLMessage.BodyStream = this.m_bodyStream;
					this.HTMLMessage.ContentLocation = this.m_contentLocation;
					this.m_contentLocation = "";
					this.BodyStream.SetLength(0);

					// Notify
					bool doOps = true;
					RemoteDownloadEventArgs args = downloadOptions.DoOnState(RemoteDownloadState.DownloadBodyOnlyComplete, this);
					if (args != null)
					{
						if (args.CancelAll)
						{
							downloadOptions.WriteLineToLog("Cancelled by the user");
							return false;
						}
						else
							doOps = !args.CancelCurrentOperation;
					}
					
					// Get html body to a string
					if (doOps)
					{
						// Prepare first html source
						string htmlData = this.HTMLMessage.Body;
						// Comments and script blocks are removed only from this local copy used
						// for scanning. Resources they mention are not collected, and the stored
						// body still contains them.
						htmlData = Regex.Replace(htmlData, @"<!--(.|\n)+?-->", "", RegexOptions.IgnoreCase);					// Remove all html comments
						htmlData = Regex.Replace(htmlData, @"<scr[iI]pt[^>]*>(.|\n)+?</scr[iI]pt>", string.Empty, RegexOptions.IgnoreCase);	// Remove all scripts
							
						// Collect the urls of all resources that will be imbedded
						Hashtable resources = new Hashtable();

						// Read title from the HTML source
						Match htmlMatcher = Regex.Match(htmlData, @"<t[iI]tle[^>]*>(?<title>(.|\n)+?)</t[iI]tle>", RegexOptions.IgnoreCase);
						// The page title becomes the subject only when the subject is empty, and
						// the handler can veto it.
						if (("" + m_subject).Length == 0 && htmlMatcher.Success)
						{
							bool doOpsRemark = true;
							RemoteDownloadEventArgs argsRemark = downloadOptions.DoOnState(RemoteDownloadState.DownloadExtractedRemark, this, htmlMatcher.Groups["title"].Value);
							if (argsRemark != null)
							{
								if (argsRemark.CancelAll)
								{
									downloadOptions.WriteLineToLog("Cancelled by the user");
									return false;
								}
								else
									doOpsRemark = !argsRemark.CancelCurrentOperation;
							}
							
							if (doOpsRemark)
								m_subject = htmlMatcher.Groups["title"].Value;
						}

						// Collect external resources
						if (downloadOptions.EmbedImages)
						{
							downloadOptions.WriteLineToLog("Trying to find images in 'img' tag...");
							htmlMatcher = Regex.Match(htmlData, @"<[iI]mg\s+.*(?<replacement>src\s*=\s*(?:""(?<resource>[^""]*)""|'(?<resource>[^']*)'|(?<resource>[^>\s\r\n]+)))", RegexOptions.IgnoreCase);
							while (htmlMatcher.Success)
							{
								try
								{
									// Resolve url
									string mAddress = htmlMatcher.Groups["resource"].ToString();
									Uri uri = new Uri(downloadOptions.WebResponse.ResponseUri, mAddress);
									downloadOptions.WriteLineToLog("Image: {0}.", uri.ToString());
									
									bool doImageOps = true;
									RemoteDownloadEventArgs args1 = downloadOptions.DoOnState(RemoteDownloadState.ImageTagContentIdentified, this, uri.ToString(), htmlMatcher.Value);
									if (args1 != null)
									{
										if (args1.CancelAll)
										{
											downloadOptions.WriteLineToLog("Cancelled by the user");
											return false;
										}
										else
											doImageOps = !args1.CancelCurrentOperation;
									}

									// Register it to the dictionary
									if (doImageOps)
									{
										// Resources are keyed by absolute URI, so the same file
										// referenced by several tags is downloaded only once. Each
										// matched tag text is stored with a rewritten copy that
										// points at "cid:" plus that URI.
										if (resources.ContainsKey(uri.AbsoluteUri))
											((NameValueCollection)resources[uri.AbsoluteUri])[htmlMatcher.Value] = 
												htmlMatcher.Value.Replace(
													htmlMatcher.Groups["replacement"].ToString(), 
													String.Format("src=\"cid:{0}\"", uri.AbsoluteUri)
												);
										else
										{
											NameValueCollection nvc = new NameValueCollection();
											nvc[htmlMatcher.Value] = htmlMatcher.Value.Replace(
												htmlMatcher.Groups["replacement"].ToString(), 
												String.Format("src=\"cid:{0}\"", uri.AbsoluteUri)
												);

											resources[uri.AbsoluteUri] = nvc;
										}
									}
								}
								catch(Exception e)
								{
									downloadOptions.WriteLineToLog("Error: in image {0}.", htmlMatcher.Groups["resource"].ToString());
									downloadOptions.WriteLineToLog("Error: {0}", e.Message);
									downloadOptions.m_errorsOccured = true;
									downloadOptions.DoOnState(RemoteDownloadState.RemoteDownloadError, this, e);
								}

								// try to find other
								htmlMatcher = htmlMatcher.NextMatch();
							}

							// Search for background images
							downloadOptions.WriteLineToLog("Trying to find images in background tags.");
							htmlMatcher = Regex.Match(htmlData, @"<(body|t(r|d|h|able))[^>]*?.*(?<replacement>background\s*=\s*(?:""(?<resource>[^""]*)""|'(?<resource>[^']*)'|(?<resource>[^>\s\r\n]*)))", RegexOptions.IgnoreCase);
							while (htmlMatcher.Success)
							{
								try
								{
									// Resolve url
									string mAddress = htmlMatcher.Groups["resource"].ToString();
									Uri uri = new Uri(downloadOptions.WebResponse.ResponseUri, mAddress);
									downloadOptions.WriteLineToLog("Image: {0}.", uri.ToString());
								
									bool doBackgroundOps = true;
									RemoteDownloadEventArgs args1 = downloadOptions.DoOnState(RemoteDownloadState.ImageBackgroundTagContentIdentified, this, uri.ToString(), htmlMatcher.Value);
									if (args1 != null)
									{
										if (args1.CancelAll)
										{
											downloadOptions.WriteLineToLog("Cancelled by the user");
											return false;
										}
										else
											doBackgroundOps = !args1.CancelCurrentOperation;
									}

									// Register it to the dictionary
									if (doBackgroundOps)
									{
										if (resources.ContainsKey(uri.AbsoluteUri))
											((NameValueCollection)resources[uri.AbsoluteUri])[htmlMatcher.Value] = 
												htmlMatcher.Value.Replace(
													htmlMatcher.Groups["replacement"].ToString(), 
													String.Format("background=\"cid:{0}\"", uri.AbsoluteUri)
												);
										else
										{
											NameValueCollection nvc = new NameValueCollection();
											nvc[htmlMatcher.Value] = htmlMatcher.Value.Replace(
												htmlMatcher.Groups["replacement"].ToString(), 
												String.Format("background=\"cid:{0}\"", uri.AbsoluteUri)
												);
											resources[uri.AbsoluteUri] = nvc;
										}
									}
								}
								catch(Exception e)
								{
									downloadOptions.WriteLineToLog("Error: in image {0}", htmlMatcher.Groups["resource"].ToString());
									downloadOptions.WriteLineToLog("Error: {0}", e.Message);
									downloadOptions.m_errorsOccured = true;
									downloadOptions.DoOnState(RemoteDownloadState.RemoteDownloadError, this, e);
								}

								// try to find other
								htmlMatcher = htmlMatcher.NextMatch();
							}
						}	// End of image collecting


						// Check for external scripts
						if (downloadOptions.EmbedExternalScripts)
						{
							downloadOptions.WriteLineToLog("Trying to find scripts in 'script' tag...");
							htmlMatcher = Regex.Match(htmlData, @"<scr[iI]pt[^>]*?.*(?<replacement>src\s*=\s*(?:""(?<resource>[^""]*)""|'(?<resource>[^""]*)'|(?<resource>[^>\s]*))).*", RegexOptions.IgnoreCase);
							while (htmlMatcher.Success)
							{
								try
								{
									// Resolve url
									string mAddress = htmlMatcher.Groups["resource"].ToString();
									Uri uri = new Uri(downloadOptions.WebResponse.ResponseUri, mAddress);
									downloadOptions.WriteLineToLog("Script: {0} at {1}", uri.ToString(), htmlMatcher.Value);
									
									bool doScriptOps = true;
									RemoteDownloadEventArgs args1 = downloadOptions.DoOnState(RemoteDownloadState.ScriptTagContentIdentified, this, uri.ToString(), htmlMatcher.Value);
									if (args1 != null)
									{
										if (args1.CancelAll)
										{
											downloadOptions.WriteLineToLog("Cancelled by the user");
											return false;
										}
										else
											doScriptOps = !args1.CancelCurrentOperation;
									}

									// Register it to the dictionary
									if (doScriptOps)
									{
										if (resources.ContainsKey(uri.AbsoluteUri))
											((NameValueCollection)resources[uri.AbsoluteUri])[htmlMatcher.Value] = 
												htmlMatcher.Value.Replace(
													htmlMatcher.Groups["replacement"].ToString(), 
													String.Format("src=\"cid:{0}\"", uri.AbsoluteUri)
												);
										else
										{
											NameValueCollection nvc = new NameValueCollection();
											nvc[htmlMatcher.Value] = htmlMatcher.Value.Replace(
												htmlMatcher.Groups["replacement"].ToString(), 
												String.Format("src=\"cid:{0}\"", uri.AbsoluteUri)
												);
											resources[uri.AbsoluteUri] = nvc;
										}
									}
								}
								catch(Exception e)
								{
									downloadOptions.WriteLineToLog("Error: in script {0} at {1}", htmlMatcher.Groups["resource"].ToString(), htmlMatcher.Value);
									downloadOptions.WriteLineToLog("Error: {0}", e.Message);
									downloadOptions.m_errorsOccured = true;
									downloadOptions.DoOnState(RemoteDownloadState.RemoteDownloadError, this, e);
								}

								// try to find other
								htmlMatcher = htmlMatcher.NextMatch();
							}
						}	// End of script collecting


						// Check for stylesheets
						if (downloadOptions.EmbedStyleSheets)
						{
							downloadOptions.WriteLineToLog("Trying to find linked resources in 'link' tag...");
							htmlMatcher = Regex.Match(htmlData, @"<l[iI]nk[^>]*?.*(?<replacement>href\s*=\s*(?:""(?<resource>[^""]*)""|'(?<resource>[^""]*)'|(?<resource>[^>\s]*))).*", RegexOptions.IgnoreCase);
							while (htmlMatcher.Success)
							{
								try
								{
									// Resolve url 
									string mAddress = htmlMatcher.Groups["resource"].ToString();
									Uri uri = new Uri(downloadOptions.WebResponse.ResponseUri, mAddress);
									downloadOptions.WriteLineToLog("Linked Resource: {0}.", uri.ToString());
									
									bool doLinkOps = true;
									RemoteDownloadEventArgs args1 = downloadOptions.DoOnState(RemoteDownloadState.LinkTagContentIdentified, this, uri.ToString(), htmlMatcher.Value);
									if (args1 != null)
									{
										if (args1.CancelAll)
										{
											downloadOptions.WriteLineToLog("Cancelled by the user");
											return false;
										}
										else
											doLinkOps = !args1.CancelCurrentOperation;
									}

									// Register it to the dictionary
									if (doLinkOps)
									{
										if (resources.ContainsKey(uri.AbsoluteUri))
											((NameValueCollection)resources[uri.AbsoluteUri])[htmlMatcher.Value] = 
												htmlMatcher.Value.Replace(
													htmlMatcher.Groups["replacement"].ToString(), 
													String.Format("href=\"cid:{0}\"", uri.AbsoluteUri)
												);
										else
										{
											NameValueCollection nvc = new NameValueCollection();
											nvc[htmlMatcher.Value] = htmlMatcher.Value.Replace(
												htmlMatcher.Groups["replacement"].ToString(), 
												String.Format("href=\"cid:{0}\"", uri.AbsoluteUri)
												);
											resources[uri.AbsoluteUri] = nvc;
										}
									}
								}
								catch(Exception e)
								{
									downloadOptions.WriteLineToLog("Error: in linked resource {0}.", htmlMatcher.Groups["resource"].ToString());
									downloadOptions.WriteLineToLog("Error: {0}", e.Message);
									downloadOptions.m_errorsOccured = true;
									downloadOptions.DoOnState(RemoteDownloadState.RemoteDownloadError, this, e);
								}

								// try to find other
								htmlMatcher = htmlMatcher.NextMatch();
							}
						}	// End of stylesheets collecting

						
						// Notify
						bool doOpsDone = true;
						RemoteDownloadEventArgs argsDone = downloadOptions.DoOnState(RemoteDownloadState.MessageBodyParsed, this);
						if (argsDone != null)
						{
							if (argsDone.CancelAll)
							{
								downloadOptions.WriteLineToLog("Cancelled by the user");
								return false;
							}
							else
								doOpsDone = !argsDone.CancelCurrentOperation;
						}



						// Collected resource options
						ArrayList extResources = new ArrayList();


						// Process all external resources
						if (doOpsDone)
						{
							// The replacements are applied to the full stored body and not to the
							// stripped scanning copy, so the comments and scripts survive.
							htmlData = this.HTMLMessage.Body;
							foreach (DictionaryEntry res in resources)
							{
								try
								{
									RemoteDownloadOptions rDo = new RemoteDownloadOptions((string)res.Key);
									rDo.m_parentOptions = downloadOptions;
									rDo.m_useParentsHandler = true;
									rDo.Timeout = downloadOptions.Timeout;
									rDo.ResourceEmbeddingMode = downloadOptions.ResourceEmbeddingMode;
									rDo.ClearRemarks = false;
									rDo.ClearScripts = false;
									rDo.Proxy = downloadOptions.Proxy;
									rDo.Credentials = downloadOptions.Credentials;

									rDo.Name = (string)res.Key;
									// Tags are rewritten only when the content-ID modes are used,
									// and only for resources that gave an attachment. In other
									// modes the resource is attached but the HTML keeps its
									// original URLs.
									if (
										downloadOptions.ResourceEmbeddingMode == ExtResourceEmbeddingMode.UseContentID ||
										downloadOptions.ResourceEmbeddingMode == ExtResourceEmbeddingMode.UseContentIDAndLocation)
									{
										rDo.ContentID = (string)res.Key;
										
										// Notification point
										bool doIndResOps = true;
										RemoteDownloadEventArgs argsIndResOps = downloadOptions.DoOnState(RemoteDownloadState.StartDownloadExtResource, this, rDo);
										if (argsIndResOps != null)
										{
											if (argsIndResOps.CancelAll)
											{
												downloadOptions.WriteLineToLog("Cancelled by the user");
												return false;
											}
											else
												doIndResOps = !argsIndResOps.CancelCurrentOperation;
										}
										
										if (doIndResOps)
										{
											Attachment attach = AttachInlineFromURL(rDo);
											rDo.GeneratedAttachment = attach;
											if (attach != null)
											{
												NameValueCollection matchData = (NameValueCollection)res.Value;
												foreach (string matchKey in matchData)
													htmlData = htmlData.Replace(matchKey, matchData[matchKey]);
											}
										}
									}
									else
                                    {
                                        // Notification point
                                        bool doIndResOps = true;
                                        RemoteDownloadEventArgs argsIndResOps = downloadOptions.DoOnState(RemoteDownloadState.StartDownloadExtResource, this, rDo);
                                        if (argsIndResOps != null)
                                        {
                                            if (argsIndResOps.CancelAll)
                                            {
                                                downloadOptions.WriteLineToLog("Cancelled by the user");
                                                return false;
                                            }
                                            else
                                                doIndResOps = !argsIndResOps.CancelCurrentOperation;
                                        }

                                        if (doIndResOps)
                                        {
                                            Attachment attach = AttachInlineFromURL(rDo);
                                            rDo.GeneratedAttachment = attach;
                                        }
                                    }

                                    extResources.Add(rDo);
								}
								catch(Exception e)
								{
									downloadOptions.WriteLineToLog("Error occured while downloading {0}: {1}", (string)res.Key, e.Message);
									downloadOptions.DoOnState(RemoteDownloadState.RemoteDownloadError, this, e);
								}
							} // foreach

							// Notify - Before embedding changes are invoked
							downloadOptions.DoOnState(RemoteDownloadState.BeforeResourceEmbedding, this);

							// If contenntIDs are used ...
							if (downloadOptions.ResourceEmbeddingMode == ExtResourceEmbeddingMode.UseContentID ||
								downloadOptions.ResourceEmbeddingMode == ExtResourceEmbeddingMode.UseContentIDAndLocation)
							{
								bool doResOps = true;
								RemoteDownloadEventArgs argsResOps = downloadOptions.DoOnState(RemoteDownloadState.EmbedPersistentHtmlResources, this, htmlData);
								if (argsResOps != null)
								{
									if (argsResOps.CancelAll)
									{
										downloadOptions.WriteLineToLog("Cancelled by the user");
										return false;
									}
									else
										doResOps = !argsResOps.CancelCurrentOperation;
								}

								if (doResOps)
									this.HTMLMessage.Body = htmlData;
							}
						}// if downloadOptions

						// Return list of the embedded resources
						downloadOptions.ExternalResources = (RemoteDownloadOptions[])extResources.ToArray(typeof(RemoteDownloadOptions));

						// Notify
						downloadOptions.DoOnState(RemoteDownloadState.EmbeddedResourcesAssesed, this);
					}// If do next ops
				}// If html body

				// Notify
				downloadOptions.DoOnState(RemoteDownloadState.MessageLoadedComplete, this);
				return true;
			}
			catch
			{
				return false;
			}
		}


		/// <summary>
		/// Creates new file attachment from file.
		/// </summary>
		/// <param name="fileName">File name.</param>
		/// <param name="altText">Alternative text.</param>
        public Attachment AttachFile(string fileName, string altText)
        {
            Attachment newAttachment = new Attachment(fileName, altText, false, null);
            m_attachments.Add(newAttachment);
            return newAttachment;
        }
        
		/// <summary>
		/// Creates new inline attachment from file.
		/// </summary>
		/// <param name="fileName">File name.</param>
		/// <param name="altText">Alternative text.</param>
		/// <param name="contentID">Content identification name.</param>
		public Attachment AttachInlineFile(string fileName, string altText, string contentID)
		{
            Attachment newAttachment = new Attachment(fileName, altText, true, contentID);
			m_inlineAttachments.Add(newAttachment);
            return newAttachment;
		}
        
		/// <summary>
		/// Creates new file attachment from stream.
		/// </summary>
		/// <param name="stream">Stream.</param>
		/// <param name="altText">Alternative text.</param>
		public Attachment AttachFile(Stream stream, string altText)
		{
			Attachment newAttachment = new Attachment(stream, altText, false, null);
			m_attachments.Add(newAttachment);
			return newAttachment;
		}
        
		/// <summary>
		/// Creates new inline attachment from stream.
		/// </summary>
		/// <param name="stream">Stream.</param>
		/// <param name="altText">Alternative text.</param>
		/// <param name="contentID">Content identification name.</param>
		public Attachment AttachInlineFile(Stream stream, string altText, string contentID)
		{
			Attachment newAttachment = new Attachment(stream, altText, true, contentID);
			m_inlineAttachments.Add(newAttachment);
			return newAttachment;
		}

		/// <summary>
		/// Creates new file attachment. 
		/// </summary>
        public Attachment NewAttachment()
        {
            Attachment newAttachment = new Attachment();
            m_attachments.Add(newAttachment);
            return newAttachment;
		}
        
		/// <summary>
		/// Creates inline attachment. 
		/// </summary>
        public Attachment NewInlineAttachment()
        {
            Attachment newAttachment = new Attachment();
            newAttachment.Inline = true;
            m_inlineAttachments.Add(newAttachment);
			return newAttachment;
		}

		/// <summary>
		/// Creates inline attachment from URL. Automatically adds the attachment to the inline attachments collection.
		/// </summary>
		/// <param name="url">URL</param>
		public Attachment AttachInlineFromURL(string url)
		{
			return AttachInlineFromURL(new RemoteDownloadOptions(url));
		}

		/// <summary>
		/// Load content from url
		/// </summary>
		/// <param name="url"></param>
		/// <param name="downloadOptions"></param>
		/// <returns></returns>
		public Attachment AttachInlineFromURL(string url, RemoteDownloadOptions downloadOptions)
		{
			if (downloadOptions == null)
				downloadOptions = new RemoteDownloadOptions(url);
			else
				downloadOptions.URL = url; 
			return AttachInlineFromURL(downloadOptions);
		}

		/// <summary>
		/// Load content from url
		/// </summary>
		/// <param name="downloadOptions"></param>
		/// <returns></returns>
		public Attachment AttachInlineFromURL(RemoteDownloadOptions downloadOptions)
		{
            Attachment newAttachment = new Attachment();
            newAttachment.Inline = true;

			// The attachment is added to the collection only when its download succeeds. On
			// failure the method returns null and nothing is added.
			if (newAttachment.LoadFromURL(downloadOptions))
				this.InlineAttachments.Add(newAttachment);
			else
				return null;
			return newAttachment;
		}

		/// <summary>
		/// Creates attachment from URL. Automatically adds the attachment to the attachments collection
		/// </summary>
		/// <param name="url">URL</param>
		public Attachment AttachFromURL(string url)
		{
			return AttachFromURL(new RemoteDownloadOptions(url));
		}

		/// <summary>
		/// Load content from url
		/// </summary>
		/// <param name="url"></param>
		/// <param name="downloadOptions"></param>
		/// <returns></returns>
		public Attachment AttachFromURL(string url, RemoteDownloadOptions downloadOptions)
		{
			if (downloadOptions == null)
				downloadOptions = new RemoteDownloadOptions(url);
			else
				downloadOptions.URL = url; 
			return AttachFromURL(downloadOptions);
		}

		/// <summary>
		/// Load content from url
		/// </summary>
		/// <param name="downloadOptions"></param>
		/// <returns></returns>
		public Attachment AttachFromURL(RemoteDownloadOptions downloadOptions)
		{
            Attachment newAttachment = new Attachment();
            newAttachment.Inline = false;

			if (newAttachment.LoadFromURL(downloadOptions))
				this.Attachments.Add(newAttachment);
			else
				return null;
			return newAttachment;
		}

		/// <summary>
		/// Deletes message from POP3 server.
		/// </summary>
		/// <param name="deleteFromCache">A boolean value indicating whether to remove the message from the cache.</param>
		public bool Delete(bool deleteFromCache)
        {
            return m_pop3 != null && m_pop3.DeleteMessage(m_serverIndex, deleteFromCache);
        }

		/// <summary>
		/// Ensures that the message header was downloaded
		/// </summary>
		public bool DownloadHeader()
		{
			return EnsureHeaderDownloaded();
		}

		/// <summary>
		/// Ensures that the message was downloaded.
		/// </summary>
        public bool DownloadMessage()
        {
            return EnsureMessageDownloaded();
        }

		/// <summary>
		/// Ensures that the POP3 message index is initiated
		/// </summary>
		internal bool EnsurePOP3MessageInitiated()
		{
			// Ensure the message header is already downloaded
			if(m_pop3 != null && !m_pop3MessageInitiated)
			{
				// Initiate the message header by pop3
				return m_pop3MessageInitiated = m_pop3.InitMessage(this);
			}

			return true;
		}

		/// <summary>
		/// Ensures that the message header was downloaded
		/// </summary>
		protected override bool EnsureHeaderDownloaded()
		{
			// Ensure the message header is already downloaded
			EnsurePOP3MessageInitiated();

			// A message that was not loaded from POP3 always counts as downloaded.
			if(m_pop3 == null || m_headerDownloaded)
				return true;

			// Try to download the message header using pop3
			return m_pop3.DownloadHeader(this);
		}

		/// <summary>
		/// Ensures that the message was downloaded
		/// </summary>
        protected override bool EnsureMessageDownloaded()
        {
			// Ensure the message header is already downloaded
			EnsurePOP3MessageInitiated();

			if(m_pop3 == null || m_messageDownloaded)
				return true;

			// Try to download the message using pop3
			return m_pop3.DownloadMessage(this);
        }

		/// <summary>
		/// Sends the message.
		/// <br>Exceptions:</br>
		/// <br><see cref="jallaTia.Net.Mail.Exceptions.SmtpException"/> - Failure sending mail.</br>
		/// <br><see cref="jallaTia.Net.Mail.Exceptions.SendFailureException"/> - Error performing mail operation.</br>
		/// <br><see cref="jallaTia.Net.Mail.Exceptions.SmtpInvalidOperationException"/> - Unknown command response from the SMTP server.</br>
		/// </summary>
		/// <returns>True when succeeded.</returns>
		public bool Send()
		{
			return Send(null);
		}

		/// <summary>
		/// Sends the message merged with the supplied data mergeTable.
		/// <br>Exceptions:</br>
		/// <br><see cref="jallaTia.Net.Mail.Exceptions.SmtpException"/> - Failure sending mail.</br>
		/// <br><see cref="jallaTia.Net.Mail.Exceptions.SendFailureException"/> - Error performing mail operation.</br>
		/// <br><see cref="jallaTia.Net.Mail.Exceptions.SmtpInvalidOperationException"/> - Unknown command response from the SMTP server.</br>
		/// </summary>
		/// <param name="mergeTable">Data table containing mergeTable values.</param>
		/// <returns>True when succeeded.</returns>
		public bool Send(DataTable mergeTable)
		{
			return SMTPServer.SendMessage(this, mergeTable);
		}

		/// <summary>
		/// Sends the message asyncronously.
		/// </summary>
		public void SendAsync()
		{
			SendAsync(null);
		}

		/// <summary>
		/// Sends the message asyncronously merged with the supplied data mergeTable.
		/// </summary>
		/// <param name="mergeTable">Data table containing mergeTable values.</param>
		public void SendAsync(DataTable mergeTable)
		{
			SMTPServer.SendMessageAsync(this, mergeTable);
		}

        internal void SerializeEMailAddresses(XmlTextWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("E-Mail-Addresses");

            SerializeAddress(xmlWriter, m_from, "From");
            SerializeAddress(xmlWriter, m_replyTo, "Reply-To");
            SerializeAddress(xmlWriter, m_returnPath, "Return-Path");
            SerializeAddress(xmlWriter, m_dispositionNotificationTo, "Disposition-Notification-To");

            AddressCollection alias = m_to.ResolveMergedRaw(this);
            for (int i = 0; i < alias.Count; i++)
                SerializeAddress(xmlWriter, (Address)alias[i], "To");

            alias = m_cc.ResolveMergedRaw(this);
            for (int i = 0; i < alias.Count; i++)
                SerializeAddress(xmlWriter, (Address)alias[i], "Cc");
            
            alias = m_bcc.ResolveMergedRaw(this);
            for (int i = 0; i < alias.Count; i++)
                SerializeAddress(xmlWriter, (Address)alias[i], "Bcc");

            xmlWriter.WriteEndElement();
        }

        internal void SerializeAddress(XmlTextWriter xmlWriter, Address address, string name)
        {
            if (address != null && address.ToString().Length > 0)
            {
                xmlWriter.WriteStartElement(name);

				string tmpVal = "" + ReplaceTags(address.Name);
				if(tmpVal.Length > 0)
					xmlWriter.WriteAttributeString("Name", tmpVal);

				tmpVal = "" + ReplaceTags(address.EMail);
				if(tmpVal.Length > 0)
					xmlWriter.WriteAttributeString("E-Mail", tmpVal);

				xmlWriter.WriteEndElement();
            }
        }

        internal Address DeSerializeAddress(XmlElement element)
        {
            if (element != null)
            {
                if (element.Attributes["E-Mail"] != null)
                {
                    Address addr = new Address();

                    addr.EMail = element.Attributes["E-Mail"].InnerText;

                    if (element.Attributes["Name"] != null)
                        addr.Name = element.Attributes["Name"].InnerText;

                    return addr;
                }
                else
                    return null;
            }
            else
                return null;
        }

        internal AddressCollection DeSerializeAddresses(XmlElement element, string name)
        {
            if (element != null)
            {
                AddressCollection addrs = new AddressCollection();
                XmlNodeList nodes = element.GetElementsByTagName(name);

                if (nodes != null)
                {
                    Address addr;
                    foreach (XmlNode node in nodes)
                    {
                        if ((addr = DeSerializeAddress((XmlElement)node)) != null)
                            addrs.Add(addr);
                    }
                }
                else
                    return null;

                return addrs;
            }
            else
                return null;
        }

        /// <summary>
        /// Serializes the mail message to the specified writer.
        /// </summary>
        /// <param name="xmlWriter">XML writer to serialize to.</param>
        /// <param name="addMimeTag">Not used by the message itself.</param>
        protected override void SerializeAsXML(XmlTextWriter xmlWriter, bool addMimeTag)
        {
            // A modified message is restructured first, so the serialized parts match its current
            // collections.
            if(Modified)
                ReStructureMessage();
            
            // Serialize
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("MIME", "http://www.xmtp-schema.example/xmtp");
            xmlWriter.WriteAttributeString("xmlns", "mime", null, "http://www.xmtp-schema.example/xmtp");
            xmlWriter.WriteAttributeString("version", "1.1");
            xmlWriter.WriteAttributeString("mailer-version", String.Format("devMail.Net ({0}-{1})", 
                Assembly.GetExecutingAssembly().GetName().Version.ToString(), 
                m_licenseMode));

            SerializeEMailAddresses(xmlWriter);
            
            // Serialize base class parts
            base.SerializeAsXML(xmlWriter, false);
            
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
        }

        /// <summary>
        /// Enhanced base class method.
        /// Deserizalizes message source.
        /// </summary>
        /// <param name="xMime"></param>
        protected override void DeSerializeXml(XmlElement xMime)
        {
            base.DeSerializeXml(xMime);
            
            XmlNodeList nodeList;
			// Data written without a "version" attribute uses the older format, where each To, Cc
			// and Bcc element holds an address as its inner text.
			if (xMime.Attributes["version"] == null)
			{
				// compatibility to old serializing method
				m_to.Clear();
				nodeList = xMime.GetElementsByTagName("To");
				if (nodeList != null)
				{
					foreach (XmlNode o in nodeList)
					{
						m_to.Add(new Address(o.InnerText));
					}
				}

				m_cc.Clear();
				nodeList = xMime.GetElementsByTagName("Cc");
				if (nodeList != null)
				{
					foreach (XmlNode o in nodeList)
					{
						m_cc.Add(new Address(o.InnerText));
					}
				}

				m_bcc.Clear();
				nodeList = xMime.GetElementsByTagName("Bcc");
				if (nodeList != null)
				{
					foreach (XmlNode o in nodeList)
					{
						m_bcc.Add(new Address(o.InnerText));
					}
				}
			}
			else
			{
				XmlElement tmpElement;
                if((tmpElement = xMime["E-Mail-Addresses"]) != null)
                {
                    // XML address elements are used only when the parsed headers did not already
                    // supply that field. The headers take priority.
                    if(!m_headers.Contains("From") && tmpElement["From"] != null)
                        m_from = DeSerializeAddress(tmpElement["From"]);
                    if(!m_headers.Contains("Return-Path") && tmpElement["Return-Path"] != null)
                        m_returnPath = DeSerializeAddress(tmpElement["Return-Path"]);
                    if(!m_headers.Contains("Reply-To") && tmpElement["Reply-To"] != null)
                        m_replyTo = DeSerializeAddress(tmpElement["Reply-To"]);
                    if(!m_headers.Contains("Disposition-Notification-To") && tmpElement["Disposition-Notification-To"] != null)
                        m_dispositionNotificationTo = DeSerializeAddress(tmpElement["Disposition-Notification-To"]);

                    if(!m_headers.Contains("To") && tmpElement["To"] != null)
                        m_to = DeSerializeAddresses(tmpElement, "To");
                    if(!m_headers.Contains("Cc") && tmpElement["Cc"] != null)
                        m_cc = DeSerializeAddresses(tmpElement, "Cc");
                    if(!m_headers.Contains("Bcc") && tmpElement["Bcc"] != null)
                        m_bcc = DeSerializeAddresses(tmpElement, "Bcc");
                }
			}

			// Extract parts
			ExtractWellknownParts();

			// Mark as modified
			Modified = true;
        }
    }
}
