/*
 * Extends the SOAP service client with public fields for a progress bar, a transfer size and an
 * update delegate. Its only constructor is private and passes the URL to the base.
 */
using System;

namespace ALBEZO.TALDANEX.ClientForms
{
	using System;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	using System.Xml.Serialization;
	using System.Windows.Forms;

	
	internal  class ProgressClient : TALDANEX.WebService.ALBEZOService
	{
		public ProgressBar Progress = null;
		public int TransferSize=0;
		public FeedbackForm.UpdateDelegate ProgressDelegate = null;		

		private ProgressClient(string url) : base(url)
		{
		}
	}
}
