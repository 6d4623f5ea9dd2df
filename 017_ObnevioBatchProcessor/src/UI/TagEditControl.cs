/*
 * Pairs a check box, which shows a tag's name, image, checked state and tooltip description, with
 * a token control that wraps a comment text box. Focus changes on the control, the check box, the
 * token control and the token control's children are re-raised through the GotFocus and LostFocus
 * delegate fields, carrying the control that changed focus. CheckChanged follows the check box,
 * TagCommentChanged fires when the comment box loses focus, and choosing a token inserts it into
 * the comment text.
 */
using Obnevio.ComponentModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Obnevio.UI;

namespace Obnevio.BatchProcessor.UI
{
    /// <summary>
    /// Display Taglist and Comments that can token intellisenced via a control
    /// </summary>
    public class TagEditControl : UserControl
    {
        /// <summary>
        /// These public delegate fields hide the inherited GotFocus and LostFocus events, which is
        /// why the subscriptions go through base and the handlers invoke these fields directly.
        /// </summary>
        public EventHandler<EventArgs<Control>> GotFocus;
        public EventHandler<EventArgs<Control>> LostFocus;

        private System.ComponentModel.IContainer components;
        private CheckBox uxTag;
        private ToolTip tagToolTip;
        private LfTextBox uxTagComment;
        private ControlWithTokens uxTokenControl;

        public TagEditControl()
        {
            InitializeComponent();
            this.uxTagComment.SelectionLength = 0;
            // Must follow InitializeComponent, since the subscriptions need the child controls it
            // creates.
            SubscribeToFocusEvents();
        }

        private void SubscribeToFocusEvents()
        {
            base.GotFocus += TagEditControl_GotFocus;
            base.LostFocus += TagEditControl_LostFocus;
           
            //add hook to get focus
            this.uxTag.GotFocus += TagEditControl_GotFocus;
            this.uxTag.LostFocus += TagEditControl_LostFocus;
            this.uxTokenControl.GotFocus += TagEditControl_GotFocus;
            this.uxTokenControl.LostFocus += TagEditControl_LostFocus;

            //add subscription to children
            foreach (Control child in this.uxTokenControl.Controls)
            {
                child.GotFocus += TagEditControl_GotFocus;
                child.LostFocus += TagEditControl_LostFocus;
            }
        }

        private void TagEditControl_GotFocus(object sender, EventArgs e)
        {
            // Invokes only when there is a subscriber; sender is cast with as, so a sender that is
            // not a Control yields a null payload.
            if (this.GotFocus != null)
            {
                this.GotFocus(this, new EventArgs<Control>(sender as Control));
            }
        }
        private void TagEditControl_LostFocus(object sender, EventArgs e)
        {
            if (this.LostFocus != null)
            {
                this.LostFocus(this, new EventArgs<Control>(sender as Control));
            }
        }

        /// <summary>
        /// Sets the the focus on the Control with the specified name
        /// </summary>
        /// <param name="componentName"></param>
        public void SetFocus(string componentName)
        {
            // Falls back to the check box for an unknown name, and also when the named child of
            // the token control is disabled or hidden, so a target is always chosen.
            Control control = this.uxTag;
            if (componentName == this.uxTag.Name)
            {
                control = this.uxTag;
            }
            else if (componentName == this.uxTokenControl.Name)
            {
                control = this.uxTokenControl;
            }
            else if (componentName == this.Name)
            {
                control = this;
            }
            else if (this.uxTokenControl.Controls.ContainsKey(componentName))
            {
                control = this.uxTokenControl.Controls[componentName];
                if (!control.Enabled || !control.Visible)
                {
                    control = this.uxTag;
                }
            }

            // Controls implementing ICustomSelectionFocus set their own focus through
            // SetSelectionFocus(false) instead of Focus.
            if (control is ICustomSelectionFocus)
            {
                ((ICustomSelectionFocus)control).SetSelectionFocus(false);
            }
            else
            {
                control.Focus();
            }
        }

        /// <summary>
        /// Represents whether the tag has been checked.
        /// </summary>
        public bool IsChecked
        {
            get { return this.uxTag.Checked; }
            set { this.uxTag.Checked = value; }
        }

        /// <summary>
        /// Event is triggered when this tag is checked.
        /// </summary>
        public event EventHandler CheckChanged;

