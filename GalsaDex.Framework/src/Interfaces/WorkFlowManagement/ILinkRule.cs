/*
 * Untyped data attached to a link between items, saved to and restored from XML.
 */
using System.Xml;

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface ILinkRule
    {
        void Serialize(XmlTextWriter writer);
        string Serialize();
        void Deserialize(string xml);
        object Data { get; set; }
    }
}
