// Stand-in for Windows' regsvr32.exe (control registration tool). There is no COM here: it
// "registers" a control by checking that the file is there and appending its full path to
// registered.txt beside this program. Exit code 3 when the file cannot be found, as when the
// real tool fails to load a module.
namespace Regsvr32
{
    static class Program
    {
        static int Main(string[] args)
        {
            string file = args.FirstOrDefault(a => !a.StartsWith("/"));
            if (file == null || !File.Exists(file))
                return 3;
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registered.txt");
            File.AppendAllText(log, Path.GetFullPath(file) + Environment.NewLine);
            return 0;
        }
    }
}
