using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PelriTro;
using Xunit;
using Win32Usb = LagTesterConfig.Win32Usb;

namespace LagTester4K_v1.Tests
{
    public class LagTesterFormTests
    {
        [Fact]
        public void StartShowsTheAttachedUnitsDetails()
        {
            using (var program = new RunningProgram("LAGTESTER_SERIAL", "SN-42", "LAGTESTER_MANUFACTURER", "Maker", "LAGTESTER_PRODUCT", "Tester"))
            {
                Assert.Equal("4K Lag Tester Configuration V4.5", program.OnUI(() => program.Form.Text));
                Assert.Equal("SN-42", program.Text("selectedDeviceCombo"));
                Assert.Equal(new[] { "Maker", "Tester", "1209", "0001", "SN-42", "4.5" },
                    new[] { "manufacturerLabel", "productLabel", "vendorIDLabel", "productIDLabel", "serialLabel", "versionNumberLabel" }.Select(program.Text));
            }
        }

        [Fact]
        public void FormatListHoldsTheBuiltInFormatsAndShowsTheUnitsMode()
        {
            using (var program = new RunningProgram())
            {
                var combo = (ComboBox)program.Form.Controls["resolutionCombo"];
                Assert.Equal(50, program.OnUI(() => combo.Items.Count));
                // The unit starts in mode 15.
                Assert.Equal("16: 3840x2160p60", program.Text("resolutionCombo"));
            }
        }

        [Fact]
        public void SetFormatChangesTheUnitsMode()
        {
            using (var program = new RunningProgram())
            {
                program.OnUI(() =>
                {
                    ((ComboBox)program.Form.Controls["resolutionCombo"]).SelectedIndex = 49;
                    ((Button)program.Form.Controls["sendSetReport"]).PerformClick();
                });
                Assert.Equal(49, RunningProgram.UnitStatus()[3]);
            }
        }

        [Fact]
        public void MeasurementShowsItsLagAndItsCurve()
        {
            // A measurement without samples comes first, then 60 samples in three reports; the
            // largest is the last.
            string measurements = Path.GetTempFileName();
            File.WriteAllText(measurements, "12000\n16683 " + string.Join(" ", Enumerable.Repeat("100", 59)) + " 400\n");
            using (var program = new RunningProgram("LAGTESTER_MEASUREMENTS", measurements))
            {
                Control curve = program.Form.Controls["pixelResponse"];
                RunningProgram.WaitFor(() => program.Text("lagMeasurementLabel") == "12ms");
                program.OnUI(() => curve.Refresh());
                RunningProgram.WaitFor(() => program.Text("lagMeasurementLabel") == "16.683ms");
                // Scaled to the largest sample, 100 reaches a quarter of the way up the panel.
                RunningProgram.WaitFor(() => program.OnUI(() =>
                {
                    using (var image = new Bitmap(curve.Width, curve.Height))
                    {
                        curve.DrawToBitmap(image, new Rectangle(0, 0, curve.Width, curve.Height));
                        int x = curve.Width / 2;
                        return image.GetPixel(x, curve.Height * 9 / 10).ToArgb() == Color.White.ToArgb()
                            && image.GetPixel(x, curve.Height / 2).ToArgb() != Color.White.ToArgb();
                    }
                }));
            }
            File.Delete(measurements);
        }

        [Fact]
        public void WithNoUnitTheFieldsAreBlankAndTheButtonsDisabled()
        {
            using (var program = new RunningProgram("LAGTESTER_DETACHED", "1"))
            {
                assertNoUnitShown(program);
            }
        }

        [Fact]
        public void OlderFirmwareRefusesTheFormatsAddedAfterIt()
        {
            using (var program = new RunningProgram("LAGTESTER_VERSION", "0x0304"))
            {
                var formats = (ComboBox)program.Form.Controls["resolutionCombo"];
                // The newest requirement is named first: format 49 needs 4.5 and 4.2, 3.7 and 3.5 too.
                foreach (var gate in new[] { Tuple.Create(48, "4.5"), Tuple.Create(34, "4.2"), Tuple.Create(25, "3.7"), Tuple.Create(18, "3.5") })
                {
                    program.OnUI(() => formats.SelectedIndex = gate.Item1);
                    program.Click(program.Form, "sendSetReport");
                    Assert.Equal("Unavailable with this firmware, please update device to " + gate.Item2 + " or higher.",
                        program.AnswerMessageBox(DialogResult.OK));
                }
                Assert.Equal(15, RunningProgram.UnitStatus()[3]);

                program.OnUI(() => formats.SelectedIndex = 17);
                program.OnUI(() => ((Button)program.Form.Controls["sendSetReport"]).PerformClick());
                Assert.Equal(17, RunningProgram.UnitStatus()[3]);
            }
        }

