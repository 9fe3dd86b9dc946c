/*
 * Creates a new DixStateFormContainer for each call, passing the state logic context and the
 * empty-form switch through unchanged.
 */
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.InstallerApplication.Container
{
  internal class StateFormContainerFactory : IDixStateFormContainerFactory
  {
    IDixStateFormContainer IDixStateFormContainerFactory.CreateStateFormContainer(IDixStateLogicContext stateContext, bool emptyStateFormEnabled)
    {
      return new DixStateFormContainer(stateContext, emptyStateFormEnabled);
    }
  }
}
