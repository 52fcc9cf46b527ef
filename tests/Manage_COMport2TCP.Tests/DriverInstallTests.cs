/*
 * Runs WdfDriverHelper's Install and Remove end to end against the devcon.exe in DriverDir and the
 * registry that TestRegistry sets up, then reads the results back through ViewDriverList into a
 * five-column grid. Each test starts with no instances, because the base constructor deletes
 * ROOT\PORTS first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Xunit;

namespace Manage_COMport2TCP.Tests
{
    public class DriverInstallTests : TestRegistry
    {
        private readonly WdfDriverHelper helper = new WdfDriverHelper();
        private readonly List<int> progress = new List<int>();
        private readonly BackgroundWorker worker = new BackgroundWorker();

        public DriverInstallTests()
        {
            // Passing the helper's own names back keeps the defaults, so the INF in DriverDir must
            // list the hardware ID root\COMport2TCP.
            helper.SetName(helper.DeviceName, helper.DriverName);
            // BackgroundWorker.ReportProgress throws InvalidOperationException unless this is
            // true, and Install calls it at each step.
            worker.WorkerReportsProgress = true;
            // RunWorkerAsync is never called, so ReportProgress raises this handler directly on
            // the test thread and progress is filled before the asserts run.
            worker.ProgressChanged += (sender, e) => progress.Add(e.ProgressPercentage);
        }

        [Fact]
        public void InstallAddsAPortWithItsSettings()
        {
            helper.Install(worker, helper.DriverDir, helper.InfName, "127.0.0.1", "TCP", "5000");
            helper.Install(worker, helper.DriverDir, helper.InfName, "127.0.0.2", "UDP", "65535");

            DataGridView grid = List();
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal(new object[] { "127.0.0.1", "TCP", "5000" }, Settings(grid.Rows[0]));
            Assert.Equal(new object[] { "127.0.0.2", "UDP", "65535" }, Settings(grid.Rows[1]));
            // The DataGridView indexer takes the column first, so this compares the port names of
            // rows 0 and 1, which must be different COM names.
            Assert.NotEqual(grid[0, 0].Value, grid[0, 1].Value);
            // Column 1 of the first row is its friendly name, which must be the device name
            // followed by that row's port in parentheses.
            Assert.Equal(helper.DeviceName + " (" + grid[0, 0].Value + ")", grid[1, 0].Value);
            Assert.NotEmpty(progress);
            // Install reports 1, 3, 7 and 10, so every value falls within the 0 to 10 range.
            Assert.All(progress, value => Assert.InRange(value, 0, 10));
        }

        [Fact]
        public void RemoveDeletesOnlyTheNamedPort()
        {
            helper.Install(worker, helper.DriverDir, helper.InfName, "127.0.0.1", "TCP", "5000");
            helper.Install(worker, helper.DriverDir, helper.InfName, "127.0.0.2", "UDP", "6000");
            // The friendly name of the first installed port, the one with TCP on 5000.
            string removed = (string)List()[1, 0].Value;

            helper.Remove(helper.DriverDir, helper.InfName, removed);
            // The instance is gone, so the second call finds no friendly name that matches and
            // throws before it runs the installer.
            Assert.Throws<Exception>(() => helper.Remove(helper.DriverDir, helper.InfName, removed));

            DataGridView grid = List();
            Assert.Equal(1, grid.Rows.Count);
            // Column 3 is the protocol, so the row that remains is the UDP port from the second
            // install.
            Assert.Equal("UDP", grid[3, 0].Value);
        }

        [Fact]
        public void InstallWithoutTheInfFailsWithTheInstallersMessage()
        {
            // A new folder that holds only devcon.exe, so the installer finds no INF in its
            // working directory and fails.
            string dir = Path.Combine(Path.GetTempPath(), "COMport2TCP-driver-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(helper.DriverDir, "devcon.exe"), Path.Combine(dir, "devcon.exe"));

            Exception error = Assert.Throws<Exception>(
                () => helper.Install(worker, dir, helper.InfName, "127.0.0.1", "TCP", "5000"));

            // RunInstaller puts the installer's standard error into its exception message, so the
            // stub's text reaches the caller.
            Assert.Contains("The INF " + helper.InfName + " is not in", error.Message);
            Assert.Equal(0, List().Rows.Count);
            Directory.Delete(dir, true);
        }

        private DataGridView List()
        {
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            // Five columns hold the five values that ViewDriverList adds per row, and with no
            // new-row line Rows.Count counts only instances.
            grid.ColumnCount = 5;
            uint found, valid;
            helper.ViewDriverList(grid, out found, out valid);
            // Every instance found held all three settings, so none was skipped.
            Assert.Equal(found, valid);
            return grid;
        }

        private static object[] Settings(DataGridViewRow row)
        {
            return new object[] { row.Cells[2].Value, row.Cells[3].Value, row.Cells[4].Value };
        }
    }
}
