// Stand-in for outside namespaces that game files import but take nothing from; a namespace exists only with a type in it.
namespace ClockStone { static class Present { } }
namespace BestHTTP { static class Present { } }
namespace Junfine.Debuger { static class Present { } }
namespace XUtliPoolLib.Utils { static class Present { } }
namespace smallGame.Billing { static class Present { } }
