using System;
using System.Runtime.InteropServices;

namespace GalsaDex.Framework.Common.Network.MAPI
{
	/// <summary>
	/// A mail handed to the Windows Simple MAPI interface (MAPI32.DLL), which opens it in the
	/// user's mail program to be sent from there.
	/// </summary>
	public class MapiMailMessage
	{
		/// <summary>
		/// The values are MAPI's recipient classes MAPI_TO, MAPI_CC and MAPI_BCC.
		/// </summary>
		public enum RecipientType
		{
			To = 1,
			CC = 2,
			BCC = 3
		}

		private string _subject;
		private string _body;
		private RecipientCollection _recipients = new RecipientCollection();

		public MapiMailMessage(string subject, string body)
		{
			_subject = subject;
			_body = body;
		}

		public string Subject
		{
			get { return _subject; }
			set { _subject = value; }
		}

		public string Body
		{
			get { return _body; }
			set { _body = value; }
		}

		public RecipientCollection Recipients
		{
			get { return _recipients; }
		}

		/// <summary>
		/// Shows the mail in the mail program's message window, logging on if needed. Returns
		/// MAPI's result: 0 when sent, 1 when the user cancelled.
		/// </summary>
		public int ShowDialog()
		{
			MAPIHelperInterop.MapiMessage message = new MAPIHelperInterop.MapiMessage();
			using (RecipientCollection.InteropRecipientCollection recipients = _recipients.GetInteropRepresentation())
			{
				message.Subject = _subject;
				message.NoteText = _body;
				message.RecipientCount = _recipients.Count;
				message.Recipients = recipients.Handle;
				return MAPIHelperInterop.MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPIHelperInterop.MAPI_LOGON_UI | MAPIHelperInterop.MAPI_DIALOG, 0);
			}
		}

		/// <summary>
		/// Simple MAPI's structures and its send call.
		/// </summary>
		internal class MAPIHelperInterop
		{
			public const int MAPI_LOGON_UI = 0x1;
			public const int MAPI_DIALOG = 0x8;

			[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
			public struct MapiRecipDesc
			{
				public int Reserved;
				public int RecipientClass;
				public string Name;
				public string Address;
				public int EntryIDSize;
				public IntPtr EntryID;
			}

			[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
			public class MapiMessage
			{
				public int Reserved;
				public string Subject;
				public string NoteText;
				public string MessageType;
				public string DateReceived;
				public string ConversationID;
				public int Flags;
				public IntPtr Originator;
				public int RecipientCount;
				public IntPtr Recipients;
				public int FileCount;
				public IntPtr Files;
			}

			[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
			public static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);
		}
	}
}
