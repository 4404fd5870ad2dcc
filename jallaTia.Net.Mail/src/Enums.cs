using System;

namespace jallaTia.Net.Mail
{
	/// <summary>
	/// Content-Transfer-Encoding of a part; None means no transfer encoding is declared.
	/// </summary>
	public enum MimeEncoding
	{
		None,
		Bit7,
		Bit8,
		QuotedPrintable,
		Base64,
		XUUEncode
	}

	/// <summary>
	/// Automatic lets the message rebuild its part tree from its plain, HTML and attachment parts.
	/// </summary>
	public enum MessageFormat
	{
		Automatic,
		Manual
	}

	public enum MessagePriority
	{
		None,
		Low,
		Normal,
		High
	}

	/// <summary>
	/// Which priority headers a message writes and which were found when it was parsed.
	/// </summary>
	[Flags]
	public enum MessagePriorityUsage
	{
		Priority = 1,
		XPriority = 2,
		XMSMailPriority = 4
	}

	/// <summary>
	/// What SMTP does after a failed login.
	/// </summary>
	public enum SMTPLoginAction
	{
		TryToSend,
		TryToLogin,
		Cancel
	}

	public enum SMTPAuthenticationMode
	{
		None,
		Login,
		CRAM_MD5
	}

	public enum POP3AuthenticationMode
	{
		Plain,
		APOP,
		CRAM_MD5
	}

	/// <summary>
	/// SMTP reply codes the client checks.
	/// </summary>
	public enum ReplyConstants
	{
		Quit = 221,
		AuthSuccessfull = 235,
		OK = 250,
		ServerChallenge = 334,
		StartInput = 354
	}

	/// <summary>
	/// How resources of a downloaded HTML page are referred to from the message.
	/// </summary>
	public enum ExtResourceEmbeddingMode
	{
		UseContentID,
		UseContentLocation,
		UseContentIDAndLocation
	}

	/// <summary>
	/// The steps of a remote download that raise <see cref="RemoteDownloadOptions.OnState"/>.
	/// </summary>
	public enum RemoteDownloadState
	{
		RequestPrepare,
		Connected,
		Request,
		RequestSuccess,
		Process,
		Error,
		PreClearScript,
		PreClearComment,
		PreLoadBody,
		Done,
		StartDownloadBodyOnly,
		DownloadBodyOnlyComplete,
		DownloadExtractedRemark,
		ImageTagContentIdentified,
		ImageBackgroundTagContentIdentified,
		ScriptTagContentIdentified,
		LinkTagContentIdentified,
		RemoteDownloadError,
		MessageBodyParsed,
		StartDownloadExtResource,
		BeforeResourceEmbedding,
		EmbedPersistentHtmlResources,
		EmbeddedResourcesAssesed,
		MessageLoadedComplete
	}
}
