/*
 * Presents a settings dialog that collects a destination IPv4 address, a TCP or UDP choice and a
 * port number, validates them, and passes them to WdfDriverHelper.Install on a BackgroundWorker.
 * As the user types, the four octet boxes and the port box are clamped and normalized. At submit
 * time, IPAddress_Chk and PortNo_Chk decide whether the values are accepted. SubmitButton_Click
 * copies the inputs into fields that the worker thread later reads, so the load handler must
 * already have created driverHelper and attached the worker events. Progress reports update the
 * status strip, and the completion handler shows the outcome and closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Win32;


namespace Manage_COMport2TCP
{
    public class InstallForm : Form
    {
        /// <summary>
        /// Created in InstallForm_Load and used by WorkerForInstall_DoWork, so the load handler has
        /// to run before any install starts.
        /// </summary>
        private WdfDriverHelper driverHelper;

        // Setting Parameter
        private string sendIp;
        /// <summary>
        /// These three fields are written on the UI thread in SubmitButton_Click just before
        /// RunWorkerAsync, and read by the worker thread in DoWork.
        /// </summary>
        private string protcol;
        private string portNum;

        // Controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label SendHost_text;
        private System.Windows.Forms.GroupBox SettingGroup;
        private System.Windows.Forms.ComboBox ProtocolType;
        private System.Windows.Forms.Label PortNum_text;
        private System.Windows.Forms.Label Protocol_text;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.TextBox PortNumEdit;
        private System.Windows.Forms.TextBox SendHostIp4;
        private System.Windows.Forms.TextBox SendHostIp3;
        private System.Windows.Forms.TextBox SendHostIp2;
        private System.Windows.Forms.TextBox SendHostIp1;
        private System.Windows.Forms.Label dot3;
        private System.Windows.Forms.Label dot2;
        private System.Windows.Forms.Label dot1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The worker's handlers are attached in InstallForm_Load, not in InitializeComponent.
        /// </summary>
        private System.ComponentModel.BackgroundWorker WorkerForInstall;
        private System.Windows.Forms.StatusStrip StatusStrip;
        private System.Windows.Forms.ToolStripProgressBar InstallProgress;
        private System.Windows.Forms.ToolStripStatusLabel InstallStsLabel;

        #region WinForms
        public InstallForm()
        {
            InitializeComponent();
        }

        private void InstallForm_Load(object sender, EventArgs e)
        {
            InstallStsLabel.Text = "Now Loading...";
            // Initialize setting parameter
            ProtocolType.SelectedIndex = 0;             // Set to TCP

            // Add Event-Handler
            WorkerForInstall.DoWork += new DoWorkEventHandler(WorkerForInstall_DoWork);
            // ProgressChanged and RunWorkerCompleted are raised on the UI thread, so their
            // handlers can set controls directly.
            WorkerForInstall.ProgressChanged += new ProgressChangedEventHandler(WorkerForInstall_ProgressChanged);
            WorkerForInstall.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerForInstall_RunWorkerCompleted);

            //Check-Instllation
            driverHelper = new WdfDriverHelper();
            driverHelper.SetName(driverHelper.DeviceName, driverHelper.DriverName);

            InstallStsLabel.Text = null;
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            // Store input parameter
            sendIp = SendHostIp1.Text + "." + SendHostIp2.Text + "." + SendHostIp3.Text + "." + SendHostIp4.Text;
            // SelectedItem is not null here, because the load handler selects index 0 and the
            // DropDownList style allows no free text.
            protcol = ProtocolType.SelectedItem.ToString();
            portNum = PortNumEdit.Text;

            string strMessage = "";

            // A second click while an install is running is ignored, so the fields the worker
            // reads are not replaced mid-run.
            if (WorkerForInstall.IsBusy)
            {
                // Busy
                return;
            }

            // IPadress Check
            try
            {
                if (IPAddress_Chk(sendIp) == false)
                {
                    // Invalid IP Address
                    MessageBox.Show("Invalid IP address.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (PortNo_Chk(portNum) == false)
                {
                    // Invalid port number
                    MessageBox.Show("Invalid TCP port number.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            catch (Exception ex)
            {
                strMessage = "SubmitButton_Click";
                MessageBox.Show(ex.Message, strMessage, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            //Disable Input
            SubmitButton.Enabled = false;
            // With ControlBox off, CloseButton is the only way to close the form, so disabling it
            // keeps the form open until RunWorkerCompleted.
            CloseButton.Enabled  = false;

            //UI Initialize
            InstallProgress.Minimum  = 0x00;
            // driverHelper.Install must report progress within 0..10, because a ProgressPercentage
            // outside this range makes the assignment in ProgressChanged throw.
            InstallProgress.Maximum  = 10;
            InstallProgress.Value    = 0x00;
            InstallStsLabel.Text     = "Initialization parameters...";

            // Start to init
            WorkerForInstall.WorkerReportsProgress = true;
            // WorkerReportsProgress is set before this call because ReportProgress throws
            // InvalidOperationException when it is false.
            WorkerForInstall.RunWorkerAsync();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion // WinForms

        /// <summary>
        /// Write registry (Run by a background thread)
        /// </summary>
        private void WorkerForInstall_DoWork(object sender, DoWorkEventArgs e)
        {
            // Every exception from Install, a FormatException included, reaches e.Error, so
            // RunWorkerCompleted reports the failure.
            BackgroundWorker thisWorker = sender as BackgroundWorker;   // Who's called

            // Install driver
            driverHelper.Install(thisWorker, driverHelper.DriverDir, driverHelper.InfName, sendIp, protcol, portNum);
       }

        /// <summary>
        /// Change display during registration process.
        /// </summary>
        private void WorkerForInstall_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The label is reset on each report, so it reads "Now, Installing..." from the first
            // report onward.
            this.InstallStsLabel.Text = "Now, Installing...";           // Installing ...
            this.InstallProgress.Value = e.ProgressPercentage;  // Current Progress Value
        }

        /// <summary>
        /// Finish of registry(Run by forground process)
        /// </summary>
        private void WorkerForInstall_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error carries any exception thrown by Install in DoWork, and the form still closes
            // after either message.
            if (e.Error != null)
            {
                // Display message for error
                string sMessage =  "An error occurred during the installation.";
                sMessage = sMessage + "\r\n Error : " + e.Error.Message;
                MessageBox.Show(sMessage, "Error.", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else
            {
                // Display message for successful end.
                string strMessage = "The driver installation is complete.";
                MessageBox.Show(strMessage, "Inromation.", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            //Enable Input
            SubmitButton.Enabled = true;
            CloseButton.Enabled = true;
            this.Close();
        }

        #region Input check
        /// <summary>
        ///  Check Host IP Address(1)
        /// </summary>
        private void SendHostIp1_TextChanged(object sender, EventArgs e)
        {
            IPAddress_PartChk(SendHostIp1);
        }

        /// <summary>
        /// Check Host IP Address(2)
        /// </summary>
        private void SendHostIp2_TextChanged(object sender, EventArgs e)
        {
            IPAddress_PartChk(SendHostIp2);
        }

        /// <summary>
        /// Check Host IP Address(3)
        /// </summary>
        private void SendHostIp3_TextChanged(object sender, EventArgs e)
        {
            IPAddress_PartChk(SendHostIp3);
        }

        /// <summary>
        /// Check Host IP Address(4)
        /// </summary>
        private void SendHostIp4_TextChanged(object sender, EventArgs e)
        {
            IPAddress_PartChk(SendHostIp4);
        }

        /// <summary>
        /// Check TCP/UDP port number
        /// </summary>
        private void PortNumEdit_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Parse throws on empty or non-numeric text, and the catch below leaves the box as
                // typed.
                int portNum = Int32.Parse(PortNumEdit.Text);
                if (portNum > 65535)
                {
                    // Setting Text raises TextChanged again, and the clamped value then lands in
                    // the last branch, which leaves it unchanged. For example, "70000" becomes
                    // "65535".
                    PortNumEdit.Text = "65535";
                    // Assigning Text moves the caret, so the caret is put back at the end to let
                    // typing continue.
                    PortNumEdit.Select(PortNumEdit.Text.Length, 0);
                }
                else if (portNum < 1)
                {
                    PortNumEdit.Text = "1";
                    PortNumEdit.Select(PortNumEdit.Text.Length, 0);
                }
                else
                {
                    // This rewrite normalizes leading zeros, for example "080" becomes "80".
                    PortNumEdit.Text = portNum.ToString();
                    PortNumEdit.Select(PortNumEdit.Text.Length, 0);
                }
            }
            catch
            {
                // Fixed Dialog UI
            }
        }

        /// <summary>
        /// Check transmitting host INP address (Host, IP address)
        /// </summary>
        static public bool IPAddress_Chk( string str )
        {
            int  i = 0, number;
            string [] iplist;

            // IP Address Split
            iplist = str.Split(new char[] { '.' });

            // A string without exactly three dots skips the loop, which leaves i at 0 and gives
            // false. For example, "1.2.3" splits into 3 parts.
            if (iplist.Length == 4)
            {
                //Input check(1) (Max=255 , Min=0) , Default = 0.0.0.0
                for (i = 0x00; i < iplist.Length; i++ )
                {
                    //"Length="0"
                    if (  (iplist[i] == null) || (iplist[i].Length == 0x00) )
                    {
                        // Breaking early leaves i below 4, which makes the final check return
                        // false.
                        break;
                    }
                    //Conversion failure
                    try
                    {
                        Int32.Parse(iplist[i]);
                    }
                    catch 
                    {
                        // A part that fails to parse, such as "a" or "1a", fails at once.
                        return false;
                    }
                    //Maximum and minimum check
                    number = Int32.Parse(iplist[i]);
                    // A negative part such as "-1" parses, but this range check stops the loop
                    // here.
                    if ((number < 0) || (number > 255))
                    {
                        break;
                    }
                }
            }
            if (i == 4)
            {
                return true;        //OK
            }
            return false;           //NG
        }

        /// <summary>
        /// Check address range(Max=255 , Min=0) , Default = 0.0.0.0
        /// </summary>
        static public void IPAddress_PartChk(System.Windows.Forms.TextBox strBox)
        {
            try
            {
                // Empty or non-numeric text throws here and is left as typed by the catch.
                int number = Int32.Parse(strBox.Text);
                if (number > 255)
                {
                    // Clamping means "300" becomes "255". Values below 0 are not changed here, and
                    // IPAddress_Chk rejects them at submit time.
                    strBox.Text = "255";
                    strBox.Select(strBox.Text.Length, 0);
                }
                else
                {
                    // Normalizes input such as "007" to "7". The TextChanged raised by this
                    // assignment re-enters the method with the normalized text.
                    strBox.Text = number.ToString();
                    strBox.Select(strBox.Text.Length, 0);
                }

            }
            catch
            {
                // Fixed Dialog UI
            }
        }

        /// <summary>
        /// Check Port number
        /// </summary>
        static public bool PortNo_Chk( string str )
        {
            // Conversion failure
            try
            {
                // The first Parse only tests whether the text converts. The value is parsed again
                // below for the range check.
                Int32.Parse(str);
            }
            catch
            {
                return false;
            }

            // Maximum and minimum check   
            int portNum = Int32.Parse(str);
            // Valid ports are 1 to 65535, the same range PortNumEdit_TextChanged clamps to. "0"
            // and "" both return false.
            if ( (portNum < 1) || (portNum > 65535 ))
            {
                return false;
            }

            return true;    // OK
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-owned components. The controls themselves are disposed by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the dialog layout. MaxLength limits each octet box to 3 characters and the port
        /// box to 5, and the protocol list offers only "TCP" and "UDP" in a DropDownList.
        /// ControlBox is false, so there is no title-bar close button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallForm));
            this.SendHost_text = new System.Windows.Forms.Label();
            this.SettingGroup = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dot3 = new System.Windows.Forms.Label();
            this.dot2 = new System.Windows.Forms.Label();
            this.dot1 = new System.Windows.Forms.Label();
            this.SendHostIp4 = new System.Windows.Forms.TextBox();
            this.SendHostIp3 = new System.Windows.Forms.TextBox();
            this.SendHostIp2 = new System.Windows.Forms.TextBox();
            this.SendHostIp1 = new System.Windows.Forms.TextBox();
            this.PortNumEdit = new System.Windows.Forms.TextBox();
            this.ProtocolType = new System.Windows.Forms.ComboBox();
            this.PortNum_text = new System.Windows.Forms.Label();
            this.Protocol_text = new System.Windows.Forms.Label();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.WorkerForInstall = new System.ComponentModel.BackgroundWorker();
            this.StatusStrip = new System.Windows.Forms.StatusStrip();
            this.InstallProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.InstallStsLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.SettingGroup.SuspendLayout();
            this.StatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // SendHost_text
            // 
            this.SendHost_text.AutoSize = true;
            this.SendHost_text.Location = new System.Drawing.Point(6, 21);
            this.SendHost_text.Name = "SendHost_text";
            this.SendHost_text.Size = new System.Drawing.Size(130, 12);
            this.SendHost_text.TabIndex = 0;
            this.SendHost_text.Text = "Send Host (IP address) :";
            // 
            // SettingGroup
            // 
            this.SettingGroup.Controls.Add(this.label1);
            this.SettingGroup.Controls.Add(this.dot3);
            this.SettingGroup.Controls.Add(this.dot2);
            this.SettingGroup.Controls.Add(this.dot1);
            this.SettingGroup.Controls.Add(this.SendHostIp4);
            this.SettingGroup.Controls.Add(this.SendHostIp3);
            this.SettingGroup.Controls.Add(this.SendHostIp2);
            this.SettingGroup.Controls.Add(this.SendHostIp1);
            this.SettingGroup.Controls.Add(this.PortNumEdit);
            this.SettingGroup.Controls.Add(this.ProtocolType);
            this.SettingGroup.Controls.Add(this.PortNum_text);
            this.SettingGroup.Controls.Add(this.Protocol_text);
            this.SettingGroup.Controls.Add(this.SendHost_text);
            this.SettingGroup.Location = new System.Drawing.Point(12, 12);
            this.SettingGroup.Name = "SettingGroup";
            this.SettingGroup.Size = new System.Drawing.Size(363, 116);
            this.SettingGroup.TabIndex = 1;
            this.SettingGroup.TabStop = false;
            this.SettingGroup.Text = "Settings.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(243, 87);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 12);
            this.label1.TabIndex = 14;
            this.label1.Text = "(1 - 65535)";
            // 
            // dot3
            // 
            this.dot3.AutoSize = true;
            this.dot3.Location = new System.Drawing.Point(300, 25);
            this.dot3.Name = "dot3";
            this.dot3.Size = new System.Drawing.Size(7, 12);
            this.dot3.TabIndex = 13;
            this.dot3.Text = ".";
            // 
            // dot2
            // 
            this.dot2.AutoSize = true;
            this.dot2.Location = new System.Drawing.Point(243, 25);
            this.dot2.Name = "dot2";
            this.dot2.Size = new System.Drawing.Size(7, 12);
            this.dot2.TabIndex = 12;
            this.dot2.Text = ".";
            // 
            // dot1
            // 
            this.dot1.AutoSize = true;
            this.dot1.Location = new System.Drawing.Point(186, 25);
            this.dot1.Name = "dot1";
            this.dot1.Size = new System.Drawing.Size(7, 12);
            this.dot1.TabIndex = 11;
            this.dot1.Text = ".";
            // 
            // SendHostIp4
            // 
            this.SendHostIp4.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.SendHostIp4.Location = new System.Drawing.Point(313, 18);
            this.SendHostIp4.MaxLength = 3;
            this.SendHostIp4.Name = "SendHostIp4";
            this.SendHostIp4.Size = new System.Drawing.Size(38, 19);
            this.SendHostIp4.TabIndex = 10;
            this.SendHostIp4.TextChanged += new System.EventHandler(this.SendHostIp4_TextChanged);
            // 
            // SendHostIp3
            // 
            this.SendHostIp3.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.SendHostIp3.Location = new System.Drawing.Point(256, 18);
            this.SendHostIp3.MaxLength = 3;
            this.SendHostIp3.Name = "SendHostIp3";
            this.SendHostIp3.Size = new System.Drawing.Size(38, 19);
            this.SendHostIp3.TabIndex = 9;
            this.SendHostIp3.TextChanged += new System.EventHandler(this.SendHostIp3_TextChanged);
            // 
            // SendHostIp2
            // 
            this.SendHostIp2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.SendHostIp2.Location = new System.Drawing.Point(199, 18);
            this.SendHostIp2.MaxLength = 3;
            this.SendHostIp2.Name = "SendHostIp2";
            this.SendHostIp2.Size = new System.Drawing.Size(38, 19);
            this.SendHostIp2.TabIndex = 8;
            this.SendHostIp2.TextChanged += new System.EventHandler(this.SendHostIp2_TextChanged);
            // 
            // SendHostIp1
            // 
            this.SendHostIp1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.SendHostIp1.Location = new System.Drawing.Point(142, 18);
            this.SendHostIp1.MaxLength = 3;
            this.SendHostIp1.Name = "SendHostIp1";
            this.SendHostIp1.Size = new System.Drawing.Size(38, 19);
            this.SendHostIp1.TabIndex = 7;
            this.SendHostIp1.TextChanged += new System.EventHandler(this.SendHostIp1_TextChanged);
            // 
            // PortNumEdit
            // 
            this.PortNumEdit.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.PortNumEdit.Location = new System.Drawing.Point(142, 84);
            this.PortNumEdit.MaxLength = 5;
            this.PortNumEdit.Name = "PortNumEdit";
            this.PortNumEdit.Size = new System.Drawing.Size(95, 19);
            this.PortNumEdit.TabIndex = 6;
            this.PortNumEdit.TextChanged += new System.EventHandler(this.PortNumEdit_TextChanged);
            // 
            // ProtocolType
            // 
            this.ProtocolType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ProtocolType.FormattingEnabled = true;
            this.ProtocolType.Items.AddRange(new object[] {
            "TCP",
            "UDP"});
            this.ProtocolType.Location = new System.Drawing.Point(142, 49);
            this.ProtocolType.Name = "ProtocolType";
            this.ProtocolType.Size = new System.Drawing.Size(95, 20);
            this.ProtocolType.TabIndex = 5;
            // 
            // PortNum_text
            // 
            this.PortNum_text.AutoSize = true;
            this.PortNum_text.Location = new System.Drawing.Point(6, 87);
            this.PortNum_text.Name = "PortNum_text";
            this.PortNum_text.Size = new System.Drawing.Size(127, 12);
            this.PortNum_text.TabIndex = 4;
            this.PortNum_text.Text = "TCP/UDP port number :";
            // 
            // Protocol_text
            // 
            this.Protocol_text.AutoSize = true;
            this.Protocol_text.Location = new System.Drawing.Point(6, 52);
            this.Protocol_text.Name = "Protocol_text";
            this.Protocol_text.Size = new System.Drawing.Size(82, 12);
            this.Protocol_text.TabIndex = 3;
            this.Protocol_text.Text = "Protocol Type :";
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(12, 134);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(100, 23);
            this.SubmitButton.TabIndex = 2;
            this.SubmitButton.Text = "Submit";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(118, 134);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(100, 23);
            this.CloseButton.TabIndex = 3;
            this.CloseButton.Text = "Cancel";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // StatusStrip
            // 
            this.StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InstallProgress,
            this.InstallStsLabel});
            this.StatusStrip.Location = new System.Drawing.Point(0, 165);
            this.StatusStrip.Name = "StatusStrip";
            this.StatusStrip.Size = new System.Drawing.Size(392, 22);
            this.StatusStrip.TabIndex = 6;
            this.StatusStrip.Text = "StatusStrip";
            // 
            // InstallProgress
            // 
            this.InstallProgress.Name = "InstallProgress";
            this.InstallProgress.Size = new System.Drawing.Size(100, 16);
            // 
            // InstallStsLabel
            // 
            this.InstallStsLabel.Name = "InstallStsLabel";
            this.InstallStsLabel.Size = new System.Drawing.Size(94, 17);
            this.InstallStsLabel.Text = "Now Loading...";
            // 
            // InstallForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 187);
            this.ControlBox = false;
            this.Controls.Add(this.StatusStrip);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.SettingGroup);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.Name = "InstallForm";
            this.ShowIcon = false;
            this.Text = "Setting Dialog";
            this.Load += new System.EventHandler(this.InstallForm_Load);
            this.SettingGroup.ResumeLayout(false);
            this.SettingGroup.PerformLayout();
            this.StatusStrip.ResumeLayout(false);
            this.StatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
