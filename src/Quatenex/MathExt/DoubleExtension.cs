/*
 * Tolerance-based comparisons for doubles: two values count as equal when identical or differing
 * by less than epsilon, and the ordering methods build on that test.
 */
using System;
using System.Runtime.InteropServices;

namespace TordeRio.Quatenex.MathExt
{
	[ComVisible(false)]
	public static class DoubleExtension
	{
		internal static bool IsEqualIntern( double a,double b, double epsilon )
		{
			// The exact check makes equal infinities equal, since their difference is NaN and
			// fails the tolerance test.
			if( a == b )
				return true;

			// Strict: a difference of exactly epsilon is not equal. NaN is never equal, so NE is
			// true while LT, LE, GT and GE are false.
			if( Math.Abs( a-b ) < epsilon )
				return true;

			return false;
		}
		internal static bool IsNotEqualIntern( double a,double b, double epsilon )
		{
			if( a == b )
				return false;

			if( Math.Abs( a-b ) < epsilon )
				return false;

			return true;
		}

		public static bool EQ( this double a, double b, double epsilon )
		{
			return IsEqualIntern( a, b, epsilon );
		}
		public static bool LE( this double a, double b, double epsilon )
		{
			if( IsEqualIntern( a, b, epsilon ) )
				return true;
			if( a < b )
				return true;
			return false;
		}
		public static bool GE( this double a, double b, double epsilon )
		{
			if( IsEqualIntern( a, b, epsilon ) )
				return true;
			if( a > b )
				return true;
			return false;
		}
		public static bool NE( this double a, double b, double epsilon )
		{
			return IsNotEqualIntern( a, b, epsilon );
		}
		/// <summary>
		/// Values within tolerance are not less: 1.0.LT(1.05, 0.1) is false while LE is true.
		/// </summary>
		public static bool LT( this double a, double b, double epsilon )
		{
			if( IsNotEqualIntern( a, b, epsilon ) )
				if( a < b )
					return true;
			return false;
		}
		public static bool GT( this double a, double b, double epsilon )
		{
			if( IsNotEqualIntern( a, b, epsilon ) )
				if( a > b )
					return true;
			return false;
		}
	}
}
