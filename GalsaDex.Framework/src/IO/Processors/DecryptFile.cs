using System;
using System.Drawing.Design;
using System.IO;
using System.Security.Cryptography;
using System.Xml;

using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.IO.Processors
{
	/// <summary>
	/// An Decrypt File processing operation.
	/// </summary>
	/// @stereotype operation
	[Serializable]
	public class DecryptFile : ProcessorWithPrePostSupport, IWorkFlowProcessor
	{
		#region Member Variables
		private string _sourcePath = "";
		private string _destinationPath = "";
		private string _keyFilePath = "";
		#endregion
	
		#region Constructors
		public DecryptFile()
		{
		}

        public DecryptFile(string sourcePath, string destinationPath, string keyFilePath)
		{
			SourcePath = sourcePath;
			DestinationPath = destinationPath;
			KeyFilePath = keyFilePath;
		}
		#endregion

		#region Properties
		/// <summary>
		/// The name of the processing action.
		/// </summary>
		/// @semantics Use this value as the name of the action in any user interface; for example, in menus and dialogs.
		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get {return "Decrypt File";}
		}
	
		/// <summary>
		/// A description of what the processing action does.
		/// </summary>
		/// @semantics Use this description to describe the purpose of this action in a user interface.
		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get {return "Decrypts the selected file using a key file you specify and saves the resulting decrypted file to disk. Uses the Triple DES encryption algorithm.";}
		}

		/// <summary>
		/// The suggested category path of the processing action.
		/// </summary>
		/// @semantics Use this value to arrange the processing actions into a hierachy in a user interface. 
		/// 
		/// Implement hiearchy paths by separating the top level category, sub category and 
		/// sub sub category etc. (to any level required) with the forward slash character '/'.
		/// 
		/// For example, an action may return a value such as: 
		/// 
		///      Transform/Resize
		///      
		/// This action would appear in the category named 'Resize', under the parent category named 'Transform' in a user 
		/// interface. If the 'Transform' or 'Resize' categories don't already exist, they will be created automatically in the user interface. 
		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get {return "Files";}
		}

		/// <summary>
		/// The full path of the encrypted source file to be decrypted.
		/// </summary>
		[PropertyInfo("Source Path", "The full path of the encrypted source file to decrypt.", "Basic Settings", null, 0, typeof(FilePathHint))]
		public string SourcePath
		{
			get {return _sourcePath;}
			set {_sourcePath = value;}
		}
		
		/// <summary>
		/// The full path of the destination decrypted file.
		/// </summary>
		[PropertyInfo("Destination Path", "The full path of the destination decrypted file.", "Basic Settings", null, 1, typeof(FilePathHint))]
		public string DestinationPath
		{
			get {return _destinationPath;}
			set {_destinationPath = value;}
		}
		
		/// <summary>
		/// The full path of the key file the encrypted file was encrypted with.
		/// </summary>
		[PropertyInfo("Key File Path", "The full path of the existing key file that was used to encrypt the file. This key file is required to decrypt the file.", "Basic Settings", null, 2, typeof(FilePathHint))]
		public string KeyFilePath
		{
			get {return _keyFilePath;}
			set {_keyFilePath = value;}
		}
		#endregion

		#region IWorkFlowProcessor Members
		public void PreProcessing()
		{
			if (_applyBeforeProcessing) InternalApply();
		}

		/// <summary>
		/// Runs once for every item only when apply-every-time is set; PreProcessing and
		/// PostProcessing run the same work once before or after the batch, so all three flags
		/// together decrypt the file three times.
		/// </summary>
		public override void Apply()
		{
			if (_applyEveryTime) InternalApply();
		}

		public void PostProcessing()
		{
			if (_applyAfterProcessing) InternalApply();
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// Checks that the processing action is currently in a valid and usable state.
		/// </summary>
		/// <returns>True if the processing action is in a valid and usable state, otherwise false.</returns>
		public bool IsValid()
		{
			// These checks look at the raw settings before variable tags are replaced. The
			// replaced paths are checked again in InternalApply, because a tag can expand to an
			// empty string.
			if (_sourcePath.Length == 0)
				ThrowException(new InvalidOperationSettingsException("The source path cannot be left blank.", this));

			if (_destinationPath.Length == 0)
				ThrowException(new InvalidOperationSettingsException("The destination path cannot be left blank.", this));

			if (_keyFilePath.Length == 0)
                ThrowException(new InvalidOperationSettingsException("The key file path cannot be left blank.", this));

			return true;
		}

		/// <summary>
		/// Runs any initialise routines required by the processing action.
		/// </summary>
		public void Initialise()
		{
		}

		/// <summary>
		/// Adds any custom variables (used to create custom file and folder names) required by the processing action.
		/// </summary>
		public void AddCustomVariables()
		{
			if (_variables != null)
			{
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Shared body for the pre, per-item and post stages. It resolves variable tags, checks the
		/// results, makes sure the destination folder exists and then decrypts. Any failure along
		/// the way is rethrown as a ProcessingException that names both files and keeps the
		/// original exception as the inner one.
		/// </summary>
		private void InternalApply()
		{
			// Fire an event to start the progress
			PercentageChanged(0);

			// Replace custom variables in the path
			string sourceFilePath = VariableUtils.ReplaceVariableTags(_sourcePath, _variables);
			// Each path is resolved on its own against the same variable set, so one tag can build
			// different source, destination and key names.
			string destinationFilePath = VariableUtils.ReplaceVariableTags(_destinationPath, _variables);
			string keyFilePath = VariableUtils.ReplaceVariableTags(_keyFilePath, _variables);

			// Validation
			if (sourceFilePath.Length == 0)
				ThrowException(new ProcessingException("Unable to decrypt the file because the source path is empty.", this));
			
			if (destinationFilePath.Length == 0)
				ThrowException(new ProcessingException("Unable to decrypt the file because the destination path is empty.", this));

			if (keyFilePath.Length == 0)
				ThrowException(new ProcessingException("Unable to decrypt the file because the key file path is empty.", this));

			try
			{
				// Create the destination folder if nessacery
				MessageChanged("Decrypting file '" + sourceFilePath + "' to '" + destinationFilePath + "'...");
				// Creating the folder first means a destination under a new folder works without a
				// separate step. CreateDirectory does nothing when the folder already exists. It
				// throws when the path has no directory part, and that error surfaces through the
				// catch below.
				Directory.CreateDirectory(Path.GetDirectoryName(destinationFilePath));
				
				DecryptFileWithKey(sourceFilePath, destinationFilePath, keyFilePath);
				MessageChanged("Decryption complete");
			}
			catch (Exception ex)
			{
				// The catch also wraps the plain exceptions thrown by DecryptFileWithKey for a
				// missing or malformed key file, so callers only ever see a ProcessingException.
				ThrowException(new ProcessingException("Unable to decrypt the source file '" + sourceFilePath + "' to the destination file '" + destinationFilePath + 
													   "' for the following reason: " + ex.Message, this, ex));
			}

			// Fire an event that the decryption has finished
			PercentageChanged(100);
		}

		/// <summary>
		/// Reads the key and IV as base64 text from the Key and IV elements of an XML file, then
		/// streams the decrypted bytes of the source into the destination. Any existing destination
		/// file is overwritten. Both file streams are opened before the key file is checked, so the
		/// destination is created or truncated even when the key turns out to be missing.
		/// </summary>
		private void DecryptFileWithKey(string sourceFilePath, string destinationFilePath, string keyFilePath)
		{
			// Open the source file and outupt files for reading and writing
			FileStream sourceFileStream = new FileStream(sourceFilePath, FileMode.Open, FileAccess.Read);
			FileStream destinFileStream = new FileStream(destinationFilePath, FileMode.Create, FileAccess.Write);
			// Both streams are closed however this ends, so a failed run leaves neither file open.
			using (sourceFileStream)
			using (destinFileStream)
			{

			// Read the key data in from the XML file
			byte[] keyBytes = null;
			byte[] ivBytes = null;
			if (File.Exists(keyFilePath))
			{
				// Read the key from the file
				XmlTextReader xmlKeyFile = new XmlTextReader(keyFilePath);
				// With a null resolver the reader never fetches external entities or DTDs
				// referenced by the key file.
				xmlKeyFile.XmlResolver = null;

				bool foundKey = false;
				bool foundIV = false;
				// Elements are matched by name wherever they sit in the document. If Key or IV
				// appears more than once, the last one read before both are found is the one used.
				while (xmlKeyFile.Read())
				{
					if (xmlKeyFile.NodeType == XmlNodeType.Element && xmlKeyFile.Name == "Key")
					{
						xmlKeyFile.MoveToContent();
						string key = xmlKeyFile.ReadString();
							
						// Convert the key from a base64 string to a byte array
						keyBytes = Convert.FromBase64String(key);
						foundKey = true;
							
					}
					else if (xmlKeyFile.NodeType == XmlNodeType.Element && xmlKeyFile.Name == "IV")
					{
						xmlKeyFile.MoveToContent();
						string iv = xmlKeyFile.ReadString();
							
						// Convert the initialisation vector from a base64 string to a byte array
						ivBytes = Convert.FromBase64String(iv);
						foundIV = true;
					}

					// Stop as soon as both values are known so the rest of the file is never
					// parsed.
					if (foundKey && foundIV) break;
				}
				
				xmlKeyFile.Close();

				// A key file missing either element is rejected before any decryption starts.
				if (!foundKey || !foundIV)
					throw new Exception("Failed to load the key file '" + keyFilePath + "' because it is in an invalid format.");
			}
			else
				throw new Exception("The key file '" + keyFilePath + "' does not exist.");
			
			// Create a RijndaelManaged object
			RijndaelManaged sa = new RijndaelManaged();
					
			// Create decryption stream
			CryptoStream cryptoStream = new CryptoStream(sourceFileStream, sa.CreateDecryptor(keyBytes, ivBytes), CryptoStreamMode.Read);

			// read the encrypted data and write out in chunks of 256 bytes
			int size = 256;
			byte[] bytes = new byte[size];
			int percentage = 0;
			int percentageLast = 0;
			long cumulativeRead = 0;
			// Progress is measured against the encrypted length, while cumulativeRead counts
			// decrypted bytes. Padding makes the plaintext slightly shorter, so the last report
			// can stay under 100. For example, 1000 decrypted bytes from a 1008-byte file gives
			// 99, and the closing 100 in InternalApply completes it.
			long fileSize = sourceFileStream.Length;
			int numBytesRead = cryptoStream.Read(bytes, 0, size);
			while (numBytesRead > 0)
			{
				// write out the data
				cumulativeRead += numBytesRead;
				destinFileStream.Write(bytes, 0, numBytesRead);

				// The cast truncates, so 255 of 1000 bytes reports 25. An empty source file gives
				// 0/0 here, but the loop body never runs in that case.
				percentage = (int)(((double)cumulativeRead / (double)fileSize) * 100);
				// Only whole-percent changes raise an event, which keeps the event count to at
				// most about 100 per file.
				if (percentage != percentageLast)
				{
					PercentageChanged(percentage);
					percentageLast = percentage;
				}

				// A Read returning 0 marks the end of the decrypted data. Wrong key material or
				// bad padding throws during these reads instead.
				numBytesRead = cryptoStream.Read(bytes, 0, size);
			}

			// close and save the file
			destinFileStream.Flush();
			// The destination is closed before the crypto stream, so the final padding block has
			// already been written out by the loop.
			destinFileStream.Close();

			// flush the members
			cryptoStream.Close();
			}
		}
		#endregion
	}
}
