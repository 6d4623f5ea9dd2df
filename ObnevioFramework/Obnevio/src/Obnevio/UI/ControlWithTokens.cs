using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obnevio.BatchProcessor;

namespace Obnevio.UI
{
    /// <summary>
    /// Hosts an input control with a button beside it that drops down the tokens the input may
    /// contain; choosing one raises TokenSelected with the token's name.
    /// </summary>
    public class ControlWithTokens : UserControl
    {
        /// <summary>
        /// A fixed entry of the token menu: the text shown and the token inserted.
        /// </summary>
        [Serializable]
        public class TokenListMenuItem
        {
            public string Text { get; set; }
            public string Token { get; set; }
        }

        public delegate void TokenSelectedHandler(object sender, StringArgs args);

        public event TokenSelectedHandler TokenSelected;

        private readonly Button tokenButton = new Button();
        private readonly ContextMenuStrip tokenMenu = new ContextMenuStrip();
        private Control inputControl;

        public ControlWithTokens()
        {
            this.tokenButton.Text = "%";
            this.tokenButton.Width = 24;
            this.tokenButton.Dock = DockStyle.Right;
            this.tokenButton.Click += (sender, e) => ShowTokenMenu();
            Controls.Add(this.tokenButton);
            ShowTokenList = true;
        }

        public Control InputControl
        {
            get { return this.inputControl; }
            set
            {
                this.inputControl = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    value.BringToFront();
                }
            }
        }

        public List<TokenListMenuItem> MenuTokenList { get; set; }

        public IList<Token> TokenList { get; set; }

        public bool ShowTokenList
        {
            get { return this.tokenButton.Visible; }
            set { this.tokenButton.Visible = value; }
        }

        public bool ShowTokenDialogItem { get; set; }

        private void ShowTokenMenu()
        {
            this.tokenMenu.Items.Clear();
            if (MenuTokenList != null)
            {
                foreach (TokenListMenuItem item in MenuTokenList)
                    AddMenuItem(item.Text, item.Token);
            }
            if (TokenList != null)
            {
                foreach (Token token in TokenList)
                    AddMenuItem(token.Description, token.Name);
            }
            this.tokenMenu.Show(this.tokenButton, new Point(0, this.tokenButton.Height));
        }

        private void AddMenuItem(string text, string token)
        {
            this.tokenMenu.Items.Add(text, null, (sender, e) =>
            {
                if (TokenSelected != null)
                    TokenSelected(this, new StringArgs(token));
            });
        }

        /// <summary>
        /// Writes the token, wrapped in the start and end characters, over the text box's selection.
        /// </summary>
        public static void InsertTokenIntoTextBox(TextBoxBase textBox, string token, string startChar, string endChar)
        {
            textBox.SelectedText = startChar + token + endChar;
            textBox.Focus();
        }
    }
}
