// temporary type skeleton
using UnityEngine;
public partial class Debugger : MonoBehaviour { }
public partial class UIDisplayBase : MonoBehaviour { protected virtual void Init(){} protected virtual void OnShow(){} protected virtual void OnHide(){} protected virtual void OnUIDestroy(){} }
public partial class Global : MonoBehaviour { }
public partial class CommonFunctions : MonoBehaviour { }
public partial class SimDriving : MonoBehaviour { }
public partial class PlayerData : MonoBehaviour { }
public partial class SceneGen : MonoBehaviour { }
public partial class StageManager : MonoBehaviour { }
public partial class CurPlayerData : MonoBehaviour { }
public partial class BaseItem : MonoBehaviour { }
public partial class RoleManager : MonoBehaviour { }
public partial class PropManager : MonoBehaviour { }
public partial class Factory : MonoBehaviour { }
public partial class SceneManager : MonoBehaviour { }
public partial class UIDlgMount : MonoBehaviour { }
public partial class SysConfig : MonoBehaviour { }
public partial class SoundMgr : MonoBehaviour { }
public partial class UserInfo : MonoBehaviour { }
public partial class EventKeys : MonoBehaviour { }
public partial class HomeMgr : MonoBehaviour { }
public partial class BasePrice : MonoBehaviour { }
public partial class PropInfo : MonoBehaviour { }
public partial class UIWindowMount : MonoBehaviour { }
public partial class Prop : MonoBehaviour { public enum Type{A} }
public partial class ExpendMgr : MonoBehaviour { }
public partial class Int_Int : MonoBehaviour { }
public partial class JewelMgr : MonoBehaviour { }
public partial class RoleInfo : MonoBehaviour { }
public partial class RoleData : MonoBehaviour { }
public partial class UINewDlg : MonoBehaviour { public virtual void Show(){} public virtual void Hide(){} }
public partial class Hlw3_NewPrepareWindow : MonoBehaviour { public enum state{A} }
public partial class GlobalDispatcher : MonoBehaviour { }
public partial class FriendSystem : MonoBehaviour { }
public partial class UITipMount : MonoBehaviour { }
public partial class PurchaseData : MonoBehaviour { }
public partial class ShopPurchaseMgr : MonoBehaviour { }
public partial class AIInfo : MonoBehaviour { }
public partial class EffectMusic : MonoBehaviour { }
public partial class GameNode : MonoBehaviour { }
public partial class CameraAnim : MonoBehaviour { }
public partial class ItemTypeTools : MonoBehaviour { }
public partial class CameraFollowCar : MonoBehaviour { }
public partial class Role : MonoBehaviour { public enum Type{A} }
public partial class GuideMgr : MonoBehaviour { }
public partial class RoleCollectSystem : MonoBehaviour { }
public partial class GoldMgr : MonoBehaviour { }
public partial class FileDownloadMgr : MonoBehaviour { }
public partial class UIPrice : MonoBehaviour { }
public partial class SkillInfo : MonoBehaviour { }
public partial class Obstacle : MonoBehaviour { }
public partial class KickBall : MonoBehaviour { }
public partial class CompileConfig : MonoBehaviour { }
public partial class PurgeMgr : MonoBehaviour { }
public partial class ServerTimeSystem : MonoBehaviour { }
public partial class SmallMonster : MonoBehaviour { }
public partial class UmengItem : MonoBehaviour { }
public partial class LoadingUIMgr : MonoBehaviour { }
public partial class GameNodeMessage : MonoBehaviour { }
public partial class PluginActive : MonoBehaviour { }
public partial class TrainBox : MonoBehaviour { }
public partial class GiantBlock : MonoBehaviour { }
public partial class EnemyBullet : MonoBehaviour { }
public partial class IAPMgr : MonoBehaviour { }
public partial class UMengAPI : MonoBehaviour { }
public partial class LastAIInfo : MonoBehaviour { }
public partial class ScoreMissionManager : MonoBehaviour { }
public partial class StageInfo : MonoBehaviour { }
public partial class DailyActivityRecord : MonoBehaviour { }
public partial class Avatar : MonoBehaviour { }
public partial class GameLevel : MonoBehaviour { }
public partial class SceneStageMissionItem : MonoBehaviour { }
public partial class IteratorOneByOne : MonoBehaviour { }
public partial class RankChangeSystem : MonoBehaviour { }
public partial class NewUITip : MonoBehaviour { }
public partial class SkillManager : MonoBehaviour { }
public partial class AssetBundleManager : MonoBehaviour { }
public partial class AssetLoader : MonoBehaviour { }
public partial class AwardInfo : MonoBehaviour { }
public partial class FileVersionMgr : MonoBehaviour { }
public partial class RoadClip : MonoBehaviour { }
public partial class Buy2GetBtn : MonoBehaviour { }
public partial class VersionCollect : MonoBehaviour { }
public partial class VersionInfo : MonoBehaviour { }
public partial class FriendAwardInfo : MonoBehaviour { }
public partial class UIEffectPlay : MonoBehaviour { }
public partial class FriendContent : MonoBehaviour { }
public partial class ConfigGift : MonoBehaviour { }
public partial class ReadOnlyArr<T> { }
public partial class EnvironmentSetting : MonoBehaviour { }
public partial class VersionControl_StoreSale : MonoBehaviour { }
public partial class UIBossHp_New : MonoBehaviour { }
public partial class UpdateMgr : MonoBehaviour { }
public partial class ConfigIAP : MonoBehaviour { }
public partial class TweenPosAxis : MonoBehaviour { }
public partial class ResultWindow : MonoBehaviour { }
public partial class AndroidTools : MonoBehaviour { }
public partial class GameSetting : MonoBehaviour { }
public partial class RandomItemMgr : MonoBehaviour { }
namespace Braririx { class __x{} }
public partial class RoleResetSystem : MonoBehaviour { }
public partial class BossDistanceConfig : MonoBehaviour { }
public partial class CatchingList : MonoBehaviour { public class CatchingInfo{} }
public partial class UnmannedTrigger : MonoBehaviour { }
public partial class AbstractUIHp : MonoBehaviour { }
public partial class TrainPart : MonoBehaviour { }
public partial class PriceControl : MonoBehaviour { }
public partial class UIItemIconContainer : MonoBehaviour { }
public partial class MessageResponseBox_Warn : MonoBehaviour { public virtual void Start(){} public virtual MessageResponse GetResponseOption(){return null;} }
public partial class MessageResponse : MonoBehaviour { }
public partial class AwardReceiveRecord : MonoBehaviour { }
public partial class ActivityRecordTable : MonoBehaviour { }
public partial class ProgressStatistics : MonoBehaviour { }
public partial class ActiveScore : MonoBehaviour { }
public partial class ScoreReceiveRecord : MonoBehaviour { }
public partial class ConfigDailyActivity : MonoBehaviour { }
public partial class DailyTimer : MonoBehaviour { }
public partial class ArtNumberStrategyForInt : MonoBehaviour { public virtual void SetFormat(string f){} }
public partial class GuideEvent : MonoBehaviour { public virtual bool CheckGuideResult(GameObject w){return false;} }
public partial class StoreSaleItem : MonoBehaviour { }
public partial class ConfigStoreSale : MonoBehaviour { }
public partial class EncInt : MonoBehaviour { }
public partial class StageMissionItem : MonoBehaviour { }
public partial class GuideCmd : MonoBehaviour { }
public partial class SubUIRankInfo : MonoBehaviour { }
public partial class DisplayProp3D : MonoBehaviour { }
public partial class CDCover : MonoBehaviour { }
public partial class ShakeTrigger : MonoBehaviour { }
public partial class SubUIInteractOnEatBossGold : MonoBehaviour { }
public partial class SubUIInteractOnEatBossJewel : MonoBehaviour { }
public partial class VersionFile : MonoBehaviour { }
public partial class VersionControl : MonoBehaviour { }
public partial class PublicKeys : MonoBehaviour { }
public partial class TraesureCountRecord : MonoBehaviour { }
public partial class BossDroppingItem : MonoBehaviour { }
public partial class ConfigAward : MonoBehaviour { public class Item{} }
public partial class CopyrightWindow : MonoBehaviour { }
public partial class SubUIKickBallTip : MonoBehaviour { }
public partial class IntToString : MonoBehaviour { }
public partial class SpeedTimeConfig : MonoBehaviour { }
public partial class TopRunWindowType : MonoBehaviour { }
public partial class TrackSetting : MonoBehaviour { }
public partial class DynamicResources : MonoBehaviour { }
public partial class TweenLabNum : MonoBehaviour { }
public partial class PrefabGenerator : MonoBehaviour { }
public partial class VersionActivity : MonoBehaviour { }
public partial class ConfigDailyActBox : MonoBehaviour { }
public partial class DailyActBoxItem : MonoBehaviour { }
public partial class ConfigSocial : MonoBehaviour { }
public partial class UIControl : MonoBehaviour { }
public partial class UIItemIcon : MonoBehaviour { }
public partial class NewUIWindow : MonoBehaviour { }
public partial class BossBehaviour : MonoBehaviour { }
public partial class BgMusic : MonoBehaviour { }
public partial class ResultLimitless : MonoBehaviour { }
public partial class Hlw3_SkillUIManager : MonoBehaviour { }
public partial class UIParticleSystem : MonoBehaviour { }
public partial class UIPrefabList : MonoBehaviour { }
public partial class Boss : MonoBehaviour { }
public partial class RenderCamera : MonoBehaviour { }
public partial class GuideBtnIdentify : MonoBehaviour { }
public partial class Event_int : MonoBehaviour { }
public partial class UIGapTipBtn : MonoBehaviour { }
public partial class SoundEffComp : MonoBehaviour { }
public partial class TrainMoveCollider : MonoBehaviour { }
public partial class UIReviveSkillEffect : MonoBehaviour { }
public partial class UITrainWindow : MonoBehaviour { }
public partial class AvatarMoveAnim : MonoBehaviour { }
public partial class ThreadCBMgr : MonoBehaviour { }
public partial class PowMgr : MonoBehaviour { }
public partial class ItemArray : MonoBehaviour { }
public partial class ItemListMgr : MonoBehaviour { }
public partial class specialsGiftMgr : MonoBehaviour { }
public partial class CollectManager : MonoBehaviour { }
namespace Params { public abstract partial class AbsParam<T> : Param { protected T mVal; public AbsParam(T t){mVal=t;} } public partial class Param { public virtual UnityEngine.WWW GetWWW(){return null;} public virtual Int_Int GetInt_Int(){return null;} public virtual System.Action<T0> GetDel_T<T0>(){return null;} } }
namespace FishEye { public partial class Debugger { } }
namespace NSArena { public partial class UIAwardButton : MonoBehaviour { } public partial class UILeftTime : MonoBehaviour { } }
public static partial class Events { public interface IEvent{} public delegate void Listener(IEvent e); public class AbstractEvent{} public class Dispatcher{} public class DispatcherT<K>{} }
namespace Table { class __Table { } }
namespace Logic { class __Logic { } }
namespace DataMemberType { class __DataMemberType { } }
namespace ConfigData { class __ConfigData { } }
namespace game { class __game { } }
namespace game.main { class __x { } }
namespace Data { class __Data { } }
namespace NSDailyActivitySystem { class __NSDailyActivitySystem { } }
namespace ClientTools { class __ClientTools { } }
namespace Hlw3 { class __Hlw3 { } } namespace Hlw3.Skill { class __x{} }
namespace Maths { class __Maths { } }
namespace dataCenter { class __dataCenter { } }
namespace dataCenter.stage { class __x { } }
namespace dataCenter.config { class __x { } }
namespace dataCenter.player.inventory { class __x { } }
namespace dataCenter.player.player_info { class __x { } }
namespace Game.UI { class __x { } }
namespace Assets.Scripts.Game.ClientLog { class __x { } }
