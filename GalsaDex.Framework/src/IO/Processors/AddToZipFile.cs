/*
 * Workflow step that adds one file to a zip archive by building a new archive beside the target
 * and swapping it in. Its settings may hold variable tags, which are resolved against the base
 * class's _variables each time InternalApply runs. The new file is written first, then every other
 * entry of any existing archive is copied across through a temporary file on disk, and finally the
 * old archive is deleted and the new one renamed into its place. PreProcessing, Apply and
 * PostProcessing each run that same routine, gated by the base class's before, every-time and
 * after flags. Failures are reported through ThrowException as ProcessingException or
 * InvalidOperationSettingsException.
 */
#region Using Directives

using System;
using System.IO;
using System.ComponentModel;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

using GalsaDex.Framework.Interfaces.IO;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

#endregion

namespace GalsaDex.Framework.IO.Processors
{
    [Serializable]
    public class AddToZipFile : ProcessorWithPrePostSupport, IWorkFlowProcessor
    {
        /// <summary>
        /// The path fields start as empty strings rather than null, so the Length checks in IsValid
        /// and InternalApply can be made on them directly.
        /// </summary>
        private string _zipFilePath = "";
        private string _fileToAddPath = "";
        private string _zipFolder = "";
        private ZipCompressionLevel _compressionLevel = ZipCompressionLevel.Medium;

        public AddToZipFile()
        {
        }

        /// <summary>
        /// Values are assigned through the property setters, which store them unchanged.
        /// </summary>
        public AddToZipFile(string zipFilePath, string fileToAddPath, string zipFolder, ZipCompressionLevel compressionLevel)
        {
            ZipFilePath = zipFilePath;
            FileToAddPath = fileToAddPath;
            ZipFolder = zipFolder;
            CompressionLevel = compressionLevel;
        }

