// temporary outside-code skeleton
namespace Umeng.GA { class __x { } public class PaySource{} }
namespace ClockStone { class __x { } }
namespace smallGame.Billing { class __x { } }
namespace XUtliPoolLib.Utils { class __x { } }
namespace Junfine.Debuger { class __x { } }
namespace BestHTTP { class __x { } }
public partial class MiniJSON { }
public partial class iTween { }
namespace Mono.Xml { public partial class SecurityParser { } }
