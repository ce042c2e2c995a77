/*
 * Checks starting and leaving the program through Session: the welcome page, the terms question,
 * the password prompt, and saving on Exit or on closing the window. Session.Reset(false) leaves
 * the terms unaccepted so the first start asks them, while Reset() starts past them. The tests
 * expect stoppedByTest false where the program ends on its own and true where the form is still
 * open once the steps run out.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonDLL;
using JVUtils.Forms;
using Xunit;

namespace RTConfigSP.Tests
{
    /// <summary>
    /// Starting and leaving the program: the terms, the password prompt, Exit and closing.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void StartShowsWelcomePageWithVersion()
        {
            Session.Reset();
            string version = null;
            bool welcome = false;
            new Session().Run(f =>
            {
                version = Session.Find<Label>(f, "lblVersion").Text;
                welcome = Session.Find<Panel>(f, "pnlMain").Visible;
            });
            Assert.Equal("Version " + typeof(ConfigSP).Assembly.GetName().Version, version);
            Assert.True(welcome);
        }

        [Fact]
        public void TermsAreAskedOnceAndNoEndsTheProgram()
        {
            // Answering No ends the program with only the terms window open. After Yes, the next
            // start goes straight to ConfigSP.
            Session.Reset(false);
            Session declined = new Session();
            declined.Run(declined.Answer(DialogResult.No));
            Assert.False(declined.stoppedByTest);
            Assert.Single(declined.windows);
            Assert.False(File.Exists(Session.appPath + "TermsAccepted.txt"));

            Session accepted = new Session();
            accepted.Run(accepted.Answer(DialogResult.Yes), f => { });
            Assert.IsType<ConfigSP>(accepted.windows.Last());

            Session next = new Session().Run(f => { });
            Assert.All(next.windows, w => Assert.IsType<ConfigSP>(w));
        }

        [Fact]
        public void StoredPasswordIsAskedBeforeTheForm()
        {
            Session.Reset();
            Session.Setting("defaultPassword", "abc1");
            Session session = new Session();
            // A wrong password shows the mismatch message and the prompt stays for another try.
            session.Run(
                Session.EnterPassword("wrong"),
                session.Answer(DialogResult.OK),
                Session.EnterPassword("abc1"),
                f => { });
            Assert.Equal(new[] { Messages.msg_PasswordDoesNotMatch }, session.boxes);
            Assert.IsType<ConfigSP>(session.windows.Last());

            // Cancel on the prompt ends the program before the main form exists, so Session ends
            // with no form.
            Session cancelled = new Session().Run(f => ((Password)f).btCancel.PerformClick());
            Assert.False(cancelled.stoppedByTest);
            Assert.Null(cancelled.form);
        }

        [Fact]
        public void ExitSavesAndEnds()
        {
            Session.Reset();
            // Exit runs the same checks as Apply and, when they pass, saves the changed value
            // before ending.
            Session session = new Session().Run(Session.Set("nuGPSInteractions", "7"), Session.Click("Exit"));
            Assert.False(session.stoppedByTest);
            Assert.Equal("7", Session.Stored("defaultGPSInteractions"));
        }

        [Fact]
        public void ExitWithAnInvalidValueStaysOnConfigurations()
        {
            Session.Reset();
            bool configurations = false;
            Session session = new Session();
            session.Run(Session.Set("nuGPSInteractions", "abc"), Session.Click("Exit"), session.Answer(DialogResult.OK),
                f => configurations = Session.Find<Panel>(f, "pnlConfig").Visible);
            Assert.Equal(new[] { "GPS attempts: invalid value." }, session.boxes);
            Assert.True(session.stoppedByTest);
            Assert.True(configurations);
        }

        [Fact]
        public void ClosingTheWindowSavesOnceAndEnds()
        {
            Session.Reset();
            // Closing the window goes through the same checks and save, so the typed value is
            // stored.
            Session session = new Session().Run(Session.Set("nuGPSInteractions", "8"), f => f.Close());
            Assert.False(session.stoppedByTest);
            Assert.Equal("8", Session.Stored("defaultGPSInteractions"));

            // A failed check shows once, and the form stays open on Configurations.
            bool configurations = false;
            Session invalid = new Session();
            invalid.Run(Session.Set("nuGPSInteractions", "abc"), f => f.Close(), invalid.Answer(DialogResult.OK),
                f => configurations = Session.Find<Panel>(f, "pnlConfig").Visible);
            Assert.Single(invalid.boxes);
            Assert.True(invalid.stoppedByTest);
            Assert.True(configurations);
        }
    }
}
