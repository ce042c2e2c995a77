/*
 * Holds the tracker's settings as public fields with built-in defaults and moves them to and from
 * one XML file, whose path and shared language list are given once to the constructor.
 * LoadConfiguration parses the file with XPath, overwrites each field whose element is present and
 * parses, and refills the language list. SaveConfiguration writes every field and that list back
 * under a configuration root. The two use the same element names, so a value saved is the one read
 * on the next load. Until a load succeeds, callers see the defaults below.
 */
using System;
using System.Xml;
using System.Xml.XPath;

namespace CommonDLL
{
    /// <summary>
    /// The tracker's settings, kept in an XML file in the program's folder with the list of
    /// languages.
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// These initial values are what a missing file, a missing element or an unparsable number
        /// leaves in place, such as 3 GPS attempts and 10 for TimeELTCommand.
        /// </summary>
        public int defaultLanguage = 0;
        public string defaultNumber = "";
        public string defaultPassword = "";
        public int defaultGPSInteractions = 3;
        public int TimeELTCommand = 10;
        public bool DebugMode = false;
        public string defaultEMailAccount = "";
        public string defaultRecipientName = "";
        public string defaultRecipientEMail = "";
        public string defaultSubject = "";
        public string IMSI1 = "";
        public string IMSI2 = "";
        public string IMSI3 = "";
        public string IMSI4 = "";

        private string fileName;
        /// <summary>
        /// The list object belongs to the caller: LoadConfiguration clears and refills it in place,
        /// and SaveConfiguration writes whatever it holds at that moment.
        /// </summary>
        private Languages languages;

        public Configuration(string fileName, Languages languages)
        {
            this.fileName = fileName;
            this.languages = languages;
        }

        /// <summary>
        /// Reads the settings and the list of languages. 0 when read; 1 when the file is missing
        /// or is not XML, 2 when it holds no settings. A setting missing from the file keeps its
        /// value.
        /// </summary>
        public int LoadConfiguration()
        {
            XPathNavigator root;
            try
            {
                // Any failure to open or parse the file, such as a missing file or an element left
                // unclosed, lands in the catch and gives 1, with every field and the list
                // untouched.
                root = new XPathDocument(fileName).CreateNavigator().SelectSingleNode("/configuration");
            }
            catch (Exception)
            {
                return 1;
            }
            // A well-formed file whose root is not configuration, such as <settings />, gives 2,
            // again before any field or the language list changes.
            if (root == null)
            {
                return 2;
            }

            defaultLanguage = Read(root, "defaultLanguage", defaultLanguage);
            defaultNumber = Read(root, "defaultNumber", defaultNumber);
            defaultPassword = Read(root, "defaultPassword", defaultPassword);
            defaultGPSInteractions = Read(root, "defaultGPSInteractions", defaultGPSInteractions);
            TimeELTCommand = Read(root, "TimeELTCommand", TimeELTCommand);
            // The current value is passed in as text, so a missing element parses back to the same
            // value.
            bool.TryParse(Read(root, "DebugMode", DebugMode.ToString()), out DebugMode);
            defaultEMailAccount = Read(root, "defaultEMailAccount", defaultEMailAccount);
            // The two recipient elements are spelled with a lower-case r, here and in
            // SaveConfiguration alike.
            defaultRecipientName = Read(root, "defaultrecipientName", defaultRecipientName);
            defaultRecipientEMail = Read(root, "defaultrecipientEMail", defaultRecipientEMail);
            defaultSubject = Read(root, "defaultSubject", defaultSubject);
            IMSI1 = Read(root, "IMSI1", IMSI1);
            IMSI2 = Read(root, "IMSI2", IMSI2);
            IMSI3 = Read(root, "IMSI3", IMSI3);
            IMSI4 = Read(root, "IMSI4", IMSI4);

            // The list is cleared only after the root is found, so a failed load keeps it as it
            // was. Each language element adds one three-item array of name, file and help, and an
            // absent attribute reads as an empty string.
            languages.list.Clear();
            foreach (XPathNavigator language in root.Select("languages/language"))
            {
                languages.list.Add(new string[] { language.GetAttribute("name", ""), language.GetAttribute("file", ""), language.GetAttribute("help", "") });
            }
            return 0;
        }

        /// <summary>
        /// Writes every setting and the list of languages, creating the file when missing.
        /// </summary>
        public void SaveConfiguration()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // XmlWriter.Create replaces any existing file, so nothing but the elements written
            // below survives. The using block closes the writer, which ends the document.
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                writer.WriteStartElement("configuration");
                writer.WriteElementString("defaultLanguage", defaultLanguage.ToString());
                writer.WriteElementString("defaultNumber", defaultNumber);
                writer.WriteElementString("defaultPassword", defaultPassword);
                writer.WriteElementString("defaultGPSInteractions", defaultGPSInteractions.ToString());
                writer.WriteElementString("TimeELTCommand", TimeELTCommand.ToString());
                writer.WriteElementString("DebugMode", DebugMode.ToString());
                writer.WriteElementString("defaultEMailAccount", defaultEMailAccount);
                writer.WriteElementString("defaultrecipientName", defaultRecipientName);
                writer.WriteElementString("defaultrecipientEMail", defaultRecipientEMail);
                writer.WriteElementString("defaultSubject", defaultSubject);
                writer.WriteElementString("IMSI1", IMSI1);
                writer.WriteElementString("IMSI2", IMSI2);
                writer.WriteElementString("IMSI3", IMSI3);
                writer.WriteElementString("IMSI4", IMSI4);
                writer.WriteStartElement("languages");
                // Each entry must hold at least three items, taken as name, file and help in the
                // order LoadConfiguration builds them.
                foreach (string[] language in languages.list)
                {
                    writer.WriteStartElement("language");
                    writer.WriteAttributeString("name", language[0]);
                    writer.WriteAttributeString("file", language[1]);
                    writer.WriteAttributeString("help", language[2]);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Returns the text of the named child of root, or value when there is no such child. An
        /// element that is present but empty gives an empty string, not value.
        /// </summary>
        private static string Read(XPathNavigator root, string name, string value)
        {
            XPathNavigator node = root.SelectSingleNode(name);
            return node == null ? value : node.Value;
        }

        /// <summary>
        /// Reads the element as text and keeps value unless int.TryParse accepts it: a file holding
        /// 9 gives 9, while x1, an empty element or a missing one leaves the current value.
        /// </summary>
        private static int Read(XPathNavigator root, string name, int value)
        {
            int read;
            return int.TryParse(Read(root, name, ""), out read) ? read : value;
        }
    }
}
