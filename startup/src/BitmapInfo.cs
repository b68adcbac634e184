/*
 * Bundles four integers and a native pointer into one plain value type, with no methods.
 */
using System;

namespace startup
{
	internal struct BitmapInfo
	{
		#region Internal fields
		internal int width;
		internal int height;
		internal int stride;
		internal int bitcount;
		internal IntPtr scan0;
		#endregion
	}
}
