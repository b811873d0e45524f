/*
 * Declares what a step needs from an FTP connection: connecting with server and credentials,
 * optionally with port, modes and timeout, then working on remote paths. ConnectionMode,
 * TransferMode and Port are read-only here, so through this interface they are chosen only by the
 * two longest Connect overloads. Retries and RetryWait are its only settable properties. Progress
 * arrives through a separate percentage event for file upload, file download and folder upload,
 * matching the three values of FtpTransferingDirection.
 */
using System;
using GalsaDex.Framework.Interfaces.Common.Delegates;

namespace GalsaDex.Framework.Interfaces.Common
{
    /// <summary>
    /// A connection to an FTP server: moving about its folders, and sending, fetching, renaming
    /// and deleting files and folders, with progress for the transfers.
    /// </summary>
    public interface IFtpClient
    {
        event PercentProcessedChangedHandler FileUploadPercentProcessedChanged;
        event PercentProcessedChangedHandler FileDownloadPercentProcessedChanged;
        event PercentProcessedChangedHandler FolderUploadPercentProcessedChanged;
        /// <summary>
        /// Uses a plain EventHandler and carries no data, unlike the three progress events.
        /// </summary>
        event EventHandler WaitingToRetry;

        FtpConnectionMode ConnectionMode { get; }
        FtpTransferMode TransferMode { get; }
        int Port { get; }
        int Retries { get; set; }
        int RetryWait { get; set; }

        void Connect(string server, string userName, string password);
        void Connect(string server, string userName, string password, int timeout);
        void Connect(string server, int port, string userName, string password, FtpConnectionMode connectionMode, FtpTransferMode transferMode);
        void Connect(string server, int port, string userName, string password, FtpConnectionMode connectionMode, FtpTransferMode transferMode, int timeout);
        void Reconnect();
        void Disconnect();
        string GetCurrentWorkingDirectory();
        void ChangeWorkingDirectory(string remoteDirectory);
        void ChangeWorkingDirectory(string remoteDirectory, bool createIfDoesNotExist);
        void UploadFile(string localFilePath, string remoteFilePath);
        /// <summary>
        /// Sends content already in memory rather than reading a local path.
        /// </summary>
        void UploadFile(byte[] bytes, string remoteFilePath);
        void DownloadFile(string localFilePath, string remoteFilePath);
        void DeleteFile(string remoteFilePath);
        void DeleteDirectory(string remoteDirectoryPath);
        /// <summary>
        /// Returns one IFtpFolder whose SubFolders and Files lists describe the remote folder.
        /// </summary>
        IFtpFolder GetDirectoryContents(string remoteDirectoryPath);
        void CreateDirectory(string remoteDirectoryPath);
        int UploadFolder(string localFolderPath);
        void RenameFile(string oldFileName, string newFileName);
        void RenameDirectory(string oldDirectoryName, string newDirectoryName);
    }
}
