using System;
using System.Reflection;
using System.Drawing;
using System.IO;

namespace GalsaDex.Framework.Common.Reflection
{
    public abstract class ReflectionUtils
    {
        /// <summary>
        /// Checks whether the passed object implements the specified interface.
        /// </summary>
        /// <param name="theObject">The object to examine.</param>
        /// <param name="theInterface">The interface to check.</param>
        /// <returns>True if the specified object implements the specified 
        /// interface, false otherwise.</returns>
        public static bool ImplementsInterface(object theObject, Type theInterface)
        {
            // A null object throws here, not false.
            return ImplementsInterface(theObject.GetType(), theInterface);
        }

        /// <summary>
        /// Checks whether the passed object implements the specified interface.
        /// </summary>
        /// <param name="theObjectType">The object to examine.</param>
        /// <param name="theInterface">The interface to check.</param>
        /// <returns>True if the specified object implements the specified 
        /// interface, false otherwise.</returns>
        public static bool ImplementsInterface( Type theObjectType, Type theInterface)
        {
            bool impInterface = false;
            // The interface is matched by its full name, not by type identity. The interface may
            // be inherited through a base type or another interface. A null interface throws.
            if ( theObjectType.GetInterface(theInterface.FullName) != null)
            {
                impInterface = true;
            }

            return impInterface;
        }

        public static string GetExecutingAssemblyFolder()
        {
            // CodeBase is a file URI. It is converted to a local path so the folder can be taken
            // from it.
            string sExePath = Assembly.GetExecutingAssembly().CodeBase;
            Uri uri = new Uri(sExePath);
            // A separator is always appended, so callers can concatenate a file name directly.
            return Path.GetDirectoryName(uri.LocalPath) + Path.DirectorySeparatorChar;
        }

        public static string GetEmbeddedResourceTextFile(Assembly assembly, string resourceFilename)
        {
            string[] resourceNames = assembly.GetManifestResourceNames();

            foreach (string resourceName in resourceNames)
            {
                // Leading dot means only a whole trailing segment matches. "Logo.png" matches
                // "App.Images.Logo.png" but not "App.Images.MyLogo.png". This match is
                // case-sensitive, and the first match in manifest order wins.
                if (resourceName.EndsWith("." + resourceFilename))
                {
                    Stream rScriptStream = assembly.GetManifestResourceStream(resourceName);
                    StreamReader r = new StreamReader(rScriptStream);
                    string content = r.ReadToEnd();
                    r.Close();
                    rScriptStream.Close();
                    return content;
                }
            }
            // Reached only when no resource name ends with the requested file name.
            throw new Exception(String.Format("Unable to find embedded resource '{0}'.", resourceFilename));
        }

        public static Bitmap GetEmbeddedResourceBitmap(Assembly assembly, string resourceFilename)
        {
            string[] resourceNames = assembly.GetManifestResourceNames();

            foreach (string resourceName in resourceNames)
            {
                // Unlike the text lookup, image and icon names are compared case-insensitively.
                if (resourceName.ToLower().EndsWith("." + resourceFilename.ToLower()))
                {
                    Stream rScriptStream = assembly.GetManifestResourceStream(resourceName);
                    Bitmap source = new Bitmap(rScriptStream);
                    Bitmap result = new Bitmap(source);
                    source.Dispose();
                    rScriptStream.Close();
                    return result;
                }
            }
            throw new Exception(String.Format("Unable to find embedded resource '{0}'.", resourceFilename));
        }
        public static Icon GetEmbeddedResourceIcon(Assembly assembly, string resourceFilename)
        {
            string[] resourceNames = assembly.GetManifestResourceNames();

            foreach (string resourceName in resourceNames)
            {
                if (resourceName.ToLower().EndsWith("." + resourceFilename.ToLower()))
                {
                    Stream rScriptStream = assembly.GetManifestResourceStream(resourceName);
                    Icon result = new Icon(rScriptStream);
                    rScriptStream.Close();
                    return result;
                }
            }
            throw new Exception(String.Format("Unable to find embedded resource '{0}'.", resourceFilename));
        }
    }
}
