/*
 * Deserialization target with three string lists for download, update and remove; a missing key
 * leaves that list null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BranoLia.Bean.Response
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BeanRunningSync
    {
        [JsonProperty("downloadList")]
        public List<string> DownloadList { get; set; }

        [JsonProperty("updateList")]
        public List<string> UpdateList { get; set; }

        [JsonProperty("removeList")]
        public List<string> RemoveList { get; set; }
    }
}
