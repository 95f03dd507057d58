// Namespaces that game files import while using nothing from them yet.
namespace Maths { }
namespace Table { }
namespace ConfigData { }
namespace Assets.Scripts.Game.ClientLog { }
namespace Game.UI { }
namespace Logic { }
namespace Data { }
