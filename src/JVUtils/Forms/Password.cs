using System;
using System.Windows.Forms;

namespace JVUtils.Forms
{
    /// <summary>
    /// Asks for the password. OK with the right one closes with DialogResult.OK; a wrong one shows
    /// invalidPassword and the prompt stays; Cancel closes with DialogResult.Cancel.
    /// </summary>
    public class Password : Form
    {
        public string userPassword = "";
        public string invalidPassword = "";
        public Label lblPassword = new Label();
        public TextBox tbPassword = new TextBox();
        public Button btOK = new Button();
        public Button btCancel = new Button();

        /// <param name="owner">The program whose title the prompt carries.</param>
        /// <param name="fullScreen">True fills the screen, as a phone's dialogs do.</param>
        public Password(Form owner, bool fullScreen)
        {
            Text = owner.Text;
            ClientSize = new System.Drawing.Size(240, 100);
            StartPosition = FormStartPosition.CenterScreen;
            if (fullScreen)
            {
                WindowState = FormWindowState.Maximized;
            }

            lblPassword.Text = "Password:";
            lblPassword.SetBounds(8, 8, 224, 20);
            tbPassword.PasswordChar = '*';
            tbPassword.SetBounds(8, 30, 224, 24);
            btOK.Text = "OK";
            btOK.SetBounds(8, 64, 108, 28);
            btOK.Click += new EventHandler(btOK_Click);
            btCancel.Text = "Cancel";
            btCancel.SetBounds(124, 64, 108, 28);
            btCancel.DialogResult = DialogResult.Cancel;

            Controls.Add(lblPassword);
            Controls.Add(tbPassword);
            Controls.Add(btOK);
            Controls.Add(btCancel);
            AcceptButton = btOK;
            CancelButton = btCancel;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            if (tbPassword.Text == userPassword)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(invalidPassword);
                tbPassword.Text = "";
                tbPassword.Focus();
            }
        }
    }
}
