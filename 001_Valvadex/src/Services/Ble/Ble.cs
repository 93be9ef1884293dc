/*
 * Defines one envelope message for the Ble protocol that carries at most one of twelve payloads in
 * a protobuf oneof named TypeName: behavior, battery, LED, IMU and calibration requests and
 * responses, plus a behavior running metric and a battery status. The payload object sits in one
 * untyped field, and a separate case enum records which payload it is. Every typed property, and
 * the equality, hashing, sizing and serialization code, checks that case before touching the
 * object. To send, a caller sets one property and the protobuf runtime calls CalculateSize and
 * then WriteTo. To receive, Parser drives MergeFrom(CodedInputStream), which rebuilds the case
 * from the tags it reads.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Valvadex.Services.Ble {

  #region Messages
  /// <summary>
  /// Holds at most one payload at a time. The pair typeName_ and typeNameCase_ is its only state,
  /// and all twelve typed properties are views over that pair.
  /// </summary>
  public sealed class Message : pb::IMessage<Message>
  {
    /// <summary>
    /// One shared static parser whose factory creates an empty Message for each parse, so parsed
    /// results start with TypeNameCase None before MergeFrom fills them.
    /// </summary>
    private static readonly pb::MessageParser<Message> _parser = new pb::MessageParser<Message>(() => new Message());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Message> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 ties this class to the first message type in RunProtocolReflection's file
      // descriptor, and reflection and JSON formatting use whatever type sits at that index.
      get { return RunProtocolReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // The explicit interface property returns the same static descriptor, so code working
      // through IMessage sees the same metadata as code using the class directly.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Message() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Message(Message other) : this() {
      // Deep copy: only the payload that is currently set gets cloned, so the new Message owns a
      // separate object and later changes to either side stay apart. A source with None leaves the
      // copy empty.
      switch (other.TypeNameCase) {
        case TypeNameOneofCase.BehaviorRequest:
          BehaviorRequest = other.BehaviorRequest.Clone();
          break;
        case TypeNameOneofCase.BehaviorResponse:
          BehaviorResponse = other.BehaviorResponse.Clone();
          break;
        case TypeNameOneofCase.BehaviorRunningMetric:
          BehaviorRunningMetric = other.BehaviorRunningMetric.Clone();
          break;
        case TypeNameOneofCase.BatteryRequest:
          BatteryRequest = other.BatteryRequest.Clone();
          break;
        case TypeNameOneofCase.BatteryResponse:
          BatteryResponse = other.BatteryResponse.Clone();
          break;
        case TypeNameOneofCase.BatteryStatus:
          BatteryStatus = other.BatteryStatus.Clone();
          break;
        case TypeNameOneofCase.LedRequest:
          LedRequest = other.LedRequest.Clone();
          break;
        case TypeNameOneofCase.LedResponse:
          LedResponse = other.LedResponse.Clone();
          break;
        case TypeNameOneofCase.ImuRequest:
          ImuRequest = other.ImuRequest.Clone();
          break;
        case TypeNameOneofCase.ImuResponse:
          ImuResponse = other.ImuResponse.Clone();
          break;
        case TypeNameOneofCase.CalibrationRequest:
          CalibrationRequest = other.CalibrationRequest.Clone();
          break;
        case TypeNameOneofCase.CalibrationResponse:
          CalibrationResponse = other.CalibrationResponse.Clone();
          break;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Message Clone() {
      // Returns an independent copy through the copy constructor above, which clones the payload
      // instead of sharing it.
      return new Message(this);
    }

    /// <summary>Field number for the "BehaviorRequest" field.</summary>
    public const int BehaviorRequestFieldNumber = 1;
    /// <summary>
    /// Behavior messages
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Valvadex.Services.Ble.Behavior.Types.Request BehaviorRequest {
      // Every getter follows this pattern. It returns the stored object cast to its own type only
      // when the case matches, and null otherwise, so reading BehaviorRequest while LedRequest is
      // set gives null rather than an invalid cast.
      get { return typeNameCase_ == TypeNameOneofCase.BehaviorRequest ? (global::Valvadex.Services.Ble.Behavior.Types.Request) typeName_ : null; }
      set {
        // Every setter overwrites the one shared slot, so assigning one payload drops whatever
        // other payload was set before.
        typeName_ = value;
        // Null maps to None, not to this case. Assigning null to any payload property therefore
        // clears the oneof even when a different payload was set: BehaviorRequest = null while
        // LedRequest is set leaves TypeNameCase None.
        typeNameCase_ = value == null ? TypeNameOneofCase.None : TypeNameOneofCase.BehaviorRequest;
      }
    }

    /// <summary>Field number for the "BehaviorResponse" field.</summary>
    public const int BehaviorResponseFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Valvadex.Services.Ble.Behavior.Types.Response BehaviorResponse {
      get { return typeNameCase_ == TypeNameOneofCase.BehaviorResponse ? (global::Valvadex.Services.Ble.Behavior.Types.Response) typeName_ : null; }
      set {
        typeName_ = value;
        typeNameCase_ = value == null ? TypeNameOneofCase.None : TypeNameOneofCase.BehaviorResponse;
      }
    }

    /// <summary>Field number for the "BehaviorRunningMetric" field.</summary>
    public const int BehaviorRunningMetricFieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Valvadex.Services.Ble.Behavior.Types.RunningMetric BehaviorRunningMetric {
      get { return typeNameCase_ == TypeNameOneofCase.BehaviorRunningMetric ? (global::Valvadex.Services.Ble.Behavior.Types.RunningMetric) typeName_ : null; }
      set {
        typeName_ = value;
        typeNameCase_ = value == null ? TypeNameOneofCase.None : TypeNameOneofCase.BehaviorRunningMetric;
      }
    }

    /// <summary>Field number for the "BatteryRequest" field.</summary>
    public const int BatteryRequestFieldNumber = 4;
    /// <summary>
    /// Battery messages
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Valvadex.Services.Ble.Battery.Types.Request BatteryRequest {
      get { return typeNameCase_ == TypeNameOneofCase.BatteryRequest ? (global::Valvadex.Services.Ble.Battery.Types.Request) typeName_ : null; }
      set {
        typeName_ = value;
        typeNameCase_ = value == null ? TypeNameOneofCase.None : TypeNameOneofCase.BatteryRequest;
      }
    }

    /// <summary>Field number for the "BatteryResponse" field.</summary>
    public const int BatteryResponseFieldNumber = 5;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Valvadex.Services.Ble.Battery.Types.Response BatteryResponse {
      get { return typeNameCase_ == TypeNameOneofCase.BatteryResponse ? (global::Valvadex.Services.Ble.Battery.Types.Response) typeName_ : null; }
      set {
        typeName_ = value;
        typeNameCase_ = value == null ? TypeNameOneofCase.None : TypeNameOneofCase.BatteryResponse;
      }
    }

    /// <summary>Field number for the "BatteryStatus" field.</summary>
    public const int BatteryStatusFieldNumber = 6;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Valvadex.Services.Ble.Battery.Types.BatteryStatus BatteryStatus {
      get { return typeNameCase_ == TypeNameOneofCase.BatteryStatus ? (global::Valvadex.Services.Ble.Battery.Types.BatteryStatus) typeName_ : null; }
      set {
        typeName_ = value;
        typeNameCase_ = value == null ? TypeNameOneofCase.None : TypeNameOneofCase.BatteryStatus;
      }
    }

    /// <summary>Field number for the "LedRequest" field.</summary>
    public const int LedRequestFieldNumber = 7;
    /// <summary>
    /// Led messages
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Valvadex.Services.Ble.Led.Types.Request LedRequest {
      get { return typeNameCase_ == TypeNameOneofCase.LedRequest ? (global::Valvadex.Services.Ble.Led.Types.Request) typeName_ : null; }
      set {
        typeName_ = value;
        typeNameCase_ = value == null ? TypeNameOneofCase.None : TypeNameOneofCase.LedRequest;
      }
    }

    /// <summary>Field number for the "LedResponse" field.</summary>
    public const int LedResponseFieldNumber = 8;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Valvadex.Services.Ble.Led.Types.Response LedResponse {
      get { return typeNameCase_ == TypeNameOneofCase.LedResponse ? (global::Valvadex.Services.Ble.Led.Types.Response) typeName_ : null; }
      set {
        typeName_ = value;
        typeNameCase_ = value == null ? TypeNameOneofCase.None : TypeNameOneofCase.LedResponse;
      }
    }

    /// <summary>Field number for the "ImuRequest" field.</summary>
    public const int ImuRequestFieldNumber = 9;
    /// <summary>
    /// Imu messages
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Valvadex.Services.Ble.IMU.Types.Request ImuRequest {
      get { return typeNameCase_ == TypeNameOneofCase.ImuRequest ? (global::Valvadex.Services.Ble.IMU.Types.Request) typeName_ : null; }
      set {
        typeName_ = value;
        typeNameCase_ = value == null ? TypeNameOneofCase.None : TypeNameOneofCase.ImuRequest;
      }
    }

    /// <summary>Field number for the "ImuResponse" field.</summary>
    public const int ImuResponseFieldNumber = 10;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Valvadex.Services.Ble.IMU.Types.Response ImuResponse {
      get { return typeNameCase_ == TypeNameOneofCase.ImuResponse ? (global::Valvadex.Services.Ble.IMU.Types.Response) typeName_ : null; }
      set {
        typeName_ = value;
        typeNameCase_ = value == null ? TypeNameOneofCase.None : TypeNameOneofCase.ImuResponse;
      }
    }

    /// <summary>Field number for the "CalibrationRequest" field.</summary>
    public const int CalibrationRequestFieldNumber = 11;
    /// <summary>
    /// Calibration messages
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Valvadex.Services.Ble.Calibration.Types.Request CalibrationRequest {
      get { return typeNameCase_ == TypeNameOneofCase.CalibrationRequest ? (global::Valvadex.Services.Ble.Calibration.Types.Request) typeName_ : null; }
      set {
        typeName_ = value;
        typeNameCase_ = value == null ? TypeNameOneofCase.None : TypeNameOneofCase.CalibrationRequest;
      }
    }

    /// <summary>Field number for the "CalibrationResponse" field.</summary>
    public const int CalibrationResponseFieldNumber = 12;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Valvadex.Services.Ble.Calibration.Types.Response CalibrationResponse {
      get { return typeNameCase_ == TypeNameOneofCase.CalibrationResponse ? (global::Valvadex.Services.Ble.Calibration.Types.Response) typeName_ : null; }
      set {
        typeName_ = value;
        typeNameCase_ = value == null ? TypeNameOneofCase.None : TypeNameOneofCase.CalibrationResponse;
      }
    }

    /// <summary>
    /// Single slot shared by all twelve payload properties. Its runtime type matches typeNameCase_
    /// because it is written only by the setters and ClearTypeName, and the copy constructor and
    /// both MergeFrom overloads also go through the setters.
    /// </summary>
    private object typeName_;
    /// <summary>Enum of possible cases for the "TypeName" oneof.</summary>
    public enum TypeNameOneofCase {
      /// <summary>
      /// Each case value equals the protobuf field number of its payload, from BehaviorRequest 1 to
      /// CalibrationResponse 12, and None is 0. GetHashCode mixes these numbers in directly.
      /// </summary>
      None = 0,
      BehaviorRequest = 1,
      BehaviorResponse = 2,
      BehaviorRunningMetric = 3,
      BatteryRequest = 4,
      BatteryResponse = 5,
      BatteryStatus = 6,
      LedRequest = 7,
      LedResponse = 8,
      ImuRequest = 9,
      ImuResponse = 10,
      CalibrationRequest = 11,
      CalibrationResponse = 12,
    }
    /// <summary>
    /// Starts at None, so a newly constructed Message carries no payload and serializes to nothing.
    /// </summary>
    private TypeNameOneofCase typeNameCase_ = TypeNameOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TypeNameOneofCase TypeNameCase {
      // Read-only view of the case; it changes only through the payload setters or ClearTypeName.
      get { return typeNameCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearTypeName() {
      // Resets both halves together so the case never names a payload that is gone.
      typeNameCase_ = TypeNameOneofCase.None;
      typeName_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Casting with as turns any argument that is not a Message into null, which the typed
      // overload treats as unequal.
      return Equals(other as Message);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Message other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Comparing an instance with itself returns true at once, without comparing payloads.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Each comparison goes through the getters, which yield null for every case not selected, so
      // only the selected payloads are compared by their own Equals. Two empty Messages pass all
      // twelve checks.
      if (!object.Equals(BehaviorRequest, other.BehaviorRequest)) return false;
      if (!object.Equals(BehaviorResponse, other.BehaviorResponse)) return false;
      if (!object.Equals(BehaviorRunningMetric, other.BehaviorRunningMetric)) return false;
      if (!object.Equals(BatteryRequest, other.BatteryRequest)) return false;
      if (!object.Equals(BatteryResponse, other.BatteryResponse)) return false;
      if (!object.Equals(BatteryStatus, other.BatteryStatus)) return false;
      if (!object.Equals(LedRequest, other.LedRequest)) return false;
      if (!object.Equals(LedResponse, other.LedResponse)) return false;
      if (!object.Equals(ImuRequest, other.ImuRequest)) return false;
      if (!object.Equals(ImuResponse, other.ImuResponse)) return false;
      if (!object.Equals(CalibrationRequest, other.CalibrationRequest)) return false;
      if (!object.Equals(CalibrationResponse, other.CalibrationResponse)) return false;
      // Also requires the same selected case. With both Messages empty this compares None with
      // None, and the method returns true.
      if (TypeNameCase != other.TypeNameCase) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1, XORs in the selected payload's hash (at most one of the branches
      // below runs), and then XORs in the case number.
      int hash = 1;
      if (typeNameCase_ == TypeNameOneofCase.BehaviorRequest) hash ^= BehaviorRequest.GetHashCode();
      if (typeNameCase_ == TypeNameOneofCase.BehaviorResponse) hash ^= BehaviorResponse.GetHashCode();
      if (typeNameCase_ == TypeNameOneofCase.BehaviorRunningMetric) hash ^= BehaviorRunningMetric.GetHashCode();
      if (typeNameCase_ == TypeNameOneofCase.BatteryRequest) hash ^= BatteryRequest.GetHashCode();
      if (typeNameCase_ == TypeNameOneofCase.BatteryResponse) hash ^= BatteryResponse.GetHashCode();
      if (typeNameCase_ == TypeNameOneofCase.BatteryStatus) hash ^= BatteryStatus.GetHashCode();
      if (typeNameCase_ == TypeNameOneofCase.LedRequest) hash ^= LedRequest.GetHashCode();
      if (typeNameCase_ == TypeNameOneofCase.LedResponse) hash ^= LedResponse.GetHashCode();
      if (typeNameCase_ == TypeNameOneofCase.ImuRequest) hash ^= ImuRequest.GetHashCode();
      if (typeNameCase_ == TypeNameOneofCase.ImuResponse) hash ^= ImuResponse.GetHashCode();
      if (typeNameCase_ == TypeNameOneofCase.CalibrationRequest) hash ^= CalibrationRequest.GetHashCode();
      if (typeNameCase_ == TypeNameOneofCase.CalibrationResponse) hash ^= CalibrationResponse.GetHashCode();
      // Example: an empty Message hashes to 1 ^ 0 = 1. One holding a LedRequest whose hash is h
      // gives 1 ^ h ^ 7. Messages that Equals treats as equal have the same case and equal
      // payloads, so they get the same hash.
      hash ^= (int) typeNameCase_;
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces the protobuf JSON diagnostic text for logs and the debugger; it is not the binary
      // wire form that WriteTo emits.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes at most one field because at most one of these case tests can be true. An empty
      // Message writes zero bytes, and CalculateSize returns 0 to match.
      if (typeNameCase_ == TypeNameOneofCase.BehaviorRequest) {
        // Raw tag 10 is (field 1 << 3) | 2, where wire type 2 means length-delimited. WriteMessage
        // then emits the payload's length followed by its body.
        output.WriteRawTag(10);
        output.WriteMessage(BehaviorRequest);
      }
      if (typeNameCase_ == TypeNameOneofCase.BehaviorResponse) {
        // Each later tag is 8 higher for the next field number: 18 for field 2, 26 for field 3,
        // and so on up to 98.
        output.WriteRawTag(18);
        output.WriteMessage(BehaviorResponse);
      }
      if (typeNameCase_ == TypeNameOneofCase.BehaviorRunningMetric) {
        output.WriteRawTag(26);
        output.WriteMessage(BehaviorRunningMetric);
      }
      if (typeNameCase_ == TypeNameOneofCase.BatteryRequest) {
        output.WriteRawTag(34);
        output.WriteMessage(BatteryRequest);
      }
      if (typeNameCase_ == TypeNameOneofCase.BatteryResponse) {
        output.WriteRawTag(42);
        output.WriteMessage(BatteryResponse);
      }
      if (typeNameCase_ == TypeNameOneofCase.BatteryStatus) {
        output.WriteRawTag(50);
        output.WriteMessage(BatteryStatus);
      }
      if (typeNameCase_ == TypeNameOneofCase.LedRequest) {
        output.WriteRawTag(58);
        output.WriteMessage(LedRequest);
      }
      if (typeNameCase_ == TypeNameOneofCase.LedResponse) {
        output.WriteRawTag(66);
        output.WriteMessage(LedResponse);
      }
      if (typeNameCase_ == TypeNameOneofCase.ImuRequest) {
        output.WriteRawTag(74);
        output.WriteMessage(ImuRequest);
      }
      if (typeNameCase_ == TypeNameOneofCase.ImuResponse) {
        output.WriteRawTag(82);
        output.WriteMessage(ImuResponse);
      }
      if (typeNameCase_ == TypeNameOneofCase.CalibrationRequest) {
        output.WriteRawTag(90);
        output.WriteMessage(CalibrationRequest);
      }
      if (typeNameCase_ == TypeNameOneofCase.CalibrationResponse) {
        // 98 = (12 << 3) | 2, the largest tag here. All twelve tags are below 128, so each fits in
        // a single varint byte.
        output.WriteRawTag(98);
        output.WriteMessage(CalibrationResponse);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Has to stay in step with WriteTo, because callers such as ToByteArray size their output
      // buffer from this value before writing.
      int size = 0;
      if (typeNameCase_ == TypeNameOneofCase.BehaviorRequest) {
        // The 1 is the single tag byte. ComputeMessageSize adds the varint length prefix plus the
        // payload's own size, so a 5-byte payload costs 1 + 1 + 5 = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BehaviorRequest);
      }
      if (typeNameCase_ == TypeNameOneofCase.BehaviorResponse) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BehaviorResponse);
      }
      if (typeNameCase_ == TypeNameOneofCase.BehaviorRunningMetric) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BehaviorRunningMetric);
      }
      if (typeNameCase_ == TypeNameOneofCase.BatteryRequest) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BatteryRequest);
      }
      if (typeNameCase_ == TypeNameOneofCase.BatteryResponse) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BatteryResponse);
      }
      if (typeNameCase_ == TypeNameOneofCase.BatteryStatus) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BatteryStatus);
      }
      if (typeNameCase_ == TypeNameOneofCase.LedRequest) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LedRequest);
      }
      if (typeNameCase_ == TypeNameOneofCase.LedResponse) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LedResponse);
      }
      if (typeNameCase_ == TypeNameOneofCase.ImuRequest) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ImuRequest);
      }
      if (typeNameCase_ == TypeNameOneofCase.ImuResponse) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ImuResponse);
      }
      if (typeNameCase_ == TypeNameOneofCase.CalibrationRequest) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CalibrationRequest);
      }
      if (typeNameCase_ == TypeNameOneofCase.CalibrationResponse) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CalibrationResponse);
      }
      // Returns 0 when no payload is selected.
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Message other) {
      // A null source is ignored instead of throwing.
      if (other == null) {
        return;
      }
      // Unlike the stream overload, this does not merge payload contents. The source's payload
      // replaces whatever this Message held, and a source with None leaves this Message unchanged.
      switch (other.TypeNameCase) {
        case TypeNameOneofCase.BehaviorRequest:
          // The same object is assigned, not a clone, so both Messages then share one payload, and
          // a change made through either one shows in both.
          BehaviorRequest = other.BehaviorRequest;
          break;
        case TypeNameOneofCase.BehaviorResponse:
          BehaviorResponse = other.BehaviorResponse;
          break;
        case TypeNameOneofCase.BehaviorRunningMetric:
          BehaviorRunningMetric = other.BehaviorRunningMetric;
          break;
        case TypeNameOneofCase.BatteryRequest:
          BatteryRequest = other.BatteryRequest;
          break;
        case TypeNameOneofCase.BatteryResponse:
          BatteryResponse = other.BatteryResponse;
          break;
        case TypeNameOneofCase.BatteryStatus:
          BatteryStatus = other.BatteryStatus;
          break;
        case TypeNameOneofCase.LedRequest:
          LedRequest = other.LedRequest;
          break;
        case TypeNameOneofCase.LedResponse:
          LedResponse = other.LedResponse;
          break;
        case TypeNameOneofCase.ImuRequest:
          ImuRequest = other.ImuRequest;
          break;
        case TypeNameOneofCase.ImuResponse:
          ImuResponse = other.ImuResponse;
          break;
        case TypeNameOneofCase.CalibrationRequest:
          CalibrationRequest = other.CalibrationRequest;
          break;
        case TypeNameOneofCase.CalibrationResponse:
          CalibrationResponse = other.CalibrationResponse;
          break;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop. Each pass handles exactly one field.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not listed below are skipped by their wire type, and their data is dropped; it
            // is not kept on the Message.
            input.SkipLastField();
            break;
          case 10: {
            // A fresh sub-message is built for each occurrence of the field in the stream.
            global::Valvadex.Services.Ble.Behavior.Types.Request subBuilder = new global::Valvadex.Services.Ble.Behavior.Types.Request();
            // When the stream repeats the field that is already selected, the existing payload is
            // merged in first, following protobuf's rule that repeated embedded messages merge. A
            // different case that was selected is simply replaced.
            if (typeNameCase_ == TypeNameOneofCase.BehaviorRequest) {
              subBuilder.MergeFrom(BehaviorRequest);
            }
            // ReadMessage reads the length prefix and limits the payload's own MergeFrom to that
            // many bytes before returning here.
            input.ReadMessage(subBuilder);
            // Assigning through the setter switches the case, so when several different payload
            // fields appear in one stream, the last one read wins.
            BehaviorRequest = subBuilder;
            break;
          }
          case 18: {
            global::Valvadex.Services.Ble.Behavior.Types.Response subBuilder = new global::Valvadex.Services.Ble.Behavior.Types.Response();
            if (typeNameCase_ == TypeNameOneofCase.BehaviorResponse) {
              subBuilder.MergeFrom(BehaviorResponse);
            }
            input.ReadMessage(subBuilder);
            BehaviorResponse = subBuilder;
            break;
          }
          case 26: {
            global::Valvadex.Services.Ble.Behavior.Types.RunningMetric subBuilder = new global::Valvadex.Services.Ble.Behavior.Types.RunningMetric();
            if (typeNameCase_ == TypeNameOneofCase.BehaviorRunningMetric) {
              subBuilder.MergeFrom(BehaviorRunningMetric);
            }
            input.ReadMessage(subBuilder);
            BehaviorRunningMetric = subBuilder;
            break;
          }
          case 34: {
            global::Valvadex.Services.Ble.Battery.Types.Request subBuilder = new global::Valvadex.Services.Ble.Battery.Types.Request();
            if (typeNameCase_ == TypeNameOneofCase.BatteryRequest) {
              subBuilder.MergeFrom(BatteryRequest);
            }
            input.ReadMessage(subBuilder);
            BatteryRequest = subBuilder;
            break;
          }
          case 42: {
            global::Valvadex.Services.Ble.Battery.Types.Response subBuilder = new global::Valvadex.Services.Ble.Battery.Types.Response();
            if (typeNameCase_ == TypeNameOneofCase.BatteryResponse) {
              subBuilder.MergeFrom(BatteryResponse);
            }
            input.ReadMessage(subBuilder);
            BatteryResponse = subBuilder;
            break;
          }
          case 50: {
            global::Valvadex.Services.Ble.Battery.Types.BatteryStatus subBuilder = new global::Valvadex.Services.Ble.Battery.Types.BatteryStatus();
            if (typeNameCase_ == TypeNameOneofCase.BatteryStatus) {
              subBuilder.MergeFrom(BatteryStatus);
            }
            input.ReadMessage(subBuilder);
            BatteryStatus = subBuilder;
            break;
          }
          case 58: {
            global::Valvadex.Services.Ble.Led.Types.Request subBuilder = new global::Valvadex.Services.Ble.Led.Types.Request();
            if (typeNameCase_ == TypeNameOneofCase.LedRequest) {
              subBuilder.MergeFrom(LedRequest);
            }
            input.ReadMessage(subBuilder);
            LedRequest = subBuilder;
            break;
          }
          case 66: {
            global::Valvadex.Services.Ble.Led.Types.Response subBuilder = new global::Valvadex.Services.Ble.Led.Types.Response();
            if (typeNameCase_ == TypeNameOneofCase.LedResponse) {
              subBuilder.MergeFrom(LedResponse);
            }
            input.ReadMessage(subBuilder);
            LedResponse = subBuilder;
            break;
          }
          case 74: {
            global::Valvadex.Services.Ble.IMU.Types.Request subBuilder = new global::Valvadex.Services.Ble.IMU.Types.Request();
            if (typeNameCase_ == TypeNameOneofCase.ImuRequest) {
              subBuilder.MergeFrom(ImuRequest);
            }
            input.ReadMessage(subBuilder);
            ImuRequest = subBuilder;
            break;
          }
          case 82: {
            global::Valvadex.Services.Ble.IMU.Types.Response subBuilder = new global::Valvadex.Services.Ble.IMU.Types.Response();
            if (typeNameCase_ == TypeNameOneofCase.ImuResponse) {
              subBuilder.MergeFrom(ImuResponse);
            }
            input.ReadMessage(subBuilder);
            ImuResponse = subBuilder;
            break;
          }
          case 90: {
            global::Valvadex.Services.Ble.Calibration.Types.Request subBuilder = new global::Valvadex.Services.Ble.Calibration.Types.Request();
            if (typeNameCase_ == TypeNameOneofCase.CalibrationRequest) {
              subBuilder.MergeFrom(CalibrationRequest);
            }
            input.ReadMessage(subBuilder);
            CalibrationRequest = subBuilder;
            break;
          }
          // Case 98 is field 12, CalibrationResponse, the highest field number this loop
          // recognizes. It uses the same merge-then-replace steps as every case above it.
          case 98: {
            global::Valvadex.Services.Ble.Calibration.Types.Response subBuilder = new global::Valvadex.Services.Ble.Calibration.Types.Response();
            if (typeNameCase_ == TypeNameOneofCase.CalibrationResponse) {
              subBuilder.MergeFrom(CalibrationResponse);
            }
            input.ReadMessage(subBuilder);
            CalibrationResponse = subBuilder;
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
