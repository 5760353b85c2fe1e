// Stand-in for the motion controller driver installer (Performax*x64.exe / *x86.exe) that
// ElreRel starts. There is no driver to install here: it writes installed.txt into its working
// folder with the arguments it was given, so a quiet install ("/q") can be told apart.
namespace PerformaxInstaller
{
    static class Program
    {
        static int Main(string[] args)
        {
            File.WriteAllText("installed.txt", string.Join(" ", args));
            return 0;
        }
    }
}
