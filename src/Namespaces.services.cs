// Namespaces the shared services import but use nothing from: declared empty so the imports resolve.
namespace Games { }
