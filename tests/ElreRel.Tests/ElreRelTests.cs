using System.Diagnostics;
using Xunit;

namespace ElreRel.Tests
{
    public class ElreRelTests
    {
        static readonly string Bin = Path.GetDirectoryName(typeof(ElreRelTests).Assembly.Location);

        // An install folder: ElreRel.exe, the regsvr32.exe stand-in beside it (Mono looks the tool
        // up in the current folder) and in OCX (Mono starts a managed .exe by the name it was
        // given, in the working folder ElreRel gives it), the controls, and the Performax folder.
        static string InstallFolder(bool controls, params string[] installers)
        {
            string root = Path.Combine(Path.GetTempPath(), "elrerel-" + Guid.NewGuid().ToString("N"));
            string ocx = Path.Combine(root, "OCX");
            Directory.CreateDirectory(ocx);
            Directory.CreateDirectory(Path.Combine(root, "Performax"));
            File.Copy(Path.Combine(Bin, "ElreRel.exe"), Path.Combine(root, "ElreRel.exe"));
            File.Copy(Path.Combine(Bin, "regsvr32.exe"), Path.Combine(root, "regsvr32.exe"));
            File.Copy(Path.Combine(Bin, "regsvr32.exe"), Path.Combine(ocx, "regsvr32.exe"));
            if (controls)
            {
                File.WriteAllText(Path.Combine(ocx, "a.ocx"), "");
                File.WriteAllText(Path.Combine(ocx, "b.ocx"), "");
            }
            foreach (string installer in installers)
                File.Copy(Path.Combine(Bin, "PerformaxInstaller.exe"), Path.Combine(root, "Performax", installer));
            return root;
        }

        // `mono ElreRel.exe` in the install folder; PATH holds no program that could open a file
        // that is no program.
        static int Run(string root)
        {
            var start = new ProcessStartInfo("mono", "ElreRel.exe") { WorkingDirectory = root, UseShellExecute = false };
            start.EnvironmentVariables["PATH"] = root;
            using (var process = Process.Start(start))
            {
                Assert.True(process.WaitForExit(60000));
                return process.ExitCode;
            }
        }

        // Both controls are registered, then the installer for this OS's bitness runs quietly and
        // the helper exits 0.
        [Fact]
        public void RegistersControlsThenRunsTheQuietInstallerForThisOs()
        {
            string root = InstallFolder(true, "Performax_x64.exe", "Performax_x86.exe");

            Assert.Equal(0, Run(root));

            string[] registered = File.ReadAllLines(Path.Combine(root, "OCX", "registered.txt"));
            Assert.Equal(new[] { "a.ocx", "b.ocx" }, registered.Select(Path.GetFileName).OrderBy(n => n));
            string expected = Environment.Is64BitOperatingSystem ? "Performax_x64.exe" : "Performax_x86.exe";
            Assert.Equal(expected + " /q", File.ReadAllText(Path.Combine(root, "Performax", "installed.txt")));
        }

        // With no installer the controls are still registered and the helper ends normally; an
        // installer that cannot be started makes it fail.
        [Fact]
        public void NoInstallerEndsNormallyAndAnInstallerThatCannotStartFails()
        {
            string root = InstallFolder(true);
            Assert.Equal(0, Run(root));
            Assert.Equal(2, File.ReadAllLines(Path.Combine(root, "OCX", "registered.txt")).Length);
            Assert.False(File.Exists(Path.Combine(root, "Performax", "installed.txt")));

            root = InstallFolder(false);
            File.WriteAllText(Path.Combine(root, "Performax", "Performax_x64.exe"), "");
            File.WriteAllText(Path.Combine(root, "Performax", "Performax_x86.exe"), "");
            Assert.Equal(1, Run(root));
        }
    }
}
