/*
 * Builds a dictionary of EXIF tag descriptions, keyed by tag id, from XML and looks entries up by
 * id. The parameterless Load reads the embedded resource Exif.xml from the executing assembly and
 * passes its text to Load(string). Each tagMetadata child of the root element becomes an
 * ExifTagMetadata, with missing name, description and units left empty and a missing type set to
 * "string". Repeated loads add to the same dictionary and do not clear it.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Collections.Generic;
using GalsaDex.Framework.Common.Reflection;

namespace GalsaDex.Framework.Imaging.Exif
{
    public class ExifMetadata
    {
        /// <summary>
        /// Tags hands out this same instance, so callers can change its contents directly.
        /// </summary>
        private Dictionary<int, ExifTagMetadata> _tags = new Dictionary<int, ExifTagMetadata>();
        
        public ExifMetadata()
        {
        }

        public Dictionary<int, ExifTagMetadata> Tags
        {
            get
            {
                return _tags;
            }
        }

        public void Load()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string xml = ReflectionUtils.GetEmbeddedResourceTextFile(assembly, "Exif.xml");
            Load(xml);
        }

        public void Load(string xml)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, the document does not fetch external DTDs or entities while
            // parsing.
            document.XmlResolver = null;
            document.LoadXml(xml);

            XmlNodeList tagNodes = document.DocumentElement.SelectNodes("tagMetadata");
            foreach (XmlElement tagNode in tagNodes)
            {
                // A missing id attribute yields an empty string, so Parse throws FormatException
                // and the load stops partway, keeping the tags already added.
                int id = Int32.Parse(tagNode.GetAttribute("id"));
                string category = tagNode.GetAttribute("category");
                string name = "";
                string description = "";
                string units = "";
                string type = "string";
                
                XmlElement nameNode = (XmlElement)tagNode.SelectSingleNode("name");
                if (nameNode != null)
                {
                    name = nameNode.InnerText;
                }
                XmlElement descriptionNode = (XmlElement)tagNode.SelectSingleNode("description");
                if (descriptionNode != null)
                {
                    description = descriptionNode.InnerText;
                }
                XmlElement unitsNode = (XmlElement)tagNode.SelectSingleNode("units");
                if (unitsNode != null)
                {
                    units = unitsNode.InnerText;
                }
                XmlElement typeNode = (XmlElement)tagNode.SelectSingleNode("type");
                if (typeNode != null)
                {
                    type = typeNode.InnerText;
                }
                
                ExifTagMetadata tagMetadata = new ExifTagMetadata(id, name, description, category, units, type);
                
                // This flag ensures optionOtherwise is read only when at least one option element
                // exists, so an optionOtherwise on its own is ignored.
                bool hasValueOptions = false;
                XmlNodeList valueOptionsNodes = tagNode.SelectNodes("valueOptions/option");
                foreach (XmlElement valueOptionNode in valueOptionsNodes)
                {
                    string key = valueOptionNode.GetAttribute("key");
                    string value = valueOptionNode.GetAttribute("value");
                    
                    tagMetadata.AddValueOption(key, value);

                    hasValueOptions = true;
                }

                if (hasValueOptions)
                {
                    XmlElement valueOptionOtherwiseNode = (XmlElement)tagNode.SelectSingleNode("valueOptions/optionOtherwise");
                    if (valueOptionOtherwiseNode != null)
                    {
                        tagMetadata.ValueOptionOtherwise = valueOptionOtherwiseNode.GetAttribute("value");
                    }
                }
                
                this.AddTagMetadata(tagMetadata);
            }
        }

        private void AddTagMetadata(ExifTagMetadata tag)
        {
            // On a duplicate id the first entry wins; for example, a second id 271 is dropped
            // without an error.
            if (!_tags.ContainsKey(tag.Id))
            {
                _tags.Add(tag.Id, tag);
            }
        }

        /// <summary>
        /// An unknown id returns null rather than throwing, so callers must check the result.
        /// </summary>
        public ExifTagMetadata FindTagMetadataById(int id)
        {
            if (_tags.ContainsKey(id))
            {
                return _tags[id];
            }
            else
            {
                return null;
            }
        }

    }
}
