using System;
using System.Xml.XPath;

namespace CommonDLL
{
    /// <summary>
    /// One language file: an XML file whose root holds one element per key, with the text as its
    /// value.
    /// </summary>
    public class LanguageXML
    {
        private XPathNavigator root;

        /// <summary>
        /// Loads the language file. False when it is missing or unreadable; the texts loaded
        /// before then stay.
        /// </summary>
        public bool LoadLanguageXML(string path)
        {
            XPathNavigator loaded;
            try
            {
                loaded = new XPathDocument(path).CreateNavigator().SelectSingleNode("/language");
            }
            catch (Exception)
            {
                return false;
            }
            if (loaded == null)
            {
                return false;
            }
            root = loaded;
            return true;
        }

        /// <summary>
        /// The text for key, else fallback.
        /// </summary>
        public string getColumn(string key, string fallback)
        {
            XPathNavigator node = root == null ? null : root.SelectSingleNode(key);
            return node == null ? fallback : node.Value;
        }
    }
}
