/*
 * Defines a protobuf-net message that pairs a required ladder type with optional reward details:
 * result status, rank, jewel and coin counts. Fields use tags 1 to 5 and are encoded as plain
 * varints. Optional members whose value equals their DefaultValue can be left off the wire, and
 * then read back as their initial field value.
 */
namespace DotaProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"YesterdayRankAwardRequest")]
  public class YesterdayRankAwardRequest : global::ProtoBuf.IExtensible
  {
    public YesterdayRankAwardRequest() {}
    
    private DotaProto.LadderType _ladderType;
    /// <summary>
    /// Being required, tag 1 is written even when the ladder type is its zero value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ladderType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public DotaProto.LadderType ladderType
    {
      get { return _ladderType; }
      set { _ladderType = value; }
    }
    /// <summary>
    /// The initializer must match DefaultValue(Failed), so an omitted RewardResult still reads back
    /// as Failed.
    /// </summary>
    private Respond_S2C _RewardResult = Respond_S2C.Failed;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"RewardResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(Respond_S2C.Failed)]
    public Respond_S2C RewardResult
    {
      get { return _RewardResult; }
      set { _RewardResult = value; }
    }
    /// <summary>
    /// A rank of 0 equals the default, so it may be skipped on the wire and reads back as 0.
    /// </summary>
    private int _RewardRank = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"RewardRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RewardRank
    {
      get { return _RewardRank; }
      set { _RewardRank = value; }
    }
    private int _RewardJewel = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"RewardJewel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RewardJewel
    {
      get { return _RewardJewel; }
      set { _RewardJewel = value; }
    }
    private int _RewardCoin = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"RewardCoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RewardCoin
    {
      get { return _RewardCoin; }
      set { _RewardCoin = value; }
    }
    /// <summary>
    /// Holds unrecognised wire fields so they survive a read-then-write round trip; it is created
    /// on demand when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
