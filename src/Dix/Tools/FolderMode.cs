/*
 * Internal kinds of folder reference; WshSpecialFolder is 0 and the default.
 */
using System.IO;

namespace TordeRio.Dix.Tools
{
	internal enum FolderMode
	{
		WshSpecialFolder,
		SpecialFolder,
		Directory
	}
}
