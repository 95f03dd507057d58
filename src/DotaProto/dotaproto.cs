/*
 * Defines protobuf-net message contracts for friend features (social lookup, invitations, removal,
 * friend lists, friend awards, recommended friends) and for ranked collection events (event
 * descriptions, progress uploads, ladder views, award claims and contact details). Each class is a
 * plain property bag: the serializer maps each property to the field number in its ProtoMember
 * attribute and writes fields in field-number order. Most classes combine required identifying
 * fields, which are written on every encode, with optional result and payload fields, which are
 * left off the wire while they equal their declared default. Collections are read-only list
 * properties that the serializer fills in place. Every class keeps unknown fields in a lazily
 * created extension object, so a decode followed by a re-encode preserves them.
 */
namespace DotaProto
{

    /// <summary>
    /// Social lookup message: targetSocialID is required and so written on every encode, while
    /// result and socialInfo are optional and skipped while they hold their declared defaults.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QuerySocialInfo")]
    public class QuerySocialInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net needs this parameterless constructor to create an instance before filling
        /// its members during decoding; removing it would break deserialization of this contract.
        /// </summary>
        public QuerySocialInfo() {}
        

        private string _targetSocialID;
        private DotaProto.Respond_S2C _result;
        private DotaProto.SocialInfo _socialInfo;
        /// <summary>
        /// IsRequired makes the serializer write this field even when the string is empty, so the
        /// receiver always sees field 1 present.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="targetSocialID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string targetSocialID
        {
            get { return _targetSocialID; }
            set { _targetSocialID = value; }
        }
        /// <summary>
        /// The declared default is Failed, so a Failed value is not written at all and the
        /// receiving side sees the field as absent; any other value is written as a varint of the
        /// enum's integer value.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(DotaProto.Respond_S2C.Failed), global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DotaProto.Respond_S2C result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// With null as the declared default, the nested SocialInfo is written only when assigned,
        /// as a length-prefixed sub-message under field 3.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(null), global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="socialInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public DotaProto.SocialInfo socialInfo
        {
            get { return _socialInfo; }
            set { _socialInfo = value; }
        }
        /// <summary>
        /// Stores fields whose numbers this contract does not declare, so data from a newer peer
        /// survives a decode and re-encode; it stays null until something asks for it to be
        /// created.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit IExtensible member: with createIfMissing true, Extensible allocates the storage
        /// into the field on first use; with false it returns the current value, which may be null,
        /// so messages without unknown fields allocate nothing.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    

    /// <summary>
    /// Invitation message holding only the invited user's id and the optional result, so an encoded
    /// instance is at most two fields plus any extension data.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InviteFriendRequest")]
    public class InviteFriendRequest : global::ProtoBuf.IExtensible
    {
        public InviteFriendRequest() {}
        

