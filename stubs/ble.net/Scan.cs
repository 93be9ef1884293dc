// Stand-in for ble.net (not served here): scan settings and what a scan reports.
using System;
using System.Collections.Generic;
using nexus.protocols.ble.scan.advertisement;

namespace nexus.protocols.ble.scan
{
    public enum ScanMode
    {
        Balanced,
        LowLatency
    }

    public struct ScanSettings
    {
        public ScanMode Mode { get; set; }

        public bool IgnoreRepeatBroadcasts { get; set; }

        public ScanFilter Filter { get; set; }
    }

    public class ScanFilter
    {
        public bool IgnoreRepeatBroadcasts { get; set; }

        public ScanFilter SetIgnoreRepeatBroadcasts(bool ignoreRepeatBroadcasts)
        {
            IgnoreRepeatBroadcasts = ignoreRepeatBroadcasts;
            return this;
        }
    }

    public interface IBleAdvertisement
    {
        string DeviceName { get; }

        IEnumerable<AdvertisingManufacturerData> ManufacturerSpecificData { get; }
    }

    public interface IBlePeripheral
    {
        Guid DeviceId { get; }

        byte[] Address { get; }

        IBleAdvertisement Advertisement { get; }
    }
}

namespace nexus.protocols.ble.scan.advertisement
{
    public struct AdvertisingManufacturerData
    {
        public AdvertisingManufacturerData(ushort? companyId, byte[] data)
        {
            CompanyId = companyId;
            Data = data;
        }

        public ushort? CompanyId { get; }

        public byte[] Data { get; }
    }
}
