/*
 * Seeds four instances and checks that they are listed both by WdfDriverHelper and by the main
 * window, including removal from the window. Instance 0001 matches the hardware ID but has no
 * settings, so it is counted as found but not listed. Instance 0003 has another hardware ID and is
 * not counted at all.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Xunit;

namespace Manage_COMport2TCP.Tests
{
    public class DriverListTests : TestRegistry
    {
        public DriverListTests()
        {
            AddInstance("0000", @"root\COMport2TCP", "COM3", new[] { "127.0.0.1", "TCP", "5000" });
            // ListInstances compares hardware IDs ignoring case, so this one still matches; null
            // settings leave out the three values that Install writes.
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

            // Three instances match: 0000, 0001 and 0002.
            Assert.Equal(3u, found);
            // Only 0000 and 0002 hold their settings.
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

                // The window is expected to fill its grid when it is shown, without a click.
                Assert.Equal(2, grid.Rows.Count);
                // The grid's port column is looked up by the column name COMPort.
                Assert.Equal("COM5", grid["COMPort", 1].Value);
                Assert.True(remove.Enabled);

                // With ROOT\PORTS gone, ListInstances returns an empty list, so the refreshed grid
                // has no rows.
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(PortsKey);
                ((Button)form.Controls.Find("DriverListUpdateButton", true)[0]).PerformClick();

                Assert.Equal(0, grid.Rows.Count);
                Assert.False(remove.Enabled);
            }
        }

        [Fact]
        public void MainWindowRemovesTheSelectedPortAfterYesWithControlsOnTheirThread()
        {
            // With this set, WinForms throws when a control is touched from a thread other than
            // the one that created it, so the removal must update the grid on the window's thread.
            Control.CheckForIllegalCrossThreadCalls = true;
            List<string> answered = new List<string>();
            using (MainForm form = new MainForm())
            using (Timer answer = new Timer())
            {
                form.Show();
                DataGridView grid = (DataGridView)form.Controls.Find("DriverGrid", true)[0];
                grid.CurrentCell = grid["COMPort", 1];
                // Presses the first button of each message box: Yes to the question, then OK.
                answer.Interval = 100;
                answer.Tick += (sender, e) =>
                {
                    // The newest open form, when it is not the main window, is treated as the
                    // message box.
                    Form box = Application.OpenForms[Application.OpenForms.Count - 1];
                    if (box != form)
                    {
                        answered.Add(box.Text);
                        // The leftmost button counts as the first one, Yes or OK.
                        box.Controls.OfType<Button>().OrderBy(b => b.Left).First().PerformClick();
                    }
                };
                answer.Start();

                ((Button)form.Controls.Find("RemoveButton", true)[0]).PerformClick();
                System.DateTime end = System.DateTime.Now.AddSeconds(30);
                // DoEvents pumps messages so the timer can tick and the removal can finish; the 30
                // s limit keeps a missing box from hanging the test.
                while (answered.Count < 2 && System.DateTime.Now < end)
                {
                    Application.DoEvents();
                }

                // The flag is static and shared by every test in the process, so it is reset
                // before the asserts can throw.
                Control.CheckForIllegalCrossThreadCalls = false;
                // The two box titles are compared verbatim.
                Assert.Equal(new[] { "Driver Remove", "Inromation." }, answered);
                Assert.Equal(1, grid.Rows.Count);
                // The selected COM5 row is removed, which leaves COM3.
                Assert.Equal("COM3", grid["COMPort", 0].Value);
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
