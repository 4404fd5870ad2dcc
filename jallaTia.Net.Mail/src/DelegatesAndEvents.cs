using System;
using System.IO;

namespace jallaTia.Net.Mail
{	
	#region POP3 Events Argument Classes and Delegates

	#region Handshake Events

	/// <summary>
	/// Represents the method that will handle the <see cref="POP3.OnTimeout"/> event.
	/// </summary>
	/// <param name="sender">Instance of the class.</param>
	/// <param name="e">Instance of POP3TimeoutEventArgs.</param>
	public delegate void POP3TimeoutEventHandler(object sender, POP3TimeoutEventArgs e);

	/// <summary>
	/// Represents the method that will handle the <see cref="POP3.OnProgress"/> event.
	/// </summary>
	/// <param name="sender">Instance of the class.</param>
	/// <param name="e">Instance of ProgressEventArgs.</param>
	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

	/// <summary>
	/// Represents the method that will handle the <see cref="POP3.OnConnect"/> event.
	/// </summary>
	/// <param name="sender">Instance of the class.</param>
	/// <param name="e">Instance of EventArgs.</param>
	public delegate void POP3ConnectEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Represents the method that will handle the <see cref="POP3.OnDisconnect"/> event.
	/// </summary>
	/// <param name="sender">Instance of the class.</param>
	/// <param name="e">Instance of EventArgs.</param>
	public delegate void POP3DisconnectEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Represents the method that will handle the <see cref="POP3.OnLogin"/> event.
	/// </summary>
	/// <param name="sender">Instance of the class.</param>
	/// <param name="e">Instance of POP3LoginEventArgs.</param>
	public delegate void POP3LoginEventHandler(object sender, POP3LoginEventArgs e);

	/// <summary>
	/// Represents the method that will handle the <see cref="POP3.OnError"/> event.
	/// </summary>
	public delegate void POP3ErrorEventHandler(object sender, ErrorEventArgs e);
	
	#endregion

	
	#region POP3 Retriving Events

	/// <summary>
	/// Represents the method that will handle the <see cref="POP3.OnDownloadHeader"/> event.
	/// </summary>
	/// <param name="sender">Instance of the class.</param>
	/// <param name="e">Instance of POP3DownloadHeaderEventArgs.</param>
	public delegate void POP3DownloadHeaderEventHandler(object sender, POP3DownloadHeaderEventArgs e);

	/// <summary>
	/// Represents the method that will handle the <see cref="POP3.OnDownloadMessage"/> event.
	/// </summary>
	/// <param name="sender">Instance of the class.</param>
	/// <param name="e">Instance of POP3DownloadMessageEventArgs.</param>
	public delegate void POP3DownloadMessageEventHandler(object sender, POP3DownloadMessageEventArgs e);

	#endregion

	#endregion
}
