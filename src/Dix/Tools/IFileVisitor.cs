/*
 * Visitor callback that receives one string per Visit call.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Tools
{
    [ComVisible(false)]
    public interface IFileVisitor
	{
		void Visit(string f);
	}
}
