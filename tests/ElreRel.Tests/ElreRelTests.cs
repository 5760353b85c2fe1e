using System.Diagnostics;
using Xunit;

namespace ElreRel.Tests
{
    public class ElreRelTests
    {
        // The installer helper registers each OCX beside it, then runs the 64-bit driver installer
        // quietly from the Performax folder and exits 0.
        [Fact]
        public void RegistersControlsThenRunsTheQuietInstaller()
        {
            string bin = Path.GetDirectoryName(typeof(ElreRelTests).Assembly.Location);
            string root = Path.Combine(Path.GetTempPath(), "elrerel-" + Guid.NewGuid().ToString("N"));
            // Mono resolves "regsvr32.exe" in the current folder, and ElreRel starts it in the OCX
            // folder: the stand-in sits there and ElreRel runs from there.
            string ocx = Path.Combine(root, "OCX");
            Directory.CreateDirectory(Path.Combine(root, "Performax"));
            Directory.CreateDirectory(ocx);
            File.Copy(Path.Combine(bin, "ElreRel.exe"), Path.Combine(root, "ElreRel.exe"));
            File.Copy(Path.Combine(bin, "regsvr32.exe"), Path.Combine(ocx, "regsvr32.exe"));
            File.WriteAllText(Path.Combine(root, "OCX", "Control.ocx"), "");
            File.Copy(Path.Combine(bin, "PerformaxInstaller.exe"), Path.Combine(root, "Performax", "Performax_x86.exe"));
            File.Copy(Path.Combine(bin, "PerformaxInstaller.exe"), Path.Combine(root, "Performax", "Performax_x64.exe"));

            var start = new ProcessStartInfo("mono", "../ElreRel.exe") { WorkingDirectory = ocx, UseShellExecute = false };
            using (var process = Process.Start(start))
            {
                Assert.True(process.WaitForExit(60000));
                Assert.Equal(0, process.ExitCode);
            }

            Assert.EndsWith("Control.ocx", File.ReadAllText(Path.Combine(ocx, "registered.txt")).Trim());
            Assert.Equal("/q", File.ReadAllText(Path.Combine(root, "Performax", "installed.txt")));
        }
    }
}
