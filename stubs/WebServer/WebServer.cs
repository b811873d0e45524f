// Stand-in for the maker's web services, which can't be had: one small HTTP server on 127.0.0.1
// that answers the calls the programs make, for real. It reads the latest version of each
// product from versions.xml in its data folder, serves the files in downloads/, and stores each
// error report it is sent as a file in reports/.
//
//   mono WebServer.exe PORT [DATA-FOLDER]
//
// The programs find it through the GalsaDexWebServicesUrl setting of their app.config,
// http://127.0.0.1:8099/Service.asmx by default.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace GalsaDex.Stubs
{
	public class WebServer
	{
		private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		private const string ServiceNamespace = "http://galsadex.example/webservices/";

		private HttpListener _listener = new HttpListener();
		private string _dataFolder;
		private Thread _thread;

		public WebServer(int port, string dataFolder)
		{
			_dataFolder = dataFolder;
			_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: WebServer PORT [DATA-FOLDER]");
				return 2;
			}
			string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
			WebServer server = new WebServer(int.Parse(args[0]), data);
			server.Start();
			Console.WriteLine("Listening on http://127.0.0.1:{0}/ with data in {1}", args[0], Path.GetFullPath(data));
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		public void Start()
		{
			_listener.Start();
			_thread = new Thread(Serve) { IsBackground = true };
			_thread.Start();
		}

		public void Stop()
		{
			_listener.Close();
		}

		private void Serve()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = _listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Answer(context);
				}
				catch (Exception ex)
				{
					Reply(context.Response, 500, "text/plain", ex.Message);
				}
			}
		}

		private void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			if (context.Request.HttpMethod == "GET" && path.StartsWith("/downloads/"))
			{
				string file = Path.Combine(_dataFolder, "downloads", Path.GetFileName(path));
				if (!File.Exists(file))
				{
					Reply(context.Response, 404, "text/plain", "Not found");
					return;
				}
				byte[] content = File.ReadAllBytes(file);
				context.Response.ContentType = "application/octet-stream";
				context.Response.ContentLength64 = content.Length;
				context.Response.OutputStream.Write(content, 0, content.Length);
				context.Response.Close();
				return;
			}
			if (context.Request.HttpMethod == "POST" && path.EndsWith("/Service.asmx"))
			{
				XmlDocument request = new XmlDocument();
				request.XmlResolver = null;
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					request.LoadXml(reader.ReadToEnd());
				XmlNamespaceManager names = new XmlNamespaceManager(request.NameTable);
				names.AddNamespace("soap", Soap);
				XmlElement call = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", names);
				switch (call.LocalName)
				{
					case "GetLatestVersionInfo":
						ReplySoap(context.Response, call.LocalName, LatestVersion(Value(call, "productCode"), context.Request.Url));
						return;
					case "SubmitErrorReport":
						ReplySoap(context.Response, call.LocalName, "<SubmitErrorReportResult>" + StoreReport(call) + "</SubmitErrorReportResult>");
						return;
				}
			}
			Reply(context.Response, 404, "text/plain", "Not found");
		}

		private static string Value(XmlElement call, string name)
		{
			foreach (XmlNode child in call.ChildNodes)
			{
				if (child.LocalName == name)
					return child.InnerText;
			}
			return "";
		}

		/// <summary>
		/// The product's entry in versions.xml: &lt;product code="JRP" version="2.0.0.0"
		/// file="update.zip" notes="..."/&gt;; an unknown product gets no result.
		/// </summary>
		private string LatestVersion(string productCode, Uri requestUrl)
		{
			XmlDocument versions = new XmlDocument();
			versions.XmlResolver = null;
			versions.Load(Path.Combine(_dataFolder, "versions.xml"));
			foreach (XmlElement product in versions.DocumentElement.SelectNodes("product"))
			{
				if (product.GetAttribute("code") != productCode)
					continue;
				string file = product.GetAttribute("file");
				string url = requestUrl.GetLeftPart(UriPartial.Authority) + "/downloads/" + Uri.EscapeDataString(file);
				return "<GetLatestVersionInfoResult><VersionNumber>" + Escape(product.GetAttribute("version")) + "</VersionNumber>"
					+ "<DownloadUrl>" + Escape(url) + "</DownloadUrl><FileName>" + Escape(file) + "</FileName>"
					+ "<ReleaseNotes>" + Escape(product.GetAttribute("notes")) + "</ReleaseNotes></GetLatestVersionInfoResult>";
			}
			return "";
		}

		/// <summary>
		/// Writes the report's fields to reports/&lt;time&gt;-&lt;product&gt;.xml.
		/// </summary>
		private string StoreReport(XmlElement call)
		{
			string folder = Path.Combine(_dataFolder, "reports");
			Directory.CreateDirectory(folder);
			string name = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Path.GetFileName(Value(call, "productCode")) + ".xml";
			StringBuilder report = new StringBuilder("<ErrorReport>");
			foreach (string field in new[] { "productCode", "productVersion", "errorMessage", "errorDetails", "userComments", "userEmail" })
				report.AppendFormat("<{0}>{1}</{0}>", field, Escape(Value(call, field)));
			File.WriteAllText(Path.Combine(folder, name), report.Append("</ErrorReport>").ToString());
			return "true";
		}

		private static string Escape(string text)
		{
			return System.Security.SecurityElement.Escape(text ?? "");
		}

		private static void ReplySoap(HttpListenerResponse response, string operation, string result)
		{
			Reply(response, 200, "text/xml; charset=utf-8",
				"<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + Soap + "\"><soap:Body>"
				+ "<" + operation + "Response xmlns=\"" + ServiceNamespace + "\">" + result + "</" + operation + "Response>"
				+ "</soap:Body></soap:Envelope>");
		}

		private static void Reply(HttpListenerResponse response, int status, string contentType, string body)
		{
			byte[] content = Encoding.UTF8.GetBytes(body);
			response.StatusCode = status;
			response.ContentType = contentType;
			response.ContentLength64 = content.Length;
			response.OutputStream.Write(content, 0, content.Length);
			response.Close();
		}
	}
}
