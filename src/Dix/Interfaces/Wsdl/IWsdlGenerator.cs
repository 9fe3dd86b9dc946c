/*
 * Declares one method that writes WSDL information to a destination given as a string.
 */
using System.Runtime.InteropServices;
namespace TordeRio.Dix.Interfaces.Wsdl
{
  [ComVisible(false)]
  public interface IWsdlGenerator
  {
    void GenerateWsdlInformation(string strDestination);
  }
}
