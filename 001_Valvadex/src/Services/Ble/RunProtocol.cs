#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Valvadex.Services.Ble {

  /// <summary>Holder for reflection information generated from src/main/proto/run_protocol.proto</summary>
  public static class RunProtocolReflection {
    #region Descriptor
    /// <summary>File descriptor for src/main/proto/run_protocol.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The getter only returns the cached field. C# runs the static constructor before the first
      // access to any static member, so callers never observe the field before it is assigned. If
      // that constructor throws, every later access raises a TypeInitializationException instead
      // of returning null.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned exactly once, by the static constructor. Because the field is private, no other
    /// code can replace the descriptor after start-up.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this constructor once and serializes concurrent first accesses, so the
    /// descriptor is built a single time even under threads. The two steps must stay in this order,
    /// because the decoded bytes are the input to the descriptor construction that follows.
    /// </summary>
    static RunProtocolReflection() {
      // The serialized descriptor is stored as consecutive base64 chunks that string.Concat joins
      // into one string before decoding. Splitting the payload into chunks keeps each literal
      // short, and the chunk boundaries carry no meaning. Convert.FromBase64String throws a
      // FormatException if the joined text is not valid base64. That exception would surface as a
      // type-initialization failure the first time Descriptor is read. The payload has to be
      // replaced as a whole whenever the message layout changes, and it must stay consistent with
      // the type-info tree below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiFzcmMvbWFpbi9wcm90by9ydW5fcHJvdG9jb2wucHJvdG8SCmJlZmxleC5y",
            "dW4iugUKB01lc3NhZ2USNwoPYmVoYXZpb3JSZXF1ZXN0GAEgASgLMhwuYmVm",
            "bGV4LnJ1bi5CZWhhdmlvci5SZXF1ZXN0SAASOQoQYmVoYXZpb3JSZXNwb25z",
            "ZRgCIAEoCzIdLmJlZmxleC5ydW4uQmVoYXZpb3IuUmVzcG9uc2VIABJDChVi",
            "ZWhhdmlvclJ1bm5pbmdNZXRyaWMYAyABKAsyIi5iZWZsZXgucnVuLkJlaGF2",
            "aW9yLlJ1bm5pbmdNZXRyaWNIABI1Cg5iYXR0ZXJ5UmVxdWVzdBgEIAEoCzIb",
            "LmJlZmxleC5ydW4uQmF0dGVyeS5SZXF1ZXN0SAASNwoPYmF0dGVyeVJlc3Bv",
            "bnNlGAUgASgLMhwuYmVmbGV4LnJ1bi5CYXR0ZXJ5LlJlc3BvbnNlSAASOgoN",
            "YmF0dGVyeVN0YXR1cxgGIAEoCzIhLmJlZmxleC5ydW4uQmF0dGVyeS5CYXR0",
            "ZXJ5U3RhdHVzSAASLQoKbGVkUmVxdWVzdBgHIAEoCzIXLmJlZmxleC5ydW4u",
            "TGVkLlJlcXVlc3RIABIvCgtsZWRSZXNwb25zZRgIIAEoCzIYLmJlZmxleC5y",
            "dW4uTGVkLlJlc3BvbnNlSAASLQoKaW11UmVxdWVzdBgJIAEoCzIXLmJlZmxl",
            "eC5ydW4uSU1VLlJlcXVlc3RIABIvCgtpbXVSZXNwb25zZRgKIAEoCzIYLmJl",
            "ZmxleC5ydW4uSU1VLlJlc3BvbnNlSAASPQoSY2FsaWJyYXRpb25SZXF1ZXN0",
            "GAsgASgLMh8uYmVmbGV4LnJ1bi5DYWxpYnJhdGlvbi5SZXF1ZXN0SAASPwoT",
            "Y2FsaWJyYXRpb25SZXNwb25zZRgMIAEoCzIgLmJlZmxleC5ydW4uQ2FsaWJy",
            "YXRpb24uUmVzcG9uc2VIAEIKCgh0eXBlTmFtZSKNBgoIQmVoYXZpb3IadgoH",
            "UmVxdWVzdBInCgR0eXBlGAEgASgOMhkuYmVmbGV4LnJ1bi5CZWhhdmlvci5U",
            "eXBlEhUKDXRyaWdnZXJPZmZzZXQYAiABKAUSDgoGaGVpZ2h0GAMgASgCEhsK",
            "E2hlYWRBbmdsZUFkanVzdG1lbnQYBCABKAIaRAoIUmVzcG9uc2USJwoEdHlw",
            "ZRgBIAEoDjIZLmJlZmxleC5ydW4uQmVoYXZpb3IuVHlwZRIPCgdzdWNjZXNz",
            "GAIgASgIGowECg1SdW5uaW5nTWV0cmljEg0KBXN0YXRlGAEgASgFEgwKBHRp",
            "bWUYAiABKAMSEQoJc3RlcENvdW50GAMgASgFEg8KB2NhZGVuY2UYBCABKAIS",
            "FwoPc3RlcFdpZHRoRmFjdG9yGAUgASgCEhEKCXN0ZXBBbmdsZRgGIAEoAhIR",
            "CgloZWFkQW5nbGUYByABKAISFgoOZ3JvdW5kVGltZUxlZnQYCCABKAISFwoP",
            "Z3JvdW5kVGltZVJpZ2h0GAkgASgCEhYKDmZsaWdodFRpbWVMZWZ0GAogASgC",
            "EhcKD2ZsaWdodFRpbWVSaWdodBgLIAEoAhITCgttYXhMb2FkTGVmdBgMIAEo",
            "AhIUCgxtYXhMb2FkUmlnaHQYDSABKAISGQoRaW1wYWN0TG9hZGluZ1JhdGUY",
            "DiABKAISDwoHYmFsYW5jZRgPIAEoAhIVCg1zdGFiaWxpdHlMZWZ0GBAgASgC",
            "EhYKDnN0YWJpbGl0eVJpZ2h0GBEgASgCEg4KBnZvTGVmdBgSIAEoAhIPCgd2",
            "b1JpZ2h0GBMgASgCEhAKCHZvU3RhbmNlGBQgASgCEhAKCHZvRmxpZ2h0GBUg",
            "ASgCEhUKDXN0ZXBDb3VudERpZmYYFiABKAUSCgoCdm8YFyABKAISFAoMbGVn",
            "U3RpZmZuZXNzGBggASgCEhUKDWNvbnNpc3RlbmNpZXMYGSABKAIiNAoEVHlw",
            "ZRIJCgVTVEFSVBAAEgkKBVBBVVNFEAESCgoGUkVTVU1FEAISCgoGRklOSVNI",
            "EAMisQIKB0JhdHRlcnkaMQoHUmVxdWVzdBImCgR0eXBlGAEgASgOMhguYmVm",
            "bGV4LnJ1bi5CYXR0ZXJ5LlR5cGUadgoIUmVzcG9uc2USJgoEdHlwZRgBIAEo",
            "DjIYLmJlZmxleC5ydW4uQmF0dGVyeS5UeXBlEg8KB3N1Y2Nlc3MYAiABKAgS",
            "MQoGc3RhdHVzGAMgASgLMiEuYmVmbGV4LnJ1bi5CYXR0ZXJ5LkJhdHRlcnlT",
            "dGF0dXMaRgoNQmF0dGVyeVN0YXR1cxIQCghjaGFyZ2luZxgBIAEoCBISCgpw",
            "ZXJjZW50YWdlGAIgASgFEg8KB3ZvbHRhZ2UYAyABKAIiMwoEVHlwZRIICgRS",
            "RUFEEAASEAoMU1RBUlRfTk9USUZZEAESDwoLU1RPUF9OT1RJRlkQAiLPAwoD",
            "TGVkGlcKB1JlcXVlc3QSIgoEdHlwZRgBIAEoDjIULmJlZmxleC5ydW4uTGVk",
            "LlR5cGUSKAoHc2V0dGluZxgCIAEoCzIXLmJlZmxleC5ydW4uTGVkLlNldHRp",
            "bmcaaQoIUmVzcG9uc2USIgoEdHlwZRgBIAEoDjIULmJlZmxleC5ydW4uTGVk",
            "LlR5cGUSDwoHc3VjY2VzcxgCIAEoCBIoCgdzZXR0aW5nGAMgASgLMhcuYmVm",
            "bGV4LnJ1bi5MZWQuU2V0dGluZxp5CgdTZXR0aW5nEiIKBG1vZGUYASABKA4y",
            "FC5iZWZsZXgucnVuLkxlZC5Nb2RlEhIKCmJyaWdodG5lc3MYAiABKAUSJgoG",
            "ZWZmZWN0GAMgASgOMhYuYmVmbGV4LnJ1bi5MZWQuRWZmZWN0Eg4KBnBlcmlv",
            "ZBgEIAEoAiIcCgRUeXBlEgkKBVN0YXRlEAASCQoFV3JpdGUQASIyCgRNb2Rl",
            "EgwKCEFsd2F5c09uEAASDQoJT25SdW5uaW5nEAESDQoJQWx3YXlzT2ZmEAIi",
            "NwoGRWZmZWN0EggKBE5vbmUQABIJCgVPbk9mZhABEgkKBVB1bHNlEAISDQoJ",
            "QnJlYXRoaW5nEAMi3AEKA0lNVRotCgdSZXF1ZXN0EiIKBHR5cGUYASABKA4y",
            "FC5iZWZsZXgucnVuLklNVS5UeXBlGmMKCFJlc3BvbnNlEiIKBHR5cGUYASAB",
            "KA4yFC5iZWZsZXgucnVuLklNVS5UeXBlEg8KB3N1Y2Nlc3MYAiABKAgSIgoF",
            "dmFsdWUYAyABKAsyEy5iZWZsZXgucnVuLklNVS5YWVoaJgoDWFlaEgkKAXgY",
            "ASABKAISCQoBeRgCIAEoAhIJCgF6GAMgASgCIhkKBFR5cGUSBwoDQUNDEAAS",
            "CAoER1lSTxABItABCgtDYWxpYnJhdGlvbho1CgdSZXF1ZXN0EioKBHR5cGUY",
            "ASABKA4yHC5iZWZsZXgucnVuLkNhbGlicmF0aW9uLlR5cGUacwoIUmVzcG9u",
            "c2USKgoEdHlwZRgBIAEoDjIcLmJlZmxleC5ydW4uQ2FsaWJyYXRpb24uVHlw",
            "ZRIPCgdzdWNjZXNzGAIgASgIEhQKDGhlYWRBbmdsZUF2ZxgDIAEoAhIUCgxo",
            "ZWFkQW5nbGVTdGQYBCABKAIiFQoEVHlwZRINCglIZWFkQW5nbGUQAEI7ChZj",
            "by5iZWZsZXgucnVuLnByb3RvY29sQgtCZWZsZXhQcm90b6oCE0JlZmxleC5T",
            "ZXJ2aWNlcy5CbGViBnByb3RvMw=="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Message), global::Valvadex.Services.Ble.Message.Parser, new[]{ "BehaviorRequest", "BehaviorResponse", "BehaviorRunningMetric", "BatteryRequest", "BatteryResponse", "BatteryStatus", "LedRequest", "LedResponse", "ImuRequest", "ImuResponse", "CalibrationRequest", "CalibrationResponse" }, new[]{ "TypeName" }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Behavior), global::Valvadex.Services.Ble.Behavior.Parser, null, null, new[]{ typeof(global::Valvadex.Services.Ble.Behavior.Types.Type) }, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Behavior.Types.Request), global::Valvadex.Services.Ble.Behavior.Types.Request.Parser, new[]{ "Type", "TriggerOffset", "Height", "HeadAngleAdjustment" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Behavior.Types.Response), global::Valvadex.Services.Ble.Behavior.Types.Response.Parser, new[]{ "Type", "Success" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Behavior.Types.RunningMetric), global::Valvadex.Services.Ble.Behavior.Types.RunningMetric.Parser, new[]{ "State", "Time", "StepCount", "Cadence", "StepWidthFactor", "StepAngle", "HeadAngle", "GroundTimeLeft", "GroundTimeRight", "FlightTimeLeft", "FlightTimeRight", "MaxLoadLeft", "MaxLoadRight", "ImpactLoadingRate", "Balance", "StabilityLeft", "StabilityRight", "VoLeft", "VoRight", "VoStance", "VoFlight", "StepCountDiff", "Vo", "LegStiffness", "Consistencies" }, null, null, null)}),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Battery), global::Valvadex.Services.Ble.Battery.Parser, null, null, new[]{ typeof(global::Valvadex.Services.Ble.Battery.Types.Type) }, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Battery.Types.Request), global::Valvadex.Services.Ble.Battery.Types.Request.Parser, new[]{ "Type" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Battery.Types.Response), global::Valvadex.Services.Ble.Battery.Types.Response.Parser, new[]{ "Type", "Success", "Status" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Battery.Types.BatteryStatus), global::Valvadex.Services.Ble.Battery.Types.BatteryStatus.Parser, new[]{ "Charging", "Percentage", "Voltage" }, null, null, null)}),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Led), global::Valvadex.Services.Ble.Led.Parser, null, null, new[]{ typeof(global::Valvadex.Services.Ble.Led.Types.Type), typeof(global::Valvadex.Services.Ble.Led.Types.Mode), typeof(global::Valvadex.Services.Ble.Led.Types.Effect) }, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Led.Types.Request), global::Valvadex.Services.Ble.Led.Types.Request.Parser, new[]{ "Type", "Setting" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Led.Types.Response), global::Valvadex.Services.Ble.Led.Types.Response.Parser, new[]{ "Type", "Success", "Setting" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Led.Types.Setting), global::Valvadex.Services.Ble.Led.Types.Setting.Parser, new[]{ "Mode", "Brightness", "Effect", "Period" }, null, null, null)}),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.IMU), global::Valvadex.Services.Ble.IMU.Parser, null, null, new[]{ typeof(global::Valvadex.Services.Ble.IMU.Types.Type) }, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.IMU.Types.Request), global::Valvadex.Services.Ble.IMU.Types.Request.Parser, new[]{ "Type" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.IMU.Types.Response), global::Valvadex.Services.Ble.IMU.Types.Response.Parser, new[]{ "Type", "Success", "Value" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.IMU.Types.XYZ), global::Valvadex.Services.Ble.IMU.Types.XYZ.Parser, new[]{ "X", "Y", "Z" }, null, null, null)}),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Calibration), global::Valvadex.Services.Ble.Calibration.Parser, null, null, new[]{ typeof(global::Valvadex.Services.Ble.Calibration.Types.Type) }, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Calibration.Types.Request), global::Valvadex.Services.Ble.Calibration.Types.Request.Parser, new[]{ "Type" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Valvadex.Services.Ble.Calibration.Types.Response), global::Valvadex.Services.Ble.Calibration.Types.Response.Parser, new[]{ "Type", "Success", "HeadAngleAvg", "HeadAngleStd" }, null, null, null)})
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
