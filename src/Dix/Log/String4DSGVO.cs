/*
 * Extension methods that mask strings for logging by replacing characters with dots while keeping
 * the length; null or empty input gives an empty string.
 */
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace TordeRio.Dix.Log
{
    [ComVisible(false)]
    public static class String4DSGVO
    {
        public static string ToStringDSGVO(this string text)
        {
            if(string.IsNullOrEmpty(text))
            {
                return "";
            }

            var sb = new StringBuilder();

            var len = text.Length;
            var showHead = 1;
            // One leading character and the last 35% (truncated) stay visible, e.g. 10 characters
            // give 1 shown, 6 dots, 3 shown.
            var showTail = (int)(len * 0.35);

            // Texts of 16 to 18 characters keep 5 leading and 2 trailing characters instead, e.g.
            // 17 gives 5, 10 dots, 2.
            if( len > 15 && len < 19 )
            { 
                showHead = 5;
                showTail = 2;
            }

            for( int i = 0; i < showHead; i++ )
            {
                sb.Append(text[i]);
            }

            for( int i = showHead; i < (len-showTail); i++ )
            {
                sb.Append(".");
            }

            for( int i = len-showTail; i < len; i++ )
            {
                sb.Append(text[i]);
            }

            return sb.ToString();
        }


        public static string AnonymizeVIN( this string text )
        {
            if( string.IsNullOrEmpty( text ) )
            {
                return "";
            }

            var sb = new StringBuilder();


            for( int i = 0; i < text.Length; i++ )
            {
                // Indices 0 to 7 and 9 are kept, so a 17-character text becomes 8 characters, a
                // dot, one character, then 7 dots.
                if( ( i < 8 ) || (i == 9) )
                {
                    sb.Append( text[i] );
                }
                else
                {
                    sb.Append( "." );
                }
            }

            return sb.ToString();
        }
    }
}
