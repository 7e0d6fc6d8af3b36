using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LagTester4K_v1;
using PelriTro;
using Xunit;

// The tests share one stand-in unit and one display, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LagTester4K_v1.Tests
{
    /// <summary>
    /// Starts the program through its entry point on a thread of its own, against a stand-in unit
    /// that has just been plugged in, and hands the test its form.
    /// </summary>
    sealed class RunningProgram : IDisposable
    {
        public readonly LagTester4K_Form Form;
        private readonly Thread m_uiThread;
        private readonly string[] m_settings;

        /// <param name="settings">Stand-in settings as name, value pairs, for this run only.</param>
        public RunningProgram(params string[] settings)
        {
            m_settings = settings;
            Application.ThreadException += recordException;
            // Unplugging the unit and plugging it in again powers it up afresh.
            Environment.SetEnvironmentVariable("LAGTESTER_DETACHED", "1");
            Assert.Null(HIDDevice.FindDevice(LBProduct.LagTester4K));
            Environment.SetEnvironmentVariable("LAGTESTER_DETACHED", null);
            for (int i = 0; i < settings.Length; i += 2)
                Environment.SetEnvironmentVariable(settings[i], settings[i + 1]);

            m_uiThread = new Thread(() =>
            {
                try
                {
                    typeof(LagTester4K_Form).Assembly.EntryPoint.Invoke(null, null);
                }
                catch (TargetInvocationException e)
                {
                    m_uiException = m_uiException ?? e.InnerException;
                }
            });
            m_uiThread.SetApartmentState(ApartmentState.STA);
            m_uiThread.Start();
            Form = WaitFor(() => Application.OpenForms.OfType<LagTester4K_Form>().FirstOrDefault());
            // Once the load handler has looked for the unit, the details replace the designer's
            // placeholders.
            WaitFor(() => Text("serialLabel") != "serial");
        }

        private Exception m_uiException;
        private readonly List<IAsyncResult> m_handlerCalls = new List<IAsyncResult>();

        private void recordException(object sender, ThreadExceptionEventArgs e)
        {
            m_uiException = m_uiException ?? e.Exception;
        }

        /// <summary>
        /// Runs the action on the form's thread and returns its result; fails when the form
        /// stops answering.
        /// </summary>
        public T OnUI<T>(Func<T> action)
        {
            IAsyncResult call = Form.BeginInvoke(action);
            Assert.True(call.AsyncWaitHandle.WaitOne(10000), "the form stopped answering: " + m_uiException);
            return (T)Form.EndInvoke(call);
        }

        public void OnUI(Action action)
        {
            OnUI(() => { action(); return 0; });
        }

        public string Text(string controlName)
        {
            return OnUI(() => Form.Controls[controlName].Text);
        }

        /// <summary>
        /// Starts a form's handler without waiting for it, for handlers that show a modal window.
        /// </summary>
        public void Start(Form form, string handler)
        {
            MethodInfo method = form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            m_handlerCalls.Add(form.BeginInvoke((Action)(() => method.Invoke(form, new object[] { null, EventArgs.Empty }))));
        }

        /// <summary>
        /// Waits for a message box, answers it and returns its text (Mono's message box keeps it
        /// in msgbox_text).
        /// </summary>
        public string AnswerMessageBox(DialogResult answer)
        {
            Form box = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible));
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
            box.Invoke((Action)(() => box.DialogResult = answer));
            WaitFor(() => !Application.OpenForms.Cast<Form>().Contains(box));
            return text;
        }

        /// <summary>
        /// The unit's status report read through the program's own device layer; null when the
        /// unit does not answer.
        /// </summary>
        public static byte[] UnitStatus()
        {
            return HIDDevice.FindDevice(LBProduct.LagTester4K).getFeatureReport();
        }

        public static T WaitFor<T>(Func<T> condition)
        {
            DateTime deadline = DateTime.Now.AddSeconds(10);
            for (T value = condition(); ; value = condition())
            {
                if (!Equals(value, default(T)))
                    return value;
                Assert.True(DateTime.Now < deadline, "timed out waiting");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Clicks a button without waiting for what its handler shows.
        /// </summary>
        public void Click(Form form, string buttonName)
        {
            var button = (Button)form.Controls.Find(buttonName, true)[0];
            m_handlerCalls.Add(form.BeginInvoke((Action)button.PerformClick));
        }

        public void Dispose()
        {
            // The handlers that the test started return, once what they showed is closed, before
            // the program is closed.
            if (m_uiThread.IsAlive)
                OnUI(() => Application.OpenForms.Cast<Form>().Where(f => f != Form).ToList().ForEach(f => f.Close()));
            Assert.True(m_handlerCalls.All(call => call.AsyncWaitHandle.WaitOne(10000)), "a handler did not return");
            if (m_uiThread.IsAlive)
                OnUI(() => Form.Close());
            Assert.True(m_uiThread.Join(10000), "the program did not end");
            Application.ThreadException -= recordException;
            for (int i = 0; i < m_settings.Length; i += 2)
                Environment.SetEnvironmentVariable(m_settings[i], null);
            // An exception in one of the form's handlers fails the test that caused it.
            Assert.Null(m_uiException);
        }
    }
}
