using Realms;
using System;

namespace Valvadex.Core.Models.Domains {
    /// <summary>
    /// 환경설정, 개인 사용자의 경우 1개, UserID : 텅
    /// </summary>
    public class Preference : RealmObject {

        /// <summary>
        /// 일련번호
        /// </summary>
        [PrimaryKey]
        public int Index { get; set; }

        /// <summary>
        /// 디바이스명
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// 연결된 디바이스의 GUID
        /// </summary>
        public string DeviceGuid { get; set; }

        /// <summary>
        /// 연결된 디바이스의 MAC 주소
        /// </summary>
        public string DeviceAddress { get; set; }

        /// <summary>
        /// 디바이스 모델 번호, ModelNumber
        /// </summary>
        public int ModelNo { get; set; }

        /// <summary>
        /// 디바이스 펌웨어 버전
        /// </summary>
        public char FirmwareVersion { get; set; }

        /// <summary>
        /// 헤드각 조정
        /// </summary>
        public float? HeadAngleAdjustment { get; set; }

        /// <summary>
        /// 마지막으로 선택한 디바이스 저장 (002)
        /// </summary>
        public static bool SaveLastDevice(Realm realm, string deviceName, string deviceGuid, string deviceAddress)
        {
            // There is only one row, at Index 0. It is created on the first call, and other fields
            // keep their values. This cannot run inside another open write transaction. If the
            // method throws before Commit, disposing the transaction rolls the write back.
            using (var transaction = realm.BeginWrite())
            {
                var preference = realm.Find<Preference>(0) ?? realm.Add(new Preference { Index = 0 });
                preference.DeviceName = deviceName;
                preference.DeviceGuid = deviceGuid;
                preference.DeviceAddress = deviceAddress;
                transaction.Commit();
                return true;
            }
        }
    }

}
