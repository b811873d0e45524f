/*
 * Tests the file operations, the folder monitor and the volume list. Folder makes the input files
 * and Chain strings operations between Start and End. Run saves the chain, loads it back and runs
 * the loaded copy over ProcessingPath inputs, so every operation also has to survive its own XML
 * round trip. Success tests check the files, archives, database rows or variables left behind.
 * Failure tests check the exception type and message that come out of Run.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.IO;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.IO;
using GalsaDex.Framework.IO.Analyzers;
using GalsaDex.Framework.IO.Processors;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Enums;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.WorkFlowManagement.Processors;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace GalsaDex.Tests
{
    public class FileOperationTests
    {
        /// <summary>A new folder holding a text file for each name, its text being its name.</summary>
        static string Folder(params string[] names)
        {
            // The GUID name gives every call its own empty folder under the temp path, so tests
            // never see each other's files.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            foreach (string name in names)
                File.WriteAllText(Path.Combine(folder, name), name);
            return folder;
        }

        /// <summary>Start → the operations → End.</summary>
        static ImageProcessingWorkFlow Chain(params IOperation[] operations)
        {
            var workFlow = new ImageProcessingWorkFlow(new VariableCollection());
            // Each new item is linked from the one before it, so operations run in argument order:
            // Chain(x, y) gives Start → x → y → End.
            IWorkFlowItem last = workFlow.FirstItem = new WorkFlowItem(new StartOperation());
            foreach (IOperation operation in operations)
            {
                var item = new WorkFlowItem(operation);
                workFlow.Link(last, item);
                last = item;
            }
            workFlow.Link(last, new WorkFlowItem(new EndOperation()));
            return workFlow;
        }

        /// <summary>Saves the workflow, loads it back and runs it over the files and folders, as a program does.</summary>
        static ImageProcessingWorkFlow Run(ImageProcessingWorkFlow workFlow, params string[] paths)
        {
            // The loaded copy is returned, not the one passed in, because variables set during the
            // run live in the workflow that ran.
            string file = Path.GetTempFileName();
            workFlow.SaveXml(file);
            var loaded = new ImageProcessingWorkFlow(new VariableCollection());
            loaded.LoadXml(file);
            // Each path is wrapped as a ProcessingPath. The tests mostly pass a folder and expect
            // every file in it to be processed. Tests that expect a failure need the exception to
            // come out of Run, and they run in StopProcessing mode.
            new ImageProcessingWorkFlowRunner(loaded, ImageProcessingErrorMode.StopProcessing, RunningMode.Full)
                .Run(paths.Select(p => (object)new ProcessingPath(p)).ToList());
            return loaded;
        }

        static byte[] Bytes(int length, byte value)
        {
            // Bytes(32, 1) serves as the 32-byte key and Bytes(16, 2) as the 16-byte IV in the
            // decryption tests.
            return Enumerable.Repeat(value, length).ToArray();
        }

        /// <summary>A key file as DecryptFile reads it: the key and IV as base64 in Key and IV elements.</summary>
        static string KeyFile(byte[] key, byte[] iv)
        {
            string path = Path.Combine(Folder(), "key.xml");
            File.WriteAllText(path, "<KeyFile><Key>" + Convert.ToBase64String(key) + "</Key><IV>" + Convert.ToBase64String(iv) + "</IV></KeyFile>");
            return path;
        }

        static string Encrypted(string text)
        {
            string path = Path.Combine(Folder(), "secret.bin");
            // RijndaelManaged with its default 128-bit block is AES. Here it gets a 256-bit key,
            // so DecryptFile must reproduce the text only when given the same key and IV through
            // KeyFile.
            using (var rijndael = new RijndaelManaged())
            using (var file = File.Create(path))
            using (var crypto = new CryptoStream(file, rijndael.CreateEncryptor(Bytes(32, 1), Bytes(16, 2)), CryptoStreamMode.Write))
            using (var writer = new StreamWriter(crypto))
                writer.Write(text);
            return path;
        }

        [Fact]
        public void AddToZipFileAddsEachFileUnderTheZipFolder()
        {
            // Each file's text is its own name. That lets the loop at 554 match every entry's
            // content against its entry name.
            string files = Folder("a.txt", "b.txt");
            string zip = Path.Combine(Folder(), "archive.zip");
            // A second run replaces each entry instead of adding a copy.
            for (int run = 0; run < 2; run++)
            {
                // [OriginalFullPath] is the file to add and "docs" the folder inside the archive,
                // so a.txt becomes the entry docs/a.txt.
                Run(Chain(new AddToZipFile(zip, "[OriginalFullPath]", "docs", ZipCompressionLevel.Medium)), files);

                using (var archive = new ZipFile(zip))
                {
                    // Names are sorted so the check does not depend on entry order in the archive.
                    Assert.Equal(new[] { "docs/a.txt", "docs/b.txt" }, archive.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n).ToArray());
                    foreach (ZipEntry entry in archive)
                        using (var reader = new StreamReader(archive.GetInputStream(entry)))
                            Assert.Equal(Path.GetFileName(entry.Name), reader.ReadToEnd());
                }
            }
        }

        [Fact]
        public void DecryptFileDecryptsWithTheKeyFile()
        {
            string secret = Encrypted("meet at noon");
            // For secret.bin in folder F the destination expands to F/plain/secret.txt.
            // [OriginalFolderPath] must therefore end with a separator, and DecryptFile must
            // create the plain folder itself.
            Run(Chain(new DecryptFile("[OriginalFullPath]", "[OriginalFolderPath]plain/[OriginalFilenameNoExt].txt", KeyFile(Bytes(32, 1), Bytes(16, 2)))), secret);
            Assert.Equal("meet at noon", File.ReadAllText(Path.Combine(Path.GetDirectoryName(secret), "plain", "secret.txt")));
        }

        [Fact]
        public void AKeyFileThatIsMissingIncompleteOrWrongStopsTheDecryption()
        {
            string secret = Encrypted("meet at noon");
            string incomplete = Path.Combine(Folder(), "key.xml");
            // This key file has a Key but no IV, which must be reported as an invalid format.
            File.WriteAllText(incomplete, "<KeyFile><Key>" + Convert.ToBase64String(Bytes(32, 1)) + "</Key></KeyFile>");
            // Each call builds and runs a fresh chain with the given key file and returns the
            // exception, so its message or inner exception can be checked.
            Func<string, ProcessingException> decrypt = keyFile =>
                Assert.Throws<ProcessingException>(() => Run(Chain(new DecryptFile("[OriginalFullPath]", "[OriginalFullPath].txt", keyFile)), secret));

            Assert.Contains("does not exist", decrypt(Path.Combine(Folder(), "none.xml")).Message);
            Assert.Contains("invalid format", decrypt(incomplete).Message);
            // The same destination again: the failed runs before left it closed.
            Assert.IsAssignableFrom<CryptographicException>(decrypt(KeyFile(Bytes(32, 3), Bytes(16, 2))).InnerException);
        }

        [Fact]
        public void CreateFolderMakesAFolderForEachFile()
        {
            string files = Folder("a.txt", "b.txt");
            // For a.txt this expands to files/made/a. The made folder does not exist beforehand,
            // so CreateFolder must create missing parent folders.
            Run(Chain(new CreateFolder("[OriginalFolderPath]made/[OriginalFilenameNoExt]")), files);
            Assert.True(Directory.Exists(Path.Combine(files, "made", "a")));
            Assert.True(Directory.Exists(Path.Combine(files, "made", "b")));
        }

        [Fact]
        public void DeleteFileDeletesTheFileItsPathNames()
        {
            string files = Folder("a.txt", "b.txt");
            string backups = Folder("a.bak", "b.bak", "c.bak");
            // The path names a backup, not the processed file. a.txt and b.txt remove a.bak and
            // b.bak, c.bak has no matching file and stays, and both inputs survive.
            Run(Chain(new DeleteFile(Path.Combine(backups, "[OriginalFilenameNoExt].bak"))), files);
            Assert.Equal(new[] { "c.bak" }, Directory.GetFiles(backups).Select(Path.GetFileName).ToArray());
            Assert.Equal(2, Directory.GetFiles(files).Length);
        }

        [Fact]
        public void DeleteFolderDeletesAFolderAndItsContentsAfterProcessing()
        {
            string scratch = Folder("a.txt");
            Directory.CreateDirectory(Path.Combine(scratch, "sub"));
            File.WriteAllText(Path.Combine(scratch, "sub", "b.txt"), "b");
            // The read-only file in a subfolder means DeleteFolder must remove nested content and
            // read-only files too.
            File.SetAttributes(Path.Combine(scratch, "sub", "b.txt"), FileAttributes.ReadOnly);
            string files = Folder("one.txt", "two.txt");
            // With ApplyEveryTime off and ApplyAfterProcessing on, the folder is deleted after the
            // inputs are processed rather than per input.
            Run(Chain(new DeleteFolder(scratch) { ApplyEveryTime = false, ApplyAfterProcessing = true }), files);
            Assert.False(Directory.Exists(scratch));
        }

        [Fact]
        public void RenameFolderGivesTheFolderItsNewNameBesideIt()
        {
            string parent = Folder();
            string old = Path.Combine(parent, "old");
            Directory.CreateDirectory(Path.Combine(old, "sub"));
            File.WriteAllText(Path.Combine(old, "sub", "b.txt"), "b");
            string file = Path.Combine(Folder("a.txt"), "a.txt");
            // The new name is built from the processed file, a.txt giving a-done. The folder is
            // renamed within its parent, and its contents move with it.
            Run(Chain(new RenameFolder(old + Path.DirectorySeparatorChar, "[OriginalFilenameNoExt]-done")), file);
            Assert.False(Directory.Exists(old));
            Assert.Equal("b", File.ReadAllText(Path.Combine(parent, "a-done", "sub", "b.txt")));
        }

        /// <summary>Start → AnalyzeFileSize (over 100 bytes?) → Yes: Big = the file's name, No: Small = the file's name → End.</summary>
        static ImageProcessingWorkFlow SizeBranches(string filePath)
        {
            var workFlow = new ImageProcessingWorkFlow(new VariableCollection());
            var start = new WorkFlowItem(new StartOperation());
            // small.txt holds its 9-character name, so 9 > 100 is false and it takes the No
            // branch. big.txt holds 500 bytes and takes Yes.
            var size = new WorkFlowItem(new AnalyzeFileSize(filePath, AnalyzerOperator.GreaterThan, 100));
            var big = new WorkFlowItem(new SetVariable("Big", "[OriginalFileName]") { ValueType = VariableValueType.Text });
            var small = new WorkFlowItem(new SetVariable("Small", "[OriginalFileName]") { ValueType = VariableValueType.Text });
            var end = new WorkFlowItem(new EndOperation());
            workFlow.FirstItem = start;
            workFlow.Link(start, size);
            workFlow.Link(size, big);
            workFlow.Link(size, small);
            workFlow.Link(big, end);
            workFlow.Link(small, end);
            // Rules on the analyzer's outgoing links choose the branch by its answer. Without them
            // both branches would be plain links.
            size.ItemsLinkedTo.SetLinkRule(big, new ImageProcessingLinkRule(AnalyzerYesNo.Yes));
            size.ItemsLinkedTo.SetLinkRule(small, new ImageProcessingLinkRule(AnalyzerYesNo.No));
            return workFlow;
        }

        [Fact]
        public void AnalyzeFileSizeSendsEachFileDownTheBranchItsSizeChooses()
        {
            string files = Folder("small.txt");
            File.WriteAllText(Path.Combine(files, "big.txt"), new string('x', 500));
            var loaded = Run(SizeBranches("[OriginalFullPath]"), files);
            Assert.Equal("big.txt", loaded.VariableStore.FindByName("Big").Value);
            Assert.Equal("small.txt", loaded.VariableStore.FindByName("Small").Value);
        }

        /// <summary>
        /// Relies on .ci/run, which starts PostgreSQL on 127.0.0.1, makes its role (with that password)
        /// and database "dsntest", and defines the ODBC DSN "dsntest" in /etc/odbc.ini.
        /// </summary>
        [Fact]
        public void DsnExecuteQueryRunsItsQueryForEachFile()
        {
            using (var database = new OdbcConnection("DSN=dsntest;Uid=dsntest;Pwd=dsntest;"))
            {
                database.Open();
                new OdbcCommand("DROP TABLE IF EXISTS processed_files; CREATE TABLE processed_files (name varchar(100), number int)", database).ExecuteNonQuery();

                // c'd.txt puts an apostrophe inside the quoted SQL literal. The row can only
                // arrive intact if the operation escapes the expanded name for SQL.
                string files = Folder("a.txt", "b.txt", "c'd.txt");
                Run(Chain(new DsnExecuteQuery("dsntest", "INSERT INTO processed_files (name, number) VALUES ('[OriginalFileName]', [ImageNumber])", "dsntest", "dsntest")), files);

                var rows = new List<string>();
                using (var reader = new OdbcCommand("SELECT name, number FROM processed_files ORDER BY name", database).ExecuteReader())
                    while (reader.Read())
                        rows.Add(reader.GetString(0));
                Assert.Equal(new[] { "a.txt", "b.txt", "c'd.txt" }, rows);
                // [ImageNumber] counts the three files from 1, so 1 + 2 + 3 = 6. Numbering from 0
                // would give 3.
                Assert.Equal(6L, Convert.ToInt64(new OdbcCommand("SELECT SUM(number) FROM processed_files", database).ExecuteScalar()));
                new OdbcCommand("DROP TABLE processed_files", database).ExecuteNonQuery();
            }
        }

        [Fact]
        public void OperationsStopTheRunWhenTheirTargetIsMissingOrBlank()
        {
            string files = Folder("a.txt");
            string missing = Path.Combine(files, "missing");
            // Each target is missing or cannot be made. The CreateFolder path lies under a.txt,
            // which is a file, so no folder can be created there.
            var cases = new Dictionary<IOperation, string>
            {
                { new AddToZipFile(Path.Combine(files, "a.zip"), missing, "", ZipCompressionLevel.Medium), "does not exist" },
                { new DeleteFolder(missing), "Failed to delete folder" },
                { new RenameFolder(missing, "other"), "Unable to rename the folder" },
                { new CreateFolder(Path.Combine(files, "a.txt", "sub")), "Unable to create the folder" },
                { new DsnExecuteQuery("no-such-dsn", "SELECT 1", "", ""), "Unable to execute database query" },
            };
            foreach (var operation in cases)
                Assert.Contains(operation.Value, Assert.Throws<ProcessingException>(() => Run(Chain(operation.Key), files)).Message);

            // An analyzer on a missing file fails with AnalyzingException, not
            // ProcessingException.
            Assert.Throws<AnalyzingException>(() => Run(SizeBranches(missing), files));
            // An empty path fails as invalid settings before any file work.
            Assert.Throws<InvalidOperationSettingsException>(() => Run(Chain(new DeleteFile("")), files));
        }

        [Fact]
        public void FolderMonitorReportsFilesThatAppearInTheFolder()
        {
            string folder = Folder("old.txt");
            var found = new List<string>();
            // The small intervals keep the monitor's passes quick enough for the test's waits.
            using (var monitor = new FolderMonitor { FolderPath = folder, SearchInterval = 50, FileSizeCheckInterval = 50 })
            {
                monitor.FileCreated += (s, e) => { lock (found) found.Add(e.FilePath); };
                monitor.Enabled = true;
                Thread.Sleep(1500); // the first pass, after the thread's first sleep, notes the files already there
                File.WriteAllText(Path.Combine(folder, "new"), "new");
                // The monitor gets up to 100 × 50 ms = 5 s to report the new file, then 300 ms
                // more. A second report, or one for old.txt, would then break the exact match
                // below.
                for (int i = 0; i < 100 && found.Count == 0; i++) Thread.Sleep(50);
                Thread.Sleep(300);
            }
            Assert.Equal(new[] { Path.Combine(folder, "new") }, found);
        }

        [Fact]
        public void FolderMonitorReportsAMissingFolderAPathChangedWhileEnabledAndAFailingHandler()
        {
            var errors = new List<string>();
            using (var monitor = new FolderMonitor { FolderPath = Path.Combine(Folder(), "missing"), SearchInterval = 50 })
            {
                monitor.ExceptionThrown += (s, e) => { lock (errors) errors.Add(e.Exception.Message); };
                monitor.Enabled = true;
                // Changing FolderPath while enabled must raise "Can't change the path…", and the
                // missing first folder must raise "…does not exist.". The loop waits up to 60 × 50
                // ms for both.
                monitor.FolderPath = Folder();
                for (int i = 0; i < 60 && errors.Count < 2; i++) Thread.Sleep(50);
            }
            Assert.Contains(errors, m => m.StartsWith("Can't change the path"));
            Assert.Contains(errors, m => m.EndsWith("does not exist."));

            string folder = Folder();
            using (var monitor = new FolderMonitor { FolderPath = folder, SearchInterval = 50, FileSizeCheckInterval = 50 })
            {
                // An exception thrown by a FileCreated handler must come back through
                // ExceptionThrown with its message.
                monitor.FileCreated += (s, e) => { throw new IOException("The handler failed."); };
                monitor.ExceptionThrown += (s, e) => { lock (errors) errors.Add(e.Exception.Message); };
                monitor.Enabled = true;
                Thread.Sleep(1500);
                File.WriteAllText(Path.Combine(folder, "new"), "new");
                for (int i = 0; i < 100 && !errors.Contains("The handler failed."); i++) Thread.Sleep(50);
            }
            Assert.Contains("The handler failed.", errors);
        }

        [Fact]
        public void VolumeUtilsListsTheRootVolumeAsFixed()
        {
            // The first character of the temp path's root is the drive letter on Windows and '/'
            // on Unix. The root volume is listed under that character.
            char root = Path.GetPathRoot(Path.GetTempPath())[0];
            Assert.Contains(VolumeUtils.GetVolumeList(), v => v.Letter == root && v.Type == VolumeType.FixedLocal && v.Label != null);
        }
    }
}
