/*
 * Runs the configuration form through Session steps and checks what it shows about the SIM cards,
 * the e-mail accounts and the Config GPS item. Each test calls Session.Reset, then passes Run a
 * sequence of steps, each either a Session helper or a lambda that copies control state into
 * locals. The assertions come after Run returns, reading those locals and the saved settings
 * through Session.Stored. The SIM number the form reads comes from phone.txt in Session.appPath,
 * which a step can rewrite between refreshes.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RTConfigSP.Tests
{
    /// <summary>
    /// The SIM Cards page, the e-mail accounts and Config GPS, read from the phone stand-in.
    /// </summary>
    public class PhoneTests
    {
        /// <summary>
        /// The IMSI the form reads from the phone after Session.Reset; fields and saved settings
        /// are compared against it.
        /// </summary>
        const string InsertedSIM = "724051234567890";

        [Fact]
        public void AnEmptySIM1IsFilledFromThePhoneAndApplyStoresIt()
        {
            Session.Reset();
            string shown = null;
            // The empty first slot is filled as the form opens, before any step runs, and Apply is
            // what writes it to the settings file.
            new Session().Run(f => shown = Session.Text(f, "tbIMSI1"), Session.Click("Options", "Apply"));
            Assert.Equal(InsertedSIM, shown);
            Assert.Equal(InsertedSIM, Session.Stored("IMSI1"));
        }

        [Fact]
        public void SIMPageRefreshesClearsAppliesAndCancels()
        {
            Session.Reset();
            Menu mainMenu = null;
            bool slot3Bold = false;
            string[] afterApply = null;
            string[] afterCancel = null;
            // Slot 3 is chosen through the combo box. Its label must turn bold and slot 1's must
            // not. Refresh must fill tbIMSI3, and both Apply and Cancel must return to the
            // Configurations panel with the menu captured at the start. After Clear and Cancel the
            // field stays empty, while the saved IMSI3 keeps the number Apply wrote.
            new Session().Run(
                f => mainMenu = f.Menu,
                Session.Click("Options", "Configurations"),
                Session.Click("Options", "SIM Cards"),
                f => Session.Find<ComboBox>(f, "cbSimSlot").SelectedIndex = 2,
                f => slot3Bold = Session.Find<Label>(f, "lblSIM3").Font.Bold && !Session.Find<Label>(f, "lblSIM1").Font.Bold,
                Session.Click("Options", "Refresh"),
                Session.Click("Options", "Apply"),
                f => afterApply = new[] { (f.Menu == mainMenu).ToString(), Session.Find<Panel>(f, "pnlConfig").Visible.ToString(), Session.Text(f, "tbIMSI3") },
                Session.Click("Options", "SIM Cards"),
                Session.Click("Options", "Clear"),
                Session.Click("Cancel"),
                f => afterCancel = new[] { (f.Menu == mainMenu).ToString(), Session.Find<Panel>(f, "pnlConfig").Visible.ToString(), Session.Text(f, "tbIMSI3") });
            Assert.True(slot3Bold);
            Assert.Equal(new[] { "True", "True", InsertedSIM }, afterApply);
            Assert.Equal(new[] { "True", "True", "" }, afterCancel);
            Assert.Equal(InsertedSIM, Session.Stored("IMSI3"));
        }

        [Fact]
        public void RefreshReadsTheSIMNowInThePhone()
        {
            Session.Reset();
            string changed = null;
            string none = null;
            new Session().Run(
                Session.Click("Options", "SIM Cards"),
                f => File.WriteAllLines(Session.appPath + "phone.txt", new[] { "724059876543210" }),
                Session.Click("Options", "Refresh"),
                f => changed = Session.Text(f, "tbIMSI1"),
                f => File.WriteAllLines(Session.appPath + "phone.txt", new[] { "" }),
                Session.Click("Options", "Refresh"),
                f => none = Session.Text(f, "tbIMSI1"));
            Assert.Equal("724059876543210", changed);
            Assert.Equal("", none);
        }

        [Fact]
        public void AccountListHoldsThePhoneAccountsWithTheStoredOneSelected()
        {
            Session.Reset();
            // The saved name differs in case from the phone's account, so selected index 1 shows
            // that the match ignores case.
            Session.Setting("defaultEMailAccount", "outlook e-mail");
            string[] accounts = null;
            int selected = -1;
            new Session().Run(f =>
            {
                ComboBox list = Session.Find<ComboBox>(f, "cbEMailAccount");
                accounts = list.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                selected = list.SelectedIndex;
            });
            Assert.Equal(new[] { "Personal", "Outlook E-Mail" }, accounts);
            Assert.Equal(1, selected);
        }

        [Fact]
        public void ConfigGPSOpensTheGPSSettings()
        {
            Session.Reset();
            Session session = new Session().Run(Session.Click("Options", "Config GPS"), f => { });
            // The GPS settings open in another window, so the last window Session saw carries its
            // title.
            Assert.Equal("GPS settings", session.windows.Last().Text);
        }
    }
}
