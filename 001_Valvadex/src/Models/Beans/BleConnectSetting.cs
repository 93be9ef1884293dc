/*
 * Holds the four values used to connect to a BLE device, all set through the constructor. The
 * setters stay public, so a holder can change them afterwards.
 */
using System;

namespace Valvadex.Models.Beans
{
    /// <summary>
    /// 러닝 모니터가 BLE 기기에 연결할 때 쓰는 설정
    /// </summary>
    public class BleConnectSetting
    {
        public Guid DeviceGuid { get; set; }
        public float Height { get; set; }
        public int StepCountOffset { get; set; }
        public bool AutoStart { get; set; }

        public BleConnectSetting(Guid deviceGuid, float height, int stepCountOffset, bool autoStart)
        {
            DeviceGuid = deviceGuid;
            Height = height;
            StepCountOffset = stepCountOffset;
            AutoStart = autoStart;
        }
    }
}
