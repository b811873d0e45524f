/*
 * A file or folder path to process, optionally under a parent path. It has selection and recursion
 * settings, a Uid, two untyped slots, and XML serialization both to a string and to a writer.
 */
using System;
using System.Xml;

namespace GalsaDex.Framework.Interfaces.Imaging.ImageProcessing
{
    public interface IProcessingPath
    {
        IProcessingPath ParentProcessingPath { get; set; }
        string Path { get; }
        bool IsFolder { get; }
        bool IsFile { get; }
        bool Recursive { get; set; }
        bool Selected { get; set; }
        Guid Uid { get; set; }

        string ToString();
        string Serialize();
        void Serialize(XmlTextWriter writer);
        void Deserialize(string xml);

        object Tag { get; set; }

        object Key { get; set; }
    }
}
