// Stand-in for the motion controller driver installer (Performax*x64.exe / *x86.exe) that
// ElreRel starts. There is no driver to install here: it writes installed.txt into its working
// folder with its own file name and the arguments it was given, so the installer that ran and a
// quiet install ("/q") can be told apart.
namespace PerformaxInstaller
{
    static class Program
    {
        static int Main(string[] args)
        {
            string name = Path.GetFileName(Environment.GetCommandLineArgs()[0]);
            File.WriteAllText("installed.txt", name + " " + string.Join(" ", args));
            return 0;
        }
    }
}
