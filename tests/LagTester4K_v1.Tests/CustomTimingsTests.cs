using System;
using System.Linq;
using System.Windows.Forms;
using PelriTro;
using Xunit;

namespace LagTester4K_v1.Tests
{
    public class CustomTimingsTests
    {
        private static readonly string[] m_fields = { "activePixels", "hFrontPorch", "hSyncWidth", "hBackPorch", "activeLines", "vFrontPorch", "vSyncWidth", "vBackPorch" };
        private static readonly string[] m_flags = { "interlaced", "scramblerRequired", "clockRateDivide" };

        [Fact]
        public void SavedTimingComesBackFromTheUnit()
        {
            using (var program = new RunningProgram())
            {
                CustomTimings dialog = open(program);
                // The unit's slot 0 starts with a 1920x1080 timing named "1080p60".
                Assert.Equal(new decimal[] { 1920, 88, 44, 148, 1080, 4, 5, 36 }, values(program, dialog));
                Assert.Equal("1080p60   ", text(program, dialog, "customSlotName"));
                Assert.Equal("2200", text(program, dialog, "totalPixelsLabel"));
                Assert.Equal(32, program.OnUI(() => ((ComboBox)find(dialog, "pixelClock")).Items.Count));
                Assert.Equal("148.5MHz", text(program, dialog, "pixelClock"));

                decimal[] timing = { 3840, 176, 88, 296, 2160, 8, 10, 72 };
                setValues(program, dialog, timing);
                program.OnUI(() => find(dialog, "customSlotName").Text = "MyTiming");
                saveThenGet(program, dialog);
                Assert.Equal(timing, values(program, dialog));
                Assert.Equal("MyTiming  ", text(program, dialog, "customSlotName"));
                // Saved without choosing a clock, the timing keeps the stored one, 148.5MHz.
                Assert.Equal((int)LB4KPixelClockRate.p148_5MHz, program.OnUI(() => program.Form.getCustomResolution(0))[11]);
                Assert.Equal("148.5MHz", text(program, dialog, "pixelClock"));

                cancel(program, dialog);
            }
        }

        [Fact]
        public void TotalsFollowTheFieldsUpTo65535()
        {
            using (var program = new RunningProgram())
            {
                CustomTimings dialog = open(program);
                setValues(program, dialog, new decimal[] { 3840, 176, 88, 296, 2160, 8, 10, 72 });
                Assert.Equal(new[] { "4400", "2250" }, totals(program, dialog));
                setValues(program, dialog, new decimal[] { 65532, 1, 1, 1, 65533, 1, 1, 1 });
                Assert.Equal(new[] { "65535", "Invalid" }, totals(program, dialog));
                setValues(program, dialog, new decimal[] { 65533, 1, 1, 1, 65532, 1, 1, 1 });
                Assert.Equal(new[] { "Invalid", "65535" }, totals(program, dialog));
                cancel(program, dialog);
            }
        }

        [Fact]
        public void FlagBitsAndNameReadBackTheSame()
        {
            using (var program = new RunningProgram())
            {
                CustomTimings dialog = open(program);
                // Interlaced is bit 1, scrambler required bit 2, clock rate divide bit 4; the name
                // is ten characters, two a word, the first in the low byte.
                foreach (var round in new[] { Tuple.Create(new[] { true, false, true }, "ABCDEFGHIJ", 5), Tuple.Create(new[] { false, true, false }, "Z", 2) })
                {
                    program.OnUI(() =>
                    {
                        for (int i = 0; i < 3; i++)
                            ((CheckBox)find(dialog, m_flags[i])).Checked = round.Item1[i];
                        find(dialog, "customSlotName").Text = round.Item2;
                    });
                    saveThenGet(program, dialog);
                    ushort[] words = program.OnUI(() => program.Form.getCustomResolution(0));
                    Assert.Equal(round.Item3, words[10]);
                    string name = round.Item2.PadRight(10);
                    Assert.Equal(Enumerable.Range(0, 5).Select(i => (ushort)(name[2 * i] + name[2 * i + 1] * 256)), words.Skip(12).Take(5));
                    Assert.Equal(round.Item1, program.OnUI(() => m_flags.Select(f => ((CheckBox)find(dialog, f)).Checked).ToArray()));
                    Assert.Equal(name, text(program, dialog, "customSlotName"));
                }
                cancel(program, dialog);
            }
        }

        [Fact]
        public void GetReportAsksForTheGivenSlot()
        {
            // The slot goes in bytes 3 and 4, low byte first, as in the set report.
            Assert.Equal(new byte[] { 0x00, 0x06, 0x01, 0x03, 0x01 }, LB4KHelper.reportDataForGetCustomResolution(0x0103));
        }

        /// <summary>
        /// Opens the dialog through the form's handler once the form keeps the unit's slot 0.
        /// </summary>
        private static CustomTimings open(RunningProgram program)
        {
            RunningProgram.WaitFor(() => program.OnUI(() => program.Form.getCustomResolution(0)).Length == 20);
            program.Start(program.Form, "customButton_Click");
            return RunningProgram.WaitFor(() => Application.OpenForms.OfType<CustomTimings>().FirstOrDefault(f => f.parent == program.Form && f.Visible));
        }

        private static void cancel(RunningProgram program, CustomTimings dialog)
        {
            program.Click(dialog, "cancelButton");
            RunningProgram.WaitFor(() => !Application.OpenForms.OfType<CustomTimings>().Contains(dialog));
        }

        /// <summary>
        /// Saves, waits until a status poll brings the saved timing back from the unit, blanks the
        /// fields and presses Get.
        /// </summary>
        private static void saveThenGet(RunningProgram program, CustomTimings dialog)
        {
            ushort[] before = program.OnUI(() => program.Form.getCustomResolution(0));
            program.OnUI(() => ((Button)find(dialog, "saveButton")).PerformClick());
            RunningProgram.WaitFor(() => !program.OnUI(() => program.Form.getCustomResolution(0)).SequenceEqual(before));
            setValues(program, dialog, new decimal[] { 1, 1, 1, 1, 1, 1, 1, 1 });
            program.OnUI(() =>
            {
                find(dialog, "customSlotName").Text = "";
                ((ComboBox)find(dialog, "pixelClock")).SelectedIndex = -1;
                foreach (string flag in m_flags)
                    ((CheckBox)find(dialog, flag)).Checked = false;
                ((Button)find(dialog, "getButton")).PerformClick();
            });
        }

        private static Control find(Form dialog, string name)
        {
            return dialog.Controls.Find(name, true)[0];
        }

        private static string text(RunningProgram program, Form dialog, string name)
        {
            return program.OnUI(() => find(dialog, name).Text);
        }

        private static string[] totals(RunningProgram program, Form dialog)
        {
            return new[] { text(program, dialog, "totalPixelsLabel"), text(program, dialog, "totalLinesLabel") };
        }

        private static decimal[] values(RunningProgram program, Form dialog)
        {
            return program.OnUI(() => m_fields.Select(f => ((NumericUpDown)find(dialog, f)).Value).ToArray());
        }

        private static void setValues(RunningProgram program, Form dialog, decimal[] values)
        {
            program.OnUI(() =>
            {
                for (int i = 0; i < m_fields.Length; i++)
                    ((NumericUpDown)find(dialog, m_fields[i])).Value = values[i];
            });
        }
    }
}
