using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.Imaging.ImageProcessing
{
	/// <summary>
	/// The answer of an analyzer that a link is taken for. It is saved as
	/// <c>&lt;LinkRule Type="…"&gt;&lt;Data Type="…"&gt;Yes&lt;/Data&gt;&lt;/LinkRule&gt;</c>.
	/// </summary>
	public class ImageProcessingLinkRule : ILinkRule
	{
		private object _data = null;

		public ImageProcessingLinkRule()
		{
		}

		public ImageProcessingLinkRule(object data)
		{
			_data = data;
		}

		public object Data
		{
			get { return _data; }
			set { _data = value; }
		}

		public void Serialize(XmlTextWriter writer)
		{
			writer.WriteStartElement("LinkRule");
			writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
			if (_data != null)
			{
				writer.WriteStartElement("Data");
				writer.WriteAttributeString("Type", _data.GetType().AssemblyQualifiedName);
				writer.WriteString(Convert.ToString(_data, CultureInfo.InvariantCulture));
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		public string Serialize()
		{
			MemoryStream stream = new MemoryStream();
			XmlTextWriter writer = new XmlTextWriter(stream, Encoding.Unicode);
			this.Serialize(writer);
			writer.Flush();
			stream.Position = 0;
			string xml = new StreamReader(stream).ReadToEnd();
			writer.Close();
			return xml;
		}

		/// <summary>
		/// Reads the data back as its saved type: an enum member by name, anything else through
		/// Convert.
		/// </summary>
		public void Deserialize(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(xml);

			XmlElement data = (XmlElement)doc.DocumentElement.SelectSingleNode("Data");
			if (data == null)
			{
				_data = null;
				return;
			}

			Type dataType = Type.GetType(data.GetAttribute("Type"), true);
			if (dataType.IsEnum)
				_data = Enum.Parse(dataType, data.InnerText);
			else
				_data = Convert.ChangeType(data.InnerText, dataType, CultureInfo.InvariantCulture);
		}
	}
}
