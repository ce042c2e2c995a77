// Stand-in for the phone, a device that is not rebuilt here: its SIM card, its e-mail accounts and
// its GPS settings screen. The phone's state is read from phone.txt beside the program: the first
// line is the IMSI of the SIM now inserted (an empty line when there is none), and each line after
// it names one e-mail account. Edit the file to change the SIM or the accounts.
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace CommonDLL
{
    internal class Phone
    {
        private string stateFile;

        public Phone(string stateFile)
        {
            this.stateFile = stateFile;
        }

        public string GetIMSI()
        {
            string[] lines = ReadState();
            return lines.Length > 0 ? lines[0].Trim() : "";
        }

        public List<string> GetAccounts()
        {
            List<string> accounts = new List<string>();
            string[] lines = ReadState();
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim() != "")
                {
                    accounts.Add(lines[i].Trim());
                }
            }
            return accounts;
        }

        /// <summary>
        /// Stands for the system's GPS settings screen: a plain window.
        /// </summary>
        public void OpenGPSSettings()
        {
            Form settings = new Form();
            settings.Text = "GPS settings";
            Label label = new Label();
            label.Text = "The phone's GPS settings.";
            label.Dock = DockStyle.Fill;
            settings.Controls.Add(label);
            settings.Show();
        }

        private string[] ReadState()
        {
            return File.Exists(stateFile) ? File.ReadAllLines(stateFile) : new string[0];
        }
    }
}
