// Stand-in for the firmware updater that the lag tester's bootload button starts; the real one
// is a separate program that these machines lack. It only says that it has started.
using System;

namespace HDMI4k_FirmwareUpdater
{
    static class Program
    {
        static void Main()
        {
            Console.WriteLine("HDMI4k_FirmwareUpdater stand-in: the firmware updater has started.");
        }
    }
}
