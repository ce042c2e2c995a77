using System;
using System.Windows.Forms;

namespace RTConfigSP
{
    static class Program
    {
        /// <summary>
        /// The start of the settings program.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new ConfigSP());
        }
    }
}
