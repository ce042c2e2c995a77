/*
 * Checks, without the form, the rules the form rests on: the number and password checks of Utils,
 * how Configuration treats bad files, the index bounds of Languages and the fallback text of
 * LanguageXML. Files come from Session.appPath or a temporary path.
 */
using System.IO;
using CommonDLL;
using JVUtils;
using Xunit;

namespace RTConfigSP.Tests
{
    /// <summary>
    /// The rules the pages rest on: the checks of Apply, reading the settings and the languages.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void NumberCheckTakesOnlyWholeNumbersThatFitAnInt()
        {
            // 2147483647 is int.MaxValue, so it passes and one more fails. A sign, a leading space
            // or an empty string fail as well.
            Assert.True(Utils.IsNumberValid("2147483647"));
            Assert.False(Utils.IsNumberValid(""));
            Assert.False(Utils.IsNumberValid("12a"));
            Assert.False(Utils.IsNumberValid("-1"));
            Assert.False(Utils.IsNumberValid(" 1"));
            Assert.False(Utils.IsNumberValid("2147483648"));
        }

        [Fact]
        public void PasswordTakesOnlyLettersAndDigits()
        {
            // An empty text counts as valid, which is what lets Apply accept an empty password.
            Assert.True(Utils.OnlyValidChars(""));
            Assert.True(Utils.OnlyValidChars("Abc123"));
            Assert.False(Utils.OnlyValidChars("abc 1"));
            Assert.False(Utils.OnlyValidChars("abc-1"));
        }

        [Fact]
        public void AMissingOrBrokenSettingsFileKeepsTheDefaults()
        {
            string path = Path.GetTempFileName();
            try
            {
                // null means no file, the second text stops mid-element and the third has the
                // wrong root, so LoadConfiguration returns 1, 1 and 2. Each time the defaults and
                // an empty language list remain.
                foreach (string content in new[] { null, "<configuration><defaultGPSInteractions>9", "<settings />" })
                {
                    // GetTempFileName creates the file, so it is deleted first to make the null
                    // case really have no file.
                    File.Delete(path);
                    if (content != null)
                    {
                        File.WriteAllText(path, content);
                    }
                    Languages languages = new Languages();
                    Configuration configuration = new Configuration(path, languages);
                    Assert.NotEqual(0, configuration.LoadConfiguration());
                    Assert.Equal(3, configuration.defaultGPSInteractions);
                    Assert.Equal("", configuration.defaultNumber);
                    Assert.Equal(0, languages.count);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ALanguageIndexOutsideTheListGivesNothing()
        {
            Languages languages = new Languages();
            new Configuration(Session.appPath + "shipped/RTConfig.xml", languages).LoadConfiguration();
            Assert.Equal("English", languages.name(0));
            // Indexes -1 and count lie just outside the list and give empty strings rather than an
            // exception.
            Assert.Equal("", languages.fileName(-1));
            Assert.Equal("", languages.helpFileName(languages.count));
        }

        [Fact]
        public void AKeyMissingFromTheLanguageFileGivesTheFallback()
        {
            LanguageXML languageXML = new LanguageXML();
            Assert.False(languageXML.LoadLanguageXML(Session.appPath + "missing.xml"));
            // After a failed load, getColumn returns the fallback passed as its second argument.
            Assert.Equal("Version", languageXML.getColumn("version", "Version"));
            Assert.True(languageXML.LoadLanguageXML(Session.appPath + "portuguese.xml"));
            Assert.Equal("Versão", languageXML.getColumn("version", "Version"));
            Assert.Equal("Label:", languageXML.getColumn("no_such_key", "Label:"));
        }
    }
}
