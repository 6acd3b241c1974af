/*
 * Edits one device's stream and low-tide settings in a dialog, then writes them into that device's
 * entry in the settings XML file. The caller passes the current values through receiveData, which
 * must run before the form loads: Preferences_Load indexes the port lists, and the initially empty
 * lists would throw. Load builds four ColorComboBox controls and fills every field, and the change
 * handlers copy each edit into portColours, portNames, threshold and notifier. Save hands those
 * values to XMLUpdate, which finds the entry by serial number, rewrites it, saves the file and
 * closes the form; Cancel closes without touching the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.IO;

namespace E1UCApp
{
    /// <summary>
    /// Dialog that edits one device's port names, port colours, threshold and notifier flag, and
    /// writes them back to that device's entry in applicationsettings.xml on Save.
    /// </summary>
    public class Preferences : Form
    {
        private Button btnSave;
        private Button btnCancel;
        private GroupBox gbPreferences;
        private TextBox tbPort4Name;
        private TextBox tbPort3Name;
        private TextBox tbPort2Name;
        private TextBox tbPort1Name;
        private Label lblPort4;
        private Label lblPort3;
        private Label lblPort2;
        private Label lblPort1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblName;
        private Label lblColour;
        private GroupBox gbLowtide;
        private CheckBox cbNotifications;
        private TextBox tbThreshold;
        private Label label2;
        private Label label1;

        /// <summary>
        /// serialNumber picks which file entry Save rewrites. threshold and notifier are value
        /// copies, unlike the port lists, so edits to them stay inside the dialog until Save writes
        /// them.
        /// </summary>
        private String serialNumber;
        private int threshold;
        private bool notifier;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Enter clicks btnSave because it is the AcceptButton, and Escape clicks btnCancel because
        /// it is the CancelButton. The third column of tableLayoutPanel1 is left empty here so that
        /// Preferences_Load can fill it with the colour combos. The Load handler wired at the end
        /// is what starts that preload.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbPreferences = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tbPort4Name = new System.Windows.Forms.TextBox();
            this.lblPort4 = new System.Windows.Forms.Label();
            this.tbPort3Name = new System.Windows.Forms.TextBox();
            this.lblPort3 = new System.Windows.Forms.Label();
            this.tbPort2Name = new System.Windows.Forms.TextBox();
            this.lblPort2 = new System.Windows.Forms.Label();
            this.tbPort1Name = new System.Windows.Forms.TextBox();
            this.lblPort1 = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblColour = new System.Windows.Forms.Label();
            this.gbLowtide = new System.Windows.Forms.GroupBox();
            this.cbNotifications = new System.Windows.Forms.CheckBox();
            this.tbThreshold = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gbPreferences.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbLowtide.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(93, 235);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(206, 235);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbPreferences
            // 
            this.gbPreferences.BackColor = System.Drawing.Color.White;
            this.gbPreferences.Controls.Add(this.tableLayoutPanel1);
            this.gbPreferences.Location = new System.Drawing.Point(13, 13);
            this.gbPreferences.Name = "gbPreferences";
            this.gbPreferences.Size = new System.Drawing.Size(359, 145);
            this.gbPreferences.TabIndex = 2;
            this.gbPreferences.TabStop = false;
            this.gbPreferences.Text = "Stream Settings";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.58929F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 67.41071F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 201F));
            this.tableLayoutPanel1.Controls.Add(this.tbPort4Name, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblPort4, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tbPort3Name, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblPort3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tbPort2Name, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblPort2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tbPort1Name, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblPort1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblColour, 2, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 19);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 41.30435F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 58.69565F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(347, 116);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // tbPort4Name
            // 
            this.tbPort4Name.Location = new System.Drawing.Point(50, 94);
            this.tbPort4Name.Name = "tbPort4Name";
            this.tbPort4Name.Size = new System.Drawing.Size(92, 20);
            this.tbPort4Name.TabIndex = 7;
            // 
            // lblPort4
            // 
            this.lblPort4.AutoSize = true;
            this.lblPort4.Location = new System.Drawing.Point(3, 91);
            this.lblPort4.Name = "lblPort4";
            this.lblPort4.Size = new System.Drawing.Size(35, 13);
            this.lblPort4.TabIndex = 3;
            this.lblPort4.Text = "Port4:";
            // 
            // tbPort3Name
            // 
            this.tbPort3Name.Location = new System.Drawing.Point(50, 71);
            this.tbPort3Name.Name = "tbPort3Name";
            this.tbPort3Name.Size = new System.Drawing.Size(92, 20);
            this.tbPort3Name.TabIndex = 6;
            // 
            // lblPort3
            // 
            this.lblPort3.AutoSize = true;
            this.lblPort3.Location = new System.Drawing.Point(3, 68);
            this.lblPort3.Name = "lblPort3";
            this.lblPort3.Size = new System.Drawing.Size(35, 13);
            this.lblPort3.TabIndex = 2;
            this.lblPort3.Text = "Port3:";
            // 
            // tbPort2Name
            // 
            this.tbPort2Name.Location = new System.Drawing.Point(50, 46);
            this.tbPort2Name.Name = "tbPort2Name";
            this.tbPort2Name.Size = new System.Drawing.Size(92, 20);
            this.tbPort2Name.TabIndex = 5;
            // 
            // lblPort2
            // 
            this.lblPort2.AutoSize = true;
            this.lblPort2.Location = new System.Drawing.Point(3, 43);
            this.lblPort2.Name = "lblPort2";
            this.lblPort2.Size = new System.Drawing.Size(35, 13);
            this.lblPort2.TabIndex = 1;
            this.lblPort2.Text = "Port2:";
            // 
            // tbPort1Name
            // 
            this.tbPort1Name.Location = new System.Drawing.Point(50, 21);
            this.tbPort1Name.Name = "tbPort1Name";
            this.tbPort1Name.Size = new System.Drawing.Size(92, 20);
            this.tbPort1Name.TabIndex = 4;
            // 
            // lblPort1
            // 
            this.lblPort1.AutoSize = true;
            this.lblPort1.Location = new System.Drawing.Point(3, 18);
            this.lblPort1.Name = "lblPort1";
            this.lblPort1.Size = new System.Drawing.Size(35, 13);
            this.lblPort1.TabIndex = 0;
            this.lblPort1.Text = "Port1:";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(50, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(38, 13);
            this.lblName.TabIndex = 8;
            this.lblName.Text = "Name:";
            // 
            // lblColour
            // 
            this.lblColour.AutoSize = true;
            this.lblColour.Location = new System.Drawing.Point(148, 0);
            this.lblColour.Name = "lblColour";
            this.lblColour.Size = new System.Drawing.Size(40, 13);
            this.lblColour.TabIndex = 9;
            this.lblColour.Text = "Colour:";
            // 
            // gbLowtide
            // 
            this.gbLowtide.BackColor = System.Drawing.Color.White;
            this.gbLowtide.Controls.Add(this.cbNotifications);
            this.gbLowtide.Controls.Add(this.tbThreshold);
            this.gbLowtide.Controls.Add(this.label2);
            this.gbLowtide.Controls.Add(this.label1);
            this.gbLowtide.Location = new System.Drawing.Point(13, 174);
            this.gbLowtide.Name = "gbLowtide";
            this.gbLowtide.Size = new System.Drawing.Size(359, 55);
            this.gbLowtide.TabIndex = 3;
            this.gbLowtide.TabStop = false;
            this.gbLowtide.Text = "Low Tide Settings";
            // 
            // cbNotifications
            // 
            this.cbNotifications.AutoSize = true;
            this.cbNotifications.Location = new System.Drawing.Point(193, 22);
            this.cbNotifications.Name = "cbNotifications";
            this.cbNotifications.Size = new System.Drawing.Size(123, 17);
            this.cbNotifications.TabIndex = 3;
            this.cbNotifications.Text = "Pop Up Notifications";
            this.cbNotifications.UseVisualStyleBackColor = true;
            this.cbNotifications.CheckedChanged += new System.EventHandler(this.cbNotifications_CheckedChanged);
            // 
            // tbThreshold
            // 
            this.tbThreshold.Location = new System.Drawing.Point(96, 20);
            this.tbThreshold.Name = "tbThreshold";
            this.tbThreshold.Size = new System.Drawing.Size(41, 20);
            this.tbThreshold.TabIndex = 2;
            this.tbThreshold.TextChanged += new System.EventHandler(this.tbThreshold_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(140, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "%";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(33, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Threshold:";
            // 
            // Preferences
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightBlue;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 270);
            this.Controls.Add(this.gbLowtide);
            this.Controls.Add(this.gbPreferences);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Name = "Preferences";
            this.Text = "Preferences";
            this.Load += new System.EventHandler(this.Preferences_Load);
            this.gbPreferences.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gbLowtide.ResumeLayout(false);
            this.gbLowtide.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components = null;
        /// <summary>
        /// These start empty; receiveData replaces the two lists, and Preferences_Load fills
        /// cbColor with one combo per port.
        /// </summary>
        private List<Color> portColours = new List<Color>();
        private List<String> portNames = new List<String>();
        private List<ColorComboBox> cbColor = new List<ColorComboBox>();
        /// <summary>
        /// The constructor sets the log's folder and file name, and XMLUpdate records its start and
        /// success through it.
        /// </summary>
        private FileLog myLog = new FileLog();

        public Preferences()
        {
            InitializeComponent();
            // The log goes in a Log folder next to the assembly, the same folder XMLUpdate reads
            // the settings file from.
            myLog.FileLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Log";
            myLog.FileName = "eventLog.txt";
        }

        // Receive the current settings.
        public void receiveData(List<Color> colours, List<String> names, String serialnumber, int thresh, bool notify)
        {
            // The lists are kept by reference, so each colour or name edit reaches the caller's
            // lists as soon as it is made, whether the dialog is later saved or cancelled.
            portColours = colours;
            portNames = names;
            serialNumber = serialnumber;
            threshold = thresh;
            notifier = notify;
        }

        // Setup the active ports and preload the current settings.
        private void Preferences_Load(object sender, EventArgs e)
        {
            // Expects at least four entries in both lists; fewer throws
            // ArgumentOutOfRangeException. Each combo goes in column 2, rows 1 to 4, beside its
            // port's name box, and its position p is the port index the handler relies on.
            for (int p = 0; p < 4; p++)
            {
                cbColor.Add(new ColorComboBox());
                tableLayoutPanel1.Controls.Add(cbColor[p], 2, p + 1);
                // The handler is attached before the colour is set so the preload runs through it.
                // A colour not in the preset list selects nothing, raises no event, and leaves
                // portColours[p] as received.
                cbColor[p].SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
                cbColor[p].Color = portColours[p];
            }

            // All four boxes share one handler, which tells them apart by sender.
            tbPort1Name.TextChanged += new EventHandler(Textbox_TextChanged);
            tbPort2Name.TextChanged += new EventHandler(Textbox_TextChanged);
            tbPort3Name.TextChanged += new EventHandler(Textbox_TextChanged);
            tbPort4Name.TextChanged += new EventHandler(Textbox_TextChanged);

            // The handlers are already attached, so these assignments write the same names back
            // into portNames.
            tbPort1Name.Text = portNames[0];
            tbPort2Name.Text = portNames[1];
            tbPort3Name.Text = portNames[2];
            tbPort4Name.Text = portNames[3];

            // This raises tbThreshold_TextChanged, so a received value outside 0 to 100 shows the
            // range message on load and keeps the received threshold.
            tbThreshold.Text = threshold.ToString();

            // Checked raises cbNotifications_CheckedChanged only when the value actually changes;
            // in both cases notifier ends up equal to the received flag.
            if( notifier ) cbNotifications.Checked = true;
            else cbNotifications.Checked = false;
        }

        // Update the Stream Settings based on the seleection in the dropdown lists.
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Matching the sender gives the port index, because cbColor holds the combos in port
            // order.
            for (int p = 0; p < cbColor.Count; p++)
            {
                // Control does not override Equals, so this compares references, and only the
                // combo that raised the event matches.
                if (sender.Equals(cbColor[p]))
                {
                    // This reads through the Color getter, which gives Black if the combo has no
                    // selection.
                    portColours[p] = cbColor[p].Color;
                }
            }
        }
        // Update the Stream Settings based on the changes to the text fields.
        private void Textbox_TextChanged(object sender, EventArgs e)
        {
            // An event from any other sender changes nothing.
            if (sender.Equals(tbPort1Name))
            {
                portNames[0] = tbPort1Name.Text;
            }
            else if (sender.Equals(tbPort2Name))
            {
                portNames[1] = tbPort2Name.Text;
            }
            else if (sender.Equals(tbPort3Name))
            {
                portNames[2] = tbPort3Name.Text;
            }
            else if (sender.Equals(tbPort4Name))
            {
                portNames[3] = tbPort4Name.Text;
            }
        }
        // Calls XMLUpdate to Update changes, then closes the Preferences form.
        private void btnSave_Click(object sender, EventArgs e)
        {
            // If the update throws, Close is never reached and the dialog stays open.
            XMLUpdate();
            Close();
        }
        //Update the Applicationsettings.xml file with the application settings.
        private void XMLUpdate()
        {
            // This is set when an entry's serial matches, so the Colours, PortNames and Lowtide
            // sections after it in that entry are rewritten; sections seen before any match are
            // skipped.
            bool overwrite = false;
            XmlDocument xdoc = new XmlDocument();
            // With no resolver, loading fetches no external DTDs or entities.
            xdoc.XmlResolver = null;
            // The start message is logged before Load, so a failed load leaves this entry without
            // a matching Success entry.
            myLog.RecordMessage("Updating XML File", Log.MessageType.Informational);

            // The file sits in Log beside the executing assembly; Load throws if it is missing or not
            // well-formed.
            xdoc.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Log\\applicationsettings.xml");
            XmlNode root = xdoc.DocumentElement;
            // Expected shape is root, then one element per device holding SerialNumber, Colours,
            // PortNames and Lowtide, in that order.
            foreach (XmlNode child in root.ChildNodes)
            {
                // Sections are matched by element name, and any other element is passed over.
                foreach (XmlNode grandchild in child.ChildNodes)
                {
                    if (grandchild.Name == "SerialNumber")
                    {
                        // Remove(15) keeps the first 15 characters of the whole entry's text.
                        // These equal the serial only when SerialNumber comes first and is 15
                        // characters long, and an entry with under 15 characters of text throws.
                        if (child.InnerText.Remove(15).Equals(serialNumber))
                        {
                            overwrite = true;
                        }
                    }
                    else if (grandchild.Name == "Colours")
                    {
                        if (overwrite)
                        {
                            // A foreach over an XmlNode walks its child nodes. Ports are matched
                            // by name, so their order does not matter, and a missing port element
                            // is simply not written.
                            foreach (XmlNode gg in grandchild)
                            {
                                if (gg.Name == "Port1")
                                {
                                    // Stored as a signed ARGB integer, e.g. Color.Red becomes
                                    // "-65536".
                                    gg.InnerText = portColours[0].ToArgb().ToString();
                                }
                                else if (gg.Name == "Port2")
                                {
                                    gg.InnerText = portColours[1].ToArgb().ToString();
                                }
                                else if (gg.Name == "Port3")
                                {
                                    gg.InnerText = portColours[2].ToArgb().ToString();
                                }
                                else if (gg.Name == "Port4")
                                {
                                    gg.InnerText = portColours[3].ToArgb().ToString();
                                }
                            }
                        }
                    }
                    else if (grandchild.Name == "PortNames")
                    {
                        if (overwrite)
                        {
                            foreach (XmlNode gg in grandchild)
                            {
                                if (gg.Name == "Port1")
                                {
                                    // Names are stored as plain text; setting InnerText escapes
                                    // characters such as & and < so the file stays well-formed.
                                    gg.InnerText = portNames[0];
                                }
                                else if (gg.Name == "Port2")
                                {
                                    gg.InnerText = portNames[1];
                                }
                                else if (gg.Name == "Port3")
                                {
                                    gg.InnerText = portNames[2];
                                }
                                else if (gg.Name == "Port4")
                                {
                                    gg.InnerText = portNames[3];
                                }
                            }
                        }
                    }
                    else if (grandchild.Name == "Lowtide")
                    {
                        if (overwrite)
                        {
                            foreach (XmlNode gg in grandchild)
                            {
                                if (gg.Name == "Threshold")
                                {
                                    // This is the last value accepted in the 0 to 100 range, which
                                    // may differ from what the box currently shows.
                                    gg.InnerText = threshold.ToString();
                                }
                                else if (gg.Name == "Notifier")
                                {
                                    // Written as "True" or "False".
                                    gg.InnerText = notifier.ToString();
                                    // Notifier ends the matched entry. An entry without it leaves
                                    // overwrite set, so the Colours, PortNames and Lowtide of the
                                    // following entries are overwritten too.
                                    overwrite = false;
                                }
                            }
                        }
                    }
                }
            }
            // The file is saved to the same path it was loaded from; if no entry matched, it is
            // written back with no values changed.
            xdoc.Save(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Log\\applicationsettings.xml");
            myLog.RecordMessage("Success", Log.MessageType.Informational);
        }
        // Close the Preferences form.
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only the form closes here and the file is not touched; Escape also reaches this
            // handler through CancelButton.
            Close();
        }
        // Update the threshold based on the contents of the text field.
        private void tbThreshold_TextChanged(object sender, EventArgs e)
        {
            // Text that does not parse as an int, including an empty box, keeps the threshold.
            int newthreshold = 0;
            try
            {
                // Convert.ToInt32 throws both for non-numeric text and for numbers outside int
                // range, such as "99999999999", and both cases are caught above.
                newthreshold = Convert.ToInt32(tbThreshold.Text);
            }
            catch { return; };
            // Runs on every keystroke: typing "150" accepts 1 and 15, then shows the message at
            // 150 and keeps 15.
            if (newthreshold >= 0 && newthreshold <= 100)
            {
                threshold = newthreshold;
            }
            else
            {
                // The box keeps the out-of-range text after the message, so what it shows and the
                // threshold that Save writes can differ until the text is edited again.
                MessageBox.Show("Threshold must be between 0 and 100");
            }
            
        }

        private void cbNotifications_CheckedChanged(object sender, EventArgs e)
        {
            // This mirrors the box into notifier, which XMLUpdate writes into the Notifier element
            // on Save.
            if( cbNotifications.Checked ) notifier = true;
            else notifier = false;
        }
    }
}
