using System;
using System.IO;

using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Manage_COMport2TCP.Tests
{
    /// <summary>
    /// Points Mono's registry, and the device installer run by the tests, at a temporary folder,
    /// and empties the device instances before each test.
    /// </summary>
    public abstract class TestRegistry
    {
        protected const string PortsKey = @"SYSTEM\CurrentControlSet\Enum\ROOT\PORTS";

        static TestRegistry()
        {
            string dir = Path.Combine(Path.GetTempPath(), "COMport2TCP-registry-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", dir);
        }

        protected TestRegistry()
        {
            Registry.LocalMachine.DeleteSubKeyTree(PortsKey, false);
        }

        // An instance as Windows holds it; settings null leaves out what Install writes.
        protected static void AddInstance(string instance, string hardwareId, string portName, string[] settings)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(PortsKey + "\\" + instance))
            using (RegistryKey param = key.CreateSubKey("Device Parameters"))
            {
                key.SetValue("HardwareID", new string[] { hardwareId }, RegistryValueKind.MultiString);
                key.SetValue("FriendlyName", "COMport2TCP Virtual Port (" + portName + ")");
                param.SetValue("PortName", portName);
                if (settings != null)
                {
                    param.SetValue("SendHostIp", settings[0]);
                    param.SetValue("ProtocolType", settings[1]);
                    param.SetValue("PortNum", settings[2]);
                }
            }
        }
    }
}
