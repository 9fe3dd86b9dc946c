namespace TordeRio.Dix.Core.Interfaces.Client
{
    /// <summary>
    /// The remoting proxy client of an application that talks to a core application.
    /// </summary>
    public interface IDixCoreInterfacesProxyClient
    {
        void StartProxyClient(string applicationName);
        void StopProxyClient();
    }

    /// <summary>
    /// Creates objects that live in another Dix application (DixObjectFactory.CreateRemoteObject).
    /// </summary>
    public interface IDixClientRemoteObjectFactory
    {
        object CreateRemoteObject<T>(string applicationId);
    }
}
