/*
 * Orders objects by parsing their string forms as base-16 IntX values, so "F" (15) sorts before
 * "10" (16), unlike plain string order.
 */
using System.Collections;
using System.Globalization;
using System.Runtime.CompilerServices;
using Oyster.Math;
namespace PrinoVex.Recovery.Edb
{
	public class CustomComparer : IComparer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Compare(object x, object y)
		{
			return this._comparer.Compare(IntX.Parse(x.ToString(), 16), IntX.Parse(y.ToString(), 16));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CustomComparer()
		{
			this._comparer = new Comparer(CultureInfo.CurrentCulture);
		}

		private Comparer _comparer;
	}
}
