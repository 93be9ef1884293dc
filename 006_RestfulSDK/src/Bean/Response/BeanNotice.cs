/*
 * Deserialization target for a single notice; createdAt and type are non-nullable, so absent keys
 * leave 0.
 */
using Newtonsoft.Json;

namespace BranoLia.Bean.Response
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BeanNotice 
    {
        //公告 Id
        [JsonProperty("id")]
        public string Id { get; set; }

        //公告標題
        [JsonProperty("title")]
        public string Title { get; set; }

        //公告內容
        [JsonProperty("content")]
        public string Content { get; set; }

        //公告發布時間
        [JsonProperty("createdAt")]
        public long CreatedAt { get; set; }

        //公告類型
        [JsonProperty("type")]
        public int Type { get; set; }
    }
}
