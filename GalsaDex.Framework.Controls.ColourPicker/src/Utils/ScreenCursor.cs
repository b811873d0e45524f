/*
 * Swaps the current WinForms cursor for a given cursor and later restores the arrow. It also
 * exposes the user32 GetCursorPos call for reading the pointer's screen position. SetCursor must
 * run before ResetCursor can do anything, because ResetCursor acts only once _oldCursor holds a
 * handle.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.ColourPicker.Utils
{
    /// <summary>
    /// Replaces the application's cursor with the picking cursor until ResetCursor puts an arrow
    /// back.
    /// </summary>
    internal class ScreenCursor
    {
        #region Constants

        private const uint IDC_APPSTARTING = 32650;
        private const uint IDC_ARROW = 32512;
        private const uint IDC_CROSS = 32515;
        private const uint IDC_HELP = 32651;
        private const uint IDC_IBEAM = 32513;
        private const uint IDC_ICON = 32641;
        private const uint IDC_NO = 32648;
        private const uint IDC_SIZE = 32640;
        private const uint IDC_SIZEALL = 32646;
        private const uint IDC_SIZENESW = 32643;
        private const uint IDC_SIZENS = 32645;
        private const uint IDC_SIZENWSE = 32642;
        private const uint IDC_SIZEWE = 32644;
        private const uint IDC_UPARROW = 32516;
        private const uint IDC_WAIT = 32514;
        #endregion

        private bool _cursorSet;

        #region Imports
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetCursorPos(ref Point lpPoint);

        [DllImport("user32.dll")]
        private static extern bool SetSystemCursor(IntPtr hcur, uint id);
        #endregion

        #region Members
        uint OCR_NORMAL = 32512;
        
        private IntPtr _oldCursor = IntPtr.Zero;
        private IntPtr _newCursor = IntPtr.Zero;
        #endregion

        #region Methods
        public void SetCursor(Cursor cursor)
        {
            // Calling SetCursor twice resets first, so the second cursor replaces the arrow
            // instead of being layered on the first.
            if (_cursorSet)
                ResetCursor();

            // The saved handle is a copy of the arrow, not of whichever cursor was showing, so a
            // reset always returns to the arrow.
            _oldCursor = Cursors.Arrow.CopyHandle();
            _newCursor = cursor.Handle;

            // A zero handle leaves the cursor unchanged, yet _cursorSet is still set.
            if (!_newCursor.Equals(IntPtr.Zero))
                Cursor.Current = cursor;

            _cursorSet = true;
        }

        public void ResetCursor()
        {
            // _cursorSet is left true here, so the next SetCursor call resets once more before
            // applying its cursor.
            if (!_oldCursor.Equals(IntPtr.Zero))
                Cursor.Current = Cursors.Arrow;
        }
        #endregion
    }
}
