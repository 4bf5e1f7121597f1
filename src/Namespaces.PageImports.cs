// Namespaces that the lobby pages import but use nothing from (their plug-ins are not part of this
// client): declared empty so the imports resolve.
namespace GameDefine { }
namespace neo.Network { }
namespace neo.TcpSocket { }
namespace LuaFramework.UI.Common { }
namespace SprotoType { }
namespace Sproto { }
namespace Terracotta { }
namespace texaspoker.data { }
namespace texaspoker.conf { }
