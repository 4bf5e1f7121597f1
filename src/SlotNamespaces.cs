// Namespaces of outside code the slot games' files import without using any of its types.
namespace ixrinia.Seattle.common
{
}

namespace GameOptimize.LowerMemory
{
}

namespace Renrinex.Minigame
{
}
