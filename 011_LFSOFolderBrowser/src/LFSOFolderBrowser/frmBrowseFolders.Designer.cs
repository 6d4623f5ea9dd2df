using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LFSOFolderBrowser
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    internal partial class frmBrowseFolders : System.Windows.Forms.Form
    {
        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TreeView _tvwFolders;

        public virtual System.Windows.Forms.TreeView tvwFolders
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _tvwFolders;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.Windows.Forms.TreeViewCancelEventHandler eventHandler = tvwFolders_BeforeExpand;
                if (_tvwFolders != null)
                {
                    _tvwFolders.BeforeExpand -= eventHandler;
                }

                _tvwFolders = value;
                if (_tvwFolders != null)
                {
                    _tvwFolders.BeforeExpand += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Button _cmdCancel;

        public virtual System.Windows.Forms.Button cmdCancel
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmdCancel;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler eventHandler = cmdCancel_Click;
                if (_cmdCancel != null)
                {
                    _cmdCancel.Click -= eventHandler;
                }

                _cmdCancel = value;
                if (_cmdCancel != null)
                {
                    _cmdCancel.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Button _cmdOK;

        public virtual System.Windows.Forms.Button cmdOK
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmdOK;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler eventHandler = cmdOK_Click;
                if (_cmdOK != null)
                {
                    _cmdOK.Click -= eventHandler;
                }

                _cmdOK = value;
                if (_cmdOK != null)
                {
                    _cmdOK.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Label _Label1;

        public virtual System.Windows.Forms.Label Label1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label1;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBrowseFolders));
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            imlSmallDynamicIcons = new System.Windows.Forms.ImageList(components);
            imlSmallStaticIcons = new System.Windows.Forms.ImageList(components);
            tvwFolders = new System.Windows.Forms.TreeView();
            cmdCancel = new System.Windows.Forms.Button();
            cmdOK = new System.Windows.Forms.Button();
            Label1 = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // imlSmallDynamicIcons
            // 
            imlSmallDynamicIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            imlSmallDynamicIcons.ImageSize = new System.Drawing.Size(16, 16);
            imlSmallDynamicIcons.Tag = "ImageList";
            imlSmallDynamicIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imlSmallStaticIcons
            // 
            imlSmallStaticIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imlSmallStaticIcons.ImageStream");
            imlSmallStaticIcons.TransparentColor = System.Drawing.Color.Transparent;
            imlSmallStaticIcons.Images.SetKeyName(0, ICON_CLOSEDFOLDER);
            imlSmallStaticIcons.Images.SetKeyName(1, "RecordFolder.gif");
            imlSmallStaticIcons.Images.SetKeyName(2, "RecordSeries.gif");
            imlSmallStaticIcons.Images.SetKeyName(3, "Shortcut.bmp");
            imlSmallStaticIcons.Images.SetKeyName(4, "RecordSeriesGreyscale.gif");
            imlSmallStaticIcons.Images.SetKeyName(5, "FolderGreyscale.gif");
            imlSmallStaticIcons.Images.SetKeyName(6, "RecordFolderGreyscale.gif");
            // 
            // tvwFolders
            // 
            tvwFolders.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            tvwFolders.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tvwFolders.Indent = 18;
            tvwFolders.Location = new System.Drawing.Point(10, 36);
            tvwFolders.Name = "tvwFolders";
            tvwFolders.RightToLeftLayout = true;
            tvwFolders.Size = new System.Drawing.Size(475, 297);
            tvwFolders.TabIndex = 0;
            // 
            // cmdCancel
            // 
            cmdCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
            cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmdCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            cmdCancel.Location = new System.Drawing.Point(400, 343);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmdCancel.Size = new System.Drawing.Size(83, 22);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = "Cancel";
            cmdCancel.UseVisualStyleBackColor = false;
            // 
            // cmdOK
            // 
            cmdOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            cmdOK.BackColor = System.Drawing.SystemColors.Control;
            cmdOK.Cursor = System.Windows.Forms.Cursors.Default;
            cmdOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmdOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            cmdOK.ForeColor = System.Drawing.SystemColors.ControlText;
            cmdOK.Location = new System.Drawing.Point(309, 343);
            cmdOK.Name = "cmdOK";
            cmdOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmdOK.Size = new System.Drawing.Size(83, 22);
            cmdOK.TabIndex = 1;
            cmdOK.Text = "OK";
            cmdOK.UseVisualStyleBackColor = false;
            // 
            // Label1
            // 
            Label1.BackColor = System.Drawing.SystemColors.Control;
            Label1.Cursor = System.Windows.Forms.Cursors.Default;
            Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            Label1.Location = new System.Drawing.Point(10, 11);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(326, 22);
            Label1.TabIndex = 3;
            Label1.Text = "Browse Folders";
            // 
            // frmBrowseFolders
            // 
            AcceptButton = cmdOK;
            AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
            CancelButton = cmdCancel;
            ClientSize = new System.Drawing.Size(497, 380);
            Controls.Add(tvwFolders);
            Controls.Add(cmdCancel);
            Controls.Add(cmdOK);
            Controls.Add(Label1);
            Cursor = System.Windows.Forms.Cursors.Default;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Location = new System.Drawing.Point(319, 211);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(220, 160);
            Name = "frmBrowseFolders";
            RightToLeftLayout = true;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Browse For Folder";
            ResumeLayout(false);
        }

        private System.Windows.Forms.ToolTip _ToolTip1;

        protected virtual System.Windows.Forms.ToolTip ToolTip1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _ToolTip1;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolTip1 = value;
            }
        }

        private System.Windows.Forms.ImageList _imlSmallDynamicIcons;

        protected virtual System.Windows.Forms.ImageList imlSmallDynamicIcons
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _imlSmallDynamicIcons;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _imlSmallDynamicIcons = value;
            }
        }

        private System.Windows.Forms.ImageList _imlSmallStaticIcons;

        protected virtual System.Windows.Forms.ImageList imlSmallStaticIcons
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _imlSmallStaticIcons;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _imlSmallStaticIcons = value;
            }
        }
    }
}
