/*
 * Defines a dialog that reads one stream's status through E1UC_API, shows two of its settings as
 * checkboxes, and writes the edited status back. receiveData must supply the stream number and
 * handles before the form loads. Load fills struct_Status, the checkbox handlers edit it, Apply
 * sends it and closes, and Cancel closes without sending. The E1UC partial adds a private struct
 * and two delegate types.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using E1UC_DLL;
using System.Security.Permissions;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Microsoft.Win32;

namespace E1UCApp
{
    public partial class E1UC : Form
    {
		private struct ImageTool
		{
			public Image TransportImage;
			public Color TransportColor;
			public Color StoreColor;
		}

		public delegate void passGroomData(IntPtr[] handle_Instance, GroomClass thisgroomclass, List<Color> portcolors, List<String> portnames);
		public delegate void passPreferenceData(List<Color> colours, List<String> names, String serialnumber, Int32 thresh, Boolean notify);
    }

	public class StreamSettings : System.Windows.Forms.Form
	{
		//Structs
		private IntPtr[] HandleControl;
		private UInt16 streamNumber;
		/// <summary>
		/// Each dialog has its own API instance; the handles it uses come from receiveData.
		/// </summary>
		private E1UC_DLL.E1UC_API myAPI = new E1UC_DLL.E1UC_API();
		private E1UC_DLL.E1UC_API.STREAM_STATUS struct_Status = new E1UC_DLL.E1UC_API.STREAM_STATUS();
		//
		//UI
		private System.Windows.Forms.GroupBox gbStreamSettings;
		private System.Windows.Forms.CheckBox cbFraming;
		private System.Windows.Forms.CheckBox cbDisableOutput;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.IContainer components = null;
		///////////////////////////////////////////////
		public StreamSettings()
		{
			InitializeComponent();
		}

		private void StreamSettings_Load(object sender, EventArgs e)
		{
			// streamNumber is zero-based, so stream 0 is titled "Stream 1 Settings".
			this.Text = String.Format("Stream {0} Settings", (streamNumber + 1).ToString());

			UInt32 result = 9999;
			result = myAPI.getE1UCStreamStatus(HandleControl, streamNumber, ref struct_Status);
			// A failed read is reported, and Apply cannot send the unread settings back.
			if (result != 0)
			{
				MessageBox.Show("An Error has been returned: " + result, "Stream Settings");
				btnApply.Enabled = false;
			}

			// Setting Checked here fires the CheckedChanged handlers, which only write the same
			// values back into struct_Status. Disable Output is shown as the inverse of
			// isStreamActive.
			if (struct_Status.isStreamActive)
				cbDisableOutput.Checked = false;
			else
				cbDisableOutput.Checked = true;

			if (struct_Status.FramingSelected == 1)
				cbFraming.Checked = true;
			else
				cbFraming.Checked = false;
		}

		/// <summary>
		/// Must run before the form is shown, since Load reads both values.
		/// </summary>
		public void receiveData(UInt16 stream, IntPtr[] Handle)
		{
			streamNumber = stream;
			HandleControl = Handle;
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			UInt32 result = 9999;
			// Sends the whole struct as read on Load, so fields without a checkbox go back
			// unchanged.
			result = myAPI.setE1UCStreamControl(HandleControl, streamNumber, struct_Status);
			Close();
		}

		private void cbDisableOutput_CheckedChanged(object sender, EventArgs e)
		{
			if (cbDisableOutput.Checked)
				struct_Status.isStreamActive = false;
			else
				struct_Status.isStreamActive = true;
		}

		private void cbFraming_CheckedChanged(object sender, EventArgs e)
		{
			if (cbFraming.Checked)
				struct_Status.FramingSelected = 1;
			else
				struct_Status.FramingSelected = 0;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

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
			this.gbStreamSettings = new System.Windows.Forms.GroupBox();
			this.cbFraming = new System.Windows.Forms.CheckBox();
			this.cbDisableOutput = new System.Windows.Forms.CheckBox();
			this.btnApply = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbStreamSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbStreamSettings
			// 
			this.gbStreamSettings.BackColor = System.Drawing.Color.White;
			this.gbStreamSettings.Controls.Add(this.cbFraming);
			this.gbStreamSettings.Controls.Add(this.cbDisableOutput);
			this.gbStreamSettings.Location = new System.Drawing.Point(12, 12);
			this.gbStreamSettings.Name = "gbStreamSettings";
			this.gbStreamSettings.Size = new System.Drawing.Size(268, 62);
			this.gbStreamSettings.TabIndex = 0;
			this.gbStreamSettings.TabStop = false;
			this.gbStreamSettings.Text = "Stream Settings";
			// 
			// cbFraming
			// 
			this.cbFraming.AutoSize = true;
			this.cbFraming.Location = new System.Drawing.Point(124, 30);
			this.cbFraming.Name = "cbFraming";
			this.cbFraming.Size = new System.Drawing.Size(130, 17);
			this.cbFraming.TabIndex = 1;
			this.cbFraming.Text = "Align to G.704 framing";
			this.cbFraming.UseVisualStyleBackColor = true;
			this.cbFraming.CheckedChanged += new System.EventHandler(this.cbFraming_CheckedChanged);
			// 
			// cbDisableOutput
			// 
			this.cbDisableOutput.AutoSize = true;
			this.cbDisableOutput.Location = new System.Drawing.Point(20, 30);
			this.cbDisableOutput.Name = "cbDisableOutput";
			this.cbDisableOutput.Size = new System.Drawing.Size(96, 17);
			this.cbDisableOutput.TabIndex = 0;
			this.cbDisableOutput.Text = "Disable Output";
			this.cbDisableOutput.UseVisualStyleBackColor = true;
			this.cbDisableOutput.CheckedChanged += new System.EventHandler(this.cbDisableOutput_CheckedChanged);
			// 
			// btnApply
			// 
			this.btnApply.Location = new System.Drawing.Point(53, 85);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 23);
			this.btnApply.TabIndex = 1;
			this.btnApply.Text = "Apply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(157, 85);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// StreamSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.LightBlue;
			this.ClientSize = new System.Drawing.Size(292, 117);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.gbStreamSettings);
			this.Name = "StreamSettings";
			this.Text = "Stream";
			this.Load += new System.EventHandler(this.StreamSettings_Load);
			this.gbStreamSettings.ResumeLayout(false);
			this.gbStreamSettings.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
