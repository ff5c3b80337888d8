using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Plantilla finds its add-ins in Application.StartupPath, the folder of the started program.
    /// Under the test host that is the host's folder, so a test that needs the program's own
    /// folder runs again in a child process started from Tests.exe, beside Plantilla's files.
    /// </summary>
    public static class Child
    {
        public static bool IsChild
        {
            get { return Environment.GetCommandLineArgs()[0].EndsWith("Tests.exe"); }
        }

        public static void Run(Type type, string method)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + typeof(Child).Assembly.Location + "\" " + type.FullName + " " + method);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.WorkingDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(psi.WorkingDirectory);
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, output);
            }
        }

        [STAThread]
        static int Main(string[] args)
        {
            try
            {
                Type type = typeof(Child).Assembly.GetType(args[0]);
                type.GetMethod(args[1]).Invoke(Activator.CreateInstance(type), null);
                return 0;
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return 1;
            }
        }
    }
}
