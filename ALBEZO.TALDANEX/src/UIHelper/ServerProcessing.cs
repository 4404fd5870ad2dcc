using System;
using System.Net;
using System.Web.Services.Protocols;
using ALBEZO.TALDANEX.UIHelper;
using ALBEZO.TALDANEX.WebService;

namespace ALBEZO.TALDANEX.UIHelper
{
	/// <summary>
	/// Summary description for ServerProcessing.
	/// </summary>
	/// 
	public class ServerProcessing
	{
		//fires when process of sending has been completed sucsesfully
		public ProcessingCompletedEventHandler ProcessingCompleted;
		/// <summary>
		/// Handlers may be invoked on the worker thread that completes the asynchronous call, so
		/// form code must marshal back to the UI thread itself.
		/// </summary>
		public ProcessingFailedEventHandler ProcessingFailed;

		public delegate void ProcessingCompletedEventHandler(object sender,ProcessingCompletedEvent args);
		public delegate void ProcessingFailedEventHandler(object sender, ProcessingFailedEvent args);
		#region Define internal variables

		private ALBEZOService _webservice;

		private object _info;
		private bool wsInProgress = false;
		#endregion
		#region Constructor

		public ServerProcessing(object info)
		{
			_info = info;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Starts the asynchronous send and returns without waiting. A second call while a send is
		/// in progress sends nothing.
		/// </summary>
		public void HandleProcessing()
		{
			ContactServer();
		}
		/// <summary>
		/// Does nothing unless a send is in progress. Any failure of the aborted call reaches
		/// subscribers through the callback's ProcessingFailed path.
		/// </summary>
		public void Cancelprocessing()
		{
			if (wsInProgress)
			{
				wsInProgress = false;
				try
				{
					_webservice.Abort();
				}
				catch
				{
					throw;
				}
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// The proxy call is chosen by the exact runtime type of _info. A subclass or any other
		/// type matches no branch, so nothing is sent and no event fires.
		/// </summary>
		private void ContactServer()
		{   //hold asyncResult reference
			System.IAsyncResult res;

			if (! wsInProgress)
			{
				//create new web service proxy
				_webservice = new ALBEZOService(Properties.Settings.Default.FeedbackServiceUrl);

				//flag to signal that contactserver in progress
				wsInProgress = true;
				Type curType = _info.GetType();
				//check what info object contains
				//if exception create appropriate callback method
				if (curType ==typeof(ExceptionInfo))
				{
					ExceptionInfo ei = (ExceptionInfo)_info;

					AsyncCallback cb = new AsyncCallback(SubmitExceptionCallback);
					res =_webservice.BeginSubmitException(ei.Message,ei.Source,ei.StackTrace+ ei.Enviroment,ei.MethodName,ei.ProductName,ei.UserComments +"\r\nmailto:"+ei.Email+ "\r\n",cb,_webservice);
				}
					//if feedback create another callback method
				else if(curType == typeof(FeedbackInfo))
				{
					FeedbackInfo fi = (FeedbackInfo)_info;

					AsyncCallback cb = new AsyncCallback(SubmitFeedbackCallback);
					res =_webservice.BeginSubmitFeedback(fi.ProductName,fi.Email,fi.LastName,fi.FirstName,fi.Description,cb,_webservice);
				}
				else if (curType == typeof(UninstallReasonInfo))
				{
					UninstallReasonInfo uri = (UninstallReasonInfo)_info;

					// Uninstall surveys share the feedback completion callback, so they report the
					// same localized success text.
					AsyncCallback cb = new AsyncCallback(SubmitFeedbackCallback);
					res =_webservice.BeginSubmitUninstallSurvey(uri.Name,uri.Email,uri.Message,cb,_webservice);
				}
			}
		}
		//callback that fires when a feedback or survey submission has completed
		private void SubmitFeedbackCallback(IAsyncResult ar)
		{
			try
			{
				// Use the information in ar (AsyncResult)
				//to get the original instance of the Web service.
				ALBEZOService scw = (ALBEZOService)ar.AsyncState;

				// Complete the asynchronous call.
				scw.EndSubmitException(ar);

				// The success text comes from localized resources keyed by this type and the name
				// ProcessingCompletedEventMsg.
				if (ProcessingCompleted != null)
					ProcessingCompleted(this,new ProcessingCompletedEvent(ALBEZO.Localization.GlobalizatorRegisrty.Globalizator.GetString(this.GetType(),"ProcessingCompletedEventMsg")));
			}//some WS exception occurs : webservice not found, server issue : error 50* etc
			catch(System.Net.WebException ex)
			{
				// The catch order selects the overload: web errors keep the exception object
				// inside FailureInfo, while all others pass only their message text.
				HandleException(ex);
			}
			catch(Exception ex)     // All other exceptions
			{
				HandleException(ex);
			}
		}

		//callback that fires when an exception report submission has completed
		private void SubmitExceptionCallback(IAsyncResult ar)
		{
			try
			{
				// Use the information in ar (AsyncResult)
				//to get the original instance of the Web service.
				ALBEZOService scw = (ALBEZOService)ar.AsyncState;

				scw.EndSubmitException(ar);

				if (ProcessingCompleted != null)
					ProcessingCompleted(this,new ProcessingCompletedEvent("Your message was sent successfully"));
			}//some WS exception occurs : webservice not found, server issue : error 50* etc
			catch(System.Net.WebException ex)
			{
				HandleException(ex);
			}
			catch(Exception ex)     // All other exceptions
			{
				HandleException(ex);
			}
		}
	
		private void HandleException(WebException ex)
		{
			//info about exception and follow up action
			FailureInfo fi  = new FailureInfo();

			//passes actual webservice exception to event for visual handling
			fi.WebServiceException = ex;

			if (ProcessingFailed != null)
				ProcessingFailed(this,new ProcessingFailedEvent(fi));

		}

		private void HandleException(Exception ex)
		{
			if (ProcessingFailed != null)
				ProcessingFailed(this,new ProcessingFailedEvent(ex.Message));

		}

	
		#endregion
	}
}
