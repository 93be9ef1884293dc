#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Valvadex.Core.Models.Message {

  /// <summary>Holder for reflection information generated from run_protocol.proto</summary>
  public static class RunProtocolReflection {

    #region Descriptor
    /// <summary>File descriptor for run_protocol.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the descriptor assigned by the static constructor. Reading this property runs that
      // constructor first, so callers never see the field unassigned. If building it threw, every
      // access throws TypeInitializationException instead.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned exactly once, in the static constructor, and read only through Descriptor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this static constructor once, before Descriptor is first read, so the
    /// decoding and linking cost is paid on first use. Because the work happens inside a type
    /// initializer, an exception here is kept by the runtime and rethrown, wrapped, on every later
    /// access; nothing retries the decode.
    /// </summary>
    static RunProtocolReflection() {
      // The serialized descriptor is split into string chunks that are concatenated back into one
      // Base64 text before decoding; the chunks carry no meaning on their own. If an edit leaves
      // the joined text as invalid Base64, FromBase64String throws FormatException, which surfaces
      // as a TypeInitializationException on every use of this class. The decoded bytes must also
      // stay consistent with the type list passed below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChJydW5fcHJvdG9jb2wucHJvdG8SCmJlZmxleC5ydW4i2gMKB01lc3NhZ2US",
            "NwoPYmVoYXZpb3JSZXF1ZXN0GAEgASgLMhwuYmVmbGV4LnJ1bi5CZWhhdmlv",
            "ci5SZXF1ZXN0SAASOQoQYmVoYXZpb3JSZXNwb25zZRgCIAEoCzIdLmJlZmxl",
            "eC5ydW4uQmVoYXZpb3IuUmVzcG9uc2VIABJDChViZWhhdmlvclJ1bm5pbmdN",
            "ZXRyaWMYAyABKAsyIi5iZWZsZXgucnVuLkJlaGF2aW9yLlJ1bm5pbmdNZXRy",
            "aWNIABI1Cg5iYXR0ZXJ5UmVxdWVzdBgEIAEoCzIbLmJlZmxleC5ydW4uQmF0",
            "dGVyeS5SZXF1ZXN0SAASNwoPYmF0dGVyeVJlc3BvbnNlGAUgASgLMhwuYmVm",
            "bGV4LnJ1bi5CYXR0ZXJ5LlJlc3BvbnNlSAASOgoNYmF0dGVyeVN0YXR1cxgG",
            "IAEoCzIhLmJlZmxleC5ydW4uQmF0dGVyeS5CYXR0ZXJ5U3RhdHVzSAASLQoK",
            "bGVkUmVxdWVzdBgHIAEoCzIXLmJlZmxleC5ydW4uTGVkLlJlcXVlc3RIABIv",
            "CgtsZWRSZXNwb25zZRgIIAEoCzIYLmJlZmxleC5ydW4uTGVkLlJlc3BvbnNl",
            "SABCCgoIdHlwZU5hbWUi8AUKCEJlaGF2aW9yGlkKB1JlcXVlc3QSJwoEdHlw",
            "ZRgBIAEoDjIZLmJlZmxleC5ydW4uQmVoYXZpb3IuVHlwZRIVCg10cmlnZ2Vy",
            "T2Zmc2V0GAIgASgFEg4KBmhlaWdodBgDIAEoAhpECghSZXNwb25zZRInCgR0",
            "eXBlGAEgASgOMhkuYmVmbGV4LnJ1bi5CZWhhdmlvci5UeXBlEg8KB3N1Y2Nl",
            "c3MYAiABKAgajAQKDVJ1bm5pbmdNZXRyaWMSDQoFc3RhdGUYASABKAUSDAoE",
            "dGltZRgCIAEoAxIRCglzdGVwQ291bnQYAyABKAUSDwoHY2FkZW5jZRgEIAEo",
            "AhIXCg9zdGVwV2lkdGhGYWN0b3IYBSABKAISEQoJc3RlcEFuZ2xlGAYgASgC",
            "EhEKCWhlYWRBbmdsZRgHIAEoAhIWCg5ncm91bmRUaW1lTGVmdBgIIAEoAhIX",
            "Cg9ncm91bmRUaW1lUmlnaHQYCSABKAISFgoOZmxpZ2h0VGltZUxlZnQYCiAB",
            "KAISFwoPZmxpZ2h0VGltZVJpZ2h0GAsgASgCEhMKC21heExvYWRMZWZ0GAwg",
            "ASgCEhQKDG1heExvYWRSaWdodBgNIAEoAhIZChFpbXBhY3RMb2FkaW5nUmF0",
            "ZRgOIAEoAhIPCgdiYWxhbmNlGA8gASgCEhUKDXN0YWJpbGl0eUxlZnQYECAB",
            "KAISFgoOc3RhYmlsaXR5UmlnaHQYESABKAISDgoGdm9MZWZ0GBIgASgCEg8K",
            "B3ZvUmlnaHQYEyABKAISEAoIdm9TdGFuY2UYFCABKAISEAoIdm9GbGlnaHQY",
            "FSABKAISFQoNc3RlcENvdW50RGlmZhgWIAEoBRIKCgJ2bxgXIAEoAhIUCgxs",
            "ZWdTdGlmZm5lc3MYGCABKAISFQoNY29uc2lzdGVuY2llcxgZIAEoAiI0CgRU",
            "eXBlEgkKBVNUQVJUEAASCQoFUEFVU0UQARIKCgZSRVNVTUUQAhIKCgZGSU5J",
            "U0gQAyKxAgoHQmF0dGVyeRoxCgdSZXF1ZXN0EiYKBHR5cGUYASABKA4yGC5i",
            "ZWZsZXgucnVuLkJhdHRlcnkuVHlwZRp2CghSZXNwb25zZRImCgR0eXBlGAEg",
            "ASgOMhguYmVmbGV4LnJ1bi5CYXR0ZXJ5LlR5cGUSDwoHc3VjY2VzcxgCIAEo",
            "CBIxCgZzdGF0dXMYAyABKAsyIS5iZWZsZXgucnVuLkJhdHRlcnkuQmF0dGVy",
            "eVN0YXR1cxpGCg1CYXR0ZXJ5U3RhdHVzEhAKCGNoYXJnaW5nGAEgASgIEhIK",
            "CnBlcmNlbnRhZ2UYAiABKAUSDwoHdm9sdGFnZRgDIAEoAiIzCgRUeXBlEggK",
            "BFJFQUQQABIQCgxTVEFSVF9OT1RJRlkQARIPCgtTVE9QX05PVElGWRACIs8D",
            "CgNMZWQaVwoHUmVxdWVzdBIiCgR0eXBlGAEgASgOMhQuYmVmbGV4LnJ1bi5M",
            "ZWQuVHlwZRIoCgdzZXR0aW5nGAIgASgLMhcuYmVmbGV4LnJ1bi5MZWQuU2V0",
            "dGluZxppCghSZXNwb25zZRIiCgR0eXBlGAEgASgOMhQuYmVmbGV4LnJ1bi5M",
            "ZWQuVHlwZRIPCgdzdWNjZXNzGAIgASgIEigKB3NldHRpbmcYAyABKAsyFy5i",
            "ZWZsZXgucnVuLkxlZC5TZXR0aW5nGnkKB1NldHRpbmcSIgoEbW9kZRgBIAEo",
            "DjIULmJlZmxleC5ydW4uTGVkLk1vZGUSEgoKYnJpZ2h0bmVzcxgCIAEoBRIm",
            "CgZlZmZlY3QYAyABKA4yFi5iZWZsZXgucnVuLkxlZC5FZmZlY3QSDgoGcGVy",
            "aW9kGAQgASgCIhwKBFR5cGUSCQoFU3RhdGUQABIJCgVXcml0ZRABIjIKBE1v",
            "ZGUSDAoIQWx3YXlzT24QABINCglPblJ1bm5pbmcQARINCglBbHdheXNPZmYQ",
            "AiI3CgZFZmZlY3QSCAoETm9uZRAAEgkKBU9uT2ZmEAESCQoFUHVsc2UQAhIN",
            "CglCcmVhdGhpbmcQAyLRAQoLVmVyc2lvbkluZm8aNQoHUmVxdWVzdBIqCgR0",
            "eXBlGAEgASgOMhwuYmVmbGV4LnJ1bi5WZXJzaW9uSW5mby5UeXBlGnkKCFJl",
            "c3BvbnNlEioKBHR5cGUYASABKA4yHC5iZWZsZXgucnVuLlZlcnNpb25JbmZv",
            "LlR5cGUSDwoHc3VjY2VzcxgCIAEoCBINCgVtb2RlbBgDIAEoBRIPCgd2YXJp",
            "YW50GAQgASgFEhAKCHJldmlzaW9uGAUgASgFIhAKBFR5cGUSCAoEUkVBRBAA",
            "QkIKFmNvLmJlZmxleC5ydW4ucHJvdG9jb2xCC0JlZmxleFByb3RvqgIaQmVm",
            "bGV4LkNvcmUuTW9kZWxzLk1lc3NhZ2ViBnByb3RvMw=="));
      // FromGeneratedCode parses the descriptor bytes and links them to the CLR types listed here.
      // The empty array means this file depends on no other descriptors, and the leading null
      // means it has no file-level enums. Entries are matched by position: the five top-level
      // types Message, Behavior, Battery, Led and VersionInfo must follow the descriptor's message
      // order, and each property-name array must follow its message's field order. Message
      // declares eight properties and one oneof, TypeName. The other four types have no fields of
      // their own; they only group nested enums and nested messages, such as RunningMetric with
      // its 25 properties.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.Message), global::Valvadex.Core.Models.Message.Message.Parser, new[]{ "BehaviorRequest", "BehaviorResponse", "BehaviorRunningMetric", "BatteryRequest", "BatteryResponse", "BatteryStatus", "LedRequest", "LedResponse" }, new[]{ "TypeName" }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.Behavior), global::Valvadex.Core.Models.Message.Behavior.Parser, null, null, new[]{ typeof(global::Valvadex.Core.Models.Message.Behavior.Types.Type) }, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.Behavior.Types.Request), global::Valvadex.Core.Models.Message.Behavior.Types.Request.Parser, new[]{ "Type", "TriggerOffset", "Height" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.Behavior.Types.Response), global::Valvadex.Core.Models.Message.Behavior.Types.Response.Parser, new[]{ "Type", "Success" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.Behavior.Types.RunningMetric), global::Valvadex.Core.Models.Message.Behavior.Types.RunningMetric.Parser, new[]{ "State", "Time", "StepCount", "Cadence", "StepWidthFactor", "StepAngle", "HeadAngle", "GroundTimeLeft", "GroundTimeRight", "FlightTimeLeft", "FlightTimeRight", "MaxLoadLeft", "MaxLoadRight", "ImpactLoadingRate", "Balance", "StabilityLeft", "StabilityRight", "VoLeft", "VoRight", "VoStance", "VoFlight", "StepCountDiff", "Vo", "LegStiffness", "Consistencies" }, null, null, null)}),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.Battery), global::Valvadex.Core.Models.Message.Battery.Parser, null, null, new[]{ typeof(global::Valvadex.Core.Models.Message.Battery.Types.Type) }, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.Battery.Types.Request), global::Valvadex.Core.Models.Message.Battery.Types.Request.Parser, new[]{ "Type" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.Battery.Types.Response), global::Valvadex.Core.Models.Message.Battery.Types.Response.Parser, new[]{ "Type", "Success", "Status" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.Battery.Types.BatteryStatus), global::Valvadex.Core.Models.Message.Battery.Types.BatteryStatus.Parser, new[]{ "Charging", "Percentage", "Voltage" }, null, null, null)}),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.Led), global::Valvadex.Core.Models.Message.Led.Parser, null, null, new[]{ typeof(global::Valvadex.Core.Models.Message.Led.Types.Type), typeof(global::Valvadex.Core.Models.Message.Led.Types.Mode), typeof(global::Valvadex.Core.Models.Message.Led.Types.Effect) }, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.Led.Types.Request), global::Valvadex.Core.Models.Message.Led.Types.Request.Parser, new[]{ "Type", "Setting" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.Led.Types.Response), global::Valvadex.Core.Models.Message.Led.Types.Response.Parser, new[]{ "Type", "Success", "Setting" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.Led.Types.Setting), global::Valvadex.Core.Models.Message.Led.Types.Setting.Parser, new[]{ "Mode", "Brightness", "Effect", "Period" }, null, null, null)}),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.VersionInfo), global::Valvadex.Core.Models.Message.VersionInfo.Parser, null, null, new[]{ typeof(global::Valvadex.Core.Models.Message.VersionInfo.Types.Type) }, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.VersionInfo.Types.Request), global::Valvadex.Core.Models.Message.VersionInfo.Types.Request.Parser, new[]{ "Type" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Core.Models.Message.VersionInfo.Types.Response), global::Valvadex.Core.Models.Message.VersionInfo.Types.Response.Parser, new[]{ "Type", "Success", "Model", "Variant", "Revision" }, null, null, null)})
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
