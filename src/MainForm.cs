/*
 * The main window shows a driver list in a grid and lets the user install, remove the selected
 * driver, refresh the list or view product details. Load creates the WdfDriverHelper that every
 * refresh and removal shares, attaches the removal worker's handlers and fills the grid. A removal
 * first asks for confirmation on the UI thread. The background worker then reads the row's
 * friendly name through Invoke and calls Remove. Last, the completion handler reports the result,
 * re-enables the buttons and refreshes the grid.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;

namespace Manage_COMport2TCP
{
	public partial class MainForm : Form
	{
		WdfDriverHelper driverHelper;

		public MainForm()
		{
            InitializeComponent();
		}

		void MainForm_Load(object sender, System.EventArgs e)
		{			
			driverHelper = new WdfDriverHelper();
			driverHelper.SetName(driverHelper.DeviceName, driverHelper.DriverName);
			
			// RemoveButton_Click relies on these handlers, so they must be attached before any
			// removal starts.
			this.WorkerForRemove.DoWork += new DoWorkEventHandler(this.WorkerForRemove_DoWork);
			this.WorkerForRemove.ProgressChanged += new ProgressChangedEventHandler(this.WorkerForRemove_ProgressChanged);
			this.WorkerForRemove.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.WorkerForRemove_RunWorkerCompleted);
			
			DriverGridRefresh();
		}
		
		void InstallButton_Click(object sender, System.EventArgs e)
		{
			InstallForm f;
			
			f = new InstallForm();
			f.ShowDialog(this);
            f.Dispose();
			
			// The grid is refreshed after the modal dialog closes, so anything done there shows
			// up.
			DriverGridRefresh();
		}		
		
		void RemoveButton_Click(object sender, System.EventArgs e)
		{
			// RunWorkerAsync throws InvalidOperationException while a run is active, so a click
			// during a removal is ignored.
			if(WorkerForRemove.IsBusy){
				return;
			}
			
			string str;
			int index;
			// With MultiSelect off and FullRowSelect on, the current cell's row is the one
			// selected driver, and its index is handed to the worker.
			index = DriverGrid.CurrentCell.RowIndex;
			
			str = "...Do you wish to continue?";
			str = str + "\r\n Driver Details are as follows.";
			str = str + "\r\n COM Port : " + DriverGrid["COMPort", index].Value;
			str = str + "\r\n Friendly Name : " + DriverGrid["FriendlyName", index].Value;
			str = str + "\r\n Send Host : " + DriverGrid["SendHostIp", index].Value;
			str = str + "\r\n Protocol : " + DriverGrid["ProtocolType", index].Value;
			str = str + "\r\n Port Num : " + DriverGrid["PortNum", index].Value;
			
			DialogResult ret;
			ret = MessageBox.Show(str,"Driver Remove",MessageBoxButtons.YesNo,MessageBoxIcon.Information);
			if(ret == DialogResult.Yes){
				this.WorkerForRemove.WorkerReportsProgress = true;
				this.WorkerForRemove.RunWorkerAsync(index);
			}
		}
		
		void DriverListUpdateButton_Click(object sender, System.EventArgs e)
		{
			DriverGridRefresh();
		}
		
		void DriverGridRefresh()
		{
			uint found;
			uint valid;
			
			Thread.Sleep(500);
			found = 0;
			valid = 0;
			
			// On a FormatException the grid keeps any rows already added, and valid keeps its last
			// value, 0 if never set.
			try{
				DriverGrid.Rows.Clear();
                driverHelper.ViewDriverList(DriverGrid, out found, out valid);
            }catch(System.FormatException){}
			
			// Only valid entries allow removal: found 3 with valid 0 leaves Remove disabled.
			if(valid == 0){
				RemoveButton.Enabled = false;
			}else{
				RemoveButton.Enabled = true;
			}
		}
		
		void WorkerForRemove_DoWork(object sender, DoWorkEventArgs e)
		{
			
			int index = (int)e.Argument;
			string name = null;
			
			// The controls belong to the UI thread, so they are reached through Invoke.
			this.Invoke((MethodInvoker)delegate{
				InstallButton.Enabled = false;
				RemoveButton.Enabled = false;
				DriverListUpdateButton.Enabled = false;
				
				name = (string)DriverGrid["FriendlyName", index].Value;
			});
			
			// Every exception, a FormatException included, reaches e.Error, so the completion
			// message reports the failure.
			driverHelper.Remove(driverHelper.DriverDir, driverHelper.InfName, name);
			
		}
		
		void WorkerForRemove_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			
		}
		
		/// <summary>
		/// This handler runs on the UI thread, so controls are set directly. Buttons come back
		/// after success or failure, and DriverGridRefresh then resets Remove from the valid count.
		/// </summary>
		void WorkerForRemove_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			string str;
			if (e.Error != null) {
				str = "An error occurred during the remove.";
				str = str + "\r\n Error : " + e.Error.Message;
				MessageBox.Show(str,"Error.",MessageBoxButtons.OK,MessageBoxIcon.Error);
			} else {
				str = "The driver uninstallation is complete.";
				MessageBox.Show(str,"Inromation.",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			
			InstallButton.Enabled = true;
			RemoveButton.Enabled = true;
			DriverListUpdateButton.Enabled = true;
			
			DriverGridRefresh();
		}
		
		void AboutButton_Click(object sender, System.EventArgs e)
		{
			string appname = Application.ProductName;
			string appver = Application.ProductVersion;
			Assembly asm = Assembly.GetEntryAssembly();
			string copyright = "-";
			object[] attributs = asm.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
			
			if (attributs != null && attributs.Length > 0) {
				copyright = ((AssemblyCopyrightAttribute)(attributs[0])).Copyright;
			}
			
			string info;
			info = appname;
			info = info + "\r\nVersion " + appver;
			info = info + "\r\n";
			info = info + "\r\n" + copyright;
			MessageBox.Show(info,"About Manage COMport2TCP",MessageBoxButtons.OK,MessageBoxIcon.Information);
		}
	}
		
}
