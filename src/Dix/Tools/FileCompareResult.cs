/*
 * Outcome of comparing two files, including which of them is missing; Equal is 0.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Tools
{
  [ComVisible(false)]
  public enum FileCompareResult
  {
    Equal,
    Different,
    FirstFileMissing,
    SecondFileMissing,
    BothFilesMissing
  }
}
