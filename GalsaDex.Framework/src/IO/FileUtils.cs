using System;

namespace GalsaDex.Framework.IO
{
    /// <summary>
    /// Only static members are shown, so callers use the type name and never create an instance.
    /// </summary>
    public abstract class FileUtils
    {
        /// <summary>
        /// Gets the size of the file in bytes.  If the file does not exist, then zero is returned.
        /// </summary>
        public static long GetFileSizeInBytes(string filePath)
        {
            // A missing file returns 0, the same as an empty file, so callers cannot tell the two
            // apart from the result.
            if (System.IO.File.Exists(filePath))
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(filePath);
                return fi.Length;
            }
            else
                return 0;
        }

        /// <summary>
        /// Replaces any illegal/ invalid characters in the file name with the specified character
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="newChar"></param>
        /// <returns></returns>
        public static string ReplaceInvalidFilenameChars(string filename, char newChar)
        {
            // Each character in this list is replaced in turn, including backslash, colon and
            // single quote. For example, "a:b?.jpg" with '_' becomes "a_b_.jpg". The result always
            // has the same length as the input.
            char[] invalidChars = new char[] {'<', '>', '"', '?', '*', '/', '\\', '|', ':', '\''};

            foreach(char invalidChar in invalidChars)
            {
                filename = filename.Replace(invalidChar, newChar);
            }

            return filename;
        }

