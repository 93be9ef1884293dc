/*
 * Stores a run's simplified path as one encoded string, keyed locally by LocalIndex and linked to
 * its RunningRecord. Only Index, PathUrl and RegisteredTime are serialized to JSON.
 */
using System;
using Realms;
using Newtonsoft.Json;

namespace Valvadex.Core.Models.Domains
{
    [JsonObject(MemberSerialization.OptIn)]
    [Preserve(AllMembers = true)]
    public class RunningLocationPath : RealmObject
    {
        /// <summary>
        /// Local primary key with no JsonProperty, so under opt-in serialization it never appears
        /// in JSON.
        /// </summary>
        [PrimaryKey]
        [Preserve(AllMembers = true)]
        public long LocalIndex { get; set; }

        /// <summary>
        /// Separate from LocalIndex and nullable, so it may be absent while the local key is set.
        /// </summary>
        [JsonProperty("index")]
        [Preserve(AllMembers = true)]
        public long? Index { get; set; }
        /// <summary>
        /// 格式为 (抽稀点序号,经度，纬度|)
        /// </summary>
        /// <value>The path URL.</value>
        [JsonProperty("pathUrl")]
        [Preserve(AllMembers = true)]
        public string PathUrl { get; set; }

        [JsonProperty("registeredTime")]
        [Preserve(AllMembers = true)]
        public long RegisteredTime { get; set; }

        [Preserve]
        public RunningLocationPath()
        {

        }


        /// <summary>
        /// 建立路径链表关系
        /// </summary>
        /// <value>The running record.</value>
        [Preserve(AllMembers = true)]
        [JsonIgnore]
        public RunningRecord RunningRecord { get; set; }
    }
}
