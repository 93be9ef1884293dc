/*
 * Stores one sampled point of a run as a Realm object and maps it to JSON. The Type constants mark
 * a point as a real fix, a virtual point, or a pause or resume marker. Save fills an instance from
 * a TempRunningLocation, turns NaN readings into null and links the point to its RunningRecord.
 * Save only sets properties and does not write to a realm itself.
 */
using System;
using Realms;
using Newtonsoft.Json;

namespace Valvadex.Core.Models.Domains
{
    /// <summary>
    /// With opt-in serialization only members marked JsonProperty reach JSON, so Index and
    /// RunningRecord never appear there.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    [Preserve(AllMembers = true)]
    public class RunningLocation : RealmObject
    {
        /// <summary>
        /// 真实位置
        /// </summary>
        public const int TypeReal = 0;
        /// <summary>
        /// 虚假位置
        /// </summary>
        public const int TypeVirtual = 1;
        /// <summary>
        /// 暂停
        /// </summary>
        public const int TypePause = 2;
        /// <summary>
        /// 恢复
        /// </summary>
        public const int TypeResume = 3;

        /// <summary>
        /// Realm needs this parameterless constructor to create stored objects.
        /// </summary>
        [Preserve]
        public RunningLocation() { }

        /// <summary>
        /// Local primary key, which Save never writes; two stored points with the same Index would
        /// collide.
        /// </summary>
        [PrimaryKey]

        [Preserve(AllMembers = true)]
        [JsonIgnore]
        public long Index { get; set; }
        /// <summary>
        /// 位置类型：真实（wifi|gps）
        /// 虚拟：（第一个点|派单）
        /// 暂停位置
        /// 恢复位置
        /// </summary>
        [JsonProperty("type")]
        public int Type { get; set; }

        /// <summary>
        /// Type above is a plain int, and nothing here limits it to the four constants.
        /// RegisteredTime is the only time value that cannot be null.
        /// </summary>
        [JsonProperty("registeredTime")]
        public long RegisteredTime { get; set; }
        /// <summary>
        /// 距离跑步开始 ST
        /// </summary>
        [JsonProperty("totalTime")]
        public long? TotalTime { get; set; }
        /// <summary>
        /// 距离上个位置 ST
        /// </summary>
        [JsonProperty("activityTime")]
        public long? ActivityTime { get; set; }
        /// <summary>
        /// 跑步时间 ST
        /// </summary>
        [JsonProperty("runningTime")]
        public long? RunningTime { get; set; }
        /// <summary>
        /// 暂停时间
        /// </summary>
        [JsonProperty("recordingTime")]
        public long? RecordingTime { get; set; }


        /// <summary>
        /// 纬度
        /// </summary>
        [JsonProperty("latitude")]
        public double? Latitude { get; set; }
        /// <summary>
        /// 经度
        /// </summary>
        [JsonProperty("longitude")]
        public double? Longitude { get; set; }
        /// <summary>
        /// 海拔
        /// </summary>
        [JsonProperty("altitude")]
        public double? Altitude { get; set; }
        /// <summary>
        /// 速度 (m/s)（-1则无此定位）
        /// </summary>
        [JsonProperty("speed")]
        public float? Speed { get; set; }
        /// <summary>
        /// 配速
        /// </summary>
        [JsonProperty("pace")]
        public float? Pace { get; set; }

        /// <summary>
        /// 距离距离上个位置 KM
        /// </summary>
        [JsonProperty("distance")]
        public float? Distance { get; set; }

        [JsonProperty("calories")]
        public float? Calories { get; set; }



        /// <summary>
        /// 建立路径链表关系
        /// </summary>
        /// <value>The running record.</value>
        [Preserve(AllMembers = true)]
        [JsonIgnore]
        public RunningRecord RunningRecord { get; set; }

        /// <summary>
        /// Copies every serialized field from tempLocation, links runningRecord as given and
        /// returns this, so the call can be chained. tempLocation must not be null, because its
        /// members are read unconditionally.
        /// </summary>
        public RunningLocation Save(TempRunningLocation tempLocation, RunningRecord runningRecord)
        {
            Type = tempLocation.Type;
            RegisteredTime = tempLocation.RegisteredTime;
            TotalTime = tempLocation.TotalTime;
            ActivityTime = tempLocation.ActivityTime;
            RunningTime = tempLocation.RunningTime;
            RecordingTime = tempLocation.RecordingTime;
            // A NaN coordinate becomes null, so a Latitude of NaN is stored as null while 31.2
            // stays 31.2. The cast runs only after the null check, so it cannot throw.
            Latitude = tempLocation.Latitude != null && !Double.IsNaN((double)tempLocation.Latitude) ? tempLocation.Latitude : null;
            Longitude = tempLocation.Longitude != null && !Double.IsNaN((double)tempLocation.Longitude) ? tempLocation.Longitude : null;
            Altitude = tempLocation.Altitude != null && !Double.IsNaN((double)tempLocation.Altitude) ? tempLocation.Altitude : null;
            // Speed and Pace are floats widened to double for the NaN test. A float NaN is still
            // NaN after widening, so they are filtered the same way as the coordinates.
            Speed = tempLocation.Speed != null && !Double.IsNaN((double)tempLocation.Speed) ? tempLocation.Speed : null;
            Pace = tempLocation.Pace != null && !Double.IsNaN((double)tempLocation.Pace) ? tempLocation.Pace : null;
            // Distance and Calories skip the NaN filter and keep whatever the temporary point
            // held.
            Distance = tempLocation.Distance;
            Calories = tempLocation.Calories;
            this.RunningRecord = runningRecord;
            return this;
        }
    }
}
