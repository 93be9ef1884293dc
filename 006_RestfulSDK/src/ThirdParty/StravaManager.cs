/*
 * Sends running records to the Strava v3 API with a bearer token fixed at construction. An indoor
 * record becomes one form-encoded POST that creates an activity. An outdoor record is turned into
 * a GPX document, uploaded as multipart data and polled every 300 ms while its status shows
 * processing, then its activity id is read. Both paths return a StravaResult pairing that id with
 * the caller's localIndex and uuid. The host comes from an environment variable when set,
 * otherwise a built-in default.
 */
using BranoLia.Bean.Pair;
using BranoLia.Implement;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace BranoLia.ThirdParty
{
    public class StravaManager : BaseHttpManager, IDisposable
    {
        /// <summary>
        /// Kept with the Bearer prefix already added, ready for use as the Authorization header
        /// value.
        /// </summary>
        private readonly string _accessToken;
        /// <summary>
        /// Read once per instance when the field initializes; a set environment variable replaces
        /// the default host.
        /// </summary>
        private readonly string _host = Environment.GetEnvironmentVariable("VALVADEX_STRAVA_HOST") ?? "https://www.strava.com";
        public StravaManager(string accessToken)
        {
            _accessToken = "Bearer " + accessToken;
        }

        /// <summary>
        /// Builds form fields from the record, posts them, reads id from the JSON reply and returns
        /// it with localIndex and uuid.
        /// </summary>
        public async Task<StravaResult> AddIndoorActivity(BeanRunningRecord beanRunningRecord, long localIndex, string uuid)
        {
            var host = _host;
            var subUrl = $"/api/v3/activities";
            var headers = CreateHeader();
            // Name comes from Title, and type is fixed to Run. elapsed_time is TotalTime divided
            // by 1000, e.g. 1805000 gives 1805. start_date_local is RegisteredTime in Unix
            // milliseconds turned into local clock time. distance uses invariant formatting, so a
            // decimal point is sent under any culture.
            var param = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("name", beanRunningRecord.Title),
                new KeyValuePair<string, string>("type", "Run"),
                new KeyValuePair<string, string>("start_date_local", System.DateTimeOffset.FromUnixTimeMilliseconds((long)beanRunningRecord.RegisteredTime).LocalDateTime.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'")),
                new KeyValuePair<string, string>("elapsed_time", (beanRunningRecord.TotalTime / 1000).ToString()),
                new KeyValuePair<string, string>("distance", FormattableString.Invariant($"{beanRunningRecord.Distance}")),
            };

            // With T = string, Parse returns the body unchanged and runs no ApiException probe;
            // the text is read here as a JObject instead.
            var json = JObject.Parse(await Post<string>(host, subUrl, headers, param));

            // Strava's id is returned with localIndex and uuid passed through untouched.
            var result = new StravaResult()
            {
                Id = json["id"].Value<long>(),
                LocalIndex = localIndex,
                UUID = uuid
            };
            return result;
        }

        /// <summary>
        /// Uploads a GPX file, polls the upload while it is still processing, then takes
        /// activity_id from the last reply.
        /// </summary>
        public async Task<StravaResult> AddOutdoorActivity(
            BeanDetailedRunningRecord beanDetailedRunningRecord,
            long localIndex,
            string uuid)
        {
            // A record whose locations all lack coordinates gives a track segment with no points.
            byte[] gpx = BeanFullRunningRecordToGPX(beanDetailedRunningRecord);
            //============================StravaStep.1=============================
            var client = CreateRequester(_host, CreateHeader());
            // Multipart parts: the GPX bytes as file running.gpx, the record's Title as name, and
            // gpx as data_type.
            var content = new MultipartFormDataContent
            {
                {new ByteArrayContent(gpx), "file", "running.gpx"},
                {new StringContent(beanDetailedRunningRecord.Record.Title), "name"},
                {new StringContent("gpx"), "data_type"}
            };
            // The raw upload reply is the starting state for the poll loop below.
            var response = await client.PostAsync("/api/v3/uploads", content);
            var body = await response.Content.ReadAsStringAsync();
            //==========================StravaStep.2===============================
            var uploadJson = JObject.Parse(body);
            // Keeps going only while error is null and status equals that exact processing text;
            // any other status or a non-null error ends the loop. Each pass waits 300 ms, then
            // fetches the upload by id with the string Get, so Parse is skipped and the body is
            // parsed here.
            while (uploadJson["error"].Value<string>() == null && uploadJson["status"].Value<string>() == "Your activity is still being processed.")
            {
                await Task.Delay(300);
                var uploadBody = await Get(_host, $"/api/v3/uploads/{uploadJson["id"].Value<long>()}", CreateHeader());
                uploadJson = JObject.Parse(uploadBody);
            }
            //==========================StravaStep.3===============================
            var id = uploadJson["activity_id"].Value<long>();
            // Same shape as the indoor result: Strava's activity id with the passed-through
            // localIndex and uuid.
            var result = new StravaResult()
            {
                Id = id,
                LocalIndex = localIndex,
                UUID = uuid
            };
            return result;
        }

        /// <summary>
        /// Builds a GPX 1.1 document as one string and returns its UTF-8 bytes: XML declaration,
        /// gpx root with namespace attributes, a metadata time, and one track whose single segment
        /// holds one trkpt per usable location.
        /// </summary>
        private byte[] BeanFullRunningRecordToGPX(BeanDetailedRunningRecord beanDetailedRunningRecord)
        {
            string header = @"<?xml version=""1.0"" encoding=""UTF-8""?>";
            string body = "<gpx\r\n" +
                "  creator=\"StravaGPX\"\r\n" +
                "  xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"\r\n" +
                "  xsi:schemaLocation=\"http://www.topografix.com/GPX/1/1 http://www.topografix.com/GPX/1/1/gpx.xsd http://www.garmin.com/xmlschemas/GpxExtensions/v3 http://www.garmin.com/xmlschemas/GpxExtensionsv3.xsd http://www.garmin.com/xmlschemas/TrackPointExtension/v1 http://www.garmin.com/xmlschemas/TrackPointExtensionv1.xsd\"\r\n" +
                "  version=\"1.1\"\r\n" +
                "  xmlns=\"http://www.topografix.com/GPX/1/1\"\r\n" +
                "  xmlns:gpxtpx=\"http://www.garmin.com/xmlschemas/TrackPointExtension/v1\"\r\n" +
                "  xmlns:gpxx=\"http://www.garmin.com/xmlschemas/GpxExtensions/v3\">";
            // RegisteredTime in Unix milliseconds, formatted at UTC offset; e.g. 0 gives
            // 1970-01-01T00:00:00Z.
            string metadata = "<metadata>" +
                $"<time>{System.DateTimeOffset.FromUnixTimeMilliseconds((long)beanDetailedRunningRecord.Record.RegisteredTime).ToString("yyyy-MM-dd'T'HH:mm:ss'Z'")}</time>" +
            "</metadata>";
            // Placeholder inside the track template, replaced below by the joined trkpt elements.
            var hookHook = "$TRK_SEG";
            var tracks = $"<trk><type>9</type><trkseg>{hookHook}</trkseg></trk>";

            var locationTrkpts = new List<string>();
            foreach (var l in beanDetailedRunningRecord.Locations)
            {
                // Points missing latitude or longitude are left out and add no element to the
                // segment.
                if (l.Latitude == null || l.Longitude == null)
                {
                    continue;
                }
                var trkpt = "";
                // Invariant formatting keeps a dot as the decimal separator in lat and lon
                // whatever the current culture.
                trkpt += FormattableString.Invariant($@"<trkpt lat=""{l.Latitude}"" lon=""{l.Longitude}"">");
                // Each point's time is its own RegisteredTime in Unix milliseconds, formatted as
                // in the metadata.
                trkpt += $"<time>{System.DateTimeOffset.FromUnixTimeMilliseconds((long)l.RegisteredTime).ToString("yyyy-MM-dd'T'HH:mm:ss'Z'")}</time>";
                trkpt += $"</trkpt>";
                locationTrkpts.Add(trkpt);
            }

            // With no usable points this leaves an empty trkseg.
            tracks = tracks.Replace(hookHook, string.Concat(locationTrkpts));

            return Encoding.UTF8.GetBytes(header
                + body
                + metadata
                + tracks
                + "</gpx>");
        }
        /// <summary>
        /// A new dictionary per request, holding only Authorization with the stored bearer value.
        /// </summary>
        private Dictionary<string, string> CreateHeader()
        {
            return new Dictionary<string, string>
                {
                    {"Authorization", _accessToken},
                };
        }

        /// <summary>
        /// No field holds a disposable resource, so there is nothing to release.
        /// </summary>
        public void Dispose() { }
    }
}
