/*
 * Defines the Protocol Buffers message types used here: an empty Behavior message, a four-value
 * Type enum, and the nested Request, Response and RunningMetric messages that carry the data.
 * Every message writes itself the same way. WriteTo emits each field whose value differs from its
 * default as a wire tag followed by the value, and CalculateSize counts exactly those bytes using
 * the same conditions. MergeFrom(CodedInputStream) reads tags until it gets 0 and dispatches each
 * tag to the matching field. The static Parser creates a fresh instance and fills it through that
 * method. Each message finds its descriptor by position: Behavior in RunProtocolReflection's
 * message list, and the nested messages in Behavior's own nested-type list.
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
/// Holds no fields of its own and acts as the outer message whose Types class contains the enum and
/// the three nested messages. An instance of Behavior therefore always serializes to zero bytes,
/// and any two instances compare equal.
/// </summary>
public sealed class Behavior : pb::IMessage<Behavior> {
  /// <summary>
  /// One parser instance is shared by all callers. Its factory lambda supplies a new empty Behavior
  /// for each parse, and the parser then fills that instance from the input, so parsing never
  /// changes an existing object.
  /// </summary>
  private static readonly pb::MessageParser<Behavior> _parser = new pb::MessageParser<Behavior>(() => new Behavior());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<Behavior> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Takes the second entry of the file descriptor's message list. If the messages in the .proto
    // file are reordered, this index points at a different message and reflection-based code such
    // as JSON formatting would describe the wrong type.
    get { return global::Valvadex.Services.Ble.RunProtocolReflection.Descriptor.MessageTypes[1]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public Behavior() {
  }

  /// <summary>
  /// Has nothing to copy because the message has no fields. Clone therefore only produces a new,
  /// equal, empty instance.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public Behavior(Behavior other) : this() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public Behavior Clone() {
    return new Behavior(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    // The 'as' cast yields null for any object that is not a Behavior, and the typed overload
    // turns that null into false.
    return Equals(other as Behavior);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(Behavior other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // With no fields to compare, every non-null Behavior equals every other one. This must stay
    // consistent with GetHashCode returning the same constant for all instances.
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    // The constant seed 1 is the whole hash, since no field values are folded in. Equal instances
    // therefore always share a hash, as dictionaries and sets require.
    int hash = 1;
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    // Renders the message as JSON text for logging and debugging. Fields left at their default
    // value are left out of that text.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Writes no bytes at all, which matches CalculateSize returning 0. Both methods must change
  /// together if a field is ever added.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(Behavior other) {
    // A null source is a no-op rather than an error. There is nothing to copy from a non-null
    // source either.
    if (other == null) {
      return;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 once the input, or the current length-limited section, is exhausted, and
    // that ends the loop. Each non-zero value combines a field number with a wire type.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Skips the value that follows the unrecognised tag, including its payload, so the next
          // ReadTag starts on a tag boundary. The skipped data is discarded rather than kept on
          // the instance.
          input.SkipLastField();
          break;
      }
    }
  }

  #region Nested types
  /// <summary>Container for nested types declared in the Behavior message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Types {
    /// <summary>
    /// These numbers are what travel on the wire as a varint. Start is 0, the default, so a Type of
    /// Start is never written and a message that lacks field 1 reads back as Start.
    /// </summary>
    public enum Type {
      [pbr::OriginalName("START")] Start = 0,
      [pbr::OriginalName("PAUSE")] Pause = 1,
      [pbr::OriginalName("RESUME")] Resume = 2,
      [pbr::OriginalName("FINISH")] Finish = 3,
    }

    /// <summary>
    /// Carries a Type plus three numeric values under field numbers 1 to 4: an int32 for
    /// TriggerOffset and 32-bit floats for Height and HeadAngleAdjustment.
    /// </summary>
    public sealed class Request : pb::IMessage<Request> {
      private static readonly pb::MessageParser<Request> _parser = new pb::MessageParser<Request>(() => new Request());
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static pb::MessageParser<Request> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static pbr::MessageDescriptor Descriptor {
        // Request must stay the first nested message under Behavior for this index to resolve to
        // it.
        get { return global::Valvadex.Services.Ble.Behavior.Descriptor.NestedTypes[0]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public Request() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public Request(Request other) : this() {
        // All four fields are value types, so the copy shares no state with the source and later
        // setter calls on either object leave the other unchanged.
        type_ = other.type_;
        triggerOffset_ = other.triggerOffset_;
        height_ = other.height_;
        headAngleAdjustment_ = other.headAngleAdjustment_;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public Request Clone() {
        return new Request(this);
      }

      /// <summary>Field number for the "type" field.</summary>
      public const int TypeFieldNumber = 1;
      /// <summary>
      /// Starts at Start, the zero value, so a new Request already matches a parsed message in
      /// which the type was omitted.
      /// </summary>
      private global::Valvadex.Services.Ble.Behavior.Types.Type type_ = global::Valvadex.Services.Ble.Behavior.Types.Type.Start;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Valvadex.Services.Ble.Behavior.Types.Type Type {
        get { return type_; }
        set {
          type_ = value;
        }
      }

      /// <summary>Field number for the "triggerOffset" field.</summary>
      public const int TriggerOffsetFieldNumber = 2;
      /// <summary>
      /// Encoded as a signed varint, not zigzag. Small positive values take one or two bytes, while
      /// any negative value sign-extends to ten bytes.
      /// </summary>
      private int triggerOffset_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int TriggerOffset {
        get { return triggerOffset_; }
        set {
          triggerOffset_ = value;
        }
      }

      /// <summary>Field number for the "height" field.</summary>
      public const int HeightFieldNumber = 3;
      /// <summary>
      /// Encoded as a fixed 4-byte little-endian float whatever its value, so it never varies in
      /// size the way TriggerOffset does.
      /// </summary>
      private float height_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float Height {
        get { return height_; }
        set {
          height_ = value;
        }
      }

      /// <summary>Field number for the "headAngleAdjustment" field.</summary>
      public const int HeadAngleAdjustmentFieldNumber = 4;
      private float headAngleAdjustment_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float HeadAngleAdjustment {
        get { return headAngleAdjustment_; }
        set {
          headAngleAdjustment_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override bool Equals(object other) {
        return Equals(other as Request);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public bool Equals(Request other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        // Returns at the first field that differs. The floats are compared with !=, so -0F and 0F
        // count as equal here, matching how WriteTo and GetHashCode treat them as default.
        if (Type != other.Type) return false;
        if (TriggerOffset != other.TriggerOffset) return false;
        if (Height != other.Height) return false;
        if (HeadAngleAdjustment != other.HeadAngleAdjustment) return false;
        return true;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override int GetHashCode() {
        int hash = 1;
        // XORs in only the fields that differ from their defaults, so a Request with every field
        // at its default hashes to 1. Equal messages always give equal hashes. Different messages
        // may collide, for example when two fields have equal hash codes and cancel each other
        // out.
        if (Type != global::Valvadex.Services.Ble.Behavior.Types.Type.Start) hash ^= Type.GetHashCode();
        if (TriggerOffset != 0) hash ^= TriggerOffset.GetHashCode();
        if (Height != 0F) hash ^= Height.GetHashCode();
        if (HeadAngleAdjustment != 0F) hash ^= HeadAngleAdjustment.GetHashCode();
        return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override string ToString() {
        return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void WriteTo(pb::CodedOutputStream output) {
        // Tag 8 is field 1 shifted left by three bits with wire type 0 (varint): (1 << 3) | 0 = 8.
        // Tag 16 below is (2 << 3) | 0 in the same way.
        if (Type != global::Valvadex.Services.Ble.Behavior.Types.Type.Start) {
          output.WriteRawTag(8);
          output.WriteEnum((int) Type);
        }
        if (TriggerOffset != 0) {
          output.WriteRawTag(16);
          output.WriteInt32(TriggerOffset);
        }
        // Because -0F != 0F is false, a negative zero is treated as the default and left out. The
        // receiver then reads positive zero.
        if (Height != 0F) {
          // Tag 29 is (3 << 3) | 5, where wire type 5 marks a fixed 32-bit value. Tag 37 for field
          // 4 below is (4 << 3) | 5.
          output.WriteRawTag(29);
          output.WriteFloat(Height);
        }
        if (HeadAngleAdjustment != 0F) {
          output.WriteRawTag(37);
          output.WriteFloat(HeadAngleAdjustment);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int CalculateSize() {
        // Must produce exactly the number of bytes WriteTo emits, because each field is counted
        // under the same condition. For example, Type Pause, TriggerOffset 300 and Height 1.5 give
        // 1+1, plus 1+2 (300 needs two varint bytes), plus 1+4, for 10 bytes.
        int size = 0;
        if (Type != global::Valvadex.Services.Ble.Behavior.Types.Type.Start) {
          size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
        }
        if (TriggerOffset != 0) {
          // ComputeInt32Size counts the varint bytes of the value. A TriggerOffset of -1 costs 1 +
          // 10 = 11 bytes, because negative int32 values are sign-extended to 64 bits before
          // encoding.
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(TriggerOffset);
        }
        if (Height != 0F) {
          // One tag byte plus four value bytes. A float's size never depends on its value.
          size += 1 + 4;
        }
        if (HeadAngleAdjustment != 0F) {
          size += 1 + 4;
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void MergeFrom(Request other) {
        // Merging from null leaves this instance unchanged instead of throwing.
        if (other == null) {
          return;
        }
        // Copies only fields set to non-default values, so a merge can overwrite but never clear a
        // value. Merging a Request whose Type is Start into one whose Type is Finish keeps Finish.
        if (other.Type != global::Valvadex.Services.Ble.Behavior.Types.Type.Start) {
          Type = other.Type;
        }
        if (other.TriggerOffset != 0) {
          TriggerOffset = other.TriggerOffset;
        }
        if (other.Height != 0F) {
          Height = other.Height;
        }
        if (other.HeadAngleAdjustment != 0F) {
          HeadAngleAdjustment = other.HeadAngleAdjustment;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        // Fields are applied in the order their tags appear. If the same tag occurs twice, the
        // later value replaces the earlier one.
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              input.SkipLastField();
              break;
            // ReadEnum returns a raw int and the cast accepts any value, so a number outside 0 to
            // 3 is kept as an unnamed Type value rather than rejected.
            case 8: {
              type_ = (global::Valvadex.Services.Ble.Behavior.Types.Type) input.ReadEnum();
              break;
            }
            case 16: {
              TriggerOffset = input.ReadInt32();
              break;
            }
            // Matches only when field 3 arrives as a fixed 32-bit value. The same field sent with
            // another wire type produces a different tag, falls to the default branch and is
            // skipped.
            case 29: {
              Height = input.ReadFloat();
              break;
            }
            case 37: {
              HeadAngleAdjustment = input.ReadFloat();
              break;
            }
          }
        }
      }

    }

    /// <summary>
    /// Pairs a Type (field 1) with a bool Success (field 2). It uses the same tag scheme and
    /// default-omission rules as Request.
    /// </summary>
    public sealed class Response : pb::IMessage<Response> {
      private static readonly pb::MessageParser<Response> _parser = new pb::MessageParser<Response>(() => new Response());
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static pb::MessageParser<Response> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static pbr::MessageDescriptor Descriptor {
        // Response must stay the second nested message under Behavior for this index to resolve to
        // it.
        get { return global::Valvadex.Services.Ble.Behavior.Descriptor.NestedTypes[1]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public Response() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public Response(Response other) : this() {
        // Both fields are value types, so the clone is fully independent of the source.
        type_ = other.type_;
        success_ = other.success_;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public Response Clone() {
        return new Response(this);
      }

      /// <summary>Field number for the "type" field.</summary>
      public const int TypeFieldNumber = 1;
      private global::Valvadex.Services.Ble.Behavior.Types.Type type_ = global::Valvadex.Services.Ble.Behavior.Types.Type.Start;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Valvadex.Services.Ble.Behavior.Types.Type Type {
        get { return type_; }
        set {
          type_ = value;
        }
      }

      /// <summary>Field number for the "success" field.</summary>
      public const int SuccessFieldNumber = 2;
      /// <summary>
      /// Defaults to false, and false is never written. A Response with Type Start and Success
      /// false therefore serializes to zero bytes.
      /// </summary>
      private bool success_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public bool Success {
        get { return success_; }
        set {
          success_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override bool Equals(object other) {
        return Equals(other as Response);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public bool Equals(Response other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        if (Type != other.Type) return false;
        // Both fields must match. A Response that was never set equals one parsed from empty
        // input.
        if (Success != other.Success) return false;
        return true;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override int GetHashCode() {
        int hash = 1;
        if (Type != global::Valvadex.Services.Ble.Behavior.Types.Type.Start) hash ^= Type.GetHashCode();
        // Only a true Success changes the hash. With Type Start and Success true, the result is 1
        // XOR the bool's hash code.
        if (Success != false) hash ^= Success.GetHashCode();
        return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override string ToString() {
        return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void WriteTo(pb::CodedOutputStream output) {
        if (Type != global::Valvadex.Services.Ble.Behavior.Types.Type.Start) {
          output.WriteRawTag(8);
          output.WriteEnum((int) Type);
        }
        if (Success != false) {
          output.WriteRawTag(16);
          // WriteBool encodes true as the single varint byte 1. That is why CalculateSize counts 1
          // + 1 for this field.
          output.WriteBool(Success);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int CalculateSize() {
        int size = 0;
        if (Type != global::Valvadex.Services.Ble.Behavior.Types.Type.Start) {
          size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
        }
        if (Success != false) {
          // One tag byte and one value byte, matching the WriteRawTag(16) and WriteBool pair in
          // WriteTo.
          size += 1 + 1;
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void MergeFrom(Response other) {
        if (other == null) {
          return;
        }
        if (other.Type != global::Valvadex.Services.Ble.Behavior.Types.Type.Start) {
          Type = other.Type;
        }
        // A true in the source sets Success, but a false source never clears a true already
        // present on this instance.
        if (other.Success != false) {
          Success = other.Success;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              input.SkipLastField();
              break;
            // As in Request, any integer is accepted and cast into Type without a range check.
            case 8: {
              type_ = (global::Valvadex.Services.Ble.Behavior.Types.Type) input.ReadEnum();
              break;
            }
            // Tag 16 is field 2 with wire type 0, the varint encoding a bool uses.
            case 16: {
              Success = input.ReadBool();
              break;
            }
          }
        }
      }

    }

    /// <summary>
    /// Carries 25 fields numbered 1 to 25: int32 State, StepCount and StepCountDiff, int64 Time,
    /// and 21 floats. Fields 16 and above need two-byte tags, which shows in WriteTo and
    /// CalculateSize.
    /// </summary>
    public sealed class RunningMetric : pb::IMessage<RunningMetric> {
      private static readonly pb::MessageParser<RunningMetric> _parser = new pb::MessageParser<RunningMetric>(() => new RunningMetric());
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static pb::MessageParser<RunningMetric> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static pbr::MessageDescriptor Descriptor {
        // RunningMetric must stay the third nested message under Behavior for this index to
        // resolve to it.
        get { return global::Valvadex.Services.Ble.Behavior.Descriptor.NestedTypes[2]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public RunningMetric() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public RunningMetric(RunningMetric other) : this() {
        // Copies all 25 fields. Each is a value type, so the clone shares nothing with the source.
        state_ = other.state_;
        time_ = other.time_;
        stepCount_ = other.stepCount_;
        cadence_ = other.cadence_;
        stepWidthFactor_ = other.stepWidthFactor_;
        stepAngle_ = other.stepAngle_;
        headAngle_ = other.headAngle_;
        groundTimeLeft_ = other.groundTimeLeft_;
        groundTimeRight_ = other.groundTimeRight_;
        flightTimeLeft_ = other.flightTimeLeft_;
        flightTimeRight_ = other.flightTimeRight_;
        maxLoadLeft_ = other.maxLoadLeft_;
        maxLoadRight_ = other.maxLoadRight_;
        impactLoadingRate_ = other.impactLoadingRate_;
        balance_ = other.balance_;
        stabilityLeft_ = other.stabilityLeft_;
        stabilityRight_ = other.stabilityRight_;
        voLeft_ = other.voLeft_;
        voRight_ = other.voRight_;
        voStance_ = other.voStance_;
        voFlight_ = other.voFlight_;
        stepCountDiff_ = other.stepCountDiff_;
        vo_ = other.vo_;
        legStiffness_ = other.legStiffness_;
        consistencies_ = other.consistencies_;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public RunningMetric Clone() {
        return new RunningMetric(this);
      }

      /// <summary>Field number for the "state" field.</summary>
      public const int StateFieldNumber = 1;
      /// <summary>
      /// Stored as a plain int32, not as the Type enum. Any integer travels unchanged, with
      /// negative values taking ten varint bytes.
      /// </summary>
      private int state_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int State {
        get { return state_; }
        set {
          state_ = value;
        }
      }

      /// <summary>Field number for the "time" field.</summary>
      public const int TimeFieldNumber = 2;
      /// <summary>
      /// The only 64-bit field in this message. It is sized with ComputeInt64Size, which ranges
      /// from one byte for small non-negative values up to ten bytes.
      /// </summary>
      private long time_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public long Time {
        get { return time_; }
        set {
          time_ = value;
        }
      }

      /// <summary>Field number for the "stepCount" field.</summary>
      public const int StepCountFieldNumber = 3;
      private int stepCount_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int StepCount {
        get { return stepCount_; }
        set {
          stepCount_ = value;
        }
      }

      /// <summary>Field number for the "cadence" field.</summary>
      public const int CadenceFieldNumber = 4;
      private float cadence_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float Cadence {
        get { return cadence_; }
        set {
          cadence_ = value;
        }
      }

      /// <summary>Field number for the "stepWidthFactor" field.</summary>
      public const int StepWidthFactorFieldNumber = 5;
      private float stepWidthFactor_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float StepWidthFactor {
        get { return stepWidthFactor_; }
        set {
          stepWidthFactor_ = value;
        }
      }

      /// <summary>Field number for the "stepAngle" field.</summary>
      public const int StepAngleFieldNumber = 6;
      private float stepAngle_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float StepAngle {
        get { return stepAngle_; }
        set {
          stepAngle_ = value;
        }
      }

      /// <summary>Field number for the "headAngle" field.</summary>
      public const int HeadAngleFieldNumber = 7;
      private float headAngle_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float HeadAngle {
        get { return headAngle_; }
        set {
          headAngle_ = value;
        }
      }

      /// <summary>Field number for the "groundTimeLeft" field.</summary>
      public const int GroundTimeLeftFieldNumber = 8;
      private float groundTimeLeft_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float GroundTimeLeft {
        get { return groundTimeLeft_; }
        set {
          groundTimeLeft_ = value;
        }
      }

      /// <summary>Field number for the "groundTimeRight" field.</summary>
      public const int GroundTimeRightFieldNumber = 9;
      private float groundTimeRight_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float GroundTimeRight {
        get { return groundTimeRight_; }
        set {
          groundTimeRight_ = value;
        }
      }

      /// <summary>Field number for the "flightTimeLeft" field.</summary>
      public const int FlightTimeLeftFieldNumber = 10;
      private float flightTimeLeft_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float FlightTimeLeft {
        get { return flightTimeLeft_; }
        set {
          flightTimeLeft_ = value;
        }
      }

      /// <summary>Field number for the "flightTimeRight" field.</summary>
      public const int FlightTimeRightFieldNumber = 11;
      private float flightTimeRight_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float FlightTimeRight {
        get { return flightTimeRight_; }
        set {
          flightTimeRight_ = value;
        }
      }

      /// <summary>Field number for the "maxLoadLeft" field.</summary>
      public const int MaxLoadLeftFieldNumber = 12;
      private float maxLoadLeft_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float MaxLoadLeft {
        get { return maxLoadLeft_; }
        set {
          maxLoadLeft_ = value;
        }
      }

      /// <summary>Field number for the "maxLoadRight" field.</summary>
      public const int MaxLoadRightFieldNumber = 13;
      private float maxLoadRight_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float MaxLoadRight {
        get { return maxLoadRight_; }
        set {
          maxLoadRight_ = value;
        }
      }

      /// <summary>Field number for the "impactLoadingRate" field.</summary>
      public const int ImpactLoadingRateFieldNumber = 14;
      private float impactLoadingRate_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float ImpactLoadingRate {
        get { return impactLoadingRate_; }
        set {
          impactLoadingRate_ = value;
        }
      }

      /// <summary>Field number for the "balance" field.</summary>
      public const int BalanceFieldNumber = 15;
      private float balance_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float Balance {
        get { return balance_; }
        set {
          balance_ = value;
        }
      }

      /// <summary>Field number for the "stabilityLeft" field.</summary>
      public const int StabilityLeftFieldNumber = 16;
      private float stabilityLeft_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float StabilityLeft {
        get { return stabilityLeft_; }
        set {
          stabilityLeft_ = value;
        }
      }

      /// <summary>Field number for the "stabilityRight" field.</summary>
      public const int StabilityRightFieldNumber = 17;
      private float stabilityRight_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float StabilityRight {
        get { return stabilityRight_; }
        set {
          stabilityRight_ = value;
        }
      }

      /// <summary>Field number for the "voLeft" field.</summary>
      public const int VoLeftFieldNumber = 18;
      private float voLeft_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float VoLeft {
        get { return voLeft_; }
        set {
          voLeft_ = value;
        }
      }

      /// <summary>Field number for the "voRight" field.</summary>
      public const int VoRightFieldNumber = 19;
      private float voRight_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float VoRight {
        get { return voRight_; }
        set {
          voRight_ = value;
        }
      }

      /// <summary>Field number for the "voStance" field.</summary>
      public const int VoStanceFieldNumber = 20;
      private float voStance_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float VoStance {
        get { return voStance_; }
        set {
          voStance_ = value;
        }
      }

      /// <summary>Field number for the "voFlight" field.</summary>
      public const int VoFlightFieldNumber = 21;
      private float voFlight_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float VoFlight {
        get { return voFlight_; }
        set {
          voFlight_ = value;
        }
      }

      /// <summary>Field number for the "stepCountDiff" field.</summary>
      public const int StepCountDiffFieldNumber = 22;
      /// <summary>
      /// Field 22 is an int32 whose two-byte tag is 176 followed by 1 on the wire. A negative
      /// difference costs 2 + 10 = 12 bytes.
      /// </summary>
      private int stepCountDiff_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int StepCountDiff {
        get { return stepCountDiff_; }
        set {
          stepCountDiff_ = value;
        }
      }

      /// <summary>Field number for the "vo" field.</summary>
      public const int VoFieldNumber = 23;
      private float vo_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float Vo {
        get { return vo_; }
        set {
          vo_ = value;
        }
      }

      /// <summary>Field number for the "legStiffness" field.</summary>
      public const int LegStiffnessFieldNumber = 24;
      private float legStiffness_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float LegStiffness {
        get { return legStiffness_; }
        set {
          legStiffness_ = value;
        }
      }

      /// <summary>Field number for the "consistencies" field.</summary>
      public const int ConsistenciesFieldNumber = 25;
      private float consistencies_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float Consistencies {
        get { return consistencies_; }
        set {
          consistencies_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override bool Equals(object other) {
        return Equals(other as RunningMetric);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public bool Equals(RunningMetric other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        // Checks fields in field-number order and returns at the first mismatch. Float fields use
        // !=, so 0F and -0F compare equal.
        if (State != other.State) return false;
        if (Time != other.Time) return false;
        if (StepCount != other.StepCount) return false;
        if (Cadence != other.Cadence) return false;
        if (StepWidthFactor != other.StepWidthFactor) return false;
        if (StepAngle != other.StepAngle) return false;
        if (HeadAngle != other.HeadAngle) return false;
        if (GroundTimeLeft != other.GroundTimeLeft) return false;
        if (GroundTimeRight != other.GroundTimeRight) return false;
        if (FlightTimeLeft != other.FlightTimeLeft) return false;
        if (FlightTimeRight != other.FlightTimeRight) return false;
        if (MaxLoadLeft != other.MaxLoadLeft) return false;
        if (MaxLoadRight != other.MaxLoadRight) return false;
        if (ImpactLoadingRate != other.ImpactLoadingRate) return false;
        if (Balance != other.Balance) return false;
        if (StabilityLeft != other.StabilityLeft) return false;
        if (StabilityRight != other.StabilityRight) return false;
        if (VoLeft != other.VoLeft) return false;
        if (VoRight != other.VoRight) return false;
        if (VoStance != other.VoStance) return false;
        if (VoFlight != other.VoFlight) return false;
        if (StepCountDiff != other.StepCountDiff) return false;
        if (Vo != other.Vo) return false;
        if (LegStiffness != other.LegStiffness) return false;
        if (Consistencies != other.Consistencies) return false;
        return true;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override int GetHashCode() {
        // Only non-default fields are XORed into the seed 1, keeping the hash consistent with
        // Equals, where defaults compare equal regardless of whether they were ever set.
        int hash = 1;
        if (State != 0) hash ^= State.GetHashCode();
        if (Time != 0L) hash ^= Time.GetHashCode();
        if (StepCount != 0) hash ^= StepCount.GetHashCode();
        if (Cadence != 0F) hash ^= Cadence.GetHashCode();
        if (StepWidthFactor != 0F) hash ^= StepWidthFactor.GetHashCode();
        if (StepAngle != 0F) hash ^= StepAngle.GetHashCode();
        if (HeadAngle != 0F) hash ^= HeadAngle.GetHashCode();
        if (GroundTimeLeft != 0F) hash ^= GroundTimeLeft.GetHashCode();
        if (GroundTimeRight != 0F) hash ^= GroundTimeRight.GetHashCode();
        if (FlightTimeLeft != 0F) hash ^= FlightTimeLeft.GetHashCode();
        if (FlightTimeRight != 0F) hash ^= FlightTimeRight.GetHashCode();
        if (MaxLoadLeft != 0F) hash ^= MaxLoadLeft.GetHashCode();
        if (MaxLoadRight != 0F) hash ^= MaxLoadRight.GetHashCode();
        if (ImpactLoadingRate != 0F) hash ^= ImpactLoadingRate.GetHashCode();
        if (Balance != 0F) hash ^= Balance.GetHashCode();
        if (StabilityLeft != 0F) hash ^= StabilityLeft.GetHashCode();
        if (StabilityRight != 0F) hash ^= StabilityRight.GetHashCode();
        if (VoLeft != 0F) hash ^= VoLeft.GetHashCode();
        if (VoRight != 0F) hash ^= VoRight.GetHashCode();
        if (VoStance != 0F) hash ^= VoStance.GetHashCode();
        if (VoFlight != 0F) hash ^= VoFlight.GetHashCode();
        if (StepCountDiff != 0) hash ^= StepCountDiff.GetHashCode();
        if (Vo != 0F) hash ^= Vo.GetHashCode();
        if (LegStiffness != 0F) hash ^= LegStiffness.GetHashCode();
        if (Consistencies != 0F) hash ^= Consistencies.GetHashCode();
        return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override string ToString() {
        return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void WriteTo(pb::CodedOutputStream output) {
        // Fields are written in ascending field-number order, and fields at their default value
        // are omitted. A RunningMetric whose only non-zero field is State 2 serializes to the two
        // bytes 8 and 2.
        if (State != 0) {
          output.WriteRawTag(8);
          output.WriteInt32(State);
        }
        if (Time != 0L) {
          output.WriteRawTag(16);
          // Tag 16 is (2 << 3) | 0. Time is written as a plain varint, so a negative Time takes
          // ten bytes.
          output.WriteInt64(Time);
        }
        if (StepCount != 0) {
          // Tag 24 is (3 << 3) | 0, the varint tag for field 3.
          output.WriteRawTag(24);
          output.WriteInt32(StepCount);
        }
        if (Cadence != 0F) {
          // Tag 37 is (4 << 3) | 5. The float fields that follow each add 8 to the tag value as
          // the field number rises by one.
          output.WriteRawTag(37);
          output.WriteFloat(Cadence);
        }
        if (StepWidthFactor != 0F) {
          output.WriteRawTag(45);
          output.WriteFloat(StepWidthFactor);
        }
        if (StepAngle != 0F) {
          output.WriteRawTag(53);
          output.WriteFloat(StepAngle);
        }
        if (HeadAngle != 0F) {
          output.WriteRawTag(61);
          output.WriteFloat(HeadAngle);
        }
        if (GroundTimeLeft != 0F) {
          output.WriteRawTag(69);
          output.WriteFloat(GroundTimeLeft);
        }
        if (GroundTimeRight != 0F) {
          output.WriteRawTag(77);
          output.WriteFloat(GroundTimeRight);
        }
        if (FlightTimeLeft != 0F) {
          output.WriteRawTag(85);
          output.WriteFloat(FlightTimeLeft);
        }
        if (FlightTimeRight != 0F) {
          output.WriteRawTag(93);
          output.WriteFloat(FlightTimeRight);
        }
        if (MaxLoadLeft != 0F) {
          output.WriteRawTag(101);
          output.WriteFloat(MaxLoadLeft);
        }
        if (MaxLoadRight != 0F) {
          output.WriteRawTag(109);
          output.WriteFloat(MaxLoadRight);
        }
        if (ImpactLoadingRate != 0F) {
          output.WriteRawTag(117);
          output.WriteFloat(ImpactLoadingRate);
        }
        if (Balance != 0F) {
          // Tag 125 is (15 << 3) | 5, the largest tag that fits in one varint byte. Every later
          // field needs a two-byte tag.
          output.WriteRawTag(125);
          output.WriteFloat(Balance);
        }
        if (StabilityLeft != 0F) {
          // Field 16 with wire type 5 gives tag (16 << 3) | 5 = 133, which as a varint is 0x85
          // (low seven bits 5, continuation bit set) followed by 0x01. That decodes to 5 + 1 * 128
          // = 133.
          output.WriteRawTag(133, 1);
          output.WriteFloat(StabilityLeft);
        }
        if (StabilityRight != 0F) {
          output.WriteRawTag(141, 1);
          output.WriteFloat(StabilityRight);
        }
        if (VoLeft != 0F) {
          output.WriteRawTag(149, 1);
          output.WriteFloat(VoLeft);
        }
        if (VoRight != 0F) {
          output.WriteRawTag(157, 1);
          output.WriteFloat(VoRight);
        }
        if (VoStance != 0F) {
          output.WriteRawTag(165, 1);
          output.WriteFloat(VoStance);
        }
        if (VoFlight != 0F) {
          output.WriteRawTag(173, 1);
          output.WriteFloat(VoFlight);
        }
        if (StepCountDiff != 0) {
          // Field 22 with wire type 0 gives tag 176. It is encoded as 0xB0 (low bits 48 plus the
          // continuation bit) then 0x01, decoding to 48 + 128 = 176.
          output.WriteRawTag(176, 1);
          output.WriteInt32(StepCountDiff);
        }
        if (Vo != 0F) {
          // Field 23 with wire type 5 gives tag 189, encoded as 0xBD then 0x01, which decodes to
          // 61 + 128 = 189.
          output.WriteRawTag(189, 1);
          output.WriteFloat(Vo);
        }
        if (LegStiffness != 0F) {
          output.WriteRawTag(197, 1);
          output.WriteFloat(LegStiffness);
        }
        if (Consistencies != 0F) {
          output.WriteRawTag(205, 1);
          output.WriteFloat(Consistencies);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int CalculateSize() {
        // Must match WriteTo byte for byte. For example, State 1, Time 1000, Cadence 170.5 and
        // StabilityLeft 0.9 (all else zero) give 1+1, plus 1+2 (1000 needs two varint bytes), plus
        // 1+4, plus 2+4, for 16 bytes.
        int size = 0;
        if (State != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(State);
        }
        if (Time != 0L) {
          // The tag takes one byte, and the value's varint length follows from the value itself.
          size += 1 + pb::CodedOutputStream.ComputeInt64Size(Time);
        }
        if (StepCount != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(StepCount);
        }
        if (Cadence != 0F) {
          size += 1 + 4;
        }
        if (StepWidthFactor != 0F) {
          size += 1 + 4;
        }
        if (StepAngle != 0F) {
          size += 1 + 4;
        }
        if (HeadAngle != 0F) {
          size += 1 + 4;
        }
        if (GroundTimeLeft != 0F) {
          size += 1 + 4;
        }
        if (GroundTimeRight != 0F) {
          size += 1 + 4;
        }
        if (FlightTimeLeft != 0F) {
          size += 1 + 4;
        }
        if (FlightTimeRight != 0F) {
          size += 1 + 4;
        }
        if (MaxLoadLeft != 0F) {
          size += 1 + 4;
        }
        if (MaxLoadRight != 0F) {
          size += 1 + 4;
        }
        if (ImpactLoadingRate != 0F) {
          size += 1 + 4;
        }
        if (Balance != 0F) {
          size += 1 + 4;
        }
        if (StabilityLeft != 0F) {
          // Fields 16 to 25 have two-byte tags, so each of their floats costs 2 + 4 = 6 bytes
          // instead of 5.
          size += 2 + 4;
        }
        if (StabilityRight != 0F) {
          size += 2 + 4;
        }
        if (VoLeft != 0F) {
          size += 2 + 4;
        }
        if (VoRight != 0F) {
          size += 2 + 4;
        }
        if (VoStance != 0F) {
          size += 2 + 4;
        }
        if (VoFlight != 0F) {
          size += 2 + 4;
        }
        if (StepCountDiff != 0) {
          // Two tag bytes plus the varint length of the value. Small positive differences add one
          // byte, and negative ones add ten.
          size += 2 + pb::CodedOutputStream.ComputeInt32Size(StepCountDiff);
        }
        if (Vo != 0F) {
          size += 2 + 4;
        }
        if (LegStiffness != 0F) {
          size += 2 + 4;
        }
        if (Consistencies != 0F) {
          size += 2 + 4;
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void MergeFrom(RunningMetric other) {
        if (other == null) {
          return;
        }
        // Each field is copied only when non-zero in the source. Merging a metric with a zero
        // StepCount leaves this instance's StepCount unchanged, so zeros can never be pushed
        // through a merge.
        if (other.State != 0) {
          State = other.State;
        }
        if (other.Time != 0L) {
          Time = other.Time;
        }
        if (other.StepCount != 0) {
          StepCount = other.StepCount;
        }
        if (other.Cadence != 0F) {
          Cadence = other.Cadence;
        }
        if (other.StepWidthFactor != 0F) {
          StepWidthFactor = other.StepWidthFactor;
        }
        if (other.StepAngle != 0F) {
          StepAngle = other.StepAngle;
        }
        if (other.HeadAngle != 0F) {
          HeadAngle = other.HeadAngle;
        }
        if (other.GroundTimeLeft != 0F) {
          GroundTimeLeft = other.GroundTimeLeft;
        }
        if (other.GroundTimeRight != 0F) {
          GroundTimeRight = other.GroundTimeRight;
        }
        if (other.FlightTimeLeft != 0F) {
          FlightTimeLeft = other.FlightTimeLeft;
        }
        if (other.FlightTimeRight != 0F) {
          FlightTimeRight = other.FlightTimeRight;
        }
        if (other.MaxLoadLeft != 0F) {
          MaxLoadLeft = other.MaxLoadLeft;
        }
        if (other.MaxLoadRight != 0F) {
          MaxLoadRight = other.MaxLoadRight;
        }
        if (other.ImpactLoadingRate != 0F) {
          ImpactLoadingRate = other.ImpactLoadingRate;
        }
        if (other.Balance != 0F) {
          Balance = other.Balance;
        }
        if (other.StabilityLeft != 0F) {
          StabilityLeft = other.StabilityLeft;
        }
        if (other.StabilityRight != 0F) {
          StabilityRight = other.StabilityRight;
        }
        if (other.VoLeft != 0F) {
          VoLeft = other.VoLeft;
        }
        if (other.VoRight != 0F) {
          VoRight = other.VoRight;
        }
        if (other.VoStance != 0F) {
          VoStance = other.VoStance;
        }
        if (other.VoFlight != 0F) {
          VoFlight = other.VoFlight;
        }
        if (other.StepCountDiff != 0) {
          StepCountDiff = other.StepCountDiff;
        }
        if (other.Vo != 0F) {
          Vo = other.Vo;
        }
        if (other.LegStiffness != 0F) {
          LegStiffness = other.LegStiffness;
        }
        if (other.Consistencies != 0F) {
          Consistencies = other.Consistencies;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        // Reads until ReadTag returns 0. A repeated tag overwrites the earlier value, and unknown
        // tags are skipped and lost.
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              input.SkipLastField();
              break;
            case 8: {
              // Tag 8 is field 1 as a varint. ReadInt32 truncates the decoded 64-bit varint to 32
              // bits.
              State = input.ReadInt32();
              break;
            }
            case 16: {
              // Tag 16 is field 2. ReadInt64 keeps the full 64-bit varint value.
              Time = input.ReadInt64();
              break;
            }
            case 24: {
              StepCount = input.ReadInt32();
              break;
            }
            case 37: {
              Cadence = input.ReadFloat();
              break;
            }
            case 45: {
              StepWidthFactor = input.ReadFloat();
              break;
            }
            case 53: {
              StepAngle = input.ReadFloat();
              break;
            }
            case 61: {
              HeadAngle = input.ReadFloat();
              break;
            }
            case 69: {
              GroundTimeLeft = input.ReadFloat();
              break;
            }
            case 77: {
              GroundTimeRight = input.ReadFloat();
              break;
            }
            case 85: {
              FlightTimeLeft = input.ReadFloat();
              break;
            }
            case 93: {
              FlightTimeRight = input.ReadFloat();
              break;
            }
            case 101: {
              MaxLoadLeft = input.ReadFloat();
              break;
            }
            case 109: {
              MaxLoadRight = input.ReadFloat();
              break;
            }
            case 117: {
              ImpactLoadingRate = input.ReadFloat();
              break;
            }
            case 125: {
              Balance = input.ReadFloat();
              break;
            }
            // ReadTag decodes the two tag bytes 0x85 0x01 into the single value 133, so two-byte
            // tags are matched here by their numeric tag, not by their raw bytes.
            case 133: {
              StabilityLeft = input.ReadFloat();
              break;
            }
            case 141: {
              StabilityRight = input.ReadFloat();
              break;
            }
            case 149: {
              VoLeft = input.ReadFloat();
              break;
            }
            case 157: {
              VoRight = input.ReadFloat();
              break;
            }
            case 165: {
              VoStance = input.ReadFloat();
              break;
            }
            case 173: {
              VoFlight = input.ReadFloat();
              break;
            }
            // Field 22 is the only two-byte-tag field read as a varint. Its value goes through
            // ReadInt32, matching WriteInt32 in WriteTo.
            case 176: {
              StepCountDiff = input.ReadInt32();
              break;
            }
            case 189: {
              Vo = input.ReadFloat();
              break;
            }
            case 197: {
              LegStiffness = input.ReadFloat();
              break;
            }
            // This is the highest field this message recognises. Tags from field 26 upward reach
            // the default branch, are skipped, and leave the instance unchanged.
            case 205: {
              Consistencies = input.ReadFloat();
              break;
            }
          }
        }
      }

    }

  }
  #endregion

}

#endregion

}

#endregion Designer generated code
