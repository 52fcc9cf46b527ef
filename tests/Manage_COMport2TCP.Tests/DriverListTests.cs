using System.Windows.Forms;

using Xunit;

namespace Manage_COMport2TCP.Tests
{
    public class DriverListTests : TestRegistry
    {
        public DriverListTests()
        {
            AddInstance("0000", @"root\COMport2TCP", "COM3", new[] { "127.0.0.1", "TCP", "5000" });
            AddInstance("0001", @"ROOT\comport2tcp", "COM4", null);
            AddInstance("0002", @"root\COMport2TCP", "COM5", new[] { "127.0.0.2", "UDP", "6000" });
            AddInstance("0003", @"root\OtherPort", "COM6", new[] { "127.0.0.3", "TCP", "7000" });
        }

        [Fact]
        public void ListsTheInstancesThatHoldTheirSettings()
        {
            WdfDriverHelper helper = new WdfDriverHelper();
            helper.SetName(helper.DeviceName, helper.DriverName);
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.ColumnCount = 5;
            uint found, valid;

            helper.ViewDriverList(grid, out found, out valid);

            Assert.Equal(3u, found);
            Assert.Equal(2u, valid);
            Assert.Equal(new object[] { "COM3", "COMport2TCP Virtual Port (COM3)", "127.0.0.1", "TCP", "5000" }, Cells(grid.Rows[0]));
            Assert.Equal(new object[] { "COM5", "COMport2TCP Virtual Port (COM5)", "127.0.0.2", "UDP", "6000" }, Cells(grid.Rows[1]));
        }

        [Fact]
        public void MainWindowListsTheInstancesAndEnablesRemoveOnlyWithARow()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                DataGridView grid = (DataGridView)form.Controls.Find("DriverGrid", true)[0];
                Control remove = form.Controls.Find("RemoveButton", true)[0];

                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("COM5", grid["COMPort", 1].Value);
                Assert.True(remove.Enabled);

                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(PortsKey);
                ((Button)form.Controls.Find("DriverListUpdateButton", true)[0]).PerformClick();

                Assert.Equal(0, grid.Rows.Count);
                Assert.False(remove.Enabled);
            }
        }

        private static object[] Cells(DataGridViewRow row)
        {
            object[] cells = new object[row.Cells.Count];
            for (int i = 0; i < cells.Length; i++)
            {
                cells[i] = row.Cells[i].Value;
            }
            return cells;
        }
    }
}
