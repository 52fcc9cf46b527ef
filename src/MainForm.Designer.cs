namespace Manage_COMport2TCP
{
	partial class MainForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button InstallButton;
		private System.Windows.Forms.Button RemoveButton;
		private System.Windows.Forms.Button DriverListUpdateButton;
		private System.Windows.Forms.DataGridView DriverGrid;
		private System.Windows.Forms.SplitContainer SplitContainer;
		private System.Windows.Forms.Button AboutButton;
		private System.IO.Ports.SerialPort chkPort;
		private System.Windows.Forms.DataGridViewTextBoxColumn COMPort;
		private System.Windows.Forms.DataGridViewTextBoxColumn FriendlyName;
		private System.Windows.Forms.DataGridViewTextBoxColumn SendHostIp;
		private System.Windows.Forms.DataGridViewTextBoxColumn ProtocolType;
		private System.Windows.Forms.DataGridViewTextBoxColumn PortNum;
		private System.ComponentModel.BackgroundWorker WorkerForRemove;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			System.Windows.Forms.DataGridViewCellStyle alternatingRowStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
			this.InstallButton = new System.Windows.Forms.Button();
			this.RemoveButton = new System.Windows.Forms.Button();
			this.DriverListUpdateButton = new System.Windows.Forms.Button();
			this.DriverGrid = new System.Windows.Forms.DataGridView();
			this.COMPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.FriendlyName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SendHostIp = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ProtocolType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.PortNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SplitContainer = new System.Windows.Forms.SplitContainer();
			this.AboutButton = new System.Windows.Forms.Button();
			this.chkPort = new System.IO.Ports.SerialPort(this.components);
			this.WorkerForRemove = new System.ComponentModel.BackgroundWorker();
			((System.ComponentModel.ISupportInitialize)(this.DriverGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SplitContainer)).BeginInit();
			this.SplitContainer.Panel1.SuspendLayout();
			this.SplitContainer.Panel2.SuspendLayout();
			this.SplitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// InstallButton
			// 
			this.InstallButton.Image = ((System.Drawing.Image)(resources.GetObject("InstallButton.Image")));
			this.InstallButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.InstallButton.Location = new System.Drawing.Point(12, 12);
			this.InstallButton.Name = "InstallButton";
			this.InstallButton.Size = new System.Drawing.Size(140, 23);
			this.InstallButton.TabIndex = 0;
			this.InstallButton.Text = "Driver Install";
			this.InstallButton.UseVisualStyleBackColor = true;
			this.InstallButton.Click += new System.EventHandler(this.InstallButton_Click);
			// 
			// RemoveButton
			// 
			this.RemoveButton.Image = ((System.Drawing.Image)(resources.GetObject("RemoveButton.Image")));
			this.RemoveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.RemoveButton.Location = new System.Drawing.Point(158, 12);
			this.RemoveButton.Name = "RemoveButton";
			this.RemoveButton.Size = new System.Drawing.Size(140, 23);
			this.RemoveButton.TabIndex = 2;
			this.RemoveButton.Text = "Driver Remove";
			this.RemoveButton.UseVisualStyleBackColor = true;
			this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
			// 
			// DriverListUpdateButton
			// 
			this.DriverListUpdateButton.Image = ((System.Drawing.Image)(resources.GetObject("DriverListUpdateButton.Image")));
			this.DriverListUpdateButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.DriverListUpdateButton.Location = new System.Drawing.Point(12, 41);
			this.DriverListUpdateButton.Name = "DriverListUpdateButton";
			this.DriverListUpdateButton.Size = new System.Drawing.Size(140, 23);
			this.DriverListUpdateButton.TabIndex = 6;
			this.DriverListUpdateButton.Text = "List Update";
			this.DriverListUpdateButton.UseVisualStyleBackColor = true;
			this.DriverListUpdateButton.Click += new System.EventHandler(this.DriverListUpdateButton_Click);
			// 
			// DriverGrid
			// 
			this.DriverGrid.AllowUserToAddRows = false;
			this.DriverGrid.AllowUserToDeleteRows = false;
			alternatingRowStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.DriverGrid.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
			this.DriverGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.DriverGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.DriverGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.DriverGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
									this.COMPort,
									this.FriendlyName,
									this.SendHostIp,
									this.ProtocolType,
									this.PortNum});
			this.DriverGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DriverGrid.Location = new System.Drawing.Point(0, 0);
			this.DriverGrid.MultiSelect = false;
			this.DriverGrid.Name = "DriverGrid";
			this.DriverGrid.ReadOnly = true;
			rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			rowHeaderStyle.BackColor = System.Drawing.Color.White;
			rowHeaderStyle.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			rowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.DriverGrid.RowHeadersDefaultCellStyle = rowHeaderStyle;
			this.DriverGrid.RowTemplate.Height = 21;
			this.DriverGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.DriverGrid.Size = new System.Drawing.Size(452, 161);
			this.DriverGrid.TabIndex = 11;
			// 
			// COMPort
			// 
			this.COMPort.HeaderText = "COM Port";
			this.COMPort.Name = "COMPort";
			this.COMPort.ReadOnly = true;
			this.COMPort.Width = 55;
			// 
			// FriendlyName
			// 
			this.FriendlyName.HeaderText = "Friendly Name";
			this.FriendlyName.Name = "FriendlyName";
			this.FriendlyName.ReadOnly = true;
			this.FriendlyName.Width = 96;
			// 
			// SendHostIp
			// 
			this.SendHostIp.HeaderText = "SendHost (IP address)";
			this.SendHostIp.Name = "SendHostIp";
			this.SendHostIp.ReadOnly = true;
			this.SendHostIp.Width = 93;
			// 
			// ProtocolType
			// 
			this.ProtocolType.HeaderText = "Protocol Type";
			this.ProtocolType.Name = "ProtocolType";
			this.ProtocolType.ReadOnly = true;
			this.ProtocolType.Width = 93;
			// 
			// PortNum
			// 
			this.PortNum.HeaderText = "Port Number";
			this.PortNum.Name = "PortNum";
			this.PortNum.ReadOnly = true;
			this.PortNum.Width = 87;
			// 
			// SplitContainer
			// 
			this.SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.SplitContainer.Location = new System.Drawing.Point(0, 0);
			this.SplitContainer.Name = "SplitContainer";
			this.SplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// SplitContainer.Panel1
			// 
			this.SplitContainer.Panel1.Controls.Add(this.AboutButton);
			this.SplitContainer.Panel1.Controls.Add(this.InstallButton);
			this.SplitContainer.Panel1.Controls.Add(this.DriverListUpdateButton);
			this.SplitContainer.Panel1.Controls.Add(this.RemoveButton);
			// 
			// SplitContainer.Panel2
			// 
			this.SplitContainer.Panel2.Controls.Add(this.DriverGrid);
			this.SplitContainer.Size = new System.Drawing.Size(452, 237);
			this.SplitContainer.SplitterDistance = 72;
			this.SplitContainer.TabIndex = 12;
			// 
			// AboutButton
			// 
			this.AboutButton.Location = new System.Drawing.Point(340, 12);
			this.AboutButton.Name = "AboutButton";
			this.AboutButton.Size = new System.Drawing.Size(100, 23);
			this.AboutButton.TabIndex = 7;
			this.AboutButton.Text = "About";
			this.AboutButton.UseVisualStyleBackColor = true;
			this.AboutButton.Click += new System.EventHandler(this.AboutButton_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(452, 237);
			this.Controls.Add(this.SplitContainer);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainForm";
			this.Text = "Manage COMport2TCP";
			this.Load += new System.EventHandler(this.MainForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.DriverGrid)).EndInit();
			this.SplitContainer.Panel1.ResumeLayout(false);
			this.SplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SplitContainer)).EndInit();
			this.SplitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
