// Namespaces that files import and that hold nothing yet.
namespace TordeTix.Drivers.Modbus { }
namespace TordeTix.Enums { }
namespace TordeTix.Rules { }
namespace TordeTix.Forms.Functions { }
namespace MiveTra.Collections { }
