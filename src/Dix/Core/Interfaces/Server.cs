namespace TordeRio.Dix.Core.Interfaces.Server
{
    /// <summary>
    /// The remoting proxy server a core application starts (DixMicrokernel.SetRemotingSynchronizationContext).
    /// </summary>
    public interface IDixCoreInterfacesProxyServer
    {
        void StartProxyServer(bool withHttp);
        void StopProxyServer();
    }

    /// <summary>
    /// Sets the security of the HTTP remoting channel (DixMicrokernel.SetHttpChannelSecurity).
    /// </summary>
    public interface IDixCoreInterfacesInstallation
    {
        void SetChannelSecurity();
    }
}
