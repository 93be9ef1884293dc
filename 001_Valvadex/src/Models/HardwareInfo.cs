namespace Valvadex.Models
{
    /// <summary>
    /// 기기의 모델 번호와 펌웨어 버전, BLE 광고의 제조사 데이터에서 읽는다
    /// </summary>
    public class HardwareInfo
    {
        /// <summary>
        /// 모델마다 배포된 최신 펌웨어 버전
        /// </summary>
        private const char LatestFirmware = 'C';

        /// <summary>
        /// 100: SOUL RFP BIO, 101: JVC HA-ET870BV
        /// </summary>
        public int ModelNo { get; set; }

        /// <summary>
        /// 'A' ~ 'Z'
        /// </summary>
        public char FirmwareCode { get; set; }

        public char LatestFirmwareCode => LatestFirmware;

        public string FirmwareName => FirmwareCode.ToString();

        public bool IsUpToDate => FirmwareCode >= LatestFirmwareCode;

        /// <summary>
        /// 제조사 데이터 [모델 번호, 펌웨어 버전 문자] 를 읽는다, 읽을 수 없으면 null
        /// </summary>
        public static HardwareInfo FromManufactureData(int? companyId, byte[] data)
        {
            if (companyId == null || data == null || data.Length < 2 || data[0] < 100 || data[1] < 'A' || data[1] > 'Z')
            {
                return null;
            }

            return new HardwareInfo
            {
                ModelNo = data[0],
                FirmwareCode = (char) data[1]
            };
        }
    }
}