        [Fact]
        public void StatusPollsKeepTheTimingOfTheReportedSlot()
        {
            using (var program = new RunningProgram())
            {
                ushort[] timing = Enumerable.Range(1, 20).Select(i => (ushort)(i * 301)).ToArray();
                program.OnUI(() => program.Form.sendCustomResolution(timing, 3));
                RunningProgram.WaitFor(() => program.OnUI(() => program.Form.getCustomResolution(3)).SequenceEqual(timing));

                // The unit reports slot 12 next, past the ten slots that the form keeps.
                program.OnUI(() => program.Form.sendCustomResolution(new ushort[20], 12));
                Thread.Sleep(1200);
                Assert.Equal(timing, program.OnUI(() => program.Form.getCustomResolution(3)));
                Assert.Empty(program.OnUI(() => program.Form.getCustomResolution(7)));
            }
        }

        [Fact]
        public void DeviceChangeMessagesRemoveAndAddTheUnit()
        {
            using (var program = new RunningProgram())
            {
                string unitPath = HIDDevice.FindDevice(LBProduct.LagTester4K).m_devPath;
                Environment.SetEnvironmentVariable("LAGTESTER_DETACHED", "1");
                // Paths are compared without regard to case.
                deviceChange(program, Win32Usb.DBT_DEVICEREMOVECOMPLETE, Win32Usb.DBT_DEVTYP_DEVICEINTERFACE, unitPath.ToUpper());
                assertNoUnitShown(program);
                Environment.SetEnvironmentVariable("LAGTESTER_DETACHED", null);

                // Another product's interface, and a message about something other than an
                // interface, do not bring the unit back.
                deviceChange(program, Win32Usb.DBT_DEVICEARRIVAL, Win32Usb.DBT_DEVTYP_DEVICEINTERFACE, unitPath.Replace("pid_0001", "pid_0002"));
                deviceChange(program, Win32Usb.DBT_DEVICEARRIVAL, 2, unitPath);
                assertNoUnitShown(program);

                deviceChange(program, Win32Usb.DBT_DEVICEARRIVAL, Win32Usb.DBT_DEVTYP_DEVICEINTERFACE, unitPath);
                Assert.Equal("LT4K000001", program.Text("serialLabel"));
                Assert.True(program.OnUI(() => program.Form.Controls["sendSetReport"].Enabled));
            }
        }

        /// <summary>
        /// Hands the form's WndProc a WM_DEVICECHANGE message with a DEV_BROADCAST_DEVICEINTERFACE
        /// in Windows' layout: size, device type, reserved, class GUID, then the name in the
        /// platform's characters (UTF-16 on Windows, 8-bit under Mono).
        /// </summary>
        private static void deviceChange(RunningProgram program, int eventType, int deviceType, string path)
        {
            const int nameOffset = 28, size = nameOffset + 2 * 256;
            IntPtr broadcast = Marshal.AllocHGlobal(size);
            byte[] layout = new byte[size];
            BitConverter.GetBytes(size).CopyTo(layout, 0);
            BitConverter.GetBytes(deviceType).CopyTo(layout, 4);
            new Guid("4d1e55b2-f16f-11cf-88cb-001111000030").ToByteArray().CopyTo(layout, 12);
            (Marshal.SystemDefaultCharSize == 2 ? Encoding.Unicode : Encoding.UTF8).GetBytes(path).CopyTo(layout, nameOffset);
            Marshal.Copy(layout, 0, broadcast, size);
            MethodInfo wndProc = typeof(LagTester4K_Form).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            program.OnUI(() => wndProc.Invoke(program.Form, new object[] { Message.Create(program.Form.Handle, Win32Usb.WM_DEVICECHANGE, new IntPtr(eventType), broadcast) }));
            Marshal.FreeHGlobal(broadcast);
        }

        [Theory]
        [InlineData(@"\\?\HID#VID_1209&PID_0001#7&1a2b&0&0000", LBProduct.LagTester4K, true)]
        [InlineData(@"\\?\hid#vid_1209&pid_0002#7&1a2b&0&0000", LBProduct.LagTester4K, false)]
        [InlineData(@"\\?\hid#vid_1209&pid_0002#7&1a2b&0&0000", LBProduct.AnyLeoPelrinex, true)]
        [InlineData(@"\\?\hid#vid_1208&pid_0001#7&1a2b&0&0000", LBProduct.AnyLeoPelrinex, false)]
        [InlineData("", LBProduct.AnyLeoPelrinex, false)]
        public void DevicePathTellsTheProductFromItsIDs(string path, LBProduct product, bool isProduct)
        {
            Assert.Equal(isProduct, DevicePath.IsProduct(path, product));
        }

        private static void assertNoUnitShown(RunningProgram program)
        {
            Assert.All(new[] { "selectedDeviceCombo", "manufacturerLabel", "productLabel", "vendorIDLabel", "productIDLabel", "serialLabel", "versionNumberLabel" },
                name => Assert.Equal("", program.Text(name)));
            Assert.False(program.OnUI(() => program.Form.Controls["sendSetReport"].Enabled || program.Form.Controls["bootloadButton"].Enabled));
        }
    }
}
