/*
 * Holds one discovered BLE device's id, advertised name and formatted address. Identity depends on
 * DeviceId alone, so collections treat repeated sightings of a device as the same entry.
 */
using System;

namespace Valvadex.Core.ViewModels
{

    public class ScanDeviceInfo
    {
        public Guid DeviceId { get; private set; }

        public string DeviceName { get; private set; }

        public string DeviceAddress { get; private set; }

        public ScanDeviceInfo(Guid guid, string name, string address = null)
        {
            DeviceId = guid;
            DeviceName = name;
            DeviceAddress = address;
        }

        /// <summary>
        /// Name and address are ignored, so two instances with the same DeviceId are equal even if
        /// their names differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is ScanDeviceInfo other)
            {
                return other.DeviceId.Equals(DeviceId);
            }
            return false;
        }

        /// <summary>
        /// Hashes only DeviceId to stay consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return DeviceId.GetHashCode();
        }
    }
}