        /// <summary>
        /// Returns true if the path contains illegal / invalid characters such as &lt;, &gt;, |, "
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool PathContainsInvalidChars(string filePath)
        {
            // This list leaves out backslash and colon, so a full path such as C:\Images\x.jpg
            // passes, and '/' counts only where it is not the directory separator (it is on Unix).
            // A single quote anywhere in the path still counts as invalid.
            char[] invalidChars = new char[] {'<', '>', '"', '?', '*', '/', '|', '\''};
            foreach(char invalidChar in invalidChars)
            {
                if (filePath.IndexOf(invalidChar) >= 0 && invalidChar != System.IO.Path.DirectorySeparatorChar)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true if the filename contains illegal / invalid characters such as &lt;, &gt;, :, "
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool FilenameContainsInvalidChars(string filename)
        {
            // This is the same set that ReplaceInvalidFilenameChars replaces, so a name cleaned by
            // that method always passes this check.
            char[] invalidChars = new char[] {'<', '>', '"', '?', '*', '/', '\\', '|', ':', '\''};
            foreach(char invalidChar in invalidChars)
            {
                if (filename.IndexOf(invalidChar) >= 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the last file name from the specified URL
        /// </summary>
        /// <param name="url">The URL, that may or may not end in a file name</param>
        /// <returns>The file name or the URL if it did not contain a file</returns>
        public static string GetFileNameFromUrl(string url)
        {
            string fileName = url;

            int lastSlash = url.LastIndexOf("/");
            if (lastSlash >= 0)
            {
                // We use the Substring instead of the LastIndexOfAny() because there is no way to tell the system to only look for a /
                // AND we're worried that the name might have a '.' that would find the start of the ?params if we searched for an '.'
                fileName = url.Substring(lastSlash + 1);
            }

            return fileName;
        }

        /// <summary>
        /// Converts megabytes to bytes.
        /// </summary>
        /// <param name="mb">Size in megabytes</param>
        /// <returns>The megabytes converted into bytes</returns>
        public static long ConvertMBToBytes(int mb)
        {
            // The cast comes before the multiply so the product is computed as long. For example,
            // 3000 MB is 3,145,728,000 bytes, which would overflow an int.
            return (long)mb * 1024 * 1024;
        }

        /// <summary>
        /// Represents the passed in size (bytes) as a string in KB, MB, or GB as approriate
        /// </summary>
        /// <param name="size">Size in bytes</param>
        /// <returns></returns>
        public static string MakeFileSizeText(long size)
        {
            // Two decimal places are used by default.
            return MakeFileSizeText(size, 2);
        }

        /// <summary>
        /// Represents the passed in size (bytes) as a string in KB, MB, or GB as approriate
        /// </summary>
        /// <param name="size">Size in bytes</param>
        /// <returns></returns>
        public static string MakeFileSizeText(long size, int decimalPlaces)
        {
            //Determine the file size and are we working with bytes, KB, or MB
            if (size < 1024)
            {
                // Sizes below 1024 are shown as whole bytes. Only exactly 1 takes the singular, so
                // 0 gives "0 Bytes".
                string textEnd = " Bytes";
                if (size == 1)
                    textEnd = " Byte";

                return size.ToString() + textEnd;
            }
            else if (size < (1024*1024))
            {
                // The "n" format uses the current culture's separators. For example, 1536 bytes
                // gives "1.50 KB" with two decimal places.
                return ((float)size / 1024f).ToString("n" + decimalPlaces.ToString()) + " KB";
            }
            else if (size < (1024L*1024L*1024L))
            {
                // 1024*1024 fits in an int, so no long literal is needed here. For example,
                // 5,242,880 bytes gives "5.00 MB".
                return ((float)size / (1024*1024)).ToString("n" + decimalPlaces.ToString()) + " MB";
            }
            else 
            {
                // The division is done in float, so very large sizes lose precision beyond about
                // seven digits.
                return ((float)size / (1024f*1024f*1024f)).ToString("n" + decimalPlaces.ToString()) + " GB";
            }
        }

        /// <summary>
        /// Moves the source folder to the destination folder.
        /// </summary>
        /// <param name="sourcePath">The path of the source folder.</param>
        /// <param name="destinationPath">The path of the destination folder.</param>
        public static void MoveFolder(string sourcePath, string destinationPath)
        {
            try
            {
                // A move is a full copy followed by deleting the source. The source is removed
                // only after everything has been copied.
                CopyFolder(sourcePath, destinationPath, true);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies the source folder to the destination folder.
        /// </summary>
        /// <param name="sourcePath">The path of the source folder.</param>
        /// <param name="destinationPath">The path of the destination folder.</param>
        public static void CopyFolder(string sourcePath, string destinationPath)
        {
            try
            {
                CopyFolder(sourcePath, destinationPath, false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Private helper function that either copies or moves a source folder to the destination folder.
        /// </summary>
        /// <param name="sourcePath">The path of the source folder.</param>
        /// <param name="destinationPath">The path of the destination folder.</param>
        /// <param name="deleteSource">True if the source folder should be deleted. Otherwise false.</param>
        private static void CopyFolder(string sourcePath, string destinationPath, bool deleteSource)
        {
            // Empty paths are rejected here. A null path throws on the Length access instead.
            if (sourcePath.Length == 0)
                throw new System.IO.DirectoryNotFoundException("Cannot copy the folder because the source path is empty.");
            
            if (destinationPath.Length == 0)
                throw new System.IO.DirectoryNotFoundException("Cannot copy the folder because the destination path is empty.");

            // CreateDirectory also creates any missing parent folders of the destination.
            if (!System.IO.Directory.Exists(destinationPath))
                System.IO.Directory.CreateDirectory(destinationPath);                     
        
            foreach(string filePath in System.IO.Directory.GetFiles(sourcePath))
            {
                System.IO.FileInfo file = new System.IO.FileInfo(filePath);
                // Any existing target file is deleted first, because File.Copy without the
                // overwrite flag throws when the target exists.
                if (System.IO.File.Exists(SafePath(destinationPath) + file.Name))
                    System.IO.File.Delete(SafePath(destinationPath) + file.Name);                    
                System.IO.File.Copy(filePath, SafePath(destinationPath) + file.Name);            
            }

            foreach (string directoryPath in System.IO.Directory.GetDirectories(sourcePath))
            {
                System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(directoryPath);
                
                // The recursion rebuilds each subfolder under the destination with the same name
                // and passes the delete flag down.
                CopyFolder(directoryPath, SafePath(destinationPath) + directory.Name, deleteSource);
            }
            
            // Deletion runs only after all files and subfolders copied without an exception. A
            // failure partway leaves the source in place.
            if (deleteSource)
                System.IO.Directory.Delete(sourcePath, true);
        }

        /// <summary>
        /// Ensures that the path ends with the directory separator ('\' on Windows, '/' on Unix), so
        /// that you may append the filename onto it.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string SafePath(string path)
        {
            // For example, "C:\a" becomes "C:\a\", and "C:\a\" is returned unchanged.
            if (!path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                path = path + System.IO.Path.DirectorySeparatorChar;

            return path;
        }

        /// <summary>
        /// Returns the number of files in the specified folder, including any files inside of folders
        /// </summary>
        /// <param name="folderPath"></param>
        public static int DeepCountFilesInFolder(string folderPath)
        {
            int fileCount = 0;

            if (System.IO.Directory.Exists(folderPath))
            {
                // Add our files
                string[] files = System.IO.Directory.GetFiles(folderPath);
                // GetFiles lists only the top level, and subfolders are added by the recursion
                // below. A folder that does not exist counts as 0.
                fileCount = files.GetLength(0);

                // Call recursively for our folders
                string[] directories = System.IO.Directory.GetDirectories(folderPath);
                foreach(string directory in directories)
                {
                    fileCount += DeepCountFilesInFolder(directory);
                }
            }

            return fileCount;
        }

        /// <summary>
        /// Makes all files in the folder and its sub folders not read-only.
        /// </summary>
        /// <param name="folderPath">The full path to the directory.</param>
        public static void SetFilesNotReadOnly(string folderPath)
        {
            // Turn files to not read-only
            string[] files = System.IO.Directory.GetFiles(folderPath);
            // Normal clears every attribute, including hidden and archive, not only read-only.
            foreach(string file in files)
            {
                // Set the attributes to normal, so the file is not read-only anymore.
                System.IO.File.SetAttributes(file, System.IO.FileAttributes.Normal);
            }

            // Call recursively for any sub directories
            string[] directories = System.IO.Directory.GetDirectories(folderPath);
            foreach(string directory in directories)
            {
                SetFilesNotReadOnly(directory);
            }
        }

        /// <summary>
        /// Attempts to delete the folder.  If the folder failes to delete due to reasons such
        /// as read-only files it makes them not read-only and then deletes.  If that fails,
        /// it attempts a non-recursive delete of the folder.
        /// </summary>
        /// <param name="folderPath">The full path to the directory.</param>
        public static void DeleteFolder(string folderPath)
        {
            // First attempt to delete the folder on its own
            // Two things could happen, the folder could have read-only files (like from my camera), and it can't delete
            // Or, the folder might still have files in use on it or in it (recursion will help us here)
            try
            {
                // First try to delete without making the files not read-only, in case they actually are needing to be read-Only
                System.IO.Directory.Delete(folderPath, true);

                // Check to see if it still exists, because if the user has it open in another window, Delete will return, but to see that it
                // failed, we need to check to see that it still exists.
                if (System.IO.Directory.Exists(folderPath))
                    throw new Exception("The folder '" + folderPath + "' failed to delete.");
            }
            catch (UnauthorizedAccessException)
            {
                // Attempt to set the files to not be read only, maybe that will fix the deletion problem
                SetFilesNotReadOnly(folderPath);

                // Okay the files are now not read-only, lets try to delete the folder again because now we can delete the files, which is hopefully the problem
                try
                {
                    // This is the second attempt, made now that the files are writable. If it
                    // fails too, the fallback below can remove the folder only if it is empty.
                    System.IO.Directory.Delete(folderPath, true);
                }
                catch (Exception)
                {
                    // The non-recursive delete succeeds only on an empty folder. Otherwise it
                    // throws to the caller.
                    DeleteFolderNonRecursive(folderPath);
                }
            }
            catch (Exception)
            {
                // The first time deletion failed, and it wasn't a problem with the files (at least not a UnauthorizedAccess problem),
                // so lets try a non-recursive delete of the folder.
                DeleteFolderNonRecursive(folderPath);
            }
        }

        /// <summary>
        /// Attempts to delete the folder itself, without deleting its contents.
        /// </summary>
        /// <param name="folderPath">The full path to the directory.</param>
        private static void DeleteFolderNonRecursive(string folderPath)
        {
            try
            {
                // We want the direcotry to not delete if it is not empty, this is not a recursive delete, so if we fail to delete
                // all the files in the folder, we at least don't attempt to delete them.
                System.IO.Directory.Delete(folderPath, false);

                // Check to see if it still exists, because if the user has it open in another window, Delete will return, but to see that it
                // failed, we need to check to see that it still exists.
                if (System.IO.Directory.Exists(folderPath))
                    throw new Exception("The folder '" + folderPath + "' failed to delete.");
            }
            catch (Exception ex)
            {
                // The message is kept and the original exception is attached as the inner
                // exception.
                throw new Exception(ex.Message, ex);
            }
        }

    }
}
