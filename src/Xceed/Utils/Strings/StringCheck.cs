/*
 * Turns a null string into string.Empty and returns any other string unchanged.
 */
using System;

namespace Xceed.Utils.Strings
{
  internal class StringCheck
  {
    public static string ReplaceNull( string value )
    {
      if( value == null )
        return string.Empty;

      return value;
    }
  }
}
