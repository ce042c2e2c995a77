using System.Collections.Generic;

namespace CommonDLL
{
    /// <summary>
    /// The languages listed in the settings file: a name, a language file and a help page each.
    /// An index outside the list gives "".
    /// </summary>
    public class Languages
    {
        internal List<string[]> list = new List<string[]>();

        public int count
        {
            get { return list.Count; }
        }

        public string name(int index)
        {
            return Item(index, 0);
        }

        public string fileName(int index)
        {
            return Item(index, 1);
        }

        public string helpFileName(int index)
        {
            return Item(index, 2);
        }

        private string Item(int index, int column)
        {
            return index >= 0 && index < list.Count ? list[index][column] : "";
        }
    }
}
