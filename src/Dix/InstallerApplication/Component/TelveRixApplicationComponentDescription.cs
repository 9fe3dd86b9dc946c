/*
 * Describes the component with a fixed GUID, the name TelveRixApplication and a
 * backslash-separated root path, and exposes ErrorBase as a public constant.
 */
using System;
using TordeRio.Dix.Component;

namespace TordeRio.Dix.InstallerApplication.Component
{
  internal class TelveRixApplicationComponentDescription : DixComponentDescription
  {
    public const int ErrorBase = 0x10017000;

    public TelveRixApplicationComponentDescription()
    {
      componentId = new Guid("7776227c-5b08-417b-91ca-807b747be077");
      componentName = "TelveRixApplication";
      componentRoot = "Management\\TelveRixApplication\\TelveRixApplication";
    }
  }
}
