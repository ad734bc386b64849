/*
 * Defines two protobuf message classes for the deploy-management gRPC contract: a dashboard row of
 * run-time statistics (`RunTimeLogForDashboard`) and a snapshot of resource usage
 * (`PerformanceInfo`). Each class keeps its field values in private backing fields and follows
 * proto3 rules: a field still holding its default (empty string, false, zero, or a null
 * `Timestamp`) is skipped when writing, hashing and merging. Writing goes `WriteTo`, then
 * `InternalWriteTo`, with `CalculateSize` predicting the exact byte count. Reading goes
 * `MergeFrom(CodedInputStream)`, then `InternalMergeFrom`, a tag-driven loop. Tags the code does
 * not recognise are kept in `_unknownFields`, so they survive a read followed by a write.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Alrizo.Services.Grpc.DeployManagements {

  /// <summary>
  ///  Dashboard
  /// </summary>
  public sealed class RunTimeLogForDashboard : pb::IMessage<RunTimeLogForDashboard>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared, stateless parser whose factory makes an empty message, so `Parser.ParseFrom` always
    /// fills a fresh instance. It is static readonly, so every caller uses the same parser.
    /// </summary>
    private static readonly pb::MessageParser<RunTimeLogForDashboard> _parser = new pb::MessageParser<RunTimeLogForDashboard>(() => new RunTimeLogForDashboard());
    /// <summary>
    /// Holds wire fields whose tags this class does not know. It stays null until the first unknown
    /// tag is read, and every method below checks for null before using it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<RunTimeLogForDashboard> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the descriptor by position 9 in the reflection class's message list. The index
      // must match this message's place in that list, or reflection and JSON formatting would
      // describe the wrong message.
      get { return global::Alrizo.Services.Grpc.DeployManagements.DeployManagementTyReflection.Descriptor.MessageTypes[9]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public RunTimeLogForDashboard() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public RunTimeLogForDashboard(RunTimeLogForDashboard other) : this() {
      // Copy constructor. The string and value-type fields can be assigned directly because .NET
      // strings are immutable, so sharing them between the two instances is harmless.
      actionID_ = other.actionID_;
      run_ = other.run_;
      min_ = other.min_;
      max_ = other.max_;
      avg_ = other.avg_;
      outlier_ = other.outlier_;
      minNum_ = other.minNum_;
      maxNum_ = other.maxNum_;
      avgNum_ = other.avgNum_;
      // The unknown-field set is cloned rather than shared, so a later merge into the copy cannot
      // change the source message.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public RunTimeLogForDashboard Clone() {
      // A deep copy made through the copy constructor. Changing the clone never affects this
      // instance.
      return new RunTimeLogForDashboard(this);
    }

    /// <summary>Field number for the "actionID" field.</summary>
    public const int ActionIDFieldNumber = 1;
    /// <summary>
    /// Starts as the empty string, not null, so the `.Length` checks in the hashing, writing and
    /// merging code never meet a null reference.
    /// </summary>
    private string actionID_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ActionID {
      get { return actionID_; }
      set {
        // Assigning null throws an `ArgumentNullException`. The empty string is the only way to
        // express "unset".
        actionID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "run" field.</summary>
    public const int RunFieldNumber = 2;
    private string run_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Run {
      get { return run_; }
      set {
        run_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "min" field.</summary>
    public const int MinFieldNumber = 3;
    private string min_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Min {
      get { return min_; }
      set {
        min_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "max" field.</summary>
    public const int MaxFieldNumber = 4;
    private string max_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Max {
      get { return max_; }
      set {
        max_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "avg" field.</summary>
    public const int AvgFieldNumber = 5;
    private string avg_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Avg {
      get { return avg_; }
      set {
        avg_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "outlier" field.</summary>
    public const int OutlierFieldNumber = 6;
    /// <summary>
    /// A false value is the proto3 default. It is never written, so a receiver cannot tell an
    /// explicit false from a missing field.
    /// </summary>
    private bool outlier_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Outlier {
      get { return outlier_; }
      set {
        outlier_ = value;
      }
    }

    /// <summary>Field number for the "minNum" field.</summary>
    public const int MinNumFieldNumber = 7;
    /// <summary>
    /// Plain int32 field. Zero means unset and is omitted from the wire.
    /// </summary>
    private int minNum_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int MinNum {
      get { return minNum_; }
      set {
        minNum_ = value;
      }
    }

    /// <summary>Field number for the "maxNum" field.</summary>
    public const int MaxNumFieldNumber = 8;
    private int maxNum_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int MaxNum {
      get { return maxNum_; }
      set {
        maxNum_ = value;
      }
    }

    /// <summary>Field number for the "avgNum" field.</summary>
    public const int AvgNumFieldNumber = 9;
    private int avgNum_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int AvgNum {
      get { return avgNum_; }
      set {
        avgNum_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // Casts with `as`, so an object of any other type becomes null and the typed overload
      // returns false.
      return Equals(other as RunTimeLogForDashboard);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(RunTimeLogForDashboard other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares every field in turn and stops at the first difference. Strings are compared by
      // value with the `!=` operator.
      if (ActionID != other.ActionID) return false;
      if (Run != other.Run) return false;
      if (Min != other.Min) return false;
      if (Max != other.Max) return false;
      if (Avg != other.Avg) return false;
      if (Outlier != other.Outlier) return false;
      if (MinNum != other.MinNum) return false;
      if (MaxNum != other.MaxNum) return false;
      if (AvgNum != other.AvgNum) return false;
      // Two null unknown-field sets count as equal through the static `object.Equals`. So two
      // messages that differ only in unknown tags compare unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // XORs the hashes of the non-default fields only, starting from 1. A message with every
      // field at its default therefore hashes to 1. The result stays consistent with `Equals`,
      // because equal messages have the same non-default fields.
      int hash = 1;
      if (ActionID.Length != 0) hash ^= ActionID.GetHashCode();
      if (Run.Length != 0) hash ^= Run.GetHashCode();
      if (Min.Length != 0) hash ^= Min.GetHashCode();
      if (Max.Length != 0) hash ^= Max.GetHashCode();
      if (Avg.Length != 0) hash ^= Avg.GetHashCode();
      if (Outlier != false) hash ^= Outlier.GetHashCode();
      if (MinNum != 0) hash ^= MinNum.GetHashCode();
      if (MaxNum != 0) hash ^= MaxNum.GetHashCode();
      if (AvgNum != 0) hash ^= AvgNum.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Renders the message as protobuf JSON for logs and debugging. Fields at their defaults are
      // left out, the same as on the wire.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the stream to the buffer-based writer, which calls `InternalWriteTo` below. Callers
      // should use this method rather than the explicit interface member.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag byte is `(fieldNumber << 3) | wireType`. For example, `ActionID` is field 1 with
      // length-delimited type 2, so 1·8+2 = 10. Fields are written in field-number order, and
      // defaults are skipped.
      if (ActionID.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ActionID);
      }
      if (Run.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Run);
      }
      if (Min.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Min);
      }
      if (Max.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Max);
      }
      if (Avg.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(Avg);
      }
      if (Outlier != false) {
        // Tag 48 is field 6 with varint type 0 (6·8+0). A bool is encoded as a single varint byte.
        output.WriteRawTag(48);
        output.WriteBool(Outlier);
      }
      if (MinNum != 0) {
        // Tag 56 is field 7 as a varint. An int32 is written sign-extended, so any negative
        // `MinNum` costs 10 bytes, while a value of 300 costs 2 bytes.
        output.WriteRawTag(56);
        output.WriteInt32(MinNum);
      }
      if (MaxNum != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(MaxNum);
      }
      if (AvgNum != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(AvgNum);
      }
      // Unknown fields are written back after the known ones, preserving data this class could not
      // interpret.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must count exactly the bytes that `InternalWriteTo` emits, because the library uses it for
      // length prefixes and buffer sizing. Any change to one method must be mirrored in the other.
      int size = 0;
      if (ActionID.Length != 0) {
        // The leading 1 is the one-byte tag, which is enough because every field number here is
        // below 16. For example, `ActionID` = "ab" adds 1 + (1 length byte + 2 UTF-8 bytes) = 4.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActionID);
      }
      if (Run.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Run);
      }
      if (Min.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Min);
      }
      if (Max.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Max);
      }
      if (Avg.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Avg);
      }
      if (Outlier != false) {
        // One byte of tag plus one byte for the bool's varint value.
        size += 1 + 1;
      }
      if (MinNum != 0) {
        // `MinNum` = 300 adds 1 + 2 = 3 bytes. A negative value adds 1 + 10 = 11 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MinNum);
      }
      if (MaxNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxNum);
      }
      if (AvgNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AvgNum);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(RunTimeLogForDashboard other) {
      // Merging from null is a no-op, not an error.
      if (other == null) {
        return;
      }
      // Only fields set in `other` overwrite this instance. So a merge can never clear a field
      // back to empty, false or zero; it can only replace a value or leave it alone.
      if (other.ActionID.Length != 0) {
        ActionID = other.ActionID;
      }
      if (other.Run.Length != 0) {
        Run = other.Run;
      }
      if (other.Min.Length != 0) {
        Min = other.Min;
      }
      if (other.Max.Length != 0) {
        Max = other.Max;
      }
      if (other.Avg.Length != 0) {
        Avg = other.Avg;
      }
      if (other.Outlier != false) {
        Outlier = other.Outlier;
      }
      if (other.MinNum != 0) {
        MinNum = other.MinNum;
      }
      if (other.MaxNum != 0) {
        MaxNum = other.MaxNum;
      }
      if (other.AvgNum != 0) {
        AvgNum = other.AvgNum;
      }
      // Combines both unknown-field sets. The result can still be null when neither side had
      // unknown fields.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Delegates to the buffer-based reader, which calls `InternalMergeFrom`. Existing values are
      // kept unless the input sets them, so this merges rather than replaces.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // `ReadTag` returns 0 at the end of the input, which ends the loop. Each pass consumes one
      // field.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any unrecognised tag, including a known field number arriving with an unexpected
            // wire type, is stored rather than dropped or rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // When a field number appears more than once in the input, each read overwrites the
            // last, so the final occurrence wins.
            ActionID = input.ReadString();
            break;
          }
          case 18: {
            Run = input.ReadString();
            break;
          }
          case 26: {
            Min = input.ReadString();
            break;
          }
          case 34: {
            Max = input.ReadString();
            break;
          }
          case 42: {
            Avg = input.ReadString();
            break;
          }
          // Reads the varint written with tag 48. Any non-zero varint reads as true.
          case 48: {
            Outlier = input.ReadBool();
            break;
          }
          case 56: {
            MinNum = input.ReadInt32();
            break;
          }
          case 64: {
            MaxNum = input.ReadInt32();
            break;
          }
          case 72: {
            AvgNum = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  ///  Performance
  /// </summary>
  public sealed class PerformanceInfo : pb::IMessage<PerformanceInfo>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser for `PerformanceInfo`. Like the one above, each parse starts from a new empty
    /// instance.
    /// </summary>
    private static readonly pb::MessageParser<PerformanceInfo> _parser = new pb::MessageParser<PerformanceInfo>(() => new PerformanceInfo());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<PerformanceInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Position 10 in the same reflection list, directly after `RunTimeLogForDashboard` at
      // position 9.
      get { return global::Alrizo.Services.Grpc.DeployManagements.DeployManagementTyReflection.Descriptor.MessageTypes[10]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PerformanceInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PerformanceInfo(PerformanceInfo other) : this() {
      name_ = other.name_;
      // The `Timestamp` is a mutable message, so it is cloned to stop the copy and the source from
      // sharing one instance. A null stays null.
      targetDateTs_ = other.targetDateTs_ != null ? other.targetDateTs_.Clone() : null;
      isTrigger_ = other.isTrigger_;
      usingCPU_ = other.usingCPU_;
      totalMemory_ = other.totalMemory_;
      usingMemory_ = other.usingMemory_;
      executingCount_ = other.executingCount_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PerformanceInfo Clone() {
      return new PerformanceInfo(this);
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 1;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "targetDateTs" field.</summary>
    public const int TargetDateTsFieldNumber = 2;
    /// <summary>
    /// A sub-message field. Null means "not set", unlike the scalar fields, which use zero or empty
    /// as their unset value.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp targetDateTs_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Google.Protobuf.WellKnownTypes.Timestamp TargetDateTs {
      get { return targetDateTs_; }
      set {
        // Has no null check: assigning null clears the field, so it is neither written, hashed nor
        // merged.
        targetDateTs_ = value;
      }
    }

    /// <summary>Field number for the "isTrigger" field.</summary>
    public const int IsTriggerFieldNumber = 3;
    private bool isTrigger_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsTrigger {
      get { return isTrigger_; }
      set {
        isTrigger_ = value;
      }
    }

    /// <summary>Field number for the "usingCPU" field.</summary>
    public const int UsingCPUFieldNumber = 4;
    /// <summary>
    /// A 32-bit float sent as fixed32, so any non-zero value always takes 4 bytes on the wire.
    /// </summary>
    private float usingCPU_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float UsingCPU {
      get { return usingCPU_; }
      set {
        usingCPU_ = value;
      }
    }

    /// <summary>Field number for the "totalMemory" field.</summary>
    public const int TotalMemoryFieldNumber = 5;
    private float totalMemory_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float TotalMemory {
      get { return totalMemory_; }
      set {
        totalMemory_ = value;
      }
    }

    /// <summary>Field number for the "usingMemory" field.</summary>
    public const int UsingMemoryFieldNumber = 6;
    private float usingMemory_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float UsingMemory {
      get { return usingMemory_; }
      set {
        usingMemory_ = value;
      }
    }

    /// <summary>Field number for the "executingCount" field.</summary>
    public const int ExecutingCountFieldNumber = 7;
    private int executingCount_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int ExecutingCount {
      get { return executingCount_; }
      set {
        executingCount_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as PerformanceInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(PerformanceInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Name != other.Name) return false;
      // The static `object.Equals` treats two null timestamps as equal and compares non-null ones
      // by value through `Timestamp.Equals`.
      if (!object.Equals(TargetDateTs, other.TargetDateTs)) return false;
      if (IsTrigger != other.IsTrigger) return false;
      // Compares the raw bit patterns of the floats, so NaN equals a NaN with the same bits, while
      // 0.0 and -0.0 compare unequal.
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(UsingCPU, other.UsingCPU)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(TotalMemory, other.TotalMemory)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(UsingMemory, other.UsingMemory)) return false;
      if (ExecutingCount != other.ExecutingCount) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      // The timestamp's hash is included only when it is set, matching the null check used in
      // writing.
      if (targetDateTs_ != null) hash ^= TargetDateTs.GetHashCode();
      if (IsTrigger != false) hash ^= IsTrigger.GetHashCode();
      // Uses the same bitwise comparer as `Equals`, keeping the hash consistent with it. Because
      // -0.0 != 0F is false, a negative zero is skipped here and also when writing.
      if (UsingCPU != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(UsingCPU);
      if (TotalMemory != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(TotalMemory);
      if (UsingMemory != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(UsingMemory);
      if (ExecutingCount != 0) hash ^= ExecutingCount.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (Name.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (targetDateTs_ != null) {
        output.WriteRawTag(18);
        // Tag 18 is field 2 as length-delimited. `WriteMessage` writes the timestamp's size first,
        // then its bytes.
        output.WriteMessage(TargetDateTs);
      }
      if (IsTrigger != false) {
        output.WriteRawTag(24);
        output.WriteBool(IsTrigger);
      }
      if (UsingCPU != 0F) {
        // Tag 37 is field 4 with fixed32 type 5 (4·8+5). `TotalMemory` uses 45 and `UsingMemory`
        // uses 53 by the same rule.
        output.WriteRawTag(37);
        output.WriteFloat(UsingCPU);
      }
      if (TotalMemory != 0F) {
        output.WriteRawTag(45);
        output.WriteFloat(TotalMemory);
      }
      if (UsingMemory != 0F) {
        output.WriteRawTag(53);
        output.WriteFloat(UsingMemory);
      }
      if (ExecutingCount != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(ExecutingCount);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (targetDateTs_ != null) {
        // The message size includes the length prefix as well as the timestamp's body. An empty
        // timestamp still costs 1 + 1 = 2 bytes, because being set is what matters, not its
        // content.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TargetDateTs);
      }
      if (IsTrigger != false) {
        size += 1 + 1;
      }
      if (UsingCPU != 0F) {
        // One byte of tag plus a fixed 4 bytes for the float, whatever its value.
        size += 1 + 4;
      }
      if (TotalMemory != 0F) {
        size += 1 + 4;
      }
      if (UsingMemory != 0F) {
        size += 1 + 4;
      }
      if (ExecutingCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ExecutingCount);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(PerformanceInfo other) {
      if (other == null) {
        return;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      // A set timestamp in `other` is merged field by field into this one, creating an empty one
      // first if needed. It is never reused by reference, so the two messages stay independent.
      if (other.targetDateTs_ != null) {
        if (targetDateTs_ == null) {
          TargetDateTs = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        // Because this is a merge, a zero seconds or nanos value in `other` leaves the existing
        // part of this timestamp unchanged.
        TargetDateTs.MergeFrom(other.TargetDateTs);
      }
      if (other.IsTrigger != false) {
        IsTrigger = other.IsTrigger;
      }
      if (other.UsingCPU != 0F) {
        UsingCPU = other.UsingCPU;
      }
      if (other.TotalMemory != 0F) {
        TotalMemory = other.TotalMemory;
      }
      if (other.UsingMemory != 0F) {
        UsingMemory = other.UsingMemory;
      }
      if (other.ExecutingCount != 0) {
        ExecutingCount = other.ExecutingCount;
      }
      // Same unknown-field combination as in the dashboard message. Null on both sides stays null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Same tag-driven loop as above. It ends when `ReadTag` returns 0 at the end of the input.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            Name = input.ReadString();
            break;
          }
          case 18: {
            // If the timestamp appears more than once, the later occurrences are merged into the
            // existing instance rather than replacing it.
            if (targetDateTs_ == null) {
              TargetDateTs = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(TargetDateTs);
            break;
          }
          case 24: {
            IsTrigger = input.ReadBool();
            break;
          }
          case 37: {
            // Reads exactly 4 little-endian bytes, matching the fixed32 tag 37 written for this
            // field.
            UsingCPU = input.ReadFloat();
            break;
          }
          case 45: {
            TotalMemory = input.ReadFloat();
            break;
          }
          case 53: {
            UsingMemory = input.ReadFloat();
            break;
          }
          case 56: {
            // Tag 56 is field 7 as a varint, the same tag byte `RunTimeLogForDashboard` uses for
            // its `MinNum`. Tags are interpreted per message type, so there is no conflict.
            ExecutingCount = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

}

#endregion Designer generated code
