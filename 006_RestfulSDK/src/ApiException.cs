/*
 * Maps an error body from the service onto an exception, and copies one such error into a new
 * exception that can carry an inner cause. Opt-in serialization limits the JSON to the five
 * attributed properties.
 */
using System;
using BranoLia.Support;
using Newtonsoft.Json;

namespace BranoLia
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ApiException : Exception
    {
        [JsonProperty("timeStamp")]
        public long? TimeStamp { get; set; }
        [JsonProperty("status")]
        public int Status { get; set; }
        [JsonProperty("errorCode")]
        public ErrorCode? ErrorCode { get; set; }
        [JsonProperty("message")]
        public new String Message { get; set; }
        [JsonProperty("path")]
        public String Path { get; set; }

        public ApiException()
        {
        }

        /// <summary>
        /// The base Message gets error.Message, so both the hiding Message property and
        /// Exception.Message read the same text; a null error throws NullReferenceException here.
        /// </summary>
        public ApiException(ApiException error) : base(error.Message)
        {
            TimeStamp = error.TimeStamp;
            Status = error.Status;
            ErrorCode = error.ErrorCode;
            Message = error.Message;
            Path = error.Path;
        }

        public ApiException(ApiException error, Exception innerException) : base(error.Message, innerException)
        {
            TimeStamp = error.TimeStamp;
            Status = error.Status;
            ErrorCode = error.ErrorCode;
            Message = error.Message;
            Path = error.Path;
        }
    }
}
