using System.Text;
using System.Runtime.InteropServices;

namespace GalsaDex.Framework.IO
{
	/// <summary>
	/// Provides mechanism to access all physical and logical volumes on the system,
	/// can be used to send a filename to open dialogs or to access lettered drives.
	/// </summary>
	public abstract class VolumeUtils
	{
		/// <summary>
		/// List all the Volumes including the type of volume.
		/// </summary>
		/// <returns>List of all volumes on the system</returns>
		public static Volume[ ] GetVolumeList()
		{
			System.Collections.ArrayList list =  new System.Collections.ArrayList();

			string[ ] drives = System.IO.Directory.GetLogicalDrives();	
			foreach ( string drive in drives )
			{
				// GetLogicalDrives returns root paths such as C:\, so the first character is the
				// drive letter.
				char letter = drive[0];			
				Volume volume = GetVolume( letter );
				list.Add( volume );
			}
			return ( Volume[ ] ) list.ToArray( typeof ( Volume ) );
		}	

		/// <summary>
		/// Get a specific volume by letter
		/// </summary>
		/// <param name="letter">letter of the volume</param>
		/// <returns></returns>
		public static Volume GetVolume( char letter )
		{
			// Appending a colon and a backslash turns the letter into a root path; for example, D
			// becomes D:\. Under Mono the letter is '/', and DriveInfo finds the mount it begins.
			string drive = letter + ":\\";
			System.IO.DriveInfo info = new System.IO.DriveInfo( drive );
			
			// A drive that is not ready, such as an empty CD drive, has an empty label.
			return new Volume( letter, info.IsReady ? info.VolumeLabel : "", GetVolumeType ( letter ) );
		}

		/// <summary>
		/// Get the type of the volume.
		/// </summary>
		/// <param name="letter">letter of the volume</param>
		/// <returns></returns>
		private static VolumeType GetVolumeType( char letter )
		{
			string drive = letter + ":\\";

			// The mask keeps the low three bits; unknown and no-root-directory drives fall through
			// to FixedLocal. GetDriveType is called again for each test.
			if ( ( GetDriveType( drive ) & 7) == (long)System.IO.DriveType.CDRom )
				return VolumeType.CD;
			
			if ( ( GetDriveType( drive ) & 7) == (long)System.IO.DriveType.Fixed )
				return VolumeType.FixedLocal;
			
			if ( ( GetDriveType( drive ) & 7) == (long)System.IO.DriveType.Removable )
				return VolumeType.Removable;
			
			if ( ( GetDriveType( drive ) & 7) == (long)System.IO.DriveType.Network )
				return VolumeType.Network;
			
			if ( ( GetDriveType( drive ) & 7) == (long)System.IO.DriveType.Ram )
				return VolumeType.RAMDisk;
			
			//assume it's the norm
			return VolumeType.FixedLocal;
		}

		/// <summary>
		/// DriveInfo's DriveType values are the Win32 drive type codes.
		/// </summary>
		public static long GetDriveType(string driveLetter)
		{
			return (long) new System.IO.DriveInfo( driveLetter ).DriveType;
		}
	}
}
