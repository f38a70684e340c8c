using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Configuration;

namespace Spellify.spellify
{
	public class Spellify : IHttpHandler
	{
		#region IHttpHandler Members

		/// <summary>
		/// Returning false makes ASP.NET create a new handler instance for each request.
		/// </summary>
		public bool IsReusable
		{
			get { return false; }
		}

		public void ProcessRequest(HttpContext context)
		{
			string language = string.Empty;

			// Get the language
			language = context.Request.QueryString["lang"];

			// The end-point of the proxy service
			string sSpellProxy = WebConfigurationManager.AppSettings["SpellProxy"] + "?lang=" + HttpUtility.UrlEncode(language);

			// This string is used to collect all raw data
			// from the POST made by the browser.  We use a
			// StreamReader to parse the Data.
			string spellXml = string.Empty;
			// Disposing this reader also closes the request's input stream.
			StreamReader stream = new StreamReader(context.Request.InputStream);
			try
			{
				spellXml = stream.ReadToEnd();
			}
			finally
			{
				if (stream != null)
					stream.Dispose();
			}

			// Prepare the request to be made to the web service
			// using the POST method.
			System.Net.WebRequest req = WebRequest.Create(sSpellProxy);
			req.Method = "POST";
			// ContentLength must equal the bytes actually sent. StreamWriter's default encoding is
			// UTF-8 without a byte-order mark, so this count matches; changing the writer's
			// encoding breaks the request.
			req.ContentLength = Encoding.UTF8.GetByteCount(spellXml);

			// Write the data obtained from the browser
			// into the request stream to be sent to
			// the Web Service
			StreamWriter requestWriter = new StreamWriter(req.GetRequestStream());
			try 
			{
				requestWriter.Write(spellXml);
			}
			finally
			{
				if (requestWriter != null)
					requestWriter.Dispose();
			}

			// Make the request to the web service and get the
			// suggestions, writing them back to the browser...
			HttpWebResponse objHttpWebResponse = (HttpWebResponse)req.GetResponse();
			// Disposing this reader also closes the service's response stream.
			StreamReader objStreamReader = new StreamReader(objHttpWebResponse.GetResponseStream());
			try
			{
				string downloadedXML = objStreamReader.ReadToEnd();
				// Flushing first sends the response headers, so nothing after this point can
				// change headers or status.
				context.Response.Flush();
				context.Response.Write(downloadedXML);
			}
			finally
			{
				if (objStreamReader != null)
					objStreamReader.Dispose();
			}
		}

		#endregion
	}
}
