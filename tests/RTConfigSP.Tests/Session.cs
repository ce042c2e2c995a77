using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using JVUtils.Forms;
using RTConfigSP;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RTConfigSP.Tests
{
    /// <summary>
    /// Starts the program as a user does, through Program.Main on a thread of its own, and plays
    /// steps on it: one step a tick, each given the window on top (the form, a message box or
    /// the password prompt). When the steps are done the test ends the program itself, unless
    /// the program ended first.
    /// </summary>
    class Session
    {
        public static readonly string appPath = Path.GetDirectoryName(typeof(ConfigSP).Assembly.Location) + Path.DirectorySeparatorChar;

        public readonly List<string> boxes = new List<string>();
        public readonly List<Form> windows = new List<Form>();
        public bool stoppedByTest;
        Queue<Action<Form>> steps;

        public static void Reset(bool accepted = true)
        {
            File.Copy(appPath + "shipped/RTConfig.xml", appPath + "RTConfig.xml", true);
            File.Copy(appPath + "shipped/phone.txt", appPath + "phone.txt", true);
            File.Delete(appPath + "TermsAccepted.txt");
            if (accepted)
            {
                File.WriteAllText(appPath + "TermsAccepted.txt", "test");
            }
        }

        /// <summary>
        /// Sets one setting in the settings file.
        /// </summary>
        public static void Setting(string name, string value)
        {
            XmlDocument settings = new XmlDocument();
            settings.Load(appPath + "RTConfig.xml");
            settings.SelectSingleNode("/configuration/" + name).InnerText = value;
            settings.Save(appPath + "RTConfig.xml");
        }

        /// <summary>
        /// One setting as the settings file holds it.
        /// </summary>
        public static string Stored(string name)
        {
            XmlDocument settings = new XmlDocument();
            settings.Load(appPath + "RTConfig.xml");
            return settings.SelectSingleNode("/configuration/" + name).InnerText;
        }

        public Session Run(params Action<Form>[] steps)
        {
            this.steps = new Queue<Action<Form>>(steps);
            Thread thread = new Thread(() =>
            {
                Next();
                typeof(ConfigSP).Assembly.EntryPoint.Invoke(null, null);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(60000), "the program hangs");
            return this;
        }

        // A new timer for each step, since a timer does not tick again while its own step waits
        // in a modal window.
        void Next()
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 300;
            timer.Tick += (sender, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (top == null)
                {
                    return;
                }
                timer.Stop();
                windows.Add(top);
                if (steps.Count == 0)
                {
                    stoppedByTest = true;
                    Application.ExitThread();
                    return;
                }
                Action<Form> step = steps.Dequeue();
                Next();
                step(top);
            };
            timer.Start();
        }

        public ConfigSP form
        {
            get { return windows.OfType<ConfigSP>().LastOrDefault(); }
        }

        public static Action<Form> Click(params string[] path)
        {
            return f =>
            {
                Menu.MenuItemCollection items = f.Menu.MenuItems;
                MenuItem item = null;
                foreach (string text in path)
                {
                    item = items.Cast<MenuItem>().First(i => i.Text == text);
                    items = item.MenuItems;
                }
                item.PerformClick();
            };
        }

        public static Action<Form> Set(string control, string text)
        {
            return f => Find<Control>(f, control).Text = text;
        }

        /// <summary>
        /// Answers the message box on top, recording its text.
        /// </summary>
        public Action<Form> Answer(DialogResult result)
        {
            return f =>
            {
                boxes.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                f.DialogResult = result;
            };
        }

        public static Action<Form> EnterPassword(string password)
        {
            return f => { ((Password)f).tbPassword.Text = password; ((Password)f).btOK.PerformClick(); };
        }

        public static string Text(Form f, string control)
        {
            return Find<Control>(f, control).Text;
        }

        public static T Find<T>(Form f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true)[0];
        }
    }
}
