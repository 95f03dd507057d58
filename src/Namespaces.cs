// Namespaces that game files import while using nothing from them yet.
namespace Maths { }
namespace Table { }
namespace ConfigData { }
namespace Assets.Scripts.Game.ClientLog { }
namespace Game.UI { }
namespace Logic { }
namespace Data { }
namespace dataCenter.stage { }
namespace dataCenter.config { }
namespace dataCenter.player.inventory { }
namespace dataCenter.player.player_info { }
namespace DataMemberType { }
namespace Braririx { }
namespace Hlw3.Skill { }
