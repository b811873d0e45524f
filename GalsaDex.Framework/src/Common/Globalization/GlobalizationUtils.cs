using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Globalization;
using GalsaDex.Framework.Common.Reflection;

namespace GalsaDex.Framework.Common.Globalization
{
   /// <summary>
   /// Provides multilingual support for assemblies.
   /// 
   /// The localized strings are read from the assembly's embedded 'Localization.Localization'
   /// resources.
   /// </summary>
   public class GlobalizationUtils : IDisposable
   {
      #region Private Data

      private ResourceManager _resourceManager = null;
      private Assembly _assembly = null;

      #endregion

      #region Constructor

      /// <summary>
      /// Constructor
      /// </summary>
      public GlobalizationUtils()
      {
         // GetCallingAssembly gives the assembly that made the call, so creating the instance from
         // another assembly loads that assembly's resources instead.
         Assembly assembly = Assembly.GetCallingAssembly();
         Constructor(assembly);
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="assembly">The assembly whose embedded resources are to be used
      /// to localize string data etc.</param>
      public GlobalizationUtils(Assembly assembly)
      {
         Constructor(assembly);
      }

      /// <summary>
      /// Initializes the globalization data.
      /// </summary>
      /// <param name="assembly">The assembly whose embedded resources are to be used
      /// to localize string data etc.</param>
      private void Constructor(Assembly assembly)
      {
         string fullName = assembly.FullName;
         // The simple assembly name is the part of FullName before the first comma; for
         // "GalsaDex.Framework, Version=..." the base name is
         // "GalsaDex.Framework.Localization.Localization".
         string baseName = fullName.Substring(0, fullName.IndexOf(",")) + ".Localization.Localization";
			_resourceManager = new ResourceManager(baseName, assembly);

         _assembly = assembly;
      }

      #endregion
      #region Public Methods

      /// <summary>
      /// Gets the localized text for the specified key based on the current culture.
      /// </summary>
      /// <param name="tag">The texts key</param>
      /// <returns>The localized text or the key if it was not found</returns>
      public string GetText(string tag)
      {
         return GetText(tag, Thread.CurrentThread.CurrentCulture);
      }


      /// <summary>
      /// Gets the localized text for the specified key based on the current culture.
      /// </summary>
      /// <param name="tag">The texts key</param>
      /// <param name="cultureInfo">Culture data to query</param>
      /// <returns>The localized text or the key if it was not found</returns>
      public string GetText(string tag, CultureInfo cultureInfo)
      {
			string returnText = tag;

			// Null or empty keys come back unchanged without a lookup.
			if (tag != null && tag.Length > 0)
			{
				try
				{

					returnText = _resourceManager.GetString(tag, cultureInfo);

					if (returnText != null)
					{
					}
					else
					{
						// A key with no entry comes back as the key itself, so untranslated text
						// still shows readable.
						returnText = tag;
					}
				}
				catch (Exception)
				{
					// Lookup failures, such as a missing resource file, give "!key!" so a broken
					// lookup stands out from text that is just untranslated.
					returnText = "!" + tag + "!";
				}
			}

			return returnText;
      }

      /// <summary>
      /// Given a filename, checks if that file exists in the assembly embedded resources,
      /// with a name that has the extension for the language in the supported language codes list.
      /// If that fails, it then returns the default image with no extension on the filename.
      /// </summary>
      /// <param name="filename">Filename of the image</param>
      /// <param name="supportedLanguageCodes">List of language codes that the caller wants supported (e.g. en, de, fr etc).</param>
      /// <returns></returns>
      public Bitmap GetImage(string filename, string[] supportedLanguageCodes)
      {
         string extension = Path.GetExtension(filename);
         string newFilename = Path.GetFileNameWithoutExtension(filename);

         // The full culture name is compared, so "en-US" matches only "en-US" in the list and not
         // "en".
         string languageCode = GetCurrentLanguageCode();
         bool found = false;

         // The comparison ignores case; the first match wins and its spelling as given in the list
         // forms the suffix.
         foreach (string code in supportedLanguageCodes)
         {
            if (languageCode.ToLower().Equals(code.ToLower()))
            {
               languageCode = "_" + code;
               found = true;
               break;
            }
         }

         if (found == false)
         {
            languageCode = "";
         }

         // Example: "logo.gif" with culture "de" in the list looks up "logo_de.gif"; without a
         // match it looks up "logo.gif".
         return ReflectionUtils.GetEmbeddedResourceBitmap(_assembly, newFilename + languageCode + extension);
      }

      /// <summary>
      /// Gets the language culture code for the current
      /// culture (e.g en-us, fr, de, el-gr etc).
      /// </summary>
      /// <returns></returns>
      public string GetCurrentLanguageCode()
      {
         return Thread.CurrentThread.CurrentCulture.Name;
      }

      #endregion

      #region IDisposable Members

      /// <summary>
      /// Disposes of the internal resource manager.
      /// </summary>
      public void Dispose()
      {
         // Released resources are reloaded on the next lookup, so GetText still works after
         // Dispose.
         if (_resourceManager != null)
         {
            _resourceManager.ReleaseAllResources();
         }
      }

      #endregion
   }
}
