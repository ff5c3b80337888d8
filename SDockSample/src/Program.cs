/*
 * Starts the application with visual styles on and runs the main form, showing the stack trace of
 * any exception that escapes the message loop.
 */
using System;
using System.Windows.Forms;
using SDockMMB;

namespace SDockSample
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			try
			{
				Application.Run(new SDockMMBMainForm());
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace);
			}
		}
	}
}
