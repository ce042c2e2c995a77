namespace JVUtils
{
    public static class Utils
    {
        /// <summary>
        /// True only for a whole number written in digits that fits an int.
        /// </summary>
        public static bool IsNumberValid(string text)
        {
            int number;
            foreach (char c in text)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return int.TryParse(text, out number);
        }

        /// <summary>
        /// True when the text holds only letters and digits. "" is valid.
        /// </summary>
        public static bool OnlyValidChars(string text)
        {
            foreach (char c in text)
            {
                if (!char.IsLetterOrDigit(c))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
