/*
 * Starts the Windows Forms application by routing unhandled exceptions to an error reporter
 * dialog, then running the main window's message loop.
 */
using System;
using System.Windows.Forms;
using GalsaDex.Applications.ResizeMyPhotos;
using GalsaDex.Applications.ResizeMyPhotos.Forms;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Applications.ResizeMyPhotos.Pages;

namespace GalsaDex.Applications.ResizeMyPhotos {
	static class Program {
		
		[STAThread]
		static void Main() {
			// SETUP ERROR HANDLING
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
			// CatchException sends exceptions thrown on the UI thread to
			// Application_ThreadException, so the application can keep running after the dialog
			// closes.
			Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);
			// Catches exceptions from other threads; after this handler returns, the runtime still
			// ends the process.
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
			// BOOT STANDARD STUFF
			Application.EnableVisualStyles();
			// Must run before any window is created, or it throws.
			Application.SetCompatibleTextRenderingDefault(false);
			// BOOT OUR PROGRAM
			Application.DoEvents();
			// Blocks until MainWindow closes.
			Application.Run(new MainWindow());
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
			ErrorReporterDialog dialog = new ErrorReporterDialog((System.Exception)e.ExceptionObject, "JRP");
			dialog.ShowDialog();
		}

		private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e) {
			ErrorReporterDialog dialog = new ErrorReporterDialog(e.Exception, "JRP");
			dialog.ShowDialog();
		}
	}
}
