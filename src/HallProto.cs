// Namespaces the card tables import without using a type of them (UIGame4BuyJackpot: HallProto;
// UIGame5PlayerPoker: Protocol; UIGame4PlayerPoker: LM; UIGame4TableWidgets.cs: lm.Utils).
namespace HallProto { }
namespace Protocol { }
namespace LM { }
namespace lm.Utils { }
