// Stand-in for the maker's web services, which can't be had: one small HTTP server on 127.0.0.1
// that answers the calls the programs make, for real. It reads the latest version of each
// product from versions.xml in its data folder, serves the files in downloads/, stores each
// error report it is sent as a file in reports/, and stands in for the photo upload services
// (First4Fotos, Flickr): each photo posted to /SERVICE/upload is stored in
// uploads/SERVICE/USER/[ALBUM/]FILE, its other fields beside it in FILE.xml. When the data folder
// has a users.xml (<users><user name="..." password="..."/></users>), only the users it names
// may upload, each with its password.
//
//   mono WebServer.exe PORT [DATA-FOLDER]
//
// The programs find it through the GalsaDexWebServicesUrl setting of their app.config,
// http://127.0.0.1:8099/Service.asmx by default; the upload steps through First4FotosUploadUrl
// and FlickrUploadUrl, http://127.0.0.1:8099/first4fotos/upload and .../flickr/upload by default.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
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
				// The name is taken from the raw request path, unescaped once: Url.AbsolutePath is already unescaped in part.
				string file = Path.Combine(_dataFolder, "downloads", Path.GetFileName(Uri.UnescapeDataString(context.Request.RawUrl.Split('?')[0])));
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
			if (context.Request.HttpMethod == "POST" && path.EndsWith("/upload"))
			{
				StoreUpload(context, path.Trim('/').Split('/')[0]);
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

		/// <summary>
		/// Reads the multipart form: its fields "user", "password", "album" and the file "photo".
		/// </summary>
		private void StoreUpload(HttpListenerContext context, string service)
		{
			Encoding bytes = Encoding.GetEncoding(28591);
			string body;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, bytes))
				body = reader.ReadToEnd();
			string boundary = "--" + context.Request.ContentType.Substring(context.Request.ContentType.IndexOf("boundary=") + 9);
			Dictionary<string, string> fields = new Dictionary<string, string>();
			string fileName = null, photo = null;
			foreach (string part in body.Split(new[] { boundary }, StringSplitOptions.None))
			{
				int end = part.IndexOf("\r\n\r\n");
				Match name = Regex.Match(part.Substring(0, Math.Max(end, 0)), "name=\"([^\"]*)\"(; filename=\"([^\"]*)\")?");
				if (end < 0 || !name.Success)
					continue;
				string value = part.Substring(end + 4, part.Length - end - 6);
				if (name.Groups[3].Success)
				{
					fileName = Path.GetFileName(Encoding.UTF8.GetString(bytes.GetBytes(name.Groups[3].Value)));
					photo = value;
				}
				else
					fields[name.Groups[1].Value] = Encoding.UTF8.GetString(bytes.GetBytes(value));
			}
			string user = fields.ContainsKey("user") ? fields["user"] : "";
			if (photo == null || fileName.Length == 0 || user.Length == 0)
			{
				Reply(context.Response, 400, "text/plain", "A user and a photo are needed.");
				return;
			}
			if (!PasswordMatches(user, fields.ContainsKey("password") ? fields["password"] : ""))
			{
				Reply(context.Response, 403, "text/plain", "Wrong user name or password.");
				return;
			}
			string folder = Path.Combine(_dataFolder, "uploads", service, Path.GetFileName(user));
			if (fields.ContainsKey("album") && fields["album"].Length > 0)
				folder = Path.Combine(folder, Path.GetFileName(fields["album"]));
			Directory.CreateDirectory(folder);
			File.WriteAllBytes(Path.Combine(folder, fileName), bytes.GetBytes(photo));
			StringBuilder details = new StringBuilder("<Upload>");
			foreach (KeyValuePair<string, string> field in fields)
			{
				if (field.Key != "user" && field.Key != "password" && field.Key != "album")
					details.AppendFormat("<{0}>{1}</{0}>", XmlConvert.EncodeLocalName(field.Key), Escape(field.Value));
			}
			File.WriteAllText(Path.Combine(folder, fileName + ".xml"), details.Append("</Upload>").ToString());
			Reply(context.Response, 200, "text/plain", "OK");
		}

		/// <summary>
		/// Without users.xml every user is let in; with it, only a user it names, with that password.
		/// </summary>
		private bool PasswordMatches(string user, string password)
		{
			string file = Path.Combine(_dataFolder, "users.xml");
			if (!File.Exists(file))
				return true;
			XmlDocument users = new XmlDocument();
			users.XmlResolver = null;
			users.Load(file);
			foreach (XmlElement entry in users.DocumentElement.SelectNodes("user"))
			{
				if (entry.GetAttribute("name") == user)
					return entry.GetAttribute("password") == password;
			}
			return false;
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