        private void HandleCheckChanged(object sender, EventArgs e)
        {
            if (this.CheckChanged != null)
            {
                this.CheckChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Controls visibility of the comment box.
        /// </summary>
        public bool CommentVisible
        {
            // Toggles Enabled on the token control, not Visible, so false disables the comment
            // input without hiding it.
            get { return this.uxTokenControl.Enabled; }
            set { this.uxTokenControl.Enabled = value; }
        }

        /// <summary>
        /// Represents the tag's comment.
        /// </summary>
        public string TagComment
        {
            get { return this.uxTagComment.Text; }
            set { this.uxTagComment.Text = value; }
        }

        [CLSCompliant(false)]
        public ControlWithTokens TokenControl { get { return this.uxTokenControl; } }

        /// <summary>
        /// Represents the name of the tag.
        /// </summary>
        public string TagName
        {
            get { return this.uxTag.Text; }
            set { this.uxTag.Text = value; }
        }

        public string TagInvariantName { get; set; }

        /// <summary>
        /// Description of tag that is displayed in a tool tip.
        /// </summary>
        public string Description
        {
            // The description is kept only in the tooltip attached to the check box, so reading it
            // returns whatever the tooltip holds.
            get { return this.tagToolTip.GetToolTip(this.uxTag); }
            set { this.tagToolTip.SetToolTip(this.uxTag, value); }
        }

        /// <summary>
        /// Image of the tag.
        /// </summary>
        public System.Drawing.Image TagImage
        {
            get { return this.uxTag.Image; }
            set { this.uxTag.Image = value; }
        }

        /// <summary>
        /// Event is triggered when Tag comment is changed.
        /// </summary>
        public event EventHandler TagCommentChanged;

        protected virtual void OnTagCommentChanged()
        {
            if (this.TagCommentChanged != null)
            {
                this.TagCommentChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Wired to the comment box's LostFocus, so listeners hear of a comment change once per
        /// focus loss, whether or not the text changed.
        /// </summary>
        private void HandleCommentChanged(object sender, EventArgs e)
        {
            OnTagCommentChanged();
        }

        private void HandleTokenSelected(object sender, StringArgs args)
        {
            // Inserts the chosen token into the comment box, wrapped in the start and end
            // characters taken from resources.
            ControlWithTokens.InsertTokenIntoTextBox(this.uxTagComment, args.StringData, Properties.Resources.TokenStartChar, Properties.Resources.TokenEndChar);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The comment box is added to the token control's Controls and set as its InputControl
        /// here, which lets SubscribeToFocusEvents and token insertion reach it; layout is
        /// suspended while the child controls are configured.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagEditControl));
            this.uxTag = new System.Windows.Forms.CheckBox();
            this.tagToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.uxTagComment = new LfTextBox();
            this.uxTokenControl = new ControlWithTokens();
            this.uxTokenControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxTag
            // 
            resources.ApplyResources(this.uxTag, "uxTag");
            this.uxTag.Image = Properties.Resources.NotImplemented;
            this.uxTag.Name = "uxTag";
            this.uxTag.UseVisualStyleBackColor = true;
            this.uxTag.CheckedChanged += new System.EventHandler(this.HandleCheckChanged);
            // 
            // uxTagComment
            // 
            this.uxTagComment.AllowDrop = true;
            resources.ApplyResources(this.uxTagComment, "uxTagComment");
            this.uxTagComment.Name = "uxTagComment";
            this.uxTagComment.LostFocus += new System.EventHandler(this.HandleCommentChanged);
            // 
            // uxTokenControl
            // 
            resources.ApplyResources(this.uxTokenControl, "uxTokenControl");
            this.uxTokenControl.BackColor = System.Drawing.Color.Transparent;
            this.uxTokenControl.Controls.Add(this.uxTagComment);
            this.uxTokenControl.InputControl = this.uxTagComment;
            this.uxTokenControl.MenuTokenList = ((List<ControlWithTokens.TokenListMenuItem>)(resources.GetObject("uxTokenControl.MenuTokenList")));
            this.uxTokenControl.Name = "uxTokenControl";
            this.uxTokenControl.ShowTokenDialogItem = false;
            this.uxTokenControl.ShowTokenList = true;
            this.uxTokenControl.TokenList = null;
            this.uxTokenControl.TokenSelected += new ControlWithTokens.TokenSelectedHandler(this.HandleTokenSelected);
            // 
            // TagEditControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxTokenControl);
            this.Controls.Add(this.uxTag);
            this.Name = "TagEditControl";
            this.uxTokenControl.ResumeLayout(false);
            this.uxTokenControl.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
