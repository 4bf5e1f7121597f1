// Namespaces that the start and login files import but use nothing from (their plug-ins are not
// part of this client): declared empty so the imports resolve.
namespace Assets.Scripts.Common.Manager { }
namespace Assets.Scripts.Message { }
namespace UnityConsoleCommand.UI { }
namespace LGCommon { }
namespace Mirilia { }
namespace Proto { }
namespace Lua { }
namespace GameUtils { }
namespace Logic { }
namespace Orders { }