        [PropertyInfo("Name", "The name of this image procesing action.", "Standard", null, 100)]
        public string Name
        {
            get { return "Add To Zip File"; }
        }

        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null, 101)]
        public string Description
        {
            get { return "Adds a selected file to a zip archive."; }
        }

        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null, 102)]
        public string CategoryPath
        {
            get { return "Files"; }
        }

        /// <summary>
        /// The trailing type argument pairs the property with a UI hint class that shapes how an
        /// editor presents it.
        /// </summary>
        [PropertyInfo("Zip File Path", "The full path of the zip file create/add to.", "Basic Settings", null, 1, typeof(ZipFilePathHint))]
        public string ZipFilePath
        {
            get { return _zipFilePath; }
            set { _zipFilePath = value; }
        }

        [PropertyInfo("File To Add Path", "The full path of the file to add to the zip archive.", "Basic Settings", null, 2, typeof(FilePathHint))]
        public string FileToAddPath
        {
            get { return _fileToAddPath; }
            set { _fileToAddPath = value; }
        }

        /// <summary>
        /// An empty folder places the file at the archive root.
        /// </summary>
        [PropertyInfo("Zip Folder", "The folder path inside the zip file to add this file to.", "Advanced Settings", null, 3)]
        public string ZipFolder
        {
            get { return _zipFolder; }
            set { _zipFolder = value; }
        }

        [PropertyInfo("Compression Level", "The ammount of compression to use when saving the zip file.", "Advanced Settings", null, 4)]
        public ZipCompressionLevel CompressionLevel
        {
            get { return _compressionLevel; }
            set { _compressionLevel = value; }
        }

        /// <summary>
        /// Which of the three phases does any work depends only on the flags in the base class;
        /// several may be set at once.
        /// </summary>
        public void PreProcessing()
        {
            if (_applyBeforeProcessing)
            {
                InternalApply();
            }
        }

        public override void Apply()
        {
            if (_applyEveryTime)
            {
                InternalApply();
            }
        }

        public void PostProcessing()
        {
            if (_applyAfterProcessing)
            {
                InternalApply();
            }
        }

        /// <summary>
        /// Progress is reported only as 0, 50 and 100.
        /// </summary>
        private void InternalApply()
        {
            PercentageChanged(0);
            MessageChanged("Processing...");

            // Tags are replaced on local copies, so the stored settings keep their tags for later
            // runs.
            string zipFilePath = VariableUtils.ReplaceVariableTags(_zipFilePath, _variables);
            string fileToAddPath = VariableUtils.ReplaceVariableTags(_fileToAddPath, _variables);
            string zipFolder = VariableUtils.ReplaceVariableTags(_zipFolder, _variables);

            // These checks use the resolved values, so a setting that IsValid accepted can still
            // fail here if its tags resolve to nothing.
            if (zipFilePath.Length == 0)
            {
                ThrowException(new ProcessingException("Unable to add the file to the zip archive because the zip file path is empty.", this));
            }

            if (fileToAddPath.Length == 0)
            {
                ThrowException(new ProcessingException("Unable to add the file to the zip archive because the file path is empty.", this));
            }

            if (File.Exists(fileToAddPath) == false)
            {
                ThrowException(new ProcessingException("Unable to add the file '" + fileToAddPath + "' to the zip archive because the file does not exist.", this));
            }

            // Cleans the folder and gives it a trailing separator so it can be put straight in
            // front of the file name, for example "docs" becomes "docs/" and the entry is
            // "docs/a.txt".
            if (zipFolder.Length > 0)
            {
                zipFolder = ZipEntry.CleanName(zipFolder);

                if (zipFolder.EndsWith("/") == false)
                {
                    zipFolder = zipFolder + "/";
                }
            }

            try
            {
                // The temporary archive sits in the target's own folder, which keeps the final
                // Move within one directory. For a bare name such as "out.zip", GetDirectoryName
                // gives an empty string and the temp file lands in the current directory.
                string tempZipFilePath = Path.Combine(Path.GetDirectoryName(zipFilePath), Guid.NewGuid().ToString() + ".zip");

                ZipOutputStream zipOutput = new ZipOutputStream(File.Create(tempZipFilePath));
                // The enum's underlying integer is passed to SharpZipLib as the deflate level.
                zipOutput.SetLevel((int)_compressionLevel);

                // The new file is written first and stamped with the current time; if the archive
                // already holds an entry with the same name, the old copy is not carried over.
                string newEntryName = zipFolder + Path.GetFileName(fileToAddPath);
                AddFileToZip(fileToAddPath, newEntryName, zipOutput, DateTime.Now);

                PercentageChanged(50);

                if (File.Exists(zipFilePath))
                {
                    // The existing archive is read sequentially, one entry at a time.
                    ZipInputStream zipInput = new ZipInputStream(File.OpenRead(zipFilePath));

                    ZipEntry entry = null;

                    while ((entry = zipInput.GetNextEntry()) != null)
                    {
                        string name = entry.Name;
                        // The original timestamp is kept so copied entries keep their dates in the
                        // new archive.
                        DateTime date = entry.DateTime;

                        if (name == newEntryName)
                        {
                            continue;
                        }

                        // A relative name, so the temp file is created in the current working
                        // directory, not beside the archive.
                        string tempFilePath = Guid.NewGuid().ToString() + ".tmp";

                        FileStream fileStream = File.Create(tempFilePath);

                        int size = 2048;
                        byte[] data = new byte[size];

                        // Read returns 0 at the end of the current entry, which ends this copy
                        // loop.
                        while (true)
                        {
                            size = zipInput.Read(data, 0, data.Length);

                            if (size > 0)
                            {
                                fileStream.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }

                        fileStream.Close();

                        // Copied entries are recompressed at the chosen level, so this setting
                        // applies to the whole archive, not just the new file.
                        AddFileToZip(tempFilePath, name, zipOutput, date);

                        File.Delete(tempFilePath);
                    }

                    zipInput.Close();
                }

                // Finish writes the archive's central directory; without it the archive could not
                // be read back.
                zipOutput.Finish();
                zipOutput.Close();

                // The old archive is deleted first because File.Move fails when the destination
                // already exists.
                if (File.Exists(zipFilePath))
                {
                    File.Delete(zipFilePath);
                }

                File.Move(tempZipFilePath, zipFilePath);
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, and its message is added
                // to the text.
                ThrowException(new ProcessingException("Unable to add the file '" + fileToAddPath + "' to the zip archive file '" + zipFilePath + "' for the following reason: " + ex.Message, this, ex));
            }

            MessageChanged("Processing complete");
            PercentageChanged(100);
        }

        /// <summary>
        /// Loads the whole file into memory so its CRC32 and size can be set on the entry before
        /// PutNextEntry. The stored name can differ from the source, e.g. a temp ".tmp" file is
        /// added under its original entry name.
        /// </summary>
        private void AddFileToZip(string path, string addAsFilename, ZipOutputStream zipOutput, DateTime dateAdded)
        {
            FileStream fileStream = File.OpenRead(path);

            Crc32 crc32 = new Crc32();

            // The buffer is as large as the file, so memory use grows with the largest entry being
            // added or copied.
            byte[] buffer = new byte[fileStream.Length];
            fileStream.Read(buffer, 0, buffer.Length);

            crc32.Reset();
            crc32.Update(buffer);

            ZipEntry entry = new ZipEntry(addAsFilename);
            entry.DateTime = dateAdded;
            entry.Size = fileStream.Length;
            entry.Crc = crc32.Value;

            fileStream.Close();

            zipOutput.PutNextEntry(entry);
            zipOutput.Write(buffer, 0, buffer.Length);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Checks only the raw settings for being empty; tags are not resolved here, and the file's
        /// existence is not checked until InternalApply.
        /// </summary>
        public bool IsValid()
        {
            if (_fileToAddPath.Length == 0)
            {
                ThrowException(new InvalidOperationSettingsException("The file to add path cannot be left blank.", this));
            }

            if (_zipFilePath.Length == 0)
            {
                ThrowException(new InvalidOperationSettingsException("The zip file path cannot be left blank.", this));
            }

            return true;
        }

        public void Initialise()
        {
        }

        /// <summary>
        /// Adds no variables of its own to the shared set.
        /// </summary>
        public void AddCustomVariables()
        {
            if (_variables != null)
            {
            }
        }
    }
}
