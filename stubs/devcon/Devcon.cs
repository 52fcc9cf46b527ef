// Stand-in for the driver package's device installer devcon.exe and for Windows' device
// manager behind it, which this machine lacks. It knows only the two calls that
// WdfDriverHelper makes, and keeps the device's instances in the registry as Windows does:
//   devcon install <inf> <hardware ID>   adds the next instance ROOT\PORTS\NNNN of the device
//                                        that the INF in the working folder names for that ID
//   devcon remove @<instance ID>         deletes that instance
// No driver is loaded: the instances are registry keys only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

using Microsoft.Win32;

internal static class Devcon
{
    private const string EnumKey = @"SYSTEM\CurrentControlSet\Enum";
    private const string PortsKey = EnumKey + @"\ROOT\PORTS";

    private static int Main(string[] args)
    {
        try
        {
            if (args.Length == 3 && args[0] == "install")
            {
                Install(args[1], args[2]);
                return 0;
            }
            if (args.Length == 2 && args[0] == "remove" && args[1].StartsWith("@"))
            {
                Remove(args[1].Substring(1));
                return 0;
            }
            Console.Error.WriteLine("Usage: devcon install <inf> <hardware ID> | devcon remove @<instance ID>");
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.Message);
        }
        // Every failure exits with 1 here, while devcon uses 2 for a failure and 3 for a usage
        // error, and 1 means that a reboot is needed.
        return 1;
    }

    private static void Install(string inf, string hardwareId)
    {
        if (!File.Exists(inf))
        {
            throw new Exception("The INF " + inf + " is not in " + Directory.GetCurrentDirectory() + ".");
        }
        string deviceName = DeviceName(File.ReadAllLines(inf), hardwareId);

        using (RegistryKey ports = Registry.LocalMachine.CreateSubKey(PortsKey))
        {
            string[] names = ports.GetSubKeyNames();
            HashSet<string> usedPorts = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string name in names)
            {
                using (RegistryKey param = ports.OpenSubKey(name + @"\Device Parameters"))
                {
                    if (param != null && param.GetValue("PortName") != null)
                    {
                        usedPorts.Add(param.GetValue("PortName").ToString());
                    }
                }
            }
            int instance = 0;
            while (Array.IndexOf(names, instance.ToString("D4")) >= 0)
            {
                instance++;
            }
            // Windows' Ports class installer claims the COM number from its COM name database;
            // this stub takes the lowest COMn that no instance under ROOT\PORTS names.
            int com = 1;
            while (usedPorts.Contains("COM" + com))
            {
                com++;
            }

            string portName = "COM" + com;
            using (RegistryKey key = ports.CreateSubKey(instance.ToString("D4")))
            {
                key.SetValue("HardwareID", new string[] { hardwareId }, RegistryValueKind.MultiString);
                key.SetValue("FriendlyName", deviceName + " (" + portName + ")");
                using (RegistryKey param = key.CreateSubKey("Device Parameters"))
                {
                    param.SetValue("PortName", portName);
                }
            }
            Console.WriteLine(@"ROOT\PORTS\" + instance.ToString("D4") + ": Device node created. Install is complete.");
        }
    }

    // The device description of the INF's model line for the hardware ID, its %string% resolved.
    private static string DeviceName(string[] lines, string hardwareId)
    {
        Dictionary<string, string> strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        string description = null;
        string section = "";
        foreach (string raw in lines)
        {
            string line = raw.Split(';')[0].Trim();
            if (line.StartsWith("["))
            {
                section = line.Trim('[', ']');
                continue;
            }
            int eq = line.IndexOf('=');
            if (eq < 0)
            {
                continue;
            }
            string left = line.Substring(0, eq).Trim();
            string right = line.Substring(eq + 1).Trim();
            if (section.Equals("Strings", StringComparison.OrdinalIgnoreCase))
            {
                strings[left] = right.Trim('"');
            }
            else if (Array.Exists(right.Split(','), id => id.Trim().Equals(hardwareId, StringComparison.OrdinalIgnoreCase)))
            {
                description = left;
            }
        }
        if (description == null)
        {
            throw new Exception("The INF has no device with the hardware ID " + hardwareId + ".");
        }
        return Regex.Replace(description, "%([^%]+)%",
            m => strings.ContainsKey(m.Groups[1].Value) ? strings[m.Groups[1].Value] : m.Value);
    }

    private static void Remove(string instanceId)
    {
        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(EnumKey + "\\" + instanceId))
        {
            if (key == null)
            {
                throw new Exception("No device has the instance ID " + instanceId + ".");
            }
        }
        Registry.LocalMachine.DeleteSubKeyTree(EnumKey + "\\" + instanceId);
        Console.WriteLine(instanceId + ": Removed");
    }
}
