/*
 * Writes an untyped Tag into an XML writer and rebuilds it from an XML string.
 */
using System.Xml;

namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartTagSerializer
    {
        void Serialize(object tag, XmlTextWriter writer);
        object Deserialize(string xml);
    }
}
