/*
 * Client-side SOAP proxy for a web service with four operations: HelloWorld, SubmitException,
 * SubmitFeedback and SubmitUninstallSurvey. Each operation has a blocking method built on
 * SoapHttpClientProtocol.Invoke and a Begin/End pair built on BeginInvoke and EndInvoke. The
 * attributes select document/literal wrapped messages, so the method name and parameter names form
 * the request element and its children. The endpoint is fixed per instance by the URL given to the
 * constructor.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.Web.Services.Protocols;
using System.ComponentModel;
using System.Web.Services;

namespace ALBEZO.TALDANEX.WebService 
{
	/// <remarks/>
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="ALBEZOServiceSoap", Namespace="http://tempuri.org/")]
	public class ALBEZOService : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		/// <remarks/>
		public ALBEZOService(string url) 
		{
			// Every call goes to this endpoint. No default URL is set, so callers must supply one.
			this.Url = url;
		}
        
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/HelloWorld", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string HelloWorld() {
			// Invoke finds the operation by this method's name, so the string must match it; the
			// empty argument array matches the parameterless signature.
			object[] results = this.Invoke("HelloWorld", new object[0]);
			// The response holds a single value, the string return. A SOAP fault surfaces as an
			// exception from Invoke instead.
			return ((string)(results[0]));
		}
        
		/// <remarks/>
		public System.IAsyncResult BeginHelloWorld(System.AsyncCallback callback, object asyncState) {
			// Starts the call without blocking. The callback and asyncState pass through
			// unchanged, and EndHelloWorld must be given the returned IAsyncResult.
			return this.BeginInvoke("HelloWorld", new object[0], callback, asyncState);
		}
        
		/// <remarks/>
		public string EndHelloWorld(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			// EndInvoke waits for the response if it has not yet arrived, then returns the same
			// single-string array as Invoke.
			return ((string)(results[0]));
		}
        
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SubmitException", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void SubmitException(string message, string source, string stackTrace, string methodName, string productName, string userComments) {
			// Arguments are matched to the method's parameters by position, so the array order
			// must follow the signature: message, source, stackTrace, methodName, productName,
			// userComments.
			this.Invoke("SubmitException", new object[6] {
																  message,
																  source,
																  stackTrace,
																  methodName,
																  productName,
																  userComments});
		}
        
		/// <summary>
		/// The async form takes the same six strings in the same order, followed by the callback
		/// and the state.
		/// </summary>
		public System.IAsyncResult BeginSubmitException(string message, string source, string stackTrace, string methodName, string productName, string userComments, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("SubmitException", new object[6] {
																		   message,
																		   source,
																		   stackTrace,
																		   methodName,
																		   productName,
																		   userComments}, callback, asyncState);
		}
        
		public void EndSubmitException(System.IAsyncResult asyncResult) {
			// No value is returned, but this must still be called to finish the call and to raise
			// any error it produced.
			this.EndInvoke(asyncResult);
		}
        
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SubmitFeedback", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void SubmitFeedback(string productName, string email, string lastName, string firstName, string description) {
			// Five values in signature order. Swapping a pair would send, for example, the email
			// under the productName element.
			this.Invoke("SubmitFeedback", new object[5] {
															productName,
															email,
															lastName,
															firstName,
															description});
		}
        
		/// <remarks/>
		public System.IAsyncResult BeginSubmitFeedback(string productName, string email, string lastName, string firstName, string description, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("SubmitFeedback", new object[5] {
																		productName,
																		email,
																		lastName,
																		firstName,
																		description}, callback, asyncState);
		}
        
		/// <remarks/>
		public void EndSubmitFeedback(System.IAsyncResult asyncResult) {
			// Completes the call started by BeginSubmitFeedback; any error from the call is raised
			// here.
			this.EndInvoke(asyncResult);
		}
        
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SubmitUninstallSurvey", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void SubmitUninstallSurvey(string name, string email, string message) {
			// Three values in signature order: name, email, message.
			this.Invoke("SubmitUninstallSurvey", new object[3] {
																   name,
																   email,
																   message});
		}
        
		/// <remarks/>
		public System.IAsyncResult BeginSubmitUninstallSurvey(string name, string email, string message, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("SubmitUninstallSurvey", new object[3] {
																			   name,
																			   email,
																			   message}, callback, asyncState);
		}
        
		/// <remarks/>
		public void EndSubmitUninstallSurvey(System.IAsyncResult asyncResult) {
			// Completes the call started by BeginSubmitUninstallSurvey and raises any error from
			// it.
			this.EndInvoke(asyncResult);
		}
	}
}
