using System;
using System.IO;
using System.IO.Compression;
using Newtonsoft.Json.Linq;

namespace Valvadex.Models
{
    /// <summary>
    /// 기기의 모델 번호와 펌웨어 버전, BLE 광고의 제조사 데이터에서 읽는다
    /// </summary>
    public class HardwareInfo
    {
        /// <summary>
        /// 앱에 포함된 최신 펌웨어 패키지 (RawResources/firmware.zip): manifest.json 의 버전 문자, 설명, 이미지 크기
        /// </summary>
        private static readonly Lazy<(char Code, string Description, long Size)> LatestFirmware = new Lazy<(char, string, long)>(ReadLatestFirmware);

        /// <summary>
        /// 100: SOUL RFP BIO, 101: JVC HA-ET870BV
        /// </summary>
        public int ModelNo { get; set; }

        /// <summary>
        /// 'A' ~ 'Z'
        /// </summary>
        public char FirmwareCode { get; set; }

        public char LatestFirmwareCode => LatestFirmware.Value.Code;

        public string FirmwareName => FirmwareCode.ToString();

        public string LatestFirmwareName => LatestFirmwareCode.ToString();

        public string LatestFirmwareSize => $"{LatestFirmware.Value.Size / 1024.0:0.#} KB";

        public string LatestFirmwareDescription => LatestFirmware.Value.Description;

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

        private static (char, string, long) ReadLatestFirmware()
        {
            using (var package = new ZipArchive(typeof(HardwareInfo).Assembly.GetManifestResourceStream("Valvadex.RawResources.firmware.zip")))
            using (var reader = new StreamReader(package.GetEntry("manifest.json").Open()))
            {
                var manifest = JObject.Parse(reader.ReadToEnd());
                return (((string) manifest["firmware"])[0], (string) manifest["description"], package.GetEntry((string) manifest["image"]).Length);
            }
        }
    }
}
