/*
 * Supplies the colour picker's licence to the component-model licensing system. At runtime it
 * searches the entry assembly's embedded resources for the first name ending in the dialog's
 * licence file suffix. It passes that stream and an RSA public key to
 * LicencingUtils.ReadLicenceFile, and wraps the result in a ColourPickerDialogLicence. If the file
 * is missing or unreadable, it throws a LicenseException when allowExceptions is set and otherwise
 * returns null. Outside runtime it returns a licence with no details.
 */
#region Using

using System;
using System.Reflection;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Design;

#endregion

namespace GalsaDex.Framework.Controls.ColourPicker.Licencing
{
    internal class ColourPickerDialogLicenceProvider : LicenseProvider
    {
        #region Methods (1)

        public override License GetLicense(LicenseContext context,
            Type type, object instance, bool allowExceptions)
        {
            //if usage mode is runtime then parse the license file otherwise just
            //return a new license
            if (context.UsageMode == LicenseUsageMode.Runtime)
            {
                Assembly entryAssembly = Assembly.GetEntryAssembly();

                Stream licenceStream = null;

                string[] resourceNames = entryAssembly.GetManifestResourceNames();
                // The loop has no braces, so its body is only the following if. Matching stops at
                // the first resource name ending with the suffix, so only one licence file per
                // entry assembly is read.
                foreach (string resource in resourceNames)

                    if (resource.EndsWith("ColourPickerDialog.pdlf"))
                    {
                        licenceStream = entryAssembly.GetManifestResourceStream(resource);
                        break;
                    }

                LicenceInformation licenceInformation = null;

                if (licenceStream != null)
                {
                    string publicKey =
                        "<RSAKeyValue>" +
                        "<Modulus>4rwWj41SncuvKMcK5NsJqJv7CruOShRfEldOP/y8qeapTIwTWUBawXxykokm8Xee/A8+XY1iUVjIrxho3VQDQL7Yhv/bG124OA4GrcLWy3lxWRWryNmnakURxyh6M2bnjM2ctKBmHily5LacEbKTp6EXGO6opBkrleVzx5U7z9k=</Modulus>" +
                        "<Exponent>AQAB</Exponent>" +
                        "</RSAKeyValue>";

                    licenceInformation = LicencingUtils.ReadLicenceFile(licenceStream, publicKey);
                    // The stream is closed as soon as parsing returns, before any exception for a
                    // bad format is thrown.
                    licenceStream.Close();

                    if (licenceInformation == null)
                    {
                        if (allowExceptions)
                        {
                            throw new LicenseException(type, instance,
                                "The embedded licence file is in an invalid format.");
                        }
                    }
                }
                else
                {
                    if (allowExceptions)
                    {
                        throw new LicenseException(type, instance,
                            "Unable to find embedded licence file in assembly " +
                            entryAssembly.FullName + ".");
                    }
                }

                // licenceInformation can still be null here only when allowExceptions is false, so
                // the caller then gets null instead of an exception.
                if (licenceInformation != null)
                {
                    return new ColourPickerDialogLicence(licenceInformation);
                }

                return null;
            }
            else
            {
                return new ColourPickerDialogLicence(null);
            }
        }

        #endregion Methods
    }
}
