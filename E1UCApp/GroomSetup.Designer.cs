using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using E1UC_DLL;

namespace E1UCApp
{
    /************************************************************
    project: Grooming Setup Form Designer
    
    notes: This is the grooming set up form designer.
    ************************************************************/
    partial class GroomSetup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tlpGroomSetupOutput;
        private GroupBox groupBox1;
        private TableLayoutPanel tlpGroomSetup1;
        private TableLayoutPanel tlpGroomSetup2;
        private TableLayoutPanel tlpGroomSetup3;
        private TableLayoutPanel tlpGroomSetup4;
        private GroupBox groupBox2;
        private Button btnApply;
        private Button btnCancel;
        private GroupBox gbEmptyTS;
        private PictureBox pbEmptyTS;
        private GroupBox gbSettings;
        private TextBox tbEmptyDefaultByte;
        private Label lblEmptyDefaultByte;
        private Label lblPort4Name;
        private Label lblPort3name;
        private Label lblPort2name;
        private Label lblPort1name;
        private Label label1;
        private Label label2;
        private TextBox tbCurrentSettings;
        private Button btnLoad;
        private Button btnSave;
        private Button btnDefault;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpGroomSetupOutput = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tlpGroomSetup1 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGroomSetup2 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGroomSetup3 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGroomSetup4 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblPort4Name = new System.Windows.Forms.Label();
            this.lblPort3name = new System.Windows.Forms.Label();
            this.lblPort2name = new System.Windows.Forms.Label();
            this.lblPort1name = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbEmptyTS = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pbEmptyTS = new System.Windows.Forms.PictureBox();
            this.lblEmptyDefaultByte = new System.Windows.Forms.Label();
            this.tbEmptyDefaultByte = new System.Windows.Forms.TextBox();
            this.gbSettings = new System.Windows.Forms.GroupBox();
            this.btnDefault = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbCurrentSettings = new System.Windows.Forms.TextBox();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbEmptyTS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbEmptyTS)).BeginInit();
            this.gbSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpGroomSetupOutput
            // 
            this.tlpGroomSetupOutput.BackColor = System.Drawing.Color.LightGray;
            this.tlpGroomSetupOutput.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpGroomSetupOutput.ColumnCount = 4;
            this.tlpGroomSetupOutput.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpGroomSetupOutput.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpGroomSetupOutput.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpGroomSetupOutput.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tlpGroomSetupOutput.Location = new System.Drawing.Point(6, 19);
            this.tlpGroomSetupOutput.Name = "tlpGroomSetupOutput";
            this.tlpGroomSetupOutput.RowCount = 16;
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpGroomSetupOutput.Size = new System.Drawing.Size(145, 503);
            this.tlpGroomSetupOutput.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.White;
            this.groupBox1.Controls.Add(this.tlpGroomSetupOutput);
            this.groupBox1.Location = new System.Drawing.Point(584, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(158, 533);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Output Frame";
            // 
            // tlpGroomSetup1
            // 
            this.tlpGroomSetup1.BackColor = System.Drawing.Color.LightGray;
            this.tlpGroomSetup1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpGroomSetup1.ColumnCount = 16;
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tlpGroomSetup1.Location = new System.Drawing.Point(9, 27);
            this.tlpGroomSetup1.Name = "tlpGroomSetup1";
            this.tlpGroomSetup1.RowCount = 4;
            this.tlpGroomSetup1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tlpGroomSetup1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpGroomSetup1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpGroomSetup1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tlpGroomSetup1.Size = new System.Drawing.Size(547, 92);
            this.tlpGroomSetup1.TabIndex = 3;
            // 
            // tlpGroomSetup2
            // 
            this.tlpGroomSetup2.BackColor = System.Drawing.Color.LightGray;
            this.tlpGroomSetup2.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpGroomSetup2.ColumnCount = 16;
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tlpGroomSetup2.Location = new System.Drawing.Point(9, 133);
            this.tlpGroomSetup2.Name = "tlpGroomSetup2";
            this.tlpGroomSetup2.RowCount = 4;
            this.tlpGroomSetup2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tlpGroomSetup2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpGroomSetup2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpGroomSetup2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tlpGroomSetup2.Size = new System.Drawing.Size(547, 92);
            this.tlpGroomSetup2.TabIndex = 4;
            // 
            // tlpGroomSetup3
            // 
            this.tlpGroomSetup3.BackColor = System.Drawing.Color.LightGray;
            this.tlpGroomSetup3.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpGroomSetup3.ColumnCount = 16;
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tlpGroomSetup3.Location = new System.Drawing.Point(9, 240);
            this.tlpGroomSetup3.Name = "tlpGroomSetup3";
            this.tlpGroomSetup3.RowCount = 4;
            this.tlpGroomSetup3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tlpGroomSetup3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpGroomSetup3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpGroomSetup3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tlpGroomSetup3.Size = new System.Drawing.Size(547, 92);
            this.tlpGroomSetup3.TabIndex = 5;
            // 
            // tlpGroomSetup4
            // 
            this.tlpGroomSetup4.BackColor = System.Drawing.Color.LightGray;
            this.tlpGroomSetup4.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpGroomSetup4.ColumnCount = 16;
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGroomSetup4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tlpGroomSetup4.Location = new System.Drawing.Point(9, 347);
            this.tlpGroomSetup4.Name = "tlpGroomSetup4";
            this.tlpGroomSetup4.RowCount = 4;
            this.tlpGroomSetup4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tlpGroomSetup4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpGroomSetup4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpGroomSetup4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tlpGroomSetup4.Size = new System.Drawing.Size(547, 92);
            this.tlpGroomSetup4.TabIndex = 6;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.White;
            this.groupBox2.Controls.Add(this.lblPort4Name);
            this.groupBox2.Controls.Add(this.lblPort3name);
            this.groupBox2.Controls.Add(this.lblPort2name);
            this.groupBox2.Controls.Add(this.lblPort1name);
            this.groupBox2.Controls.Add(this.tlpGroomSetup4);
            this.groupBox2.Controls.Add(this.tlpGroomSetup3);
            this.groupBox2.Controls.Add(this.tlpGroomSetup2);
            this.groupBox2.Controls.Add(this.tlpGroomSetup1);
            this.groupBox2.Location = new System.Drawing.Point(8, 11);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(570, 449);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Input Frames";
            // 
            // lblPort4Name
            // 
            this.lblPort4Name.AutoSize = true;
            this.lblPort4Name.Location = new System.Drawing.Point(10, 333);
            this.lblPort4Name.Name = "lblPort4Name";
            this.lblPort4Name.Size = new System.Drawing.Size(35, 13);
            this.lblPort4Name.TabIndex = 9;
            this.lblPort4Name.Text = "label1";
            // 
            // lblPort3name
            // 
            this.lblPort3name.AutoSize = true;
            this.lblPort3name.Location = new System.Drawing.Point(9, 226);
            this.lblPort3name.Name = "lblPort3name";
            this.lblPort3name.Size = new System.Drawing.Size(35, 13);
            this.lblPort3name.TabIndex = 8;
            this.lblPort3name.Text = "label1";
            // 
            // lblPort2name
            // 
            this.lblPort2name.AutoSize = true;
            this.lblPort2name.Location = new System.Drawing.Point(8, 118);
            this.lblPort2name.Name = "lblPort2name";
            this.lblPort2name.Size = new System.Drawing.Size(35, 13);
            this.lblPort2name.TabIndex = 8;
            this.lblPort2name.Text = "label1";
            // 
            // lblPort1name
            // 
            this.lblPort1name.AutoSize = true;
            this.lblPort1name.Location = new System.Drawing.Point(10, 12);
            this.lblPort1name.Name = "lblPort1name";
            this.lblPort1name.Size = new System.Drawing.Size(35, 13);
            this.lblPort1name.TabIndex = 7;
            this.lblPort1name.Text = "label1";
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(21, 484);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 6;
            this.btnApply.Text = "Apply Settings";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(21, 515);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbEmptyTS
            // 
            this.gbEmptyTS.BackColor = System.Drawing.Color.White;
            this.gbEmptyTS.Controls.Add(this.label1);
            this.gbEmptyTS.Controls.Add(this.pbEmptyTS);
            this.gbEmptyTS.Controls.Add(this.lblEmptyDefaultByte);
            this.gbEmptyTS.Controls.Add(this.tbEmptyDefaultByte);
            this.gbEmptyTS.Location = new System.Drawing.Point(423, 466);
            this.gbEmptyTS.Name = "gbEmptyTS";
            this.gbEmptyTS.Size = new System.Drawing.Size(155, 82);
            this.gbEmptyTS.TabIndex = 9;
            this.gbEmptyTS.TabStop = false;
            this.gbEmptyTS.Text = "Empty TS";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(41, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "TS to drag:";
            // 
            // pbEmptyTS
            // 
            this.pbEmptyTS.BackColor = System.Drawing.Color.LightGray;
            this.pbEmptyTS.Location = new System.Drawing.Point(104, 11);
            this.pbEmptyTS.Name = "pbEmptyTS";
            this.pbEmptyTS.Size = new System.Drawing.Size(31, 30);
            this.pbEmptyTS.TabIndex = 0;
            this.pbEmptyTS.TabStop = false;
            // 
            // lblEmptyDefaultByte
            // 
            this.lblEmptyDefaultByte.AutoSize = true;
            this.lblEmptyDefaultByte.Location = new System.Drawing.Point(-2, 54);
            this.lblEmptyDefaultByte.Name = "lblEmptyDefaultByte";
            this.lblEmptyDefaultByte.Size = new System.Drawing.Size(117, 13);
            this.lblEmptyDefaultByte.TabIndex = 0;
            this.lblEmptyDefaultByte.Text = "Empty Default Byte (0x)";
            // 
            // tbEmptyDefaultByte
            // 
            this.tbEmptyDefaultByte.Location = new System.Drawing.Point(116, 52);
            this.tbEmptyDefaultByte.MaxLength = 2;
            this.tbEmptyDefaultByte.Name = "tbEmptyDefaultByte";
            this.tbEmptyDefaultByte.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbEmptyDefaultByte.Size = new System.Drawing.Size(36, 20);
            this.tbEmptyDefaultByte.TabIndex = 1;
            this.tbEmptyDefaultByte.TextChanged += new System.EventHandler(this.tbEmptyDefaultByte_TextChanged);
            // 
            // gbSettings
            // 
            this.gbSettings.BackColor = System.Drawing.Color.White;
            this.gbSettings.Controls.Add(this.btnDefault);
            this.gbSettings.Controls.Add(this.label2);
            this.gbSettings.Controls.Add(this.tbCurrentSettings);
            this.gbSettings.Controls.Add(this.btnLoad);
            this.gbSettings.Controls.Add(this.btnSave);
            this.gbSettings.Location = new System.Drawing.Point(134, 466);
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.Size = new System.Drawing.Size(283, 82);
            this.gbSettings.TabIndex = 10;
            this.gbSettings.TabStop = false;
            this.gbSettings.Text = "Settings";
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(164, 50);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(113, 23);
            this.btnDefault.TabIndex = 11;
            this.btnDefault.Text = "Revert to Default";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Current Settings:";
            // 
            // tbCurrentSettings
            // 
            this.tbCurrentSettings.Location = new System.Drawing.Point(97, 20);
            this.tbCurrentSettings.Name = "tbCurrentSettings";
            this.tbCurrentSettings.Size = new System.Drawing.Size(180, 20);
            this.tbCurrentSettings.TabIndex = 9;
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(7, 50);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(75, 23);
            this.btnLoad.TabIndex = 8;
            this.btnLoad.Text = "Load";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(86, 50);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // GroomSetup
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightBlue;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(750, 556);
            this.Controls.Add(this.gbSettings);
            this.Controls.Add(this.gbEmptyTS);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Name = "GroomSetup";
            this.Text = "GroomSetup";
            this.Load += new System.EventHandler(this.GroomSetup_Load);
            this.MouseEnter += new System.EventHandler(this.ForbiddenZone_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.ForbiddenZone_MouseLeave);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbEmptyTS.ResumeLayout(false);
            this.gbEmptyTS.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbEmptyTS)).EndInit();
            this.gbSettings.ResumeLayout(false);
            this.gbSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
