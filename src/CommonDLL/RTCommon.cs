using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace CommonDLL
{
    /// <summary>
    /// What the tracker's programs share: where the program and its data files are, its version,
    /// its settings and languages, the terms of service, and the phone.
    /// </summary>
    public class RTCommon
    {
        private const string TermsOfService =
            "RemoteTracker sends the position of this phone, its SIM card changes and its messages " +
            "to the number and e-mail addresses set in this program. Use it only on a phone that " +
            "you own or may track. It is given as it is, with no warranty.\n\nDo you accept these terms?";

        /// <summary>
        /// The program's folder, ending in the directory separator.
        /// </summary>
        public string appPath;
        public string version;
        public Configuration configuration;
        public LanguageXML languageXML;
        public Languages languages;

        private Phone phone;

        /// <param name="path">The program file.</param>
        public RTCommon(string path)
        {
            appPath = Path.GetDirectoryName(path) + Path.DirectorySeparatorChar;
            version = AssemblyName.GetAssemblyName(path).Version.ToString();
            languages = new Languages();
            languageXML = new LanguageXML();
            configuration = new Configuration(appPath + "RTConfig.xml", languages);
            phone = new Phone(appPath + "phone.txt");
        }

        /// <summary>
        /// True when acceptance is recorded in the program's folder. Otherwise shows the terms and
        /// records a Yes.
        /// </summary>
        public bool TermOfServiceWasAccepted()
        {
            string record = appPath + "TermsAccepted.txt";
            if (File.Exists(record))
            {
                return true;
            }
            if (MessageBox.Show(TermsOfService, "RemoteTracker", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return false;
            }
            File.WriteAllText(record, DateTime.Now.ToString("u"));
            return true;
        }

        public void LoadAccountList(ComboBox accounts)
        {
            accounts.Items.Clear();
            foreach (string account in phone.GetAccounts())
            {
                accounts.Items.Add(account);
            }
        }

        /// <summary>
        /// The IMSI of the SIM now in the phone, "" when there is none.
        /// </summary>
        public string GetIMSI()
        {
            return phone.GetIMSI();
        }

        /// <summary>
        /// The staff lines of the language file now loaded.
        /// </summary>
        public string[] GetStaff()
        {
            List<string> staff = new List<string>();
            foreach (string line in languageXML.getColumn("staff", "").Split('\n'))
            {
                if (line.Trim() != "")
                {
                    staff.Add(line.Trim());
                }
            }
            return staff.ToArray();
        }

        public void ConfigureGPS()
        {
            phone.OpenGPSSettings();
        }
    }
}
