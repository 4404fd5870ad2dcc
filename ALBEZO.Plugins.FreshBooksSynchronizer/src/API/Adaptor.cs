/*
 * Wraps a remote XML-over-HTTP API for clients, tasks, time entries and projects. The API methods,
 * some by delegating to an overload, write a <request method="..."> document, post it through
 * sendReqest, load the reply into an XmlDocument and check its status attribute with IsRequestOk.
 * A passing reply is mapped to a Client, Task, TimeEntry or Project by the parse helpers, which
 * read child elements in the "api" namespace through selectNode. A failing reply is written to
 * disk by SaveXmlToFile and turned into an Exception carrying the error element's text. Token must
 * be assigned before any call, and the list methods keep requesting pages until one comes back
 * empty.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Net;
using System.Collections;
using System.Globalization;

using ALBEZO.Common;

namespace ALBEZO.Plugins.FreshBooksSynchronizer.API
{
	/// <summary>
	/// Summary description for Adaptor.
	/// </summary>
	public class Adaptor
	{
		/// <summary>
		/// Holds a fail-shaped reply in the same namespace the callers query. A local failure such
		/// as a missing token therefore reaches them as an ordinary "//api:error" node, and they
		/// throw it with the text put in place of {0}.
		/// </summary>
		private string		errorTemplate;
		#region PROPERTIES

		/// <summary>
		/// WebRequest.Create reads this on every request, so a new value applies from the next call
		/// on; nothing here checks it.
		/// </summary>
		private string url;

		private string token;

		/// <summary>
		/// Stays null until Token is first assigned; checkCredential treats null as "no token yet".
		/// </summary>
		private NetworkCredential credential = null;

		public string URL
		{
			get
			{
				return url;
			}

			set
			{
				url = value;
			}
		}

		public string Token
		{
			get
			{
				return token;
			}

			// A null value throws before any state changes. The credential is rebuilt only when
			// the value differs from the current token. On the first assignment token is null and
			// value.Equals(null) is false, so a credential is always created then.
			set
			{
				if (value == null)
					throw new ArgumentNullException("Token", "This value can not be null");

				// The token becomes the user name of the credential, with an empty password and
				// domain.
				if (!value.Equals(token))
					credential = new NetworkCredential(value, "", "");

				token = value;
			}
		}

		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="url">API URL</param>
		public Adaptor(string url)
		{
			// The constructor leaves Token unset, so every request answers with the "Fill token"
			// fail document until Token is assigned.
			errorTemplate = @"<?xml version=""1.0"" encoding=""utf-8""?>" + @"<response xmlns=""http://www.freshbooks.com/api/"" status=""fail""><error>{0}</error></response>";
			this.url = url;
		}

		private bool checkCredential()
		{
			// True once Token has held any value; nothing in the class sets credential back to
			// null.
			return credential != null;
		}

        /// <summary>
        /// Combined with NavigationHelper.WorkingFolder in SaveXmlToFile to form the folder for
        /// saved failure replies.
        /// </summary>
        private readonly string xmlDocFolderName = "FB_XmlResponse";

		/// <summary>
		/// Posts the request text and returns the reply body as a string, or a fail document built
		/// from errorTemplate. Failures while creating the request or writing its body happen
		/// outside the try block, and a WebException is rethrown, so both reach the caller
		/// unchanged. Callers pass the result to LoadXml, so a body that is not XML throws there
		/// instead.
		/// </summary>
		private string sendReqest(string request)
		{
			// No network call is made without a token. Callers then see status="fail" and throw
			// "Fill token".
			if (!checkCredential()) //show an error message if the token is not set up
				return string.Format(errorTemplate, "Fill token");

			HttpWebRequest req	 = (HttpWebRequest)WebRequest.Create(url);
			// The token travels as the user name of these credentials on every request.
			req.Credentials		 = credential;

			UTF8Encoding encoding = new UTF8Encoding();
			byte[]		 data	  = encoding.GetBytes(request);	

			req.Method			 = "POST";
			req.ContentType		 = "application/x-www-form-urlencoded; text/html; charset=iso-8859-1";		
			// ContentLength counts encoded bytes, not characters. A request of 10 characters with
			// one "é" in it is 11 bytes in UTF-8.
			req.ContentLength	 = data.Length;

			// The body must be written and the stream closed before GetResponse, and the byte
			// count must match the ContentLength set above.
			Stream stream = req.GetRequestStream();
			stream.Write(data, 0, data.Length);
			stream.Close();					
						
			string res = string.Empty;
			try
			{
				// GetResponse throws a WebException for error statuses such as 404 or 500, and the
				// catch below rethrows it. The else branch therefore only sees non-error codes
				// other than 200.
				HttpWebResponse resp = (HttpWebResponse)req.GetResponse();

				if (resp.StatusCode == HttpStatusCode.OK)
				{
					Stream stmResponse = resp.GetResponseStream();
					// The body is gathered in memory, so it does not depend on a Content-Length header.
					MemoryStream msInput = new MemoryStream();
					byte[] chunk = new byte[4096];
					int total = 0;
					int read;
					// Read may return fewer bytes than asked, so the loop keeps reading until the
					// stream ends.
					while ((read = stmResponse.Read(chunk, 0, chunk.Length)) > 0)
					{
						msInput.Write(chunk, 0, read);
						total += read;
					}
					// bInput holds exactly the total bytes read, because the MemoryStream received
					// every chunk in order.
					byte[] bInput = msInput.ToArray();
					res = Encoding.UTF8.GetString(bInput);
					// The body is decoded as UTF-8 and returned as is for XML parsing, which
					// handles entities itself.
					res = Encoding.UTF8.GetString(bInput, 0, total);
				}
				else
				{
					// The status name becomes the error text. For example, NoContent produces
					// <error>NoContent</error>, which callers then throw.
					res = string.Format(errorTemplate, resp.StatusCode.ToString());
				}
				// This is reached only when nothing above threw.
				resp.Close();
			}
			catch(System.Net.WebException)
			{
				// A WebException passes to the caller as is rather than being wrapped in a fail
				// document, so callers of the API methods must handle it themselves.
				throw;
			}
			catch (Exception ex)
			{
				// res is non-empty here only if the body was already read before the failure. That
				// body is saved to disk before res is replaced below.
				if (!string.IsNullOrEmpty(res))
				{
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(res);

                    // Save response to file only if there is some error occured
                    SaveXmlToFile(doc, "sendReqest");
				}

				// The exception message becomes the error text. The calling API method then throws
				// an Exception with that same message.
				res = string.Format(errorTemplate, ex.Message);
			}

			return res;
		}

		public static string EncodeString(string value, Encoding src, Encoding trg)
		{
			// Takes the bytes of value under trg and reads them back as src text. Plain ASCII such
			// as "abc" gives the same bytes in both, so it returns "abc". A character above 127
			// becomes trg bytes that src may read as different characters.
			System.Text.Decoder dec = src.GetDecoder();
	
			byte[] buffer = trg.GetBytes(value);
			int charCount = dec.GetCharCount(buffer, 0, buffer.Length);
			// The array is sized by GetCharCount, so GetChars fills it exactly.
			char[] chars= (System.Array.CreateInstance(typeof(char), charCount) as char[]);
			dec.GetChars(buffer, 0, buffer.Length, chars, 0);		

			StringBuilder sb = new StringBuilder();
			sb.Append(chars, 0, chars.Length);

			string result = sb.ToString();
			sb = null;
			return result;
		}

		public static string ConvertUTF8To1251(string value)
		{
			// Passes code page 1252 as the byte encoding and UTF-8 as the reading encoding, with
			// the result described at EncodeString.
			return EncodeString(value, Encoding.UTF8, Encoding.GetEncoding(1252));
		}

		private bool IsRequestOk(XmlDocument document)
		{
			//Create an XmlNamespaceManager for resolving namespaces.
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(document.NameTable);
			nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");

			// Only an exact, case-sensitive "ok" on the root element counts as success. A missing
			// attribute, "OK", or the "fail" from errorTemplate all return false.
			if(document.DocumentElement.Attributes["status"] == null || !document.DocumentElement.Attributes["status"].Value.Equals("ok"))
				return false;
			return true;
		}

		/// <summary>
		/// Saves new client or updated client to FreshBooks
		/// </summary>
		/// <param name="client">Client for saving</param>
		/// <returns>Saved client</returns>
		public Client SaveClient(Client client)
		{
			// Validate runs before any request is built. An ID of -1 marks an object that has not
			// been saved yet.
			client.Validate();
			string method;

			// Create the XML request
			StringWriter xmlRequest = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(xmlRequest);
			writer.WriteStartElement("request");
			// Only -1 selects create; any other ID, including 0, selects update.
			if(client.ID == -1)
				method = "client.create";
			else
				method = "client.update";

			// The method attribute has to be written before MakeXML adds child content, because
			// the writer accepts attributes only while the start tag is still open.
			writer.WriteAttributeString("method", method);
			client.MakeXML(writer);
			writer.WriteEndElement();		
			// Close flushes the writer into the StringWriter before ToString reads it.
			// WriteStartDocument is never called, so the request carries no XML declaration.
			writer.Close();

			string response = sendReqest(xmlRequest.ToString());
			
			XmlDocument clientResult = new XmlDocument();
			clientResult.XmlResolver = null;
			// LoadXml throws XmlException for a body that is not XML. That exception propagates
			// without the reply being saved.
			clientResult.LoadXml(response);

			if (IsRequestOk(clientResult))
			{
				if(client.ID == -1)
				{
					//Create an XmlNamespaceManager for resolving namespaces.
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(clientResult.NameTable);
					nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");

					// The "//" path searches the whole reply. If no client_id is present, the ID
					// stays -1 and the client is still returned as a success.
					XmlNode nodeID = clientResult.DocumentElement.SelectSingleNode("//api:client_id", nsmgr);
					if(nodeID != null)
						client.ID = int.Parse(nodeID.InnerText);
				}
				// Returns the same instance that was passed in, updated in place.
				return client;
			}
			else
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(clientResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				XmlNode node = clientResult.DocumentElement.SelectSingleNode("//api:error", nsmgr);
				// The failed reply is saved under the method name before throwing, for example as
				// "client.update_14_3_9.xml".
				SaveXmlToFile(clientResult, method);
				if(node != null)
					throw new Exception(node.InnerText);
				// When the reply has no error element, its whole text follows "Error:" in the
				// message.
				throw new Exception("Error:" + response);
			}		
		}

		/// <summary>
		/// Deletes client from FreshBooks
		/// </summary>
		/// <param name="client">Client for deleting</param>
		/// <returns>True if client deleted else False</returns>
		public bool DeleteClient(Client client)
		{
			// Only the ID is sent, so any other field of the client is ignored.
			return DeleteClient(client.ID);
		}

		/// <summary>
		/// Deletes client from FreshBooks
		/// </summary>
		/// <param name="clientID"></param>
		/// <returns>True if client deleted else False</returns>
		public bool DeleteClient(int clientID)
		{
			// method is used only to name the saved file. The attribute below writes the same
			// string as a literal.
			string method = "client.delete";
			// Create the XML request
			StringWriter xmlRequest = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(xmlRequest);
			writer.WriteStartElement("request");
			writer.WriteAttributeString("method", "client.delete");

			writer.WriteElementString("client_id", clientID.ToString());
			
			writer.WriteEndElement();		
			writer.Close();

			string response = sendReqest(xmlRequest.ToString());

			XmlDocument clientResult = new XmlDocument();
			clientResult.XmlResolver = null;
			clientResult.LoadXml(response);

			if (IsRequestOk(clientResult))
			{
				// Failure always throws, so whenever this method returns a value, that value is
				// true.
				return true;
			}
			else
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(clientResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				XmlNode node = clientResult.DocumentElement.SelectSingleNode("//api:error", nsmgr);
				SaveXmlToFile(clientResult, method);
				if(node != null)
					throw new Exception(node.InnerText);
				throw new Exception("Error:" + response);
			}	
    	}
		
		
		/// <summary>
		/// Gets client from FreshBooks
		/// </summary>
		/// <param name="id">Client's id in FreshBooks</param>
		/// <returns></returns>
		public Client GetClient(int id)
		{
			// Sends only client_id and returns the parsed client.
			string method = "client.get";

			// Create the XML request
			StringWriter xmlRequest = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(xmlRequest);
			writer.WriteStartElement("request");
			writer.WriteAttributeString("method", method);

			writer.WriteElementString("client_id", id.ToString());

			writer.WriteEndElement();		
			writer.Close();

			string response = sendReqest(xmlRequest.ToString());

			XmlDocument clientResult = new XmlDocument();
			clientResult.XmlResolver = null;
			clientResult.LoadXml(response);

			if (IsRequestOk(clientResult))
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(clientResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				// Takes the first client element anywhere in the reply. If there is none,
				// parseClient returns null, so an "ok" reply without a client yields null.
				XmlNode node = clientResult.DocumentElement.SelectSingleNode("//api:client", nsmgr);
				return parseClient(node, nsmgr);
			}
			else
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(clientResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				XmlNode node = clientResult.DocumentElement.SelectSingleNode("//api:error", nsmgr);
				SaveXmlToFile(clientResult, method);
				if(node != null)
					throw new Exception(node.InnerText);
				throw new Exception("Error:" + response);
			}		
		}

		/// <summary>
		/// Gets clients list
		/// </summary>
		/// <param name="email">Clents email</param>
		/// <param name="username">Clients username</param>
		/// <returns></returns>
		public ArrayList GetClients(string email, string username)
		{
			// Results from every page are collected into one list. An error on any page throws and
			// discards the items gathered so far.
			ArrayList retVal = new ArrayList();

			bool isEnded = false;
			int page = 1;
			string method = "client.list";
			while(!isEnded)
			{				
				// Create the XML request
				StringWriter xmlRequest = new StringWriter();
				XmlTextWriter writer = new XmlTextWriter(xmlRequest);
				writer.WriteStartElement("request");
				writer.WriteAttributeString("method", method);

				// Null and empty filters are omitted, so passing both empty lists all clients.
				if(email != null && !email.Equals(string.Empty))		
					writer.WriteElementString("email", email);
				if(username != null && !username.Equals(string.Empty))		
					writer.WriteElementString("username", username);
				// Pages are numbered from 1 and advance by one after each successful reply.
				writer.WriteElementString("page", page.ToString());

				writer.WriteEndElement();		
				writer.Close();
			
				string response = sendReqest(xmlRequest.ToString());

				XmlDocument clientListResult = new XmlDocument();
				clientListResult.XmlResolver = null;
				clientListResult.LoadXml(response);

				if (IsRequestOk(clientListResult))
				{
					//Create an XmlNamespaceManager for resolving namespaces.
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(clientListResult.NameTable);
					nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
					XmlNodeList nodes = clientListResult.DocumentElement.SelectNodes("//api:client", nsmgr);
			
					foreach (XmlNode node in nodes)
					{
						retVal.Add(parseClient(node, nsmgr));			
					}

					// The loop ends only on an empty page. If clients fill pages 1 and 2, page 3
					// is still requested, and its empty reply stops the loop, so N filled pages
					// cost N+1 requests.
					if(nodes.Count == 0 )
						isEnded = true;
					page ++;
				}
				else
				{
					//Create an XmlNamespaceManager for resolving namespaces.
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(clientListResult.NameTable);
					nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
					XmlNode node = clientListResult.DocumentElement.SelectSingleNode("//api:error", nsmgr);
					SaveXmlToFile(clientListResult, method);
					if(node != null)
						throw new Exception(node.InnerText);
					throw new Exception("Error:" + response);
				}
			}				
			return retVal;

		}

		/// <summary>
		/// Converts XMLNode to Client class
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		private Client parseClient(XmlNode node, XmlNamespaceManager mgr)
		{
			// Null in gives null out, which is how GetClient returns null.
			if(node == null) return null;
			Client retVal = new Client();
			// client_id is required. A missing element gives "" and int.Parse throws
			// FormatException.
			retVal.ID			= int.Parse(selectNode(node, mgr, "client_id"));
			// Any other missing element leaves its field as an empty string, never null.
			retVal.FirstName	= selectNode(node, mgr, "first_name");
			retVal.LastName		= selectNode(node, mgr, "last_name");
			retVal.Organization	= selectNode(node, mgr, "organization");
			retVal.Email		= selectNode(node, mgr, "email");
			retVal.Username		= selectNode(node, mgr, "username");
			retVal.WorkPhone	= selectNode(node, mgr, "work_phone");
			retVal.HomePhone	= selectNode(node, mgr, "home_phone");
			retVal.Mobile		= selectNode(node, mgr, "mobile");
			retVal.Fax			= selectNode(node, mgr, "fax");
			retVal.Notes		= selectNode(node, mgr, "notes");
			// Address parts are written into the objects the new Client exposes through
			// PrimaryAddress and SecondaryAddress.
			retVal.PrimaryAddress.Street1 = selectNode(node, mgr, "p_street1");
			retVal.PrimaryAddress.Street2 = selectNode(node, mgr, "p_street2");
			retVal.PrimaryAddress.City	  = selectNode(node, mgr, "p_city");
			retVal.PrimaryAddress.State	  = selectNode(node, mgr, "p_state");
			retVal.PrimaryAddress.Country = selectNode(node, mgr, "p_country");
			retVal.PrimaryAddress.Code	  = selectNode(node, mgr, "p_code");
			retVal.SecondaryAddress.Street1 = selectNode(node, mgr, "s_street1");
			retVal.SecondaryAddress.Street2 = selectNode(node, mgr, "s_street2");
			retVal.SecondaryAddress.City	= selectNode(node, mgr, "s_city");
			retVal.SecondaryAddress.State	= selectNode(node, mgr, "s_state");
			retVal.SecondaryAddress.Country = selectNode(node, mgr, "s_country");
			retVal.SecondaryAddress.Code	= selectNode(node, mgr, "s_code");
			return retVal;
		}

		/// <summary>
		/// Saves new task or updated task to FreshBooks
		/// </summary>
		/// <param name="task">Task for saving</param>
		/// <returns>Saved task</returns>
		public Task SaveTask(Task task)
		{
			// Works like SaveClient, with the task methods and task_id in place of the client
			// ones.
			task.Validate();
			string method;

			// Create the XML request
			StringWriter xmlRequest = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(xmlRequest);
			writer.WriteStartElement("request");
			if(task.ID == -1)
				method = "task.create";
			else
				method = "task.update";
			writer.WriteAttributeString("method", method);
			task.MakeXML(writer);
			writer.WriteEndElement();		
			writer.Close();

			string response = sendReqest(xmlRequest.ToString());
			
			XmlDocument clientResult = new XmlDocument();
			clientResult.XmlResolver = null;
			clientResult.LoadXml(response);

			if (IsRequestOk(clientResult))
			{
				if(task.ID == -1)
				{
					//Create an XmlNamespaceManager for resolving namespaces.
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(clientResult.NameTable);
					nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
					// The new task's ID comes from the first task_id anywhere in the reply. If it
					// is absent, the ID stays -1.
					XmlNode nodeID = clientResult.DocumentElement.SelectSingleNode("//api:task_id", nsmgr);
					if(nodeID != null)
						task.ID = int.Parse(nodeID.InnerText);
				}
				return task;
			}
			else
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(clientResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				XmlNode node = clientResult.DocumentElement.SelectSingleNode("//api:error", nsmgr);
				SaveXmlToFile(clientResult, method);
				if(node != null)
					throw new Exception(node.InnerText);
				throw new Exception("Error:" + response);
			}		
		}

		/// <summary>
		/// Gets task from FreshBooks
		/// </summary>
		/// <param name="id">Task's id in FreshBooks</param>
		/// <returns></returns>
		public Task GetTask(int id)
		{
			// Requests a single task by task_id.
			string method = "task.get";

			// Create the XML request
			StringWriter xmlRequest = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(xmlRequest);
			writer.WriteStartElement("request");
			writer.WriteAttributeString("method", method);

			writer.WriteElementString("task_id", id.ToString());

			writer.WriteEndElement();		
			writer.Close();

			string response = sendReqest(xmlRequest.ToString());

			XmlDocument taskResult = new XmlDocument();
			taskResult.XmlResolver = null;
			taskResult.LoadXml(response);
			
			if (IsRequestOk(taskResult))
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(taskResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				// An "ok" reply without a task element makes parseTask return null.
				XmlNode node = taskResult.DocumentElement.SelectSingleNode("//api:task", nsmgr);
				return parseTask(node, nsmgr);
			}
			else
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(taskResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				XmlNode node = taskResult.DocumentElement.SelectSingleNode("//api:error", nsmgr);
				SaveXmlToFile(taskResult, method);
				if(node != null)
					throw new Exception(node.InnerText);
				throw new Exception("Error:" + response);
			}		
		}

		/// <summary>
		/// Deletes task from FreshBooks
		/// </summary>
		/// <param name="id">Task's id for deleting</param>
		/// <returns></returns>
		public bool DeleteTask(int id)
		{
			string method = "task.delete";
			// Create the XML request
			StringWriter xmlRequest = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(xmlRequest);
			writer.WriteStartElement("request");
			writer.WriteAttributeString("method", method);

			// Only the numeric ID is sent. The DeleteTask(Task) overload funnels into this one.
			writer.WriteElementString("task_id", id.ToString());
			
			writer.WriteEndElement();		
			writer.Close();

			string response = sendReqest(xmlRequest.ToString());

			XmlDocument clientResult = new XmlDocument();
			clientResult.XmlResolver = null;
			clientResult.LoadXml(response);

			if (IsRequestOk(clientResult))
			{
				// Returns true on success only; any failure throws instead of returning false.
				return true;
			}
			else
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(clientResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				XmlNode node = clientResult.DocumentElement.SelectSingleNode("//api:error", nsmgr);
				SaveXmlToFile(clientResult, method);
				if(node != null)
					throw new Exception(node.InnerText);
				throw new Exception("Error:" + response);
			}	
	
		}

		/// <summary>
		/// Deletes task from FreshBooks
		/// </summary>
		/// <param name="Task">Task for deleting</param>
		/// <returns></returns>
		public bool DeleteTask(Task task)
		{
			// Only task.ID is used.
			return DeleteTask(task.ID);
		}
		
		/// <summary>
		/// Gets tasks list
		/// </summary>
		/// <param name="projectid">Task's project id</param>
		/// <returns></returns>
		public ArrayList GetTasks(int projectid)
		{
			// Pages through task.list exactly as GetClients does, including one extra request for
			// the final empty page.
			ArrayList retVal = new ArrayList();

			bool isEnded = false;
			int page = 1;
			string method = "task.list";
			while(!isEnded)
			{
				// Create the XML request
				StringWriter xmlRequest = new StringWriter();
				XmlTextWriter writer = new XmlTextWriter(xmlRequest);
				writer.WriteStartElement("request");
				writer.WriteAttributeString("method", method);

				// -1 means no project filter, so all tasks are listed.
				if (projectid!=-1)
					writer.WriteElementString("project_id", projectid.ToString());

				writer.WriteElementString("page", page.ToString());

				writer.WriteEndElement();		
				writer.Close();

				string response = sendReqest(xmlRequest.ToString());

				XmlDocument taskList = new XmlDocument();
				taskList.XmlResolver = null;
				taskList.LoadXml(response);

				if (IsRequestOk(taskList))
				{
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(taskList.NameTable);
					nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
					XmlNodeList nodes = taskList.DocumentElement.SelectNodes("//api:task", nsmgr);
					foreach (XmlNode node in nodes)
					{
						retVal.Add(parseTask(node, nsmgr));					
					}
					// An empty page ends the loop; an error on any page throws and drops the
					// earlier pages.
					if(nodes.Count == 0 )
						isEnded = true;
					page ++;
				}
				else
				{
					//Create an XmlNamespaceManager for resolving namespaces.
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(taskList.NameTable);
					nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
					XmlNode node = taskList.DocumentElement.SelectSingleNode("//api:error", nsmgr);
					SaveXmlToFile(taskList, method);
					if(node != null)
						throw new Exception(node.InnerText);
					throw new Exception("Error:" + response);
				}
			}				
			return retVal;

		}

		/// <summary>
		/// Converts XMLNode to Task class
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		private Task parseTask(XmlNode node, XmlNamespaceManager mgr)
		{
			if(node == null) return null;

			Task retVal = new Task();
			// task_id is required and throws FormatException when missing. name and description
			// fall back to empty strings.
			retVal.ID = int.Parse(selectNode(node, mgr, "task_id"));
			retVal.Name = selectNode(node, mgr, "name");
			retVal.Description = selectNode(node, mgr, "description");

			// Only the exact text "1" sets Billable. "0", "true" or a missing element leave the
			// Task's default.
			if(selectNode(node, mgr, "billable").Equals("1"))
				retVal.Billable = true;

			string rate = selectNode(node, mgr, "rate");
			// An empty rate leaves Rate unset. "12.50" parses to 12.5 under the invariant culture
			// even on a machine that uses a comma decimal separator.
			if(!rate.Equals(""))
				retVal.Rate = double.Parse(rate, CultureInfo.InvariantCulture);

			return retVal;
		}

		/// <summary>
		/// Saves new time entry or updated time entry to FreshBooks
		/// </summary>
		/// <param name="timeEntry">Time entry for saving</param>
		/// <returns>Saved time entry</returns>
		public TimeEntry SaveTimeEntry(TimeEntry timeEntry)
		{
			// Works like SaveClient, using the time_entry methods and time_entry_id.
			timeEntry.Validate();
			string method;

			// Create the XML request
			StringWriter xmlRequest = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(xmlRequest);
			writer.WriteStartElement("request");
			if(timeEntry.ID == -1)
				method = "time_entry.create";
			else
				method = "time_entry.update";

			writer.WriteAttributeString("method", method);
			timeEntry.MakeXML(writer);
			writer.WriteEndElement();		
			writer.Close();

			string response = sendReqest(xmlRequest.ToString());
			
			XmlDocument entryResult = new XmlDocument();
			entryResult.XmlResolver = null;
			entryResult.LoadXml(response);

			if (IsRequestOk(entryResult))
			{
				if(timeEntry.ID == -1)
				{
					//Create an XmlNamespaceManager for resolving namespaces.
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(entryResult.NameTable);
					nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
					// The first time_entry_id anywhere in the reply becomes the new ID. If it is
					// absent, the ID stays -1.
					XmlNode nodeID = entryResult.DocumentElement.SelectSingleNode("//api:time_entry_id", nsmgr);
					if(nodeID != null)
						timeEntry.ID = int.Parse(nodeID.InnerText);
				}
				return timeEntry;
			}
			else
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(entryResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				XmlNode node = entryResult.DocumentElement.SelectSingleNode("//api:error", nsmgr);
				SaveXmlToFile(entryResult, method);
				if(node != null)
					throw new Exception(node.InnerText);
				throw new Exception("Error:" + response);
			}		
		}
		
		/// <summary>
		/// Gets time entry from FreshBooks
		/// </summary>
		/// <param name="id">Time entry's id in FreshBooks</param>
		/// <returns></returns>
		public TimeEntry GetTimeEntry(int id)
		{
			// Requests a single time entry by time_entry_id.
			string method = "time_entry.get";

			// Create the XML request
			StringWriter xmlRequest = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(xmlRequest);
			writer.WriteStartElement("request");
			writer.WriteAttributeString("method", method);

			writer.WriteElementString("time_entry_id", id.ToString());

			writer.WriteEndElement();		
			writer.Close();

			string response = sendReqest(xmlRequest.ToString());

			XmlDocument entryResult = new XmlDocument();
			entryResult.XmlResolver = null;
			entryResult.LoadXml(response);
			
			if (IsRequestOk(entryResult))
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(entryResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				// An "ok" reply without a time_entry element makes parseTimeEntry return null.
				XmlNode node = entryResult.DocumentElement.SelectSingleNode("//api:time_entry", nsmgr);
				return parseTimeEntry(node, nsmgr);
			}
			else
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(entryResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				XmlNode node = entryResult.DocumentElement.SelectSingleNode("//api:error", nsmgr);
				SaveXmlToFile(entryResult, method);
				if(node != null)
					throw new Exception(node.InnerText);
				throw new Exception("Error:" + response);
			}		
		}

		/// <summary>
		/// Deletes time entry from FreshBooks
		/// </summary>
		/// <param name="id">Time entry's id for deleting</param>
		/// <returns></returns>
		public bool DeleteTimeEntry(int id)
		{
			// Only the numeric ID is sent. The DeleteTimeEntry(TimeEntry) overload funnels into
			// this one.
			string method = "time_entry.delete";
			// Create the XML request
			StringWriter xmlRequest = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(xmlRequest);
			writer.WriteStartElement("request");
			writer.WriteAttributeString("method", method);

			writer.WriteElementString("time_entry_id", id.ToString());
			
			writer.WriteEndElement();		
			writer.Close();

			string response = sendReqest(xmlRequest.ToString());

			XmlDocument entryResult = new XmlDocument();
			entryResult.XmlResolver = null;
			entryResult.LoadXml(response);

			if (IsRequestOk(entryResult))
			{
				// Always true when reached, since failures throw.
				return true;
			}
			else
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(entryResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				XmlNode node = entryResult.DocumentElement.SelectSingleNode("//api:error", nsmgr);
				SaveXmlToFile(entryResult, method);
				if(node != null)
					throw new Exception(node.InnerText);
				throw new Exception("Error:" + response);
			}	
	
		}

		/// <summary>
		/// Deletes time entry from FreshBooks
		/// </summary>
		/// <param name="TimeEntry">Time entry for deleting</param>
		/// <returns></returns>
		public bool DeleteTimeEntry(TimeEntry timeEntry)
		{
			// Only timeEntry.ID is used.
			return DeleteTimeEntry(timeEntry.ID);
		}

		/// <summary>
		/// Gets time entries list
		/// </summary>
		/// <param name="projectid">Time entry's project id</param>
		/// <param name="taskID">Time entry's task id</param>
		/// <param name="from">Start date</param>
		/// <param name="to">End date</param>
		/// <returns></returns>
		public ArrayList GetTimeEntries(int projectID, int taskID, System.DateTime from, System.DateTime to)
		{
			// Pages through time_entry.list until an empty page, as the other list methods do.
			ArrayList retVal = new ArrayList();
			
			bool isEnded = false;
			int page = 1;

			string method = "time_entry.list";
			while(!isEnded)
			{
				StringWriter xmlRequest = new StringWriter();
				XmlTextWriter writer = new XmlTextWriter(xmlRequest);
				writer.WriteStartElement("request");
				writer.WriteAttributeString("method", method);

				// -1 for projectID or taskID omits that filter.
				if (projectID!=-1)
					writer.WriteElementString("project_id", projectID.ToString());

				if (taskID!=-1)
					writer.WriteElementString("task_id", taskID.ToString());

				// DateTime.MinValue means "no bound" for either end. Set bounds are written as
				// yyyy-MM-dd HH:mm:ss under the invariant culture, so digits and separators do not
				// depend on the machine's culture.
				if(from != DateTime.MinValue)
					writer.WriteElementString("date_from", from.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));

				if(to != DateTime.MinValue)
					writer.WriteElementString("date_to", to.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));

				writer.WriteElementString("page", page.ToString());
				writer.WriteEndElement();		
				writer.Close();

				string response = sendReqest(xmlRequest.ToString());

				XmlDocument entryList = new XmlDocument();
				entryList.XmlResolver = null;
				entryList.LoadXml(response);

				if (IsRequestOk(entryList))
				{
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(entryList.NameTable);
					nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
					XmlNodeList nodes = entryList.DocumentElement.SelectNodes("//api:time_entry", nsmgr);
					foreach (XmlNode node in nodes)
					{
						retVal.Add(parseTimeEntry(node, nsmgr));					
					}
					// An empty page ends the loop. A failure on any page throws and loses the
					// entries already collected.
					if(nodes.Count == 0 )
						isEnded = true;
					page ++;
				}
				else
				{
					//Create an XmlNamespaceManager for resolving namespaces.
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(entryList.NameTable);
					nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
					XmlNode node = entryList.DocumentElement.SelectSingleNode("//api:error", nsmgr);
					SaveXmlToFile(entryList, method);
					if(node != null)
						throw new Exception(node.InnerText);
					throw new Exception("Error:" + response);
				}
			}
			return retVal;
		}
	
		/// <summary>
		/// Converts XMLNode to TimeEntry class
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		private TimeEntry parseTimeEntry(XmlNode node, XmlNamespaceManager mgr)
		{
			if(node == null) return null;

			TimeEntry retVal = new TimeEntry();
			// time_entry_id, task_id and project_id are all required. Any missing one gives "" and
			// int.Parse throws FormatException, unlike parseProject, where client_id may be
			// absent.
			retVal.ID = int.Parse(selectNode(node, mgr, "time_entry_id"));
			retVal.TaskID = int.Parse(selectNode(node, mgr, "task_id"));
			retVal.ProjectID = int.Parse(selectNode(node, mgr, "project_id"));

			retVal.Notes = selectNode(node, mgr, "notes");
			// hours "1.5" parses to 1.5 regardless of culture. A missing hours or date element
			// makes the parse throw.
			retVal.Hours = Double.Parse(selectNode(node, mgr, "hours"), CultureInfo.InvariantCulture);
			// date and hours are parsed with the invariant culture.
			retVal.Date = DateTime.Parse(selectNode(node, mgr, "date"), CultureInfo.InvariantCulture);
			return retVal;
		}

		/// <summary>
		/// Saves new project or updated project to FreshBooks
		/// </summary>
		/// <param name="project">Project for saving</param>
		/// <returns>Saved project</returns>
		public Project SaveProject(Project project)
		{
			// Works like SaveClient, using the project methods and project_id.
			project.Validate();
			string method;

			// Create the XML request
			StringWriter xmlRequest = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(xmlRequest);
			writer.WriteStartElement("request");
			if(project.ID == -1)
				method = "project.create";
			else
				method = "project.update";
			writer.WriteAttributeString("method", method);
			project.MakeXML(writer);
			writer.WriteEndElement();		
			writer.Close();

			string response = sendReqest(xmlRequest.ToString());
			
			XmlDocument projectResult = new XmlDocument();
			projectResult.XmlResolver = null;
			projectResult.LoadXml(response);

			if (IsRequestOk(projectResult))
			{
				if(project.ID == -1)
				{
					//Create an XmlNamespaceManager for resolving namespaces.
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(projectResult.NameTable);
					nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
					// The first project_id anywhere in the reply becomes the new ID. If it is
					// absent, the ID stays -1.
					XmlNode nodeID = projectResult.DocumentElement.SelectSingleNode("//api:project_id", nsmgr);
					if(nodeID != null)
						project.ID = int.Parse(nodeID.InnerText);
				}
				return project;
			}
			else
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(projectResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				XmlNode node = projectResult.DocumentElement.SelectSingleNode("//api:error", nsmgr);
				SaveXmlToFile(projectResult, method);
				if(node != null)
					throw new Exception(node.InnerText);
				throw new Exception("Error:" + response);
			}		
		}

		/// <summary>
		/// Gets project from FreshBooks
		/// </summary>
		/// <param name="id">Project's id in FreshBooks</param>
		/// <returns></returns>
		public Project GetProject(int id)
		{
			// Requests a single project by project_id.
			string method = "project.get";

			// Create the XML request
			StringWriter xmlRequest = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(xmlRequest);
			writer.WriteStartElement("request");
			writer.WriteAttributeString("method", method);

			writer.WriteElementString("project_id", id.ToString());

			writer.WriteEndElement();		
			writer.Close();

			string response = sendReqest(xmlRequest.ToString());

			XmlDocument projectResult = new XmlDocument();
			projectResult.XmlResolver = null;
			projectResult.LoadXml(response);
			
			if (IsRequestOk(projectResult))
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(projectResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				// An "ok" reply without a project element makes parseProject return null.
				XmlNode node = projectResult.DocumentElement.SelectSingleNode("//api:project", nsmgr);
				return parseProject(node, nsmgr);
			}
			else
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(projectResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				XmlNode node = projectResult.DocumentElement.SelectSingleNode("//api:error", nsmgr);
				SaveXmlToFile(projectResult, method);
				if(node != null)
					throw new Exception(node.InnerText);
				throw new Exception("Error:" + response);
			}		
		}

		/// <summary>
		/// Deletes project from FreshBooks
		/// </summary>
		/// <param name="id">Project's id for deleting</param>
		/// <returns></returns>
		public bool DeleteProject(int id)
		{
			string method = "project.delete";
			// Create the XML request
			StringWriter xmlRequest = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(xmlRequest);
			writer.WriteStartElement("request");
			writer.WriteAttributeString("method", method);

			// Only the numeric ID goes into the request.
			writer.WriteElementString("project_id", id.ToString());
			
			writer.WriteEndElement();		
			writer.Close();

			string response = sendReqest(xmlRequest.ToString());

			XmlDocument projectResult = new XmlDocument();
			projectResult.XmlResolver = null;
			projectResult.LoadXml(response);

			if (IsRequestOk(projectResult))
			{
				// Always true when reached, since failures throw.
				return true;
			}
			else
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(projectResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				XmlNode node = projectResult.DocumentElement.SelectSingleNode("//api:error", nsmgr);
				SaveXmlToFile(projectResult, method);
				if(node != null)
					throw new Exception(node.InnerText);
				throw new Exception("Error:" + response);
			}	
	
		}

		/// <summary>
		/// Deletes project from FreshBooks
		/// </summary>
		/// <param name="Project">Project for deleting</param>
		/// <returns></returns>
		public bool DeleteProject(Project project)
		{
			// Builds the same project.delete request as DeleteProject(int), taking the ID from
			// project.ID, and handles the reply the same way.
			string method = "project.delete";
			// Create the XML request
			StringWriter xmlRequest = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(xmlRequest);
			writer.WriteStartElement("request");
			writer.WriteAttributeString("method", method);

			writer.WriteElementString("project_id", project.ID.ToString());
			
			writer.WriteEndElement();		
			writer.Close();

			string response = sendReqest(xmlRequest.ToString());

			XmlDocument projectResult = new XmlDocument();
			projectResult.XmlResolver = null;
			projectResult.LoadXml(response);

			if (IsRequestOk(projectResult))
			{
				return true;
			}
			else
			{
				//Create an XmlNamespaceManager for resolving namespaces.
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(projectResult.NameTable);
				nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
				XmlNode node = projectResult.DocumentElement.SelectSingleNode("//api:error", nsmgr);
				SaveXmlToFile(projectResult, method);
				if(node != null)
					throw new Exception(node.InnerText);
				throw new Exception("Error:" + response);
			}	
	
		}

		/// <summary>
		/// Gets projects list
		/// </summary>
		/// <param name="taskID">Project's task id</param>
		/// <returns></returns>
		public ArrayList GetProjects(int taskID)
		{
			// Pages through project.list until a page has no project elements.
			ArrayList retVal = new ArrayList();

			bool isEnded = false;
			int page = 1;
			string method = "project.list";
			while(!isEnded)
			{
				// Create the XML request
				StringWriter xmlRequest = new StringWriter();
				XmlTextWriter writer = new XmlTextWriter(xmlRequest);
				writer.WriteStartElement("request");
				writer.WriteAttributeString("method", method);

				// -1 omits the task filter, so all projects are listed.
				if (taskID!=-1)
					writer.WriteElementString("task_id", taskID.ToString());

				writer.WriteElementString("page", page.ToString());

				writer.WriteEndElement();		
				writer.Close();

				string response = sendReqest(xmlRequest.ToString());

				XmlDocument projectList = new XmlDocument();
				projectList.XmlResolver = null;
				projectList.LoadXml(response);

				if (IsRequestOk(projectList))
				{
					//Create an XmlNamespaceManager for resolving namespaces.
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(projectList.NameTable);
					nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
					XmlNodeList nodes = projectList.DocumentElement.SelectNodes("//api:project", nsmgr);
					foreach (XmlNode node in nodes)
					{
						retVal.Add(parseProject(node, nsmgr));					
					}
					// The last request always returns an empty page. An error on any page throws
					// and drops the earlier results.
					if(nodes.Count == 0 )
						isEnded = true;
					page ++;
				}
				else
				{
					//Create an XmlNamespaceManager for resolving namespaces.
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(projectList.NameTable);
					nsmgr.AddNamespace("api", "http://www.freshbooks.com/api/");
					XmlNode node = projectList.DocumentElement.SelectSingleNode("//api:error", nsmgr);
					SaveXmlToFile(projectList, method);
					if(node != null)
						throw new Exception(node.InnerText);
					throw new Exception("Error:" + response);
				}
			}				
			return retVal;

		}

		/// <summary>
		/// Converts XMLNode to Project class
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		private Project parseProject(XmlNode node, XmlNamespaceManager mgr)
		{
			if(node == null) return null;

			Project retVal	= new Project();
			// project_id is required, and a missing element throws FormatException.
			retVal.ID		= int.Parse(selectNode(node, mgr, "project_id"));
			retVal.Name		= selectNode(node, mgr, "name");
			// client_id is optional. An empty value leaves ClientID at the Project's default
			// rather than failing.
			string cliendID = selectNode(node, mgr, "client_id");
			if(!cliendID.Equals(string.Empty))
				retVal.ClientID = int.Parse(cliendID);
			retVal.Description		= selectNode(node, mgr, "description");
			string rate = selectNode(node, mgr, "rate");
			// An empty rate leaves Rate unset. Otherwise the value is parsed under the invariant
			// culture.
			if(!rate.Equals(string.Empty))
				retVal.Rate	= double.Parse(rate, CultureInfo.InvariantCulture);

			// Only these four exact lowercase strings are mapped. Any other value, including a
			// missing element, leaves BillMethod at the Project's default, and at most one of the
			// checks can match.
			string billmet = selectNode(node, mgr, "bill_method");
			if(billmet.Equals("task-rate"))
				retVal.BillMethod	= BillingMethodTypes.TaskRate;
			if(billmet.Equals("flat-rate"))
				retVal.BillMethod	= BillingMethodTypes.FlatRate;
			if(billmet.Equals("project-rate"))
				retVal.BillMethod	= BillingMethodTypes.ProjectRate;
			if(billmet.Equals("staff-rate"))
				retVal.BillMethod	= BillingMethodTypes.StaffRate;
			return retVal;
		}

		private string selectNode(XmlNode rootNode, XmlNamespaceManager mgr, string name)
		{
			// The path is relative and has no "//", so only direct children of rootNode in the
			// "api" namespace match. InnerText joins all text inside the first match.
			XmlNode node = rootNode.SelectSingleNode(string.Format("api:{0}", name), mgr);
			if(node != null)
				return node.InnerText;
			// A missing element yields an empty string, never null, which is why callers compare
			// against "" before parsing.
			return string.Empty;
		}

        private void SaveXmlToFile(XmlDocument xmlDoc, string methodName)
        {
            // Any failure while saving is ignored, so the calling method goes on to throw the API
            // error.
            try
            {
                DateTime dt = DateTime.Now;
                // The name is built from the method name and the current time without zero
                // padding: 9:05:07 gives "task.get_9_5_7.xml". It has no date, so a later failure
                // of the same method at the same clock second replaces the earlier file.
                string fileName = string.Format("{0}_{1}_{2}_{3}.xml"
                    , methodName, dt.Hour.ToString()
                    , dt.Minute.ToString(), dt.Second.ToString());

                // The folder is the FB_XmlResponse folder inside NavigationHelper.WorkingFolder.
                string folder = string.Format("{0}{1}{2}",
                            NavigationHelper.WorkingFolder,
                            Path.DirectorySeparatorChar,
                            xmlDocFolderName);

                if (!Directory.Exists(folder))
                {
                    // CreateDirectory also creates any missing parent folders.
                    Directory.CreateDirectory(folder);
                }
                xmlDoc.Save(Path.Combine(folder, fileName));
            }
            catch
            {
            }
        }
	}
}
