using System;
using System.Windows.Forms;
using GalsaDex.Applications.ImageGenius.WinApp.Forms;
using GalsaDex.Framework.Controls.Forms;

namespace GalsaDex.Applications.ImageGenius.WinApp
{
	static class Program
	{
		/// <summary>
		/// A path given on the command line is opened (.igpf) or installed (.igpl) once the window
		/// has loaded.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
			// Set before any window is created, so exceptions on the UI thread go to the handler.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainWindow(args.Length > 0 ? args[0] : ""));
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			new ErrorReporterDialog((Exception)e.ExceptionObject, "IGP").ShowDialog();
		}

		private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			new ErrorReporterDialog(e.Exception, "IGP").ShowDialog();
		}
	}
}
