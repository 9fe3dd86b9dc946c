// Namespaces the microkernel files name in usings without using anything from them.
namespace TordeRio.Dix.Interfaces.Logging { }
namespace TordeRio.Dix.Interfaces.General { }
namespace TordeRio.Dix.PluginService { }
