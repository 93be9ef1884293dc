using Realms;

namespace Valvadex.Core.Models.Domains {
    /// <summary>
    /// 러닝 로그에 기록할 위치 정보
    /// </summary>
    public class RunningLocation : RealmObject {
        /// <summary>
        /// Types are stored as ints. TypeRealGeoPoint and LocationType.Gps are aliases of TypeReal,
        /// so all three equal 0.
        /// </summary>
        public const int TypeReal     = 0;
        public const int TypeVirtual  = 1;
        public const int TypePause    = 2;
        public const int TypeResume   = 3;
        public const int TypeRealGeoPoint = TypeReal;

        public static class LocationType {
            public const int Gps = TypeReal;
        }

        /// <summary>
        /// Realm needs a parameterless constructor to create managed instances.
        /// </summary>
        public RunningLocation() { }

        /// <summary>
        /// 일련번호
        /// </summary>
        [PrimaryKey]
        public long Index { get; set; }

        /// <summary>
        /// 타입, [ 0:real, 1:virtual, 2:pause, 3:resume ]
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 등록 시간
        /// </summary>
        public long RegisteredTime { get; set; }

        /// <summary>
        /// 경과 시간
        /// </summary>
        public long? TotalTime { get; set; }

        /// <summary>
        /// 운동 시간 (총 경과 시간 - 멈춤 시간)
        /// </summary>
        public long? ActivityTime { get; set; }

        /// <summary>
        /// 달린 시간 (일시정지 제외한 기록된 시간)
        /// </summary>
        public long? RunningTime { get; set; }

        /// <summary>
        /// 기록한 시간, recordingTime총 경과시간 - 일시정지시간 - [가짜이동시간]
        /// </summary>
        public long? RecordingTime { get; set; }

        /// <summary>
        /// 위도
        /// </summary>
        public double? Latitude { get; set; }

        /// <summary>
        /// 경도
        /// </summary>
        public double? Longitude { get; set; }

        /// <summary>
        /// 고도
        /// </summary>
        public double? Altitude { get; set; }

        /// <summary>
        /// 정밀도
        /// </summary>
        public double? Accuracy { get; set; }

        /// <summary>
        /// 속도 m/s
        /// </summary>
        public float? Speed { get; set; }

        /// <summary>
        /// 현재 페이스, second/meter
        /// </summary>
        public float? Pace { get; set; }

        /// <summary>
        /// 거리
        /// </summary>
        public float? Distance { get; set; }

        /// <summary>
        /// 칼로리
        /// </summary>
        public float? Calories { get; set; }

        /// <summary>
        /// 러닝 기록
        /// </summary>
        public RunningRecord RunningRecord { get; set; }

        /// <summary>
        /// Copies a temp location into this object and returns this for chaining. Index is not set
        /// here, so the caller assigns the primary key. For a managed object, this must run inside
        /// a write transaction.
        /// </summary>
        public RunningLocation Save(TempRunningLocation tempLocation, RunningRecord runningRecord) {
            this.Type = tempLocation.Type;
            this.RegisteredTime = tempLocation.RegisteredTime;
            this.TotalTime = tempLocation.TotalTime;
            this.ActivityTime = tempLocation.ActivityTime;
            this.RunningTime = tempLocation.RunningTime;
            this.RecordingTime = tempLocation.RecordingTime;
            // The ?? NaN fallback sends null and NaN down the same path, so each stored coordinate
            // or measurement is either a real number or null.
            this.Latitude = !double.IsNaN(tempLocation.Latitude ?? double.NaN) ? tempLocation.Latitude : null;
            this.Longitude = !double.IsNaN(tempLocation.Longitude ?? double.NaN) ? tempLocation.Longitude : null;
            this.Accuracy = !double.IsNaN(tempLocation.Accuracy ?? double.NaN) ? tempLocation.Accuracy : null;
            this.Altitude = !double.IsNaN(tempLocation.Altitude ?? double.NaN) ? tempLocation.Altitude : null;
            this.Accuracy = !double.IsNaN(tempLocation.Accuracy ?? double.NaN) ? tempLocation.Accuracy : null;
            // The float is widened to double only for the NaN test. The stored value is the
            // original float.
            this.Speed = !double.IsNaN(tempLocation.Speed ?? double.NaN) ? tempLocation.Speed : null;
            this.Pace = !double.IsNaN(tempLocation.Pace ?? double.NaN) ? tempLocation.Pace : null;
            // Distance and Calories are copied without the NaN test.
            this.Distance = tempLocation.Distance;
            this.Calories = tempLocation.Calories;
            this.RunningRecord = runningRecord;
            return this;
        }
    }

}
