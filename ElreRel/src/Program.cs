/*
 * Installs a set of ActiveX controls, then a setup program, both found beside the running
 * executable. Each .ocx in the OCX subfolder is copied into the system directory and registered
 * silently with regsvr32, one at a time, waiting for each to finish. Then the first Performax
 * subfolder holding a Performax*.exe whose name matches the OS bitness is run with /q, and the
 * process exits with 0 once it returns. Failures in either phase are swallowed, so the second
 * phase runs even if the first fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ElreRel
{
    class Program
    {
        static void Main(string[] args)
        {
            // A missing OCX folder makes GetFiles throw, and the catch below swallows it so the
            // setup step still runs.
            try
            {
                string exeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string dir = Path.Combine(exeDir, "OCX");
                DirectoryInfo dirInfo = new DirectoryInfo(dir);
                FileInfo[] fileInfos = dirInfo.GetFiles("*.ocx");
                foreach (FileInfo fi in fileInfos)
                {
                    //Copy it to :/windows/system32
                    string targetFile = Path.Combine(Environment.SystemDirectory, Path.GetFileName(fi.FullName));
                    //Just incase UAC is making us struggle copy.
                    try { File.Copy(fi.FullName, targetFile); }
                    catch { }
                    // Registration runs even if the copy failed, since File.Copy without overwrite
                    // throws when the file already exists, which leaves that existing file to be
                    // registered.
                    Process proc = new Process();
                    proc.StartInfo.FileName = "regsvr32.exe";
                    proc.StartInfo.WorkingDirectory = dir;
                    proc.StartInfo.Arguments = "/s " + targetFile;
                    try
                    {
                        //Reg 32 bit ocx
                        proc.Start();
                        proc.WaitForExit();
                    }
                    catch { Environment.Exit(proc.ExitCode); }
                }
            }
            catch { }
            //Call PMAC Setup program.
            try
            {
                bool Is64Bit = Environment.Is64BitOperatingSystem;//Check if OS is 64 bit.
                string exeFile = null;
                string exeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                DirectoryInfo dirInfo = new DirectoryInfo(exeDir);
                DirectoryInfo[] subDirs = dirInfo.GetDirectories();
                foreach (DirectoryInfo subDir in subDirs)
                {
                    // The test is on the full path, so a parent folder whose name contains
                    // Performax makes every subfolder pass.
                    if (!subDir.FullName.Contains("Performax"))
                        continue;
                    //Has to be exe with Performax in title.
                    FileInfo[] fileInfos = subDir.GetFiles("Performax*.exe");
                    foreach (FileInfo fi in fileInfos)
                    {
                        // On a 64-bit OS a name like Performax_x64.exe is picked, otherwise one
                        // containing x86.
                        if (Is64Bit)
                        {
                            if (fi.Name.Contains("x64"))
                            {
                                exeFile = fi.FullName;
                                break;
                            }
                        }
                        else
                        {
                            if (fi.Name.Contains("x86"))
                            {
                                exeFile = fi.FullName;
                                break;
                            }
                        }
                    }
                    // Break leaves only the file loop; with no match exeFile stays null and the
                    // next subfolder is tried.
                    if (exeFile != null)
                    {
                        //install
                        Process proc = new Process();
                        //This needs to pass /q.
                        proc.StartInfo.Arguments = "/q";
                        proc.StartInfo.FileName = exeFile;
                        proc.StartInfo.WorkingDirectory = subDir.FullName;
                        try
                        {
                            proc.Start();
                            // The installer's own exit code is not passed on, and returning from
                            // the wait always ends the process with 0.
                            proc.WaitForExit();
                            Environment.Exit(0);//Normal exit!
                        }
                        // An installer that never started has no exit code to pass on.
                        catch { Environment.Exit(1); }
                    }
                }
            }
            catch { }
        }
    }
}
