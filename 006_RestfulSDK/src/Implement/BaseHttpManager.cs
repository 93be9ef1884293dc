/*
 * Base for REST clients: each call builds its own HttpClient for a host and header set, sends GET,
 * POST, PUT or DELETE, and reads the reply body as a string. The typed overloads pass that string
 * to Parse<T>, which chooses a reading path by T and by the body's outer characters and throws
 * ApiException for a server error object. POST has form-encoded and JSON variants; POST and PUT
 * also take a request bean, and PUT takes a JObject, each turned into JSON text first. The HTTP
 * status code plays no part; results are decided from the body text only.
 */
using BranoLia.Bean;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace BranoLia.Implement
{
    public abstract class BaseHttpManager
    {
        /// <summary>
        /// BaseAddress lets subUrl resolve relative to host; each header pair goes into
        /// DefaultRequestHeaders. Callers dispose the client through their using blocks.
        /// </summary>
        protected HttpClient CreateRequester(string host, Dictionary<string, string> headers)
        {
            // new Uri throws UriFormatException when host is not an absolute URI.
            var httpClient = new HttpClient { BaseAddress = new Uri(host) };
            foreach (var item in headers)
            {
                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
            }
            return httpClient;
        }

        /// <summary>
        /// Shared by every deserialization here; JSON keys with no matching member are ignored.
        /// </summary>
        protected JsonSerializerSettings JsonSerializerSettings = new JsonSerializerSettings
        {
            MissingMemberHandling = MissingMemberHandling.Ignore
        };

        /// <summary>
        /// Primitive or string T goes through Convert.ChangeType; text wrapped in [ and ] is read
        /// straight as T; text wrapped in { and } is first probed as ApiException and thrown if
        /// ErrorCode is set, else read as T; anything else throws.
        /// </summary>
        protected T Parse<T>(string responseBody)
        {
            var type = typeof(T);
            if (type.IsPrimitive || type == typeof(string))
            {
                T r = default(T);
                try
                {
                    // E.g. T = int with body "42" gives 42. With T = string the body comes back
                    // unchanged and no error probe runs.
                    r = (T)Convert.ChangeType(responseBody, type);
                }
                catch (FormatException e)
                {
                    // A body that cannot convert to the primitive T is read as an error object,
                    // and its ApiException is thrown with the FormatException as inner cause.
                    var errorBean = JsonConvert.DeserializeObject<ApiException>(responseBody, JsonSerializerSettings);
                    throw new ApiException(errorBean, e);
                }
                return r;
            }
            else if (responseBody.StartsWith("[") && responseBody.EndsWith("]"))
            {
                // Array bodies go to T directly, with no ErrorCode probe.
                return JsonConvert.DeserializeObject<T>(responseBody, JsonSerializerSettings);
            }
            else if (responseBody.StartsWith("{") && responseBody.EndsWith("}"))
            {
                // An object body reaches T only if reading it as ApiException leaves ErrorCode
                // null.
                var errorBean = JsonConvert.DeserializeObject<ApiException>(responseBody, JsonSerializerSettings);
                if (errorBean.ErrorCode != null)
                {
                    throw new ApiException(errorBean);
                }
                return JsonConvert.DeserializeObject<T>(responseBody, JsonSerializerSettings);
            }
            // Empty text, plain words or JSON with surrounding whitespace end here, with the body
            // as the exception message.
            throw new JsonSerializationException(responseBody);
        }

        /// <summary>
        /// Returns the body text whatever the status; client and response are disposed after the
        /// body is read.
        /// </summary>
        protected async Task<string> Get(
            string host,
            string subUrl,
            Dictionary<string, string> headers,
            CancellationToken token = default(CancellationToken))
        {
            using (var requester = CreateRequester(host, headers))
            {
                using (var response = await requester.GetAsync(subUrl, token))
                {
                    return await response.Content.ReadAsStringAsync();
                }
            }
        }

        /// <summary>
        /// Typed GET: the raw body goes through Parse&lt;T&gt;.
        /// </summary>
        protected async Task<T> Get<T>(
            string host,
            string subUrl,
            Dictionary<string, string> headers,
            CancellationToken token = default(CancellationToken))
        {
            var responseBody = await Get(host, subUrl, headers, token);
            return Parse<T>(responseBody);
        }

        /// <summary>
        /// Form POST: param pairs are URL-encoded into the body; as a list, it can hold repeated
        /// keys.
        /// </summary>
        protected async Task<string> Post(
            string host,
            string subUrl,
            Dictionary<string, string> headers,
            List<KeyValuePair<string, string>> param,
            CancellationToken token = default(CancellationToken))
        {
            var content = new FormUrlEncodedContent(param);
            content.Headers.ContentType = new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded");
            // content is created before the using so its header can be set; the using still
            // disposes it after the send.
            using (content)
            {
                using (var requester = CreateRequester(host, headers))
                {
                    using (var response = await requester.PostAsync(subUrl, content, token))
                    {
                        return await response.Content.ReadAsStringAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Typed form POST: the raw body goes through Parse&lt;T&gt;.
        /// </summary>
        protected async Task<T> Post<T>(
            string host,
            string subUrl,
            Dictionary<string, string> headers,
            List<KeyValuePair<string, string>> param,
            CancellationToken token = default(CancellationToken))
        {
            var responseBody = await Post(host, subUrl, headers, param, token);
            return Parse<T>(responseBody);
        }

        /// <summary>
        /// Serializes the bean with its ToJsonString and hands off to the JSON-string overload; a
        /// null bean throws NullReferenceException here.
        /// </summary>
        protected async Task<T> Post<T>(
            string host,
            string subUrl,
            Dictionary<string, string> headers,
            IRequestBean param,
            CancellationToken token = default(CancellationToken))
        {
            return await Post<T>(host, subUrl, headers, param.ToJsonString(), token);
        }

        /// <summary>
        /// JSON POST; the reply is parsed inside the using blocks, while the response is still
        /// open.
        /// </summary>
        protected async Task<T> Post<T>(
            string host,
            string subUrl,
            Dictionary<string, string> headers,
            string json,
            CancellationToken token = default(CancellationToken))
        {
            // StringContent encodes the text as UTF-8; the next line replaces its header with
            // application/json, without a charset parameter.
            var content = new StringContent(json);
            content.Headers.ContentType = new MediaTypeWithQualityHeaderValue("application/json");
            using (content)
            {
                using (var requester = CreateRequester(host, headers))
                {
                    using (var response = await requester.PostAsync(subUrl, content, token))
                    {
                        var responseBody = await response.Content.ReadAsStringAsync();
                        return Parse<T>(responseBody);
                    }
                }
            }
        }

        /// <summary>
        /// The JObject's ToString output, indented JSON, becomes the PUT body.
        /// </summary>
        protected async Task<T> Put<T>(string host,
            string subUrl,
            Dictionary<string, string> headers,
            JObject param,
            CancellationToken token = default(CancellationToken))
        {
            return await Put<T>(host, subUrl, headers, param.ToString(), token);
        }

        /// <summary>
        /// PUT with a request bean, serialized by its ToJsonString.
        /// </summary>
        protected async Task<T> Put<T>(string host, 
            string subUrl,
            Dictionary<string, string> headers,
            IRequestBean param,
            CancellationToken token = default(CancellationToken))
        {
            return await Put<T>(host, subUrl, headers, param.ToJsonString(), token);
        }

        /// <summary>
        /// JSON PUT, laid out like the JSON POST but with PutAsync; the reply is parsed while the
        /// response is open.
        /// </summary>
        protected async Task<T> Put<T>(
            string host,
            string subUrl,
            Dictionary<string, string> headers,
            string json,
            CancellationToken token = default(CancellationToken))
        {
            var content = new StringContent(json);
            content.Headers.ContentType = new MediaTypeWithQualityHeaderValue("application/json");
            using (content)
            {
                using (var requester = CreateRequester(host, headers))
                {
                    using (var response = await requester.PutAsync(subUrl, content, token))
                    {
                        var responseBody = await response.Content.ReadAsStringAsync();
                        return Parse<T>(responseBody);
                    }
                }
            }
        }

        /// <summary>
        /// Sends DELETE and returns the body text, disposing client and response afterwards.
        /// </summary>
        protected async Task<string> Delete(
            string host,
            string subUrl,
            Dictionary<string, string> headers,
            CancellationToken token = default(CancellationToken))
        {
            using (var requester = CreateRequester(host, headers))
            {
                using (var response = await requester.DeleteAsync(subUrl, token))
                {
                    return await response.Content.ReadAsStringAsync();
                }
            }
        }

        /// <summary>
        /// Typed DELETE: the raw body goes through Parse&lt;T&gt;.
        /// </summary>
        protected async Task<T> Delete<T>(string host,
            string subUrl,
            Dictionary<string, string> headers,
            CancellationToken token = default(CancellationToken))
        {
            var responseBody = await Delete(host, subUrl, headers, token);
            return Parse<T>(responseBody);
        }
    }
}
