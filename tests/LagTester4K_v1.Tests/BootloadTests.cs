using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LagTester4K_v1.Tests
{
    public class BootloadTests
    {
        [Fact]
        public void BootloadSendsTheReportAndStartsTheUpdaterFromTheWorkingDirectory()
        {
            // An updater in the working directory that leaves a mark when it is started.
            string folder = enterEmptyFolder();
            string updater = Path.Combine(folder, "HDMI4k_FirmwareUpdater.exe");
            File.WriteAllText(updater, "#!/bin/sh\ntouch \"$(dirname \"$0\")/started\"\n");
            Process.Start("chmod", "+x " + updater).WaitForExit();
            try
            {
                using (var program = new RunningProgram())
                {
                    // Cancel sends nothing.
                    program.Click(program.Form, "bootloadButton");
                    program.AnswerMessageBox(DialogResult.Cancel);
                    Assert.NotNull(RunningProgram.UnitStatus());

                    program.Click(program.Form, "bootloadButton");
                    Assert.Equal("Are you sure you want to upgrade? Pressing 'OK' will start the firmware updater.", program.AnswerMessageBox(DialogResult.OK));
                    RunningProgram.WaitFor(() => File.Exists(Path.Combine(folder, "started")));
                    // The unit has left its application firmware.
                    Assert.Null(RunningProgram.UnitStatus());
                }
            }
            finally
            {
                leave(folder);
            }
        }

        [Fact]
        public void BootloadWithoutTheUpdaterSaysSo()
        {
            string folder = enterEmptyFolder();
            try
            {
                using (var program = new RunningProgram())
                {
                    program.Click(program.Form, "bootloadButton");
                    program.AnswerMessageBox(DialogResult.OK);
                    Assert.Equal("Can not find updater program.", program.AnswerMessageBox(DialogResult.OK));
                }
            }
            finally
            {
                leave(folder);
            }
        }

        private readonly string m_workingDirectory = Environment.CurrentDirectory;

        private static string enterEmptyFolder()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            Environment.CurrentDirectory = folder;
            return folder;
        }

        private void leave(string folder)
        {
            Environment.CurrentDirectory = m_workingDirectory;
            Directory.Delete(folder, true);
        }
    }
}
