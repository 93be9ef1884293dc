/*
 * Bindable model of a device found by scanning, identified by a fixed Guid and carrying a display
 * name, registration flags, MAC address bytes and hardware info. Equality and hashing use only the
 * Guid, so lists and hash sets treat repeated scan results for the same device as one item even
 * when their other properties differ.
 */
using System;
using Valvadex.Models;
using Prism.Mvvm;

namespace Valvadex.UIComponentsViewModels
{
    public class ScannedDevice: BindableBase
    {
        private string _displayName;
        private bool _isRegistered;
        private byte[] _macAddress;
        private HardwareInfo _hardwareInfo;
        private bool _isRegistering;

        public Guid DeviceId { get; }
        public string DeviceIdString => DeviceId.ToString();

        public string DisplayName
        {
            get => _displayName;
            // Assignment is skipped when the value is unchanged, so no change notification is
            // raised.
            set {if(_displayName != value) SetProperty(ref _displayName, value);}
        }

        public bool IsRegistered
        {
            get => _isRegistered;
            set
            {
                if(_isRegistered == value) return;
                SetProperty(ref _isRegistered, value);
            }
        }

        public bool IsRegistering
        {
            get => _isRegistering;
            set => SetProperty(ref _isRegistering, value);
        }

        public byte[] MacAddress
        {
            get => _macAddress;
            // SetProperty compares arrays by reference, so replacing the address with a new array
            // holding the same bytes still raises a change.
            set => SetProperty(ref _macAddress, value);
        }

        public HardwareInfo HardwareInfo
        {
            get => _hardwareInfo;
            set
            {
                SetProperty(ref _hardwareInfo, value);
            } 
        }

        public ScannedDevice(Guid deviceGuid)
        {
            DeviceId = deviceGuid;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ScannedDevice;
            if (other == null) return false;

            return DeviceId.Equals(other.DeviceId);
        }

        public override int GetHashCode()
        {
            return DeviceId.GetHashCode();
        }
    }
}
