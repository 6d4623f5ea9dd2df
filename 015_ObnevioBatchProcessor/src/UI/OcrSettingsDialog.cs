/*
 * Dialog for OCR settings: an enable checkbox, engine and language lists, a decolumnize option and
 * an accuracy, balance or speed choice. The caller fills the engine list with SetEngines, responds
 * to OcrEngineChanged by reloading languages through SetEngineLanguages, and reads the choices
 * back through the properties. UpdateUI enables or disables the controls by combining the enable
 * checkbox with the two Supports flags. It runs on load, when OCR is toggled, and when ShouldOcr
 * or either flag is set. Help registration is made in OnLoad and undone in Dispose.
 */
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.Project;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obnevio.ComponentModel;

namespace  Obnevio.BatchProcessor.UI
{
  /// <summary>
  /// Summary description for OcrSettingsDialog.
  /// </summary>
  [HelpTopic(Keyword = "ocr_(basic)")]
    public partial class OcrSettingsDialog : Form
    {
        /// <summary>
        /// Both flags start true, so until a caller clears one, the optimization and decolumnize
        /// controls follow only the enable checkbox.
        /// </summary>
        private bool supportsOptimization = true;
        private bool supportsDecolumnize = true;

        public OcrSettingsDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Keeps the images and the icon in synch
            using (Icon ocrSettingsIcon = new Icon(Resources.OcrSettings, 32, 32))
            {
                // ToBitmap produces a new Bitmap, so disposing the Icon at the end of the using
                // block leaves the picture's image intact.
                uxOcrPicture.Image = ocrSettingsIcon.ToBitmap();
            }
        }

        public void SetEngines(object[] engines)
        {
            // Engines are appended, not replaced, so a second call lists each engine again.
            uxEngineCombo.Items.AddRange(engines);
        }

        public void SetEngineLanguages(object[] languages)
        {
            // Languages are replaced wholesale, which suits reloading them after an engine change;
            // the previous language selection is dropped with the old items.
            uxLanguageCombo.Items.Clear();
            uxLanguageCombo.Items.AddRange(languages);
        }

        /// <summary>
        /// Raised when the engine changes, either through the user's selection or through the
        /// SelectedEngine setter.
        /// </summary>
        public event EventHandler OcrEngineChanged;

        public object SelectedEngine
        {
            get
            {
                return uxEngineCombo.SelectedItem;
            }
            set
            {
                // The reference comparison skips the event when the same engine is assigned again.
                if (uxEngineCombo.SelectedItem != value)
                {
                    uxEngineCombo.SelectedItem = value;
                    OnEngineChanged();
                }
            }
        }

        public bool ShouldOcr
        {
            get
            {
                return uxEnableOcr.Checked;
            }
            set
            {
                // UpdateUI is called here as well because assigning the current value raises no
                // CheckedChanged, which would leave the controls' enabled states unsynced.
                uxEnableOcr.Checked = value;
                UpdateUI();
            }
        }

        public bool SupportsDecolumnize
        {
            get
            {
                return supportsDecolumnize;
            }
            set
            {
                supportsDecolumnize = value;
                UpdateUI();
            }
        }

        public bool SupportsOptimization
        {
            get
            {
                return supportsOptimization;
            }
            set
            {
                supportsOptimization = value;
                UpdateUI();
            }
        }

        public bool Decolumnize
        {
            get
            {
                return uxDecolumnize.Checked;
            }
            set
            {
                // When decolumnize is unsupported, the box is forced off whatever value is passed.
                // The getter reads the box itself, so setting Decolumnize true before clearing
                // SupportsDecolumnize leaves it checked (only disabled) and still reported as
                // true.
                if(supportsDecolumnize)
                    uxDecolumnize.Checked = value;
                else
                    uxDecolumnize.Checked = false;
            }
        }

        public OcrOptimization Optimization
        {
            get
            {
                // Balance is the fallback, so the getter returns Balance when no radio button is
                // checked, which is the case before the setter is first used.
                OcrOptimization optimization = OcrOptimization.Balance;
                if (radioAccuracy.Checked)
                    optimization = OcrOptimization.Accuracy;
                else if (radioSpeed.Checked)
                    optimization = OcrOptimization.Speed;
                return optimization;
            }
            set
            {
                // Values other than these three are ignored, and the previous radio selection
                // stays in place.
                switch (value)
                {
                    case OcrOptimization.Accuracy:
                        radioAccuracy.Checked = true;
                        break;
                    case OcrOptimization.Balance:
                        radioBalance.Checked = true;
                        break;
                    case OcrOptimization.Speed:
                        radioSpeed.Checked = true;
                        break;
                }
            }
        }

        public object CurrentLanguage
        {
            get
            {
                return uxLanguageCombo.SelectedItem;
            }
            set
            {
                uxLanguageCombo.SelectedItem = value;
            }
        }

        private void UpdateUI()
        {
            // For example, ShouldOcr true with SupportsOptimization false disables all three radio
            // buttons, while Optimization still reports whichever one is checked.
            bool radios = false;
            if (uxEnableOcr.Checked && supportsOptimization)
                radios = true;

            radioAccuracy.Enabled = radios;
            radioSpeed.Enabled = radios;
            radioBalance.Enabled = radios;

            uxDecolumnize.Enabled = uxEnableOcr.Checked && supportsDecolumnize;

            // The language and engine lists depend only on the enable checkbox, not on either
            // Supports flag.
            uxLanguageCombo.Enabled = uxEnableOcr.Checked;
            uxEngineCombo.Enabled = uxEnableOcr.Checked;
        }

        private void uxEnableOcr_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateUI();
        }

        private void ChangeEngine(object sender, System.EventArgs e)
        {
            OnEngineChanged();
        }

        protected virtual void OnEngineChanged()
        {
            if (OcrEngineChanged != null)
                OcrEngineChanged(this, EventArgs.Empty);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The guard avoids registering twice if the form is loaded again or was already
            // registered.
            if(!LfHelpProvider.IsControlRegistered(this))
                LfHelpProvider.RegisterControl(this);

            // This syncs the enabled states with any values set before the form was shown.
            UpdateUI();
            base.OnLoad(e);
        }

        private void uxHelp_Click(object sender, System.EventArgs e)
        {
            // This uses the same topic as F1 in OnHelpRequested.
            LfHelpProvider.ShowHelp(ScanningUserGuide.PdfMakerProcessBasic);
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            LfHelpProvider.ShowHelp(ScanningUserGuide.PdfMakerProcessBasic);
            hevent.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            LfHelpProvider.UnregisterControl(this);
        }
    }
}
