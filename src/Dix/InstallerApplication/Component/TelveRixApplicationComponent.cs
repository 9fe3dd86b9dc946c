/*
 * Exposes the TelveRixApplication component as one shared instance that hands out its error table,
 * builder and installer on request through the base component's interface lookup.
 */
using TordeRio.Dix.Component;
using TordeRio.Dix.Microkernel;
using TordeRio.Dix.Interfaces.Errors;
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.InstallerApplication.Component.Build;
using TordeRio.Dix.InstallerApplication.Component.Install;
using TordeRio.Dix.InstallerApplication.Component.Errors;

namespace TordeRio.Dix.InstallerApplication.Component
{
  internal class TelveRixApplicationComponent : DixComponent
  {
    internal TelveRixApplicationErrorTable ErrorTable;

    internal static TelveRixApplicationComponent Singleton
    {
      get { return Singleton<TelveRixApplicationComponent>.Instance; }
    }

    private TelveRixApplicationComponent()
      : base(new TelveRixApplicationComponentDescription())
    {
      ErrorTable = new TelveRixApplicationErrorTable();
    }

    /// <summary>
    /// The error table is one shared object made in the constructor, while builder and installer
    /// are new objects per request; any other T yields null.
    /// </summary>
    protected override T GetSupportedInterface<T>()
    {
      if (typeof(T) == typeof(IDixErrorTable)) return ErrorTable as T;
      if (typeof(T) == typeof(IDixComponentBuilder)) return new TelveRixApplicationBuilder() as T;
      if (typeof(T) == typeof(IDixComponentInstaller)) return new TelveRixApplicationInstaller() as T;
      return default(T);
    }
  }
}
