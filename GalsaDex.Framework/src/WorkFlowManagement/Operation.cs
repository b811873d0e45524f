/*
 * Base for pipeline steps that save and load their settings as XML and report progress, messages
 * and output paths to listeners through events. When the instance implements
 * ICustomTypeDescriptor, which Operation inherits through PropertyInfoBase, properties are written
 * and read one by one through the sorted descriptor list; otherwise XmlSerializer handles the
 * whole object. SaveXml and LoadXml wrap these with UTF-16 files. The protected helpers let
 * derived classes raise events, throw reported errors and ask listeners about saving output.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Threading;
using System.Reflection;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Common.Events;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.WorkFlowManagement.Events;
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;
using GalsaDex.Framework.Common.Reflection;
using GalsaDex.Framework.Common.Serialization;
using GalsaDex.Framework.Common.PropertyInfo;


namespace GalsaDex.Framework.WorkFlowManagement
{
	/// <summary>
	/// Summary description for Operation.
	/// </summary>
	[Serializable()]
	public abstract class Operation : PropertyInfoBase
	{		
		public event PercentProcessedChangedHandler PercentProcessedChanged;
		public event InformationMessageChangedHandler InformationMessageChanged;	
		public event SavingOutputEventHandler SavingOutput;

		/// <summary>
		/// XmlIgnore and Browsable(false) keep this out of both XML paths; the XmlSerializer branch
		/// of Deserialize saves and restores it by hand.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)] 
		public IVariableCollection VariableStore 
		{
			get{return _variables;}
			set{_variables = value;}
		}

		/// <summary>
		/// Same handling as VariableStore: excluded from XML and preserved across Deserialize.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)] 
		public RunningMode RunningMode
		{
			get{return _runningMode;}
			set{_runningMode = value;}
		}

		protected bool _stopping = false;
		protected IVariableCollection _variables = null;
		protected RunningMode _runningMode = RunningMode.Full;

		public string Serialize()
		{
			if (ReflectionUtils.ImplementsInterface(this, typeof(System.ComponentModel.ICustomTypeDescriptor)))
			{
				System.IO.MemoryStream stream = new System.IO.MemoryStream();
				XmlTextWriter writer = new XmlTextWriter(stream, Encoding.Unicode);

				writer.WriteStartDocument ();
				
				this.Serialize(writer);					

				writer.WriteEndDocument ();
				writer.Flush ();
				stream.Flush ();	
				// Flushing pushes the writer's buffered output into the stream, and rewinding to 0
				// lets the reader return the whole document rather than nothing.
				stream.Position = 0;
				StreamReader sr = new StreamReader(stream);
				string xml = sr.ReadToEnd();
				writer.Close ();
				stream.Close();
				sr.Close();
				return xml;
			}
			else
			{
				XmlSerializer serializer = new XmlSerializer(this.GetType());

				// Create an instance of the StringBuilder object that will contain the XML document output. 
				StringBuilder output = new StringBuilder();

				// Create an instance of the StringWriter object that will
				// accept the serializer's output and transport it to the StringBuilder. 
				StringWriter writer = new StringWriter(output);

				// Serialize this object. 
				serializer.Serialize(writer, this);

				writer.Close();

				return output.ToString();
			}
		}

		public void Serialize(XmlTextWriter writer)
		{
			if (ReflectionUtils.ImplementsInterface(this, typeof(System.ComponentModel.ICustomTypeDescriptor)))
			{
				Type t = this.GetType();

				

				// Output shape: an Operation element whose Type attribute holds the
				// assembly-qualified type name, containing one Property element per written
				// property, keyed by its Name attribute.
				writer.WriteStartElement("Operation");
				writer.WriteAttributeString("Type",t.AssemblyQualifiedName);

				
				PropertyDescriptorCollection properties = ((ICustomTypeDescriptor)this).GetProperties();

				foreach(PropertyDescriptor pd in properties)
				{
					// Read-only and non-browsable properties are skipped, which keeps
					// VariableStore and RunningMode out of the XML.
					if (!pd.IsReadOnly && pd.IsBrowsable)
					{
						string name = pd.Name;
						object propertyValue = pd.GetValue(this);
						// A null property value is not written, so loading keeps the current value.
						if (propertyValue == null)
							continue;
						Type propertyType = propertyValue.GetType();

						writer.WriteStartElement("Property");
						writer.WriteAttributeString("Name",pd.Name);
						string valueString = "";
						if( propertyType == typeof(Color))
						{
							valueString = SerializationUtils.SerializeColor((Color)propertyValue);
							writer.WriteString(valueString);
						}
						else if( propertyType == typeof(Font))
						{
							valueString = SerializationUtils.SerializeFont((Font)propertyValue);
							writer.WriteString(valueString);
						}
						else if( propertyType == typeof(DateTime))
						{
							valueString = SerializationUtils.SerializeDateTime((DateTime)propertyValue);
							writer.WriteString(valueString);
						}
						else if( propertyType == typeof(ScreenMeasurement))
						{
							((ScreenMeasurement)propertyValue).Serialize(writer);
						}
						else if( propertyType == typeof(PrintMeasurement))
						{
							((PrintMeasurement)propertyValue).Serialize(writer);
						}
						else
						{
							// Anything not matched above is written with ToString, which formats
							// numbers in the current culture; Deserialize reads it back through
							// the property's converter with the current culture too.
							valueString = propertyValue.ToString();
							writer.WriteString(valueString);
						}

						
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();
			}
		}


		public void Deserialize(string xml)
		{
			if (ReflectionUtils.ImplementsInterface(this, typeof(System.ComponentModel.ICustomTypeDescriptor)))
			{
				Type thisType = this.GetType();

				XmlDocument xmlDoc = new XmlDocument();
				// A null resolver stops the loader from fetching external resources such as DTDs
				// referenced by the document.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(xml);
				
				
				PropertyDescriptorCollection properties = ((ICustomTypeDescriptor)this).GetProperties();

				foreach(PropertyDescriptor pd in properties)
				{
					if (!pd.IsReadOnly && pd.IsBrowsable)
					{
						string name = pd.Name;
						object propertyValue = pd.GetValue(this);
						// The runtime type of the current value wins over the declared type, so a
						// property declared as object that holds a Color is parsed as a Color; the
						// declared type is used only when the value is null.
						Type propertyType = propertyValue != null ? propertyValue.GetType() : pd.PropertyType;
						XmlElement property = (XmlElement)xmlDoc.DocumentElement.SelectSingleNode("Property[@Name='" + name + "']");
						

						
						if (property != null)
						{
							string value = property.InnerText;
							// InnerXml keeps any child markup written by the measurement types'
							// own Serialize, while InnerText serves plain values.
							string xmlValue = property.InnerXml;

							object newObject = null;
							if( propertyType == typeof(Color))
							{
								newObject = SerializationUtils.DeserializeColor(value);
							}
							else if( propertyType == typeof(Font))
							{
								newObject = SerializationUtils.DeserializeFont(value);
							}
							else if( propertyType == typeof(DateTime))
							{
								newObject = SerializationUtils.DeserializeDateTime(value);
							}
							else if( propertyType == typeof(ScreenMeasurement))
							{
								 newObject = new ScreenMeasurement();
								((ScreenMeasurement)newObject).Deserialize(xmlValue);
							}
							else if( propertyType == typeof(PrintMeasurement))
							{
								 newObject = new PrintMeasurement();
								((PrintMeasurement)newObject).Deserialize(xmlValue);
							}
							else if( propertyType.BaseType == typeof(Enum))
							{
								// Enum names match case-insensitively, so "manual" parses as
								// RotateMode.Manual.
								newObject = Enum.Parse(propertyType,value,true);
							}
							else if( propertyType == typeof(bool))
							{
								// "True", "YES" and "true" give true; any other text, including
								// "1" or an empty string, gives false.
								if (value.ToLower() == "true" || value.ToLower() == "yes")
									newObject = true;
								else 
									newObject = false;
							}
							else
							{
								newObject = pd.Converter.ConvertFrom(null, Thread.CurrentThread.CurrentCulture, value);
							}

							// The value is set by reflection on the public property of that name,
							// not through the descriptor.
							PropertyInfo info = thisType.GetProperty(name);
							if (info.CanWrite == true)
							{
								
								info.SetValue(this, newObject,null);
							
							}
						}
						else
						{
							// Does not exist
						}
					}
				}
			
			}
			else
			{
				XmlSerializer serializer = new XmlSerializer(this.GetType());
				StringReader reader = new StringReader(xml);

				// Call the Deserialize method and cast to the object type.
				IVariableCollection variables = _variables;
				// The fresh instance carries default values for these two ignored properties, and
				// CopyObject copies every writable public property, so they are saved here and put
				// back afterwards.
				RunningMode runningMode = _runningMode;
				CopyObject(serializer.Deserialize(reader),this);
				_variables = variables;
				_runningMode = runningMode;
				reader.Close();
			}
		}


		public virtual void Stop()
		{
			// Only sets the protected flag; any actual stopping depends on derived classes reading
			// _stopping.
			_stopping = true;
		}


		protected void CopyObject(Object source, Object destination)
		{
			Type sourceType = source.GetType();
			Type destinationType = source.GetType();
			
			if( sourceType.Equals(destinationType) )
			{
				// Each public writable property's value, as returned by its getter, is assigned to
				// destination; read-only properties are left as they were.
				PropertyInfo[] properties = sourceType.GetProperties();
				foreach( PropertyInfo info in properties )
				{
					if( info.CanWrite )
					{
						object temp = info.GetValue(source,null);
						info.SetValue(destination,temp,null);
					}
				}
			}
		}

		public void LoadXml(string filepath)
		{
			// UTF-16 here matches the encoding SaveXml writes with.
			StreamReader reader = new StreamReader(filepath,System.Text.Encoding.Unicode);
			string xml = reader.ReadToEnd();			
			reader.Close();

			this.Deserialize(xml);
		}

		public void SaveXml(string filepath)
		{
			string xml = this.Serialize();
		
			// Passing false overwrites any existing file instead of appending.
			StreamWriter writer = new StreamWriter(filepath,false,System.Text.Encoding.Unicode);

			writer.Write(xml);
			writer.Close();
		}


		protected void ThrowException(Exception ex)
		{
			// Listeners get the message as an Error before the exception propagates, so a UI can
			// show it even if the caller catches the exception.
			MessageChanged(ex.Message,InformationMessageType.Error);

			throw ex;
			
		}
		
		protected void PercentageChanged(int percent)
		{
			if (PercentProcessedChanged != null)
			{
				// Clamped and then filtered to multiples of ten: 37 raises nothing, 40 raises 40,
				// 150 becomes 100 and -5 becomes 0, both raised. Without a subscriber nothing
				// happens.
				if (percent < 0)
					percent = 0;
				else if (percent > 100)
					percent = 100;

				if (percent % 10 == 0)
				{
					PercentProcessedChangedArgs args = new PercentProcessedChangedArgs(percent);
					PercentProcessedChanged(this,args);
				}
			}
		}
		protected void MessageChanged(string message)
		{
			MessageChanged(message,InformationMessageType.Information);
		}
		protected void MessageChanged(string message, InformationMessageType type)
		{
			if (InformationMessageChanged != null)
			{
				InformationMessageChangedArgs args = new InformationMessageChangedArgs(message,type);
				InformationMessageChanged(this,args);
			}
		}

		
		/// <summary>
		/// Returns the args after handlers run so the caller can read what they set; returns null
		/// when nobody is subscribed, so callers must check for null.
		/// </summary>
		protected ISavingOutputEventArgs OnSavingOutput(string filePath)
		{
			if (SavingOutput != null)
			{
				ISavingOutputEventArgs args = new SavingOutputEventArgs(filePath);
				SavingOutput(this, args);
				return args;
			}
			return null;
		}

	}
}
