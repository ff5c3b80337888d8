/*
 * Entry point that sets up Windows Forms rendering, routes unhandled exceptions to a message box
 * and runs the main PerspectiveForm until it closes. Exceptions on the UI thread arrive through
 * Application.ThreadException, others through the AppDomain's UnhandledException event, and both
 * go to ShowErrorMessage with a label naming their source.
 */
using System;
using System.Windows.Forms;

namespace Plantilla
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
            // Must run before any window is created, otherwise Windows Forms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);

            // スレッド内で発生したキャッチされない例外をトラップ
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            // UI スレッド以外で発生したキャッチされない例外をトラップ
            System.Threading.Thread.GetDomain().UnhandledException += new UnhandledExceptionEventHandler(Application_UnhandledException);

            // Both handlers are attached before the form is built and the message loop starts.
            Application.Run(new PerspectiveForm());
        }
        /// <summary>
        /// UIスレッドで処理された未処理の例外を処理する為のメソッドです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Application_ThreadException(
            object sender, 
            System.Threading.ThreadExceptionEventArgs e)
        {
            ShowErrorMessage(e.Exception, "Application_ThreadExceptionによる例外通知です。");
        }
        /// <summary>
        /// UIスレッド以外の例外を処理するための
        /// メソッドです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Application_UnhandledException(
            object sender, 
            UnhandledExceptionEventArgs e)
        {
            Exception ex = e.ExceptionObject as Exception;
            // ExceptionObject is typed object and may not be an Exception, in which case no
            // message is shown; this event reports the failure but does not keep the process from
            // ending.
            if (ex != null)
            {
                ShowErrorMessage(
                    ex, "Application_UnhandledExceptionによる例外通知です。");
            }
        }

        /// <summary>
        /// エラーメッセージの表示を行います。
        /// </summary>
        /// <param name="ex">例外を指定します。</param>
        /// <param name="extraMessage">エクストラメッセージを指定します。</param>
        public static void ShowErrorMessage(Exception ex, string extraMessage)
        {
            // The text joins the source label, a separator, ex.Message and the startup folder; the
            // stack trace is not included.
            MessageBox.Show(extraMessage
                + " \n――――――――\n\n"
                + "エラーが発生しました。\n"
                + "この画面をスクリーンショットに撮って作者まで送って頂けると助かります。\n\n"
                + "【エラー内容】\n"
                + ex.Message
                + "\n\n"
                + Application.StartupPath
            );
        }
    }
}
