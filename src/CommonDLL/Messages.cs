namespace CommonDLL
{
    /// <summary>
    /// The texts of the buttons and message boxes, English until a language file is loaded.
    /// </summary>
    public static class Messages
    {
        public static string msg_Ok = "OK";
        public static string msg_Cancel = "Cancel";
        /// <summary>
        /// {0} is the field's label.
        /// </summary>
        public static string msg_invalidvalue = "{0} invalid value.";
        public static string msg_PasswordDoesNotMatch = "The password does not match.";
        public static string msg_PasswordWithIllegalChar = "The password may hold only letters and digits.";
        public static string msg_DebugMode = "Debug mode";
        public static string msg_ConfigGPS = "Config GPS";

        /// <summary>
        /// Takes each text from the language file, keeping the current one for a key it lacks.
        /// </summary>
        public static void ChangeLanguage(LanguageXML languageXML)
        {
            msg_Ok = languageXML.getColumn("msg_Ok", msg_Ok);
            msg_Cancel = languageXML.getColumn("msg_Cancel", msg_Cancel);
            msg_invalidvalue = languageXML.getColumn("msg_invalidvalue", msg_invalidvalue);
            msg_PasswordDoesNotMatch = languageXML.getColumn("msg_PasswordDoesNotMatch", msg_PasswordDoesNotMatch);
            msg_PasswordWithIllegalChar = languageXML.getColumn("msg_PasswordWithIllegalChar", msg_PasswordWithIllegalChar);
            msg_DebugMode = languageXML.getColumn("msg_DebugMode", msg_DebugMode);
            msg_ConfigGPS = languageXML.getColumn("msg_ConfigGPS", msg_ConfigGPS);
        }
    }
}
