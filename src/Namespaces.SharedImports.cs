// Namespaces the core files and shared services import but use nothing from: declared empty so the imports resolve.
namespace Games { }
namespace VALNORO { }
namespace VALNORO.Common { }
namespace Game16 { }
namespace LobbyUIItems { }
