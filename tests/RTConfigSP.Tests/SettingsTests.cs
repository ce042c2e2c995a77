/*
 * Drives the Configurations, E-Mail, About and Help pages through Session and checks what Apply
 * and the language choice leave in the settings file and on the next start. A test often runs two
 * Sessions in turn: the first changes and applies, the second starts from the written file and
 * records what the form shows. Failed checks are dismissed through session.Answer, and their texts
 * collect in order in session.boxes. Session.Setting puts a value in the saved settings before the
 * start.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonDLL;
using Xunit;

namespace RTConfigSP.Tests
{
    /// <summary>
    /// The Configurations, E-Mail, About and Help pages, Apply and the languages.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void ApplyWritesTheConfigurationAndTheNextStartShowsIt()
        {
            Session.Reset();
            new Session().Run(
                Session.Click("Options", "Configurations"),
                Session.Set("tbDefaultNumber", "5551234"),
                Session.Set("nuGPSInteractions", "4"),
                Session.Set("nuELT", "15"),
                Session.Set("tbPassword", "abc1"),
                Session.Set("tbConfirmPassword", "abc1"),
                f => Session.Find<CheckBox>(f, "cbDebug").Checked = true,
                Session.Click("Options", "Apply"));
            // Only the attempt count is read from the file here; the second session checks the
            // other fields by what it shows.
            Assert.Equal("4", Session.Stored("defaultGPSInteractions"));

            string[] shown = null;
            // The saved password abc1 now makes the next start ask for it before the form appears.
            new Session().Run(Session.EnterPassword("abc1"), f => shown = new[] { Session.Text(f, "tbDefaultNumber"), Session.Text(f, "nuGPSInteractions"), Session.Text(f, "nuELT"), Session.Text(f, "tbPassword"), Session.Find<CheckBox>(f, "cbDebug").Checked.ToString() });
            Assert.Equal(new[] { "5551234", "4", "15", "abc1", "True" }, shown);
        }

        [Fact]
        public void ApplyRefusesInvalidValuesAndSavesNothing()
        {
            Session.Reset();
            string before = File.ReadAllText(Session.appPath + "RTConfig.xml");
            bool configurations = false;
            Session session = new Session();
            // Four Apply attempts each fail one check in turn: an attempt count that is not a
            // number, a time that is not a number, a confirmation that differs, and a password
            // holding a space. Each message box is dismissed with OK before the next step.
            session.Run(
                Session.Set("nuGPSInteractions", "x1"), Session.Click("Options", "Apply"), session.Answer(DialogResult.OK),
                f => configurations = Session.Find<Panel>(f, "pnlConfig").Visible,
                Session.Set("nuGPSInteractions", "3"), Session.Set("nuELT", "ten"), Session.Click("Options", "Apply"), session.Answer(DialogResult.OK),
                Session.Set("nuELT", "10"), Session.Set("tbPassword", "abc1"), Session.Click("Options", "Apply"), session.Answer(DialogResult.OK),
                Session.Set("tbConfirmPassword", "abc 1"), Session.Set("tbPassword", "abc 1"), Session.Click("Options", "Apply"), session.Answer(DialogResult.OK));
            Assert.True(configurations);
            Assert.Equal(new[] { "GPS attempts: invalid value.", "Time tracking: invalid value.", Messages.msg_PasswordDoesNotMatch, Messages.msg_PasswordWithIllegalChar }, session.boxes);
            // The file text is compared whole, so none of the refused Applies wrote anything.
            Assert.Equal(before, File.ReadAllText(Session.appPath + "RTConfig.xml"));
        }

        [Fact]
        public void AnEmptyPasswordIsAcceptedAndThenNoPromptComes()
        {
            Session.Reset();
            Session.Setting("defaultPassword", "abc1");
            // An empty password and confirmation match and pass the character check, so Apply
            // saves an empty password.
            new Session().Run(Session.EnterPassword("abc1"), Session.Set("tbPassword", ""), Session.Set("tbConfirmPassword", ""), Session.Click("Options", "Apply"));
            Assert.Equal("", Session.Stored("defaultPassword"));
            // With an empty saved password, a fresh start opens straight onto ConfigSP with no
            // password window.
            Assert.All(new Session().Run(f => { }).windows, w => Assert.IsType<ConfigSP>(w));
        }

        [Fact]
        public void EMailSettingsAreSavedAndShownAtTheNextStart()
        {
            Session.Reset();
            // Index 1 picks Outlook E-Mail from the phone's account list.
            new Session().Run(
                Session.Click("Options", "E-Mail"),
                f => Session.Find<ComboBox>(f, "cbEMailAccount").SelectedIndex = 1,
                Session.Set("tbRecipientName", "Ana"),
                Session.Set("tbRecipientEMail", "ana@mail.example"),
                Session.Set("tbSubject", "Where I am"),
                Session.Click("Options", "Apply"));

            string[] shown = null;
            new Session().Run(f => shown = new[] { Session.Text(f, "cbEMailAccount"), Session.Text(f, "tbRecipientName"), Session.Text(f, "tbRecipientEMail"), Session.Text(f, "tbSubject") });
            Assert.Equal(new[] { "Outlook E-Mail", "Ana", "ana@mail.example", "Where I am" }, shown);
        }

        [Fact]
        public void ChoosingALanguageRetitlesAtOnceAndIsKept()
        {
            Session.Reset();
            string[] titles = null;
            string[] simMenu = null;
            Session session = new Session();
            // Picking index 1 switches the captions to Portuguese at once, so the later menu
            // clicks must use the Portuguese captions, and the failed Apply shows its message in
            // that language too.
            session.Run(
                f => Session.Find<ComboBox>(f, "cbLanguage").SelectedIndex = 1,
                f => titles = new[] { Session.Text(f, "lblLanguage"), Session.Text(f, "lblGPSInteractions"), f.Menu.MenuItems[0].Text, f.Menu.MenuItems[1].Text, f.Menu.MenuItems[0].MenuItems[9].Text, f.Menu.MenuItems[0].MenuItems[1].Text },
                Session.Set("nuGPSInteractions", "x"), Session.Click("Opções", "Aplicar"), session.Answer(DialogResult.OK),
                Session.Set("nuGPSInteractions", "3"), Session.Click("Opções", "Aplicar"),
                Session.Click("Opções", "Cartões SIM"),
                f => simMenu = new[] { f.Menu.MenuItems[0].Text, f.Menu.MenuItems[1].Text, f.Menu.MenuItems[0].MenuItems[0].Text, f.Menu.MenuItems[0].MenuItems[1].Text, f.Menu.MenuItems[0].MenuItems[3].Text });
            Assert.Equal(new[] { "Idioma:", "Tentativas de GPS:", "Opções", "Sair", "Aplicar", "Configurações" }, titles);
            Assert.Equal(new[] { "Tentativas de GPS: valor inválido." }, session.boxes);
            Assert.Equal(new[] { "Opções", "Cancelar", "Atualizar", "Limpar", "Aplicar" }, simMenu);
            // The choice is saved as its index, which the next start reads back.
            Assert.Equal("1", Session.Stored("defaultLanguage"));

            string label = null;
            new Session().Run(f => label = Session.Text(f, "lblLanguage"));
            Assert.Equal("Idioma:", label);
        }

        [Fact]
        public void AboutShowsTheVersionAndTheStaffOfTheLanguage()
        {
            Session.Reset();
            Session.Setting("defaultLanguage", "1");
            string[] shown = null;
            new Session().Run(Session.Click("Opções", "Sobre"), f => shown = new[] { Session.Text(f, "lblAboutVersion"), Session.Text(f, "lblStaff"), Session.Find<Panel>(f, "pnlAbout").Visible.ToString() });
            // The staff text puts a newline after each entry, the last one included.
            Assert.Equal(new[] { "Versão " + typeof(ConfigSP).Assembly.GetName().Version, "Autor: Sam Carter\nTradução: Ana Souza\n", "True" }, shown);
        }

        [Fact]
        public void HelpShowsTheHelpPageOfTheLanguage()
        {
            Session.Reset();
            Session.Setting("defaultLanguage", "1");
            bool shown = false;
            Session session = new Session().Run(Session.Click("Opções", "Ajuda"), f => shown = Session.Find<WebBrowser>(f, "wbHelp").Visible);
            Assert.True(shown);
            // Help opens inside the form's browser control, not in another window.
            Assert.All(session.windows, w => Assert.IsType<ConfigSP>(w));
            Languages languages = new Languages();
            new Configuration(Session.appPath + "RTConfig.xml", languages).LoadConfiguration();
            // The help file name for index 1 is read from the settings file, so this checks the
            // page that language points to.
            Assert.Contains("Configurações do RemoteTracker", File.ReadAllText(Session.appPath + languages.helpFileName(1)));
        }

        [Fact]
        public void WithoutTheSettingsFileTheProgramStartsOnDefaultsAndApplyWritesOne()
        {
            Session.Reset();
            // Without the file, LoadConfiguration fails and the form starts on the field defaults
            // with the language box disabled. Apply then writes a new file.
            File.Delete(Session.appPath + "RTConfig.xml");
            bool languageEnabled = true;
            string attempts = null;
            new Session().Run(
                f => { languageEnabled = Session.Find<ComboBox>(f, "cbLanguage").Enabled; attempts = Session.Text(f, "nuGPSInteractions"); },
                Session.Click("Options", "Apply"));
            Assert.False(languageEnabled);
            Assert.Equal("3", attempts);
            Assert.Equal("3", Session.Stored("defaultGPSInteractions"));
        }
    }
}
