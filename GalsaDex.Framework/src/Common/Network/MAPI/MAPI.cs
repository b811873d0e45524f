/*
 * Models mail recipients and turns a list of them into one unmanaged block of MapiRecipDesc
 * structures for native MAPI calls. A Recipient keeps an address, an optional display name and a
 * to/cc/bcc type, and converts itself into one MapiRecipDesc. RecipientCollection gathers
 * recipients, and its nested InteropRecipientCollection copies them one after another into memory
 * from AllocHGlobal. The caller passes Handle to native code and must call Dispose afterwards,
 * which frees the marshaled strings and then the block.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Net.Mail;

namespace GalsaDex.Framework.Common.Network.MAPI
{
	public class Recipient
	{
		/// <summary>
		/// the address of the recipient, e.g. in SMTP format
		/// </summary>
		public string Address = null;
		/// <summary>
		/// the display name of this recipient
		/// </summary>
		public string DisplayName = null;
		/// <summary>
		/// The type of recipient (to, cc, bcc)
		/// </summary>
		public MapiMailMessage.RecipientType RecipientType = MapiMailMessage.RecipientType.To;

		public Recipient(string address)
		{
			this.Address = address;
		}

		public Recipient(string address, string displayName)
		{
			this.Address = address;
			this.DisplayName = displayName;
		}

		public Recipient(string address, MapiMailMessage.RecipientType recipientType)
		{
			this.Address = address;
			this.RecipientType = recipientType;
		}

		public Recipient(string address, string displayName, MapiMailMessage.RecipientType recipientType)
		{
			this.Address = address;
			this.DisplayName = displayName;
			this.RecipientType = recipientType;
		}

		/// <summary>
		/// returns an interop representation of the recipient. Used internally by the component
		/// </summary>
		internal MapiMailMessage.MAPIHelperInterop.MapiRecipDesc GetInteropRepresentation()
		{
			MapiMailMessage.MAPIHelperInterop.MapiRecipDesc interop = new MapiMailMessage.MAPIHelperInterop.MapiRecipDesc();

			if (this.DisplayName == null)
			{
				interop.Name = this.Address;
			}
			else
			{
				interop.Name = this.DisplayName;
				interop.Address = this.Address;
			}

			interop.RecipientClass = (int)this.RecipientType;

			return interop;
		}
	}

	
	/// <summary>
	/// a collection of recipients
	/// </summary>
	public class RecipientCollection : CollectionBase
	{
		public void Add(Recipient value)
		{
			this.List.Add(value);
		}

		public void Add(string address)
		{
			Add(new Recipient(address));
		}

		public void Add(string address, string displayName)
		{
			Add(new Recipient(address, displayName));
		}

		public void Add(string address, MapiMailMessage.RecipientType recipientType)
		{
			Add(new Recipient(address, recipientType));
		}

		public void Add(string address, string displayName, MapiMailMessage.RecipientType recipientType)
		{
			Add(new Recipient(address, displayName, recipientType));
		}

		public Recipient this[int index]
		{
			get
			{
				return (Recipient)this.List[index];
			}
		}

		internal InteropRecipientCollection GetInteropRepresentation()
		{
			return new InteropRecipientCollection(this);
		}

		/// <summary>
		/// Owns unmanaged memory from construction until Dispose, so wrap its use in using or a
		/// try/finally.
		/// </summary>
		internal struct InteropRecipientCollection : IDisposable
		{
			public InteropRecipientCollection(RecipientCollection outer)
			{
				// An empty collection allocates nothing: Handle is IntPtr.Zero and Dispose does
				// nothing.
				_count = outer.Count;
				if (_count == 0)
					_handle = IntPtr.Zero;
				else
				{
					int size = Marshal.SizeOf(typeof(MapiMailMessage.MAPIHelperInterop.MapiRecipDesc));
					// The recipients form one contiguous array, for example 3 recipients of size S
					// take 3*S bytes at offsets 0, S and 2S.
					_handle = Marshal.AllocHGlobal(_count * size);

					MapiMailMessage.MAPIHelperInterop.MapiRecipDesc interop;
					long currPtr = (long)_handle;

					// The false argument tells StructureToPtr there is no old structure to free
					// first, which holds because the memory was just allocated.
					foreach (Recipient native in outer)
					{
						// get interop rep
						interop = native.GetInteropRepresentation();

						// copy to hglobal
						Marshal.StructureToPtr(interop, (IntPtr)currPtr, false);

						// increment ptr
						currPtr += size;
					}
				}
			}

			public IntPtr Handle
			{
				get
				{
					return _handle;
				}
			}

			/// <summary>
			/// DestroyStructure on every element frees the strings that StructureToPtr allocated,
			/// and only then is the block itself freed. Setting _handle to zero afterwards makes a
			/// second Dispose on the same value do nothing.
			/// </summary>
			public void Dispose()
			{
				if (_handle != IntPtr.Zero)
				{
					Type recipientType = typeof(MapiMailMessage.MAPIHelperInterop.MapiRecipDesc);
					int size = Marshal.SizeOf(recipientType);
					long currPtr = (long)_handle;
					
					for (int i = 0; i < _count; i++)
					{
						Marshal.DestroyStructure((IntPtr)currPtr, recipientType);

						currPtr += size;
					}

					Marshal.FreeHGlobal(_handle);

					_handle = IntPtr.Zero;
					_count = 0;
				}
			}

			private IntPtr _handle;
			private int _count;
		}
	}
}
