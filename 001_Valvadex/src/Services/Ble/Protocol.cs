/*
 * Defines Google.Protobuf message classes: an outer Battery message with no fields, whose nested
 * Types class holds a Type enum, a Request that carries that enum, a Response that adds a success
 * flag and a nested BatteryStatus, and the BatteryStatus itself with a charging flag, a percentage
 * and a voltage. Each class is parsed through its static MessageParser, which builds an empty
 * instance and calls MergeFrom(CodedInputStream). It is written with WriteTo, and CalculateSize
 * gives the byte count that WriteTo will emit. A field that holds its default (Read, false, 0, 0F
 * or null) is skipped when writing, sizing, hashing and merging, so a default value and an absent
 * field look the same. Response owns its BatteryStatus by reference: it clones it on copy, merges
 * it field by field, and writes it as a length-prefixed submessage.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Valvadex.Services.Ble {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Battery : pb::IMessage<Battery> {
    /// <summary>
    /// The factory lambda gives the parser a fresh, empty Battery for each parse, and the parser
    /// then fills it through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<Battery> _parser = new pb::MessageParser<Battery>(() => new Battery());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<Battery> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message by position in the message list of RunProtocolReflection's
      // descriptor. The index must match that position, or reflection and the JSON text from
      // ToString would describe another message.
      get { return global::Valvadex.Services.Ble.RunProtocolReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public Battery() {
    }

    /// <summary>
    /// Battery has no fields, so the copy constructor has nothing to copy, and Clone just returns a
    /// new empty instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public Battery(Battery other) : this() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public Battery Clone() {
      return new Battery(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as Battery);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(Battery other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // With no fields, every Battery hashes to 1, which agrees with Equals treating all instances
      // as equal.
      int hash = 1;
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes nothing, and CalculateSize returns 0, so a Battery serializes to zero bytes.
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
    public void MergeFrom(Battery other) {
      if (other == null) {
        return;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0 at the end of the input. Every field found is skipped
      // and dropped, since this message keeps nothing.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the Battery message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Read is 0 and is the field default, so a Request or Response whose Type is Read writes no
      /// bytes for that field.
      /// </summary>
      public enum Type {
        [pbr::OriginalName("READ")] Read = 0,
        [pbr::OriginalName("START_NOTIFY")] StartNotify = 1,
        [pbr::OriginalName("STOP_NOTIFY")] StopNotify = 2,
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class Request : pb::IMessage<Request> {
        private static readonly pb::MessageParser<Request> _parser = new pb::MessageParser<Request>(() => new Request());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<Request> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Index 0 among Battery's nested message types. The Response and BatteryStatus
          // descriptors use indices 1 and 2, so these numbers must follow the declaration order in
          // the schema.
          get { return global::Valvadex.Services.Ble.Battery.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        public const int TypeFieldNumber = 1;
        private global::Valvadex.Services.Ble.Battery.Types.Type type_ = global::Valvadex.Services.Ble.Battery.Types.Type.Read;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Valvadex.Services.Ble.Battery.Types.Type Type {
          get { return type_; }
          set {
            type_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Request() {
        }

        /// <summary>
        /// Copies the single enum field by value, so the copy and the source are independent.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Request(Request other) : this() {
          type_ = other.type_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Request Clone() {
          return new Request(this);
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
          // Type is the only field, so two Requests are equal exactly when their Types match.
          if (Type != other.Type) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          // A Read request keeps hash 1, the same value as any empty message. Other values XOR in
          // the enum's hash.
          if (Type != global::Valvadex.Services.Ble.Battery.Types.Type.Read) hash ^= Type.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          // Tag 8 is field 1 shifted left by 3, OR wire type 0 (varint). For example, StopNotify
          // is written as the two bytes 8 and 2.
          if (Type != global::Valvadex.Services.Ble.Battery.Types.Type.Read) {
            output.WriteRawTag(8);
            output.WriteEnum((int) Type);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (Type != global::Valvadex.Services.Ble.Battery.Types.Type.Read) {
            // One tag byte plus the varint size of the enum value. For StopNotify that is 1 + 1 =
            // 2, matching the two bytes WriteTo emits.
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(Request other) {
          if (other == null) {
            return;
          }
          // Copies Type only when the other message holds a non-default value, so merging can
          // never reset a Type back to Read.
          if (other.Type != global::Valvadex.Services.Ble.Battery.Types.Type.Read) {
            Type = other.Type;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // If tag 8 appears more than once, the last value read wins. Any other tag, including
          // field 1 sent with a different wire type, is skipped.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 8: {
                // The cast keeps numbers that are not enum members, such as 7, as they are.
                // WriteEnum later writes the same number back out.
                Type = (global::Valvadex.Services.Ble.Battery.Types.Type) input.ReadEnum();
                break;
              }
            }
          }
        }

      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class Response : pb::IMessage<Response> {
        private static readonly pb::MessageParser<Response> _parser = new pb::MessageParser<Response>(() => new Response());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<Response> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Index 1 among Battery's nested types.
          get { return global::Valvadex.Services.Ble.Battery.Descriptor.NestedTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        public const int TypeFieldNumber = 1;
        private global::Valvadex.Services.Ble.Battery.Types.Type type_ = global::Valvadex.Services.Ble.Battery.Types.Type.Read;

        public const int SuccessFieldNumber = 2;
        private bool success_;

        public const int StatusFieldNumber = 3;
        /// <summary>
        /// A null status_ means the field is absent. It is not written and adds nothing to the size
        /// or hash.
        /// </summary>
        private global::Valvadex.Services.Ble.Battery.Types.BatteryStatus status_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Response() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Response(Response other) : this() {
          type_ = other.type_;
          success_ = other.success_;
          // Clones Status, so the copy never shares the nested BatteryStatus with the source. A
          // null Status stays null.
          Status = other.status_ != null ? other.Status.Clone() : null;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Response Clone() {
          return new Response(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Valvadex.Services.Ble.Battery.Types.Type Type {
          get { return type_; }
          set {
            type_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Success {
          get { return success_; }
          set {
            success_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Valvadex.Services.Ble.Battery.Types.BatteryStatus Status {
          get { return status_; }
          set {
            // Stores the given reference without copying, so a caller that keeps the object can
            // change this Response through it. Assigning null removes the field.
            status_ = value;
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
          if (Success != other.Success) return false;
          // object.Equals returns true when both sides are null and false when only one is.
          // Otherwise it compares through BatteryStatus.Equals, field by field.
          if (!object.Equals(Status, other.Status)) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          if (Type != global::Valvadex.Services.Ble.Battery.Types.Type.Read) hash ^= Type.GetHashCode();
          if (Success != false) hash ^= Success.GetHashCode();
          // A null status adds nothing to the hash, so the hash matches Equals for messages
          // without a status.
          if (status_ != null) hash ^= Status.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Type != global::Valvadex.Services.Ble.Battery.Types.Type.Read) {
            output.WriteRawTag(8);
            output.WriteEnum((int) Type);
          }
          if (Success != false) {
            // Tag 16 is field 2 with wire type 0. A true value follows as one varint byte.
            output.WriteRawTag(16);
            output.WriteBool(Success);
          }
          if (status_ != null) {
            // Tag 26 is field 3 with wire type 2 (length-delimited). WriteMessage writes the
            // submessage's length and then its bytes.
            output.WriteRawTag(26);
            output.WriteMessage(Status);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (Type != global::Valvadex.Services.Ble.Battery.Types.Type.Read) {
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
          }
          if (Success != false) {
            // One tag byte plus one byte for the bool.
            size += 1 + 1;
          }
          if (status_ != null) {
            // ComputeMessageSize includes the length prefix. A status holding only Percentage 85
            // has a 2-byte body, so this adds 1 + 1 + 2 = 4.
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Status);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(Response other) {
          if (other == null) {
            return;
          }
          if (other.Type != global::Valvadex.Services.Ble.Battery.Types.Type.Read) {
            Type = other.Type;
          }
          if (other.Success != false) {
            Success = other.Success;
          }
          if (other.status_ != null) {
            // Creates our own BatteryStatus before merging, so the other message's instance is
            // never shared. If a status already exists, it is merged into rather than replaced, so
            // fields that are zero in the other status leave ours unchanged.
            if (status_ == null) {
              status_ = new global::Valvadex.Services.Ble.Battery.Types.BatteryStatus();
            }
            Status.MergeFrom(other.Status);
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
              case 8: {
                Type = (global::Valvadex.Services.Ble.Battery.Types.Type) input.ReadEnum();
                break;
              }
              case 16: {
                Success = input.ReadBool();
                break;
              }
              case 26: {
                // When tag 26 appears more than once, each occurrence is merged into the same
                // instance instead of replacing it. A later copy therefore only overrides the
                // fields it actually carries.
                if (status_ == null) {
                  status_ = new global::Valvadex.Services.Ble.Battery.Types.BatteryStatus();
                }
                input.ReadMessage(status_);
                break;
              }
            }
          }
        }

      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class BatteryStatus : pb::IMessage<BatteryStatus> {
        private static readonly pb::MessageParser<BatteryStatus> _parser = new pb::MessageParser<BatteryStatus>(() => new BatteryStatus());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<BatteryStatus> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Index 2 among Battery's nested types.
          get { return global::Valvadex.Services.Ble.Battery.Descriptor.NestedTypes[2]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public BatteryStatus() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public BatteryStatus(BatteryStatus other) : this() {
          // All three fields are value types, so copying them field by field gives a fully
          // independent BatteryStatus.
          charging_ = other.charging_;
          percentage_ = other.percentage_;
          voltage_ = other.voltage_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public BatteryStatus Clone() {
          return new BatteryStatus(this);
        }

        public const int ChargingFieldNumber = 1;
        private bool charging_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Charging {
          get { return charging_; }
          set {
            charging_ = value;
          }
        }

        public const int PercentageFieldNumber = 2;
        private int percentage_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Percentage {
          get { return percentage_; }
          set {
            percentage_ = value;
          }
        }

        public const int VoltageFieldNumber = 3;
        private float voltage_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public float Voltage {
          get { return voltage_; }
          set {
            voltage_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as BatteryStatus);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(BatteryStatus other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Charging != other.Charging) return false;
          if (Percentage != other.Percentage) return false;
          if (Voltage != other.Voltage) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          // Each field that is not at its default XORs its hash into the start value 1. An
          // all-default status hashes to 1.
          if (Charging != false) hash ^= Charging.GetHashCode();
          if (Percentage != 0) hash ^= Percentage.GetHashCode();
          if (Voltage != 0F) hash ^= Voltage.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Charging != false) {
            // Tag 8 is field 1 (Charging) as a varint bool. False is never written.
            output.WriteRawTag(8);
            output.WriteBool(Charging);
          }
          if (Percentage != 0) {
            output.WriteRawTag(16);
            // Percentage is an int32 varint. Values 0 to 127 take one byte, so 85 is written as
            // 16, 85. A negative value takes ten bytes.
            output.WriteInt32(Percentage);
          }
          if (Voltage != 0F) {
            // Tag 29 is field 3 with wire type 5 (fixed 32-bit). WriteFloat writes the four
            // little-endian bytes of the float.
            output.WriteRawTag(29);
            output.WriteFloat(Voltage);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (Charging != false) {
            size += 1 + 1;
          }
          if (Percentage != 0) {
            // ComputeInt32Size gives 1 byte for 1 to 127, 2 bytes for 128 to 16383, and 10 bytes
            // for any negative value.
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Percentage);
          }
          if (Voltage != 0F) {
            // One tag byte plus a fixed four bytes, whatever the voltage.
            size += 1 + 4;
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(BatteryStatus other) {
          if (other == null) {
            return;
          }
          if (other.Charging != false) {
            Charging = other.Charging;
          }
          // A zero Percentage or Voltage in the other status is treated as unset, so merging
          // cannot clear a nonzero value back to 0.
          if (other.Percentage != 0) {
            Percentage = other.Percentage;
          }
          if (other.Voltage != 0F) {
            Voltage = other.Voltage;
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
              case 8: {
                Charging = input.ReadBool();
                break;
              }
              case 16: {
                Percentage = input.ReadInt32();
                break;
              }
              // Only the fixed32 form of field 3 is read. Field 3 sent as a varint would arrive as
              // tag 24, reach the default branch, and be skipped.
              case 29: {
                Voltage = input.ReadFloat();
                break;
              }
            }
          }
        }

      }

    }
    #endregion

  }

}

#endregion Designer generated code
