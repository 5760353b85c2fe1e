// Stand-in for SA_Download_Upload.exe, the tool that uploads the stand-alone controller program
// (PMX-2ED-SA) into a Syvenex table's motion controller. The Syvenex driver (part 022) starts it
// from <driver dir>/PMX-2ED-SA/ with the device closed and waits for it to exit; its exit code is
// not read. The simulated controller (stubs/PerformaxCom) has that program built in and keeps its
// state inside the driver's process, so there is nothing to upload: this stand-in only exits 0.
namespace SA_Download_Upload
{
    internal static class Program
    {
        private static int Main() => 0;
    }
}
