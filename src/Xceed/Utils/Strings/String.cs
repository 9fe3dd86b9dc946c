/*
 * Returns string.Empty in place of null, and any other string unchanged.
 */
using System;

namespace Xceed.Utils.Strings
{
  internal class String
  {
    public static string ReplaceNull( string value )
    {
      if( value == null )
      {
        return string.Empty;
      }

      return value;
    }
  }
}
