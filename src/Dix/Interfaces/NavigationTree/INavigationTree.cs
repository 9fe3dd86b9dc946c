/*
 * Exposes the navigation tree file as a settable string.
 */
namespace TordeRio.Dix.Interfaces.NavigationTree
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface INavigationTree
    {
        string NavigationTreeFile { get; set; }
    }
}
