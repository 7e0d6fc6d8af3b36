using System;
using System.Windows.Forms;

namespace LagTester4K_v1
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new LagTester4K_Form());
        }
    }
}
