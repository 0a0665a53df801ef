/*
 * Stand-in for Plugin.DeviceInfo, which no registry here serves: the device's model is this
 * machine's name.
 */
using System;
using Plugin.DeviceInfo.Abstractions;

namespace Plugin.DeviceInfo.Abstractions
{
    public interface IDeviceInfo
    {
        string Model { get; }
    }
}

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static IDeviceInfo Current { get; } = new DeviceInfoImplementation();
    }

    class DeviceInfoImplementation : IDeviceInfo
    {
        public string Model => Environment.MachineName;
    }
}
