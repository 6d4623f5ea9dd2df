/*
 * Builds a form with one row per Enhancements value: a check box for whether it runs and a number
 * box for its value. Both controls are kept in dictionaries keyed by the enhancement, so the
 * public methods read and write them by key. Callers fill the dialog through EnableProcess and
 * SetProcessValue, show it, then read the results through IsProcessEnabled, GetProcessValue,
 * EnabledProcesses and OcrOnlyProcesses. The OCR-only list is kept apart from the check boxes and
 * is chosen in a second dialog from the enhancements checked at that moment. The Test, Scan Sample
 * and Import Sample buttons only raise events; the handlers produce the images, which are shown
 * through SampleImageFile and SetTestedSampleImageFile.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obnevio.BatchProcessor.UI;

namespace Obnevio.BatchProcessor.Scanning.Basic
{
    /// <summary>
    /// Chooses the image enhancements of basic mode: for each, whether it runs and its value (size,
    /// angle, page number), and which of them run only for OCR (in the ForOcrOnly dialog); a
    /// sample image shows the effect.
    /// </summary>
    public class EnhancementsDialog : Form
    {
        private readonly Dictionary<Enhancements, CheckBox> enabled = new Dictionary<Enhancements, CheckBox>();
        private readonly Dictionary<Enhancements, NumericUpDown> values = new Dictionary<Enhancements, NumericUpDown>();
        /// <summary>
        /// Not readonly because ChooseOcrOnly and the OcrOnlyProcesses setter replace the whole
        /// list.
        /// </summary>
        private List<Enhancements> ocrOnly = new List<Enhancements>();
        private readonly PictureBox sample = new PictureBox { Dock = DockStyle.Right, Width = 220, SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
        private string sampleImageFile;

        public event EventHandler ScanSampleImage;
        public event EventHandler ImportSampleImage;
        public event EventHandler Test;

        public EnhancementsDialog()
        {
            Text = Resources.Command_Enhancements;
            ClientSize = new Size(560, 300);
            StartPosition = FormStartPosition.CenterParent;
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            // With two columns, the table puts each check box in the first column and its number
            // box in the second, which gives one row per enhancement; the dictionaries index these
            // controls for every later lookup.
            foreach (Enhancements enhancement in Enum.GetValues(typeof(Enhancements)))
            {
                CheckBox box = new CheckBox { Text = enhancement.ToString(), AutoSize = true };
                // Minimum stays at its default of 0, so each value lies between 0 and 10000.
                NumericUpDown value = new NumericUpDown { Maximum = 10000, Width = 70 };
                this.enabled[enhancement] = box;
                this.values[enhancement] = value;
                table.Controls.Add(box);
                table.Controls.Add(value);
            }
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.Add(Button("OK", (s, e) => DialogResult = DialogResult.OK));
            buttons.Controls.Add(Button("Cancel", (s, e) => DialogResult = DialogResult.Cancel));
            // These three buttons do no work here; they only notify subscribers, and nothing
            // happens when none are attached.
            buttons.Controls.Add(Button("Test", (s, e) => Raise(Test)));
            buttons.Controls.Add(Button("Scan Sample", (s, e) => Raise(ScanSampleImage)));
            buttons.Controls.Add(Button("Import Sample", (s, e) => Raise(ImportSampleImage)));
            buttons.Controls.Add(Button("For OCR Only", (s, e) => ChooseOcrOnly()));
            Controls.Add(table);
            Controls.Add(this.sample);
            Controls.Add(buttons);
        }

        private static Button Button(string text, EventHandler click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Lets the user check, among the enhancements that run, those that run only for OCR.
        /// </summary>
        private void ChooseOcrOnly()
        {
            using (ForOcrOnly dialog = new ForOcrOnly())
            {
                // Only the enhancements checked now are offered, with the current OCR-only list
                // pre-checked; the list changes only when the user confirms with OK.
                dialog.Items = EnabledProcesses.ConvertAll(e => (object)e).ToArray();
                dialog.CheckedItems = this.ocrOnly.ConvertAll(e => (object)e).ToArray();
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    this.ocrOnly = new List<object>(dialog.CheckedItems).ConvertAll(e => (Enhancements)e);
            }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Changes only the check box; the value stays as it was.
        /// </summary>
        public void EnableProcess(Enhancements enhancement, bool enable)
        {
            this.enabled[enhancement].Checked = enable;
        }

        public void EnableProcess(Enhancements enhancement, bool enable, int value)
        {
            EnableProcess(enhancement, enable);
            SetProcessValue(enhancement, value);
        }

        public void SetProcessValue(Enhancements enhancement, int value)
        {
            // Clamps to the box's range before assigning, since NumericUpDown rejects values
            // outside Minimum and Maximum: 25000 becomes 10000 and -3 becomes 0.
            this.values[enhancement].Value = Math.Max(0, Math.Min(this.values[enhancement].Maximum, value));
        }

        public int GetProcessValue(Enhancements enhancement)
        {
            return (int)this.values[enhancement].Value;
        }

        public bool IsProcessEnabled(Enhancements enhancement)
        {
            return this.enabled[enhancement].Checked;
        }

        public List<Enhancements> EnabledProcesses
        {
            get
            {
                // Builds a new list on every read, so changing the returned list does not touch
                // the dialog.
                List<Enhancements> result = new List<Enhancements>();
                foreach (KeyValuePair<Enhancements, CheckBox> pair in this.enabled)
                {
                    if (pair.Value.Checked)
                        result.Add(pair.Key);
                }
                return result;
            }
        }

        /// <summary>
        /// The enhancements that run only for OCR.
        /// </summary>
        public List<Enhancements> OcrOnlyProcesses
        {
            get { return new List<Enhancements>(this.ocrOnly); }
            // Both accessors copy, so the caller and the dialog never share a list; null is stored
            // as an empty list.
            set { this.ocrOnly = value == null ? new List<Enhancements>() : new List<Enhancements>(value); }
        }

        public string SampleImageFile
        {
            get { return this.sampleImageFile; }
            set
            {
                this.sampleImageFile = value;
                // Setting the sample also shows it, replacing any tested image in the picture box.
                SetTestedSampleImageFile(value);
            }
        }

        /// <summary>
        /// Shows an image (the sample after the enhancements ran).
        /// </summary>
        public void SetTestedSampleImageFile(string file)
        {
            Image old = this.sample.Image;
            // A missing file or an empty name clears the picture. The image is decoded from an
            // in-memory copy of the bytes, so the file itself is not held open by the image.
            this.sample.Image = string.IsNullOrEmpty(file) || !System.IO.File.Exists(file) ? null : Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(file)));
            // The previous image is disposed only after the new one is assigned, so the box never
            // holds a disposed image.
            if (old != null)
                old.Dispose();
        }
    }
}
