/*
 * Checks once on a background thread whether a remotely published version string differs from the
 * running version, and raises NewVersionAvailable with that string if it does. StartCheck starts
 * the thread, and Check waits ten seconds before calling CheckForUpdate, which downloads and
 * compares the text. Handlers therefore run on the worker thread.
 */
using System;
using System.Threading;
using System.Net;
using System.IO;
using System.Text;
using ALBEZO.Common;

namespace ALBEZO.GUI
{
	public class NewVersionHelper
	{
		private Thread m_Thread;
		public delegate void NewVersionAvailableEventHandler(string version);
		public event NewVersionAvailableEventHandler NewVersionAvailable;

		public NewVersionHelper()
		{
		}

		public void StartCheck()
		{
			Console.WriteLine("StartCheck enter");
			m_Thread = new Thread( new ThreadStart(Check) );
			m_Thread.IsBackground = true;
			m_Thread.Start();        
		}

		private void Check()
		{

			Console.WriteLine("Check enter");
			Thread.Sleep(10000);

			CheckForUpdate();

			Console.WriteLine("Check end");
		}

		private void onNewVersionAvailable(String version)
		{

			if (NewVersionAvailable != null)
			{
				NewVersionAvailable(version);
			}
		}

		/// <summary>
		/// Any exception from the request or the read is discarded, so an unreachable server raises
		/// no event.
		/// </summary>
		private void CheckForUpdate()
		{
			try 
			{
				Console.WriteLine("CheckForUpdate enter");
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://updates.example/version.txt");

				HttpWebResponse response = (HttpWebResponse)request.GetResponse();

				if (response.StatusCode == HttpStatusCode.OK)
				{ 
					Stream receiveStream = response.GetResponseStream();
				
					// The body is read to its end, so it does not depend on a Content-Length header.
					MemoryStream body = new MemoryStream();
					receiveStream.CopyTo(body);
					Byte[] bytes = body.ToArray();

					string version;
					ASCIIEncoding encod = new ASCIIEncoding();
					version = encod.GetString(bytes);

					// Any text that differs from ApplicationInfo.Version is reported, not only a
					// newer version.
					if ( version != null && !version.Equals( ApplicationInfo.Version))
					{
						onNewVersionAvailable(version);
					}

					response.Close();
				}
				else
				{
					response.Close();
				}
			} 
			catch
			{
			}
			
		}
	}
}