        private string _targetUserID;
        private DotaProto.Respond_S2C _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="targetUserID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string targetUserID
        {
            get { return _targetUserID; }
            set { _targetUserID = value; }
        }
        /// <summary>
        /// Same omission rule as the other result fields: Failed is the declared default and is
        /// never put on the wire.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(DotaProto.Respond_S2C.Failed), global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DotaProto.Respond_S2C result
        {
            get { return _result; }
            set { _result = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Reply to a pending invitation: targetUserID and agree are both required, and newFriendInfo
    /// is written only when assigned.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RespondFriendInvitation")]
    public class RespondFriendInvitation : global::ProtoBuf.IExtensible
    {
        public RespondFriendInvitation() {}
        

        private string _targetUserID;
        private bool _agree;
        private DotaProto.Respond_S2C _result;
        private DotaProto.FriendInfo _newFriendInfo;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="targetUserID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string targetUserID
        {
            get { return _targetUserID; }
            set { _targetUserID = value; }
        }
        /// <summary>
        /// Required bool, so false is encoded explicitly as varint 0; without IsRequired, false
        /// would match protobuf-net's implicit zero default and be dropped, and the receiver could
        /// not tell a refusal from a missing field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="agree", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool agree
        {
            get { return _agree; }
            set { _agree = value; }
        }
        [global::System.ComponentModel.DefaultValue(DotaProto.Respond_S2C.Failed), global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DotaProto.Respond_S2C result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Optional sub-message under field 4; left out of the encoding while null.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(null), global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="newFriendInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public DotaProto.FriendInfo newFriendInfo
        {
            get { return _newFriendInfo; }
            set { _newFriendInfo = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Same shape as InviteFriendRequest: one required target id at field 1 and an optional result
    /// at field 2; these numbers must stay unchanged for the peer to keep decoding the message.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RemoveFriend")]
    public class RemoveFriend : global::ProtoBuf.IExtensible
    {
        public RemoveFriend() {}
        

        private string _targetUserID;
        private DotaProto.Respond_S2C _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="targetUserID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string targetUserID
        {
            get { return _targetUserID; }
            set { _targetUserID = value; }
        }
        [global::System.ComponentModel.DefaultValue(DotaProto.Respond_S2C.Failed), global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DotaProto.Respond_S2C result
        {
            get { return _result; }
            set { _result = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Holds no scalar fields, only two repeated sub-message lists; empty lists write nothing, so
    /// an instance with both lists empty and no extension data encodes to zero bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RequestFriendList")]
    public class RequestFriendList : global::ProtoBuf.IExtensible
    {
        public RequestFriendList() {}
        

        /// <summary>
        /// Readonly and created with the instance, so the property is never null and callers add to
        /// it instead of replacing it; protobuf-net appends decoded items to this existing list, so
        /// decoding into a reused instance adds to what is already there rather than clearing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<DotaProto.FriendInfo> _friendList = new global::System.Collections.Generic.List<DotaProto.FriendInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"friendList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DotaProto.FriendInfo> friendList
        {
            get { return _friendList; }
        }

        /// <summary>
        /// Uses SocialInfo elements, unlike the FriendInfo elements of field 1; each element is
        /// written as its own length-prefixed entry tagged with field 2.
        /// </summary>
        private readonly global::System.Collections.Generic.List<DotaProto.SocialInfo> _invitationList = new global::System.Collections.Generic.List<DotaProto.SocialInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"invitationList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DotaProto.SocialInfo> invitationList
        {
            get { return _invitationList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Friend award exchange: targetUserID is required, and result, AwardLadder, AwardCount and
    /// friendInfo are optional and omitted while at their defaults of Failed, 0, 0 and null.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FetchFriendAward")]
    public class FetchFriendAward : global::ProtoBuf.IExtensible
    {
        public FetchFriendAward() {}
        

        private string _targetUserID;
        private DotaProto.Respond_S2C _result;
        private int _AwardLadder;
        private int _AwardCount;
        private DotaProto.FriendInfo _friendInfo;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="targetUserID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string targetUserID
        {
            get { return _targetUserID; }
            set { _targetUserID = value; }
        }
        [global::System.ComponentModel.DefaultValue(DotaProto.Respond_S2C.Failed), global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DotaProto.Respond_S2C result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Default 0 means a zero value is not written; TwosComplement encodes the int as a plain
        /// varint, so for example 300 takes two bytes while -1 takes ten.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int)), global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="AwardLadder", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AwardLadder
        {
            get { return _AwardLadder; }
            set { _AwardLadder = value; }
        }
        /// <summary>
        /// Same rule as AwardLadder: 0 is never written, so after decoding a zero count cannot be
        /// told apart from an absent one.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int)), global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="AwardCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AwardCount
        {
            get { return _AwardCount; }
            set { _AwardCount = value; }
        }
        /// <summary>
        /// Optional nested FriendInfo at field 5, written only when assigned.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(null), global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="friendInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public DotaProto.FriendInfo friendInfo
        {
            get { return _friendInfo; }
            set { _friendInfo = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    

    /// <summary>
    /// Recommended-friends message without a result field: TargetFriendsLimit and RequestCount are
    /// required and written even when 0, and RecoList carries LadderRowInfo rows.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RequestRecoFriends")]
    public class RequestRecoFriends : global::ProtoBuf.IExtensible
    {
        public RequestRecoFriends() {}
        

        /// <summary>
        /// The private fields are declared in a different order than their field numbers; only the
        /// ProtoMember numbers decide the wire layout, so reordering these declarations is harmless
        /// but renumbering is not.
        /// </summary>
        private int _TargetFriendsLimit;
        private readonly global::System.Collections.Generic.List<DotaProto.LadderRowInfo> _RecoList = new global::System.Collections.Generic.List<DotaProto.LadderRowInfo>();
        private int _RequestCount;
        /// <summary>
        /// Required int, so a value of 0 still appears on the wire as field 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="TargetFriendsLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TargetFriendsLimit
        {
            get { return _TargetFriendsLimit; }
            set { _TargetFriendsLimit = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="RequestCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RequestCount
        {
            get { return _RequestCount; }
            set { _RequestCount = value; }
        }
        /// <summary>
        /// Repeated list at field 3, filled in place by the serializer like the other readonly
        /// lists.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"RecoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DotaProto.LadderRowInfo> RecoList
        {
            get { return _RecoList; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Carries a single required bool and an optional result; accept is written as varint 0 or 1 on
    /// every encode because it is required.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AcceptRecoFriends")]
    public class AcceptRecoFriends : global::ProtoBuf.IExtensible
    {
        public AcceptRecoFriends() {}
        

        private bool _accept;
        private DotaProto.Respond_S2C _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="accept", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool accept
        {
            get { return _accept; }
            set { _accept = value; }
        }
        [global::System.ComponentModel.DefaultValue(DotaProto.Respond_S2C.Failed), global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DotaProto.Respond_S2C result
        {
            get { return _result; }
            set { _result = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Describes one collection ranking event: fields 1 to 9 and 11 are all required and written on
    /// every encode, including empty strings and zero ints, and Award at field 10 is the only
    /// repeated field.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CollectRankInfo")]
    public class CollectRankInfo : global::ProtoBuf.IExtensible
    {
        public CollectRankInfo() {}
        

        private int _EventID;
        /// <summary>
        /// StartTime, RankEndTime and AwardEndTime are three separate required TimeConfig
        /// sub-messages, each written length-prefixed.
        /// </summary>
        private DotaProto.TimeConfig _StartTime;
        private DotaProto.TimeConfig _RankEndTime;
        private DotaProto.TimeConfig _AwardEndTime;
        private string _Headline;
        private string _Intro;
        private int _PropIndex;
        private string _RefAsset;
        private int _RealAwardUpRank;
        /// <summary>
        /// Readonly list behind field 10, created with the instance so it is never null; property
        /// and field numbering place it between RealAwardUpRank (9) and RankDisplayCount (11).
        /// </summary>
        private readonly global::System.Collections.Generic.List<DotaProto.RankAward> _Award = new global::System.Collections.Generic.List<DotaProto.RankAward>();
        private int _RankDisplayCount;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="EventID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EventID
        {
            get { return _EventID; }
            set { _EventID = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="StartTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public DotaProto.TimeConfig StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="RankEndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public DotaProto.TimeConfig RankEndTime
        {
            get { return _RankEndTime; }
            set { _RankEndTime = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="AwardEndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public DotaProto.TimeConfig AwardEndTime
        {
            get { return _AwardEndTime; }
            set { _AwardEndTime = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="Headline", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Headline
        {
            get { return _Headline; }
            set { _Headline = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="Intro", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Intro
        {
            get { return _Intro; }
            set { _Intro = value; }
        }
        /// <summary>
        /// Required int in TwosComplement form; UploadAddCollectCount carries a PropIndex field of
        /// the same type.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="PropIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PropIndex
        {
            get { return _PropIndex; }
            set { _PropIndex = value; }
        }
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="RefAsset", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string RefAsset
        {
            get { return _RefAsset; }
            set { _RefAsset = value; }
        }
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name="RealAwardUpRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RealAwardUpRank
        {
            get { return _RealAwardUpRank; }
            set { _RealAwardUpRank = value; }
        }
        [global::ProtoBuf.ProtoMember(10, Name=@"Award", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DotaProto.RankAward> Award
        {
            get { return _Award; }
        }
        /// <summary>
        /// Declared after the Award list but still required, so it is written as field 11 even when
        /// 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name="RankDisplayCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RankDisplayCount
        {
            get { return _RankDisplayCount; }
            set { _RankDisplayCount = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Two lists of the same CollectRankInfo type under fields 1 and 2; which list an entry sits
    /// in, not any field inside it, separates the two groups.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QueryCollectList")]
    public class QueryCollectList : global::ProtoBuf.IExtensible
    {
        public QueryCollectList() {}
        

        /// <summary>
        /// Both lists are readonly and never null; decoding appends to them in place.
        /// </summary>
        private readonly global::System.Collections.Generic.List<DotaProto.CollectRankInfo> _listActive = new global::System.Collections.Generic.List<DotaProto.CollectRankInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"listActive", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DotaProto.CollectRankInfo> listActive
        {
            get { return _listActive; }
        }

        private readonly global::System.Collections.Generic.List<DotaProto.CollectRankInfo> _listAwarding = new global::System.Collections.Generic.List<DotaProto.CollectRankInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"listAwarding", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DotaProto.CollectRankInfo> listAwarding
        {
            get { return _listAwarding; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    

    /// <summary>
    /// Progress upload: EventID, PropIndex and AddCount are required, and result and newRank are
    /// optional with defaults Failed and 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UploadAddCollectCount")]
    public class UploadAddCollectCount : global::ProtoBuf.IExtensible
    {
        public UploadAddCollectCount() {}
        

        private int _EventID;
        private int _PropIndex;
        private int _AddCount;
        private DotaProto.Respond_S2C _result;
        private int _newRank;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="EventID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EventID
        {
            get { return _EventID; }
            set { _EventID = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="PropIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PropIndex
        {
            get { return _PropIndex; }
            set { _PropIndex = value; }
        }
        /// <summary>
        /// Required, so a 0 is still written; being TwosComplement, a negative count would take ten
        /// bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="AddCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AddCount
        {
            get { return _AddCount; }
            set { _AddCount = value; }
        }
        [global::System.ComponentModel.DefaultValue(DotaProto.Respond_S2C.Failed), global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DotaProto.Respond_S2C result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// A newRank of 0 equals the declared default and is not written, so after decoding it is
        /// indistinguishable from an unset rank.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int)), global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="newRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int newRank
        {
            get { return _newRank; }
            set { _newRank = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Award claim details with four required fields; Awarded is written even when false, and the
    /// three strings are written even when empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CollectAwardInfo")]
    public class CollectAwardInfo : global::ProtoBuf.IExtensible
    {
        public CollectAwardInfo() {}
        

        private bool _Awarded;
        private string _RealName;
        private string _PhoneNumber;
        private string _QQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="Awarded", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Awarded
        {
            get { return _Awarded; }
            set { _Awarded = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="RealName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string RealName
        {
            get { return _RealName; }
            set { _RealName = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="PhoneNumber", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set { _PhoneNumber = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="QQ", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string QQ
        {
            get { return _QQ; }
            set { _QQ = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Ladder view for one event: EventID is required, Me and AwardInfo are optional sub-messages
    /// written only when assigned, and LeadingRanks and LowerRanks are two separate repeated lists
    /// of LadderRowInfo.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CollectRankLadderInfo")]
    public class CollectRankLadderInfo : global::ProtoBuf.IExtensible
    {
        public CollectRankLadderInfo() {}
        

        private int _EventID;
        private DotaProto.Respond_S2C _result;
        private DotaProto.LadderRowInfo _Me;
        /// <summary>
        /// LeadingRanks (field 4) and LowerRanks (field 5) are independent lists; each element is
        /// tagged with its own field number, so the receiver can rebuild both groups.
        /// </summary>
        private readonly global::System.Collections.Generic.List<DotaProto.LadderRowInfo> _LeadingRanks = new global::System.Collections.Generic.List<DotaProto.LadderRowInfo>();
        private readonly global::System.Collections.Generic.List<DotaProto.LadderRowInfo> _LowerRanks = new global::System.Collections.Generic.List<DotaProto.LadderRowInfo>();
        private DotaProto.CollectAwardInfo _AwardInfo;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="EventID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EventID
        {
            get { return _EventID; }
            set { _EventID = value; }
        }
        [global::System.ComponentModel.DefaultValue(DotaProto.Respond_S2C.Failed), global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DotaProto.Respond_S2C result
        {
            get { return _result; }
            set { _result = value; }
        }
        [global::System.ComponentModel.DefaultValue(null), global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="Me", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public DotaProto.LadderRowInfo Me
        {
            get { return _Me; }
            set { _Me = value; }
        }
        [global::ProtoBuf.ProtoMember(4, Name=@"LeadingRanks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DotaProto.LadderRowInfo> LeadingRanks
        {
            get { return _LeadingRanks; }
        }

        [global::ProtoBuf.ProtoMember(5, Name=@"LowerRanks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DotaProto.LadderRowInfo> LowerRanks
        {
            get { return _LowerRanks; }
        }

        /// <summary>
        /// When assigned, the nested CollectAwardInfo carries its four required fields, so setting
        /// this property always sends all of them.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(null), global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="AwardInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public DotaProto.CollectAwardInfo AwardInfo
        {
            get { return _AwardInfo; }
            set { _AwardInfo = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    

    /// <summary>
    /// Award claim for an event: EventID is required, and result, RewardJewel and RewardCoin are
    /// optional and omitted at Failed, 0 and 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RequestCollectRankAward")]
    public class RequestCollectRankAward : global::ProtoBuf.IExtensible
    {
        public RequestCollectRankAward() {}
        

        private int _EventID;
        private DotaProto.Respond_S2C _result;
        private int _RewardJewel;
        private int _RewardCoin;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="EventID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EventID
        {
            get { return _EventID; }
            set { _EventID = value; }
        }
        [global::System.ComponentModel.DefaultValue(DotaProto.Respond_S2C.Failed), global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DotaProto.Respond_S2C result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Zero equals the declared default and is not written, so a zero reward and a missing
        /// reward decode the same.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int)), global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="RewardJewel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RewardJewel
        {
            get { return _RewardJewel; }
            set { _RewardJewel = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(int)), global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="RewardCoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RewardCoin
        {
            get { return _RewardCoin; }
            set { _RewardCoin = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Contact upload for an event: the strings keep the numbers 2 to 4 used by CollectAwardInfo,
    /// with EventID instead of Awarded at field 1 and an optional result at field 5.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UploadCollectContactInfo")]
    public class UploadCollectContactInfo : global::ProtoBuf.IExtensible
    {
        public UploadCollectContactInfo() {}
        

        private int _EventID;
        private string _RealName;
        private string _PhoneNumber;
        private string _QQ;
        private DotaProto.Respond_S2C _result;
        /// <summary>
        /// Required int at field 1, written even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="EventID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EventID
        {
            get { return _EventID; }
            set { _EventID = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="RealName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string RealName
        {
            get { return _RealName; }
            set { _RealName = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="PhoneNumber", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set { _PhoneNumber = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="QQ", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string QQ
        {
            get { return _QQ; }
            set { _QQ = value; }
        }
        /// <summary>
        /// Optional result that is not written while it equals Failed; the four fields above are
        /// required and always sent.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(DotaProto.Respond_S2C.Failed), global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DotaProto.Respond_S2C result
        {
            get { return _result; }
            set { _result = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    


}
