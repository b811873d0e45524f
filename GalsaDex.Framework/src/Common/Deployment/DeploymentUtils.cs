/*
 * Launches an application update from a file on disk, choosing how by its extension. An msi goes
 * to msiexec as a reinstall, and an exe is started directly. A zip is extracted into its own
 * folder, and the last msi found in it is then run through the same msiexec call. Entries whose
 * resolved path falls outside that folder are skipped using IsInsideFolder, and any exception
 * during the attempt is shown to the user as a message box instead of propagating.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace GalsaDex.Framework.Common.Deployment
{
    public class DeploymentUtils
    {
        /// <summary>
        /// Starts msiexec with /i on the quoted path plus REINSTALL=ALL and REINSTALLMODE=vomus,
        /// and returns as soon as the process has started without waiting for the install to
        /// finish.
        /// </summary>
        public static void RunMsi(string filePath)
        {
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
            psi.FileName = "msiexec";
            psi.Arguments = string.Format("/i \"{0}\" REINSTALL=ALL REINSTALLMODE=vomus", filePath);
            System.Diagnostics.Process.Start(psi);
        }

        /// <summary>
        /// Runs an updater file - It will try to automatically determine if updater file is msi, exe or zip and then perform the actual update.
        /// </summary>
        /// <param name="updaterFilePath">Full path to updater file</param>
        public static void RunApplicationUpdater(string updaterFilePath)
        {
            // A null, empty or missing path returns silently with no message, and so does any
            // extension other than msi, exe or zip.
            if (!String.IsNullOrEmpty(updaterFilePath)
                && File.Exists(updaterFilePath))
            {
                try
                {
                    // Lowercased so that names such as "Setup.MSI" still match the cases below.
                    string extension = Path.GetExtension(updaterFilePath).ToLower();
                    switch (extension)
                    {
                        case ".msi":
                            RunMsi(updaterFilePath);
                            break;
                        case ".exe":
                            System.Diagnostics.Process.Start(updaterFilePath);
                            break;
                        case ".zip":
                            {
                                // Stays empty when no entry ends in .msi, in which case the files
                                // are extracted but nothing is run.
                                string msiFile = "";

                                ZipFile zip = new ZipFile(updaterFilePath);
                                // Entries are written beside the zip itself, so they can overwrite
                                // files already in that folder.
                                string extractDir = Path.GetDirectoryName(updaterFilePath);
                                int size = 0;
                                byte[] buffer = new byte[2048];
                                foreach (ZipEntry entry in zip)
                                {
                                    string tempFilePath = Path.Combine(extractDir, entry.Name);
                                    // An entry name such as "..\x.msi" resolves to the parent of
                                    // extractDir and is skipped here rather than written.
                                    if (!IsInsideFolder(extractDir, tempFilePath))
                                    {
                                        continue;
                                    }
                                    if (entry.IsDirectory)
                                    {
                                        Directory.CreateDirectory(tempFilePath);
                                        continue;
                                    }
                                    // Creates the parent folder of a nested entry such as
                                    // "sub\setup.msi" even when the archive has no separate
                                    // directory entry for it.
                                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(tempFilePath)));
                                    Stream stream = zip.GetInputStream(entry);
                                    FileStream streamWriter = new FileStream(tempFilePath, FileMode.Create, FileAccess.Write);

                                    // Reads 2048-byte chunks until Read returns 0; the final write
                                    // of zero bytes has no effect.
                                    do
                                    {
                                        size = stream.Read(buffer, 0, buffer.Length);
                                        streamWriter.Write(buffer, 0, size);
                                    } while (size > 0);

                                    streamWriter.Flush();
                                    streamWriter.Close();
                                    stream.Close();

                                    // Each msi entry overwrites the previous one, so with several
                                    // msi files the last one in archive order is run.
                                    if (Path.GetExtension(tempFilePath).ToLower() == ".msi")
                                    {
                                        msiFile = tempFilePath;
                                    }

                                }

                                if (msiFile.Length > 0)
                                {
                                    RunMsi(msiFile);
                                }
                            }
                            break;
                    }
                }
                catch (Exception exc)
                {
                    // The user sees one generic message whatever failed, and the method then
                    // returns normally.
                    System.Windows.Forms.MessageBox.Show("Unable to run updater due to an error, please try to update the application again.");
                }

            }
        }

        private static bool IsInsideFolder(string baseDir, string path)
        {
            string fullBase = Path.GetFullPath(String.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fullBase += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

    }
}
