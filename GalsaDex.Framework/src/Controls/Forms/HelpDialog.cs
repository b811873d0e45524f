using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.Forms
{
	/// <summary>
	/// Shows a help page, given by its URL (usually a local file:// page), as text.
	/// </summary>
	public class HelpDialog : Form
	{
		private TextBox _page = new TextBox { Name = "_page", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, BackColor = SystemColors.Window };

		public HelpDialog(string url)
		{
			Text = "Help";
			Size = new Size(480, 360);
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(_page);
			string html;
			try
			{
				using (WebClient client = new WebClient())
					html = client.DownloadString(url);
			}
			catch (Exception ex)
			{
				html = "Unable to show the help page '" + url + "': " + ex.Message;
			}
			// The page's markup is dropped; paragraphs and line breaks become new lines.
			string text = Regex.Replace(html, @"<(head|script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			text = Regex.Replace(text, @"<(br|/p|/h\d|/li)[^>]*>", "\r\n", RegexOptions.IgnoreCase);
			text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", ""));
			_page.Text = Regex.Replace(text.Trim(), @"[ \t]*(\r?\n[ \t]*)+", "\r\n");
		}
	}
}
