using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;

namespace Manage_COMport2TCP
{
    /// <summary>
    /// Installs, lists and removes the instances of the COMport2TCP virtual COM port driver,
    /// a root-enumerated Ports device, through the driver package's device installer (devcon.exe).
    /// </summary>
    public class WdfDriverHelper
    {
        // Where Windows holds the instances of a root-enumerated Ports device.
        private const string PortsKey = @"SYSTEM\CurrentControlSet\Enum\ROOT\PORTS";
        private const string InstanceIdPrefix = @"ROOT\PORTS\";
        private const string ParametersKey = "Device Parameters";

        // The settings that Install writes into an instance's Device Parameters.
        private const string SendHostIpValue = "SendHostIp";
        private const string ProtocolTypeValue = "ProtocolType";
        private const string PortNumValue = "PortNum";

        private const string Installer = "devcon.exe";

        /// <summary>Name of the device, as the driver package's INF gives it.</summary>
        public string DeviceName { get; private set; } = "COMport2TCP Virtual Port";

        /// <summary>Name of the driver, which names its hardware ID and INF.</summary>
        public string DriverName { get; private set; } = "COMport2TCP";

        private string HardwareId { get { return @"root\" + DriverName; } }

        /// <summary>INF file of the driver package.</summary>
        public string InfName { get { return DriverName + ".inf"; } }

        /// <summary>Folder of the driver package, next to the program.</summary>
        public string DriverDir
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "driver"); }
        }

        public void SetName(string deviceName, string driverName)
        {
            DeviceName = deviceName;
            DriverName = driverName;
        }

        /// <summary>
        /// Lists every instance of the device that holds its settings as a row of the grid.
        /// </summary>
        public void ViewDriverList(DataGridView grid, out uint found, out uint valid)
        {
            found = 0;
            valid = 0;
            foreach (string instance in ListInstances())
            {
                found++;
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(PortsKey + "\\" + instance))
                using (RegistryKey param = key.OpenSubKey(ParametersKey))
                {
                    if (param == null)
                    {
                        continue;
                    }
                    object portName = param.GetValue("PortName");
                    object sendIp = param.GetValue(SendHostIpValue);
                    object protocol = param.GetValue(ProtocolTypeValue);
                    object portNum = param.GetValue(PortNumValue);
                    if (sendIp == null || protocol == null || portNum == null)
                    {
                        continue;
                    }
                    grid.Rows.Add(portName, key.GetValue("FriendlyName"), sendIp, protocol, portNum);
                    valid++;
                }
            }
        }

        /// <summary>
        /// Installs a new instance of the device and writes its settings.
        /// </summary>
        public void Install(BackgroundWorker worker, string driverDir, string infName,
                            string sendIp, string protocol, string portNum)
        {
            worker.ReportProgress(1);
            List<string> before = ListInstances();
            worker.ReportProgress(3);

            RunInstaller(driverDir, "install \"" + infName + "\" \"" + HardwareId + "\"");
            worker.ReportProgress(7);

            string created = ListInstances().Find(delegate(string i) { return !before.Contains(i); });
            if (created == null)
            {
                throw new Exception("The installer added no instance of " + HardwareId + ".");
            }
            using (RegistryKey param = Registry.LocalMachine.CreateSubKey(PortsKey + "\\" + created + "\\" + ParametersKey))
            {
                param.SetValue(SendHostIpValue, sendIp);
                param.SetValue(ProtocolTypeValue, protocol);
                param.SetValue(PortNumValue, portNum);
                param.Flush();
            }
            worker.ReportProgress(10);
        }

        /// <summary>
        /// Removes the instance of the device that has the friendly name.
        /// </summary>
        public void Remove(string driverDir, string infName, string friendlyName)
        {
            string instance = ListInstances().Find(delegate(string i)
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(PortsKey + "\\" + i))
                {
                    return friendlyName == key.GetValue("FriendlyName") as string;
                }
            });
            if (instance == null)
            {
                throw new Exception("No device is named " + friendlyName + ".");
            }
            RunInstaller(driverDir, "remove \"@" + InstanceIdPrefix + instance + "\"");
        }

        // The instance keys whose HardwareID holds the device's hardware ID.
        private List<string> ListInstances()
        {
            List<string> instances = new List<string>();
            using (RegistryKey ports = Registry.LocalMachine.OpenSubKey(PortsKey))
            {
                if (ports == null)
                {
                    return instances;
                }
                foreach (string name in ports.GetSubKeyNames())
                {
                    using (RegistryKey key = ports.OpenSubKey(name))
                    {
                        string[] ids = key.GetValue("HardwareID") as string[];
                        if (ids != null && Array.Exists(ids, delegate(string id)
                            { return string.Equals(id, HardwareId, StringComparison.OrdinalIgnoreCase); }))
                        {
                            instances.Add(name);
                        }
                    }
                }
            }
            return instances;
        }

        // Runs the device installer in the driver package's folder; throws when it fails.
        private static void RunInstaller(string driverDir, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(driverDir, Installer), arguments);
            info.WorkingDirectory = driverDir;
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;

            Process process;
            try
            {
                process = Process.Start(info);
            }
            catch (Exception ex)
            {
                throw new Exception("The device installer " + info.FileName + " could not be started: " + ex.Message, ex);
            }
            using (process)
            {
                System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    string message = (error.Result + " " + output).Trim();
                    throw new Exception(Installer + " " + arguments + " failed (exit code " + process.ExitCode + "): " + message);
                }
            }
        }
    }
}
