using System;
using System.IO;
using System.Text;
using System.Xml;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;

namespace GalsaDex.Framework.Imaging.ImageProcessing
{
	/// <summary>
	/// A file or folder to process. Whether it is a folder is read from the disk when the path is
	/// set; anything that is not an existing folder is taken as a file.
	/// </summary>
	public class ProcessingPath : IProcessingPath
	{
		private IProcessingPath _parentProcessingPath = null;
		private string _path = "";
		private bool _isFolder = false;
		private bool _recursive = false;
		private bool _selected = false;
		private Guid _uid = Guid.NewGuid();
		private object _tag = null;
		private object _key = null;

		public ProcessingPath()
		{
		}

		public ProcessingPath(string path) : this(path, false)
		{
		}

		/// <summary>
		/// For a folder, recursive says whether its subfolders are processed too.
		/// </summary>
		public ProcessingPath(string path, bool recursive)
		{
			SetPath(path);
			_recursive = recursive;
		}

		private void SetPath(string path)
		{
			_path = path;
			_isFolder = Directory.Exists(path);
		}

		public IProcessingPath ParentProcessingPath
		{
			get { return _parentProcessingPath; }
			set { _parentProcessingPath = value; }
		}

		public string Path { get { return _path; } }
		public bool IsFolder { get { return _isFolder; } }
		public bool IsFile { get { return !_isFolder; } }

		public bool Recursive
		{
			get { return _recursive; }
			set { _recursive = value; }
		}

		public bool Selected
		{
			get { return _selected; }
			set { _selected = value; }
		}

		public Guid Uid
		{
			get { return _uid; }
			set { _uid = value; }
		}

		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		public object Key
		{
			get { return _key; }
			set { _key = value; }
		}

		public override string ToString()
		{
			return _path;
		}

		/// <summary>
		/// Writes &lt;ProcessingPath Uid Recursive Selected&gt;path&lt;/ProcessingPath&gt;.
		/// </summary>
		public void Serialize(XmlTextWriter writer)
		{
			writer.WriteStartElement("ProcessingPath");
			writer.WriteAttributeString("Uid", _uid.ToString());
			writer.WriteAttributeString("Recursive", _recursive.ToString());
			writer.WriteAttributeString("Selected", _selected.ToString());
			writer.WriteString(_path);
			writer.WriteEndElement();
		}

		public string Serialize()
		{
			StringWriter text = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(text);
			Serialize(writer);
			writer.Close();
			return text.ToString();
		}

		public void Deserialize(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(xml);
			XmlElement element = doc.DocumentElement;
			_uid = new Guid(element.GetAttribute("Uid"));
			_recursive = bool.Parse(element.GetAttribute("Recursive"));
			_selected = bool.Parse(element.GetAttribute("Selected"));
			SetPath(element.InnerText);
		}
	}
}
