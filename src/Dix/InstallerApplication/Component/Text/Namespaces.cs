// Namespace the DixTextTelveRixApplication* files name in a using without using anything from it.
namespace TordeRio.Dix.Resource { }
