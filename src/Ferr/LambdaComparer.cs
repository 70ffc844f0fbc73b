/*
 * Adapts a two-argument comparison delegate to IComparer<T>, so sorting code can take a lambda;
 * Compare returns whatever the delegate returns.
 */
using System;
using System.Collections.Generic;

namespace Ferr
{
	public class LambdaComparer<T> : IComparer<T>
	{
		private readonly Func<T,T,int> func;

		public LambdaComparer(Func<T,T,int> comparerFunc) { func = comparerFunc; }

		public int Compare(T x, T y)
		{
			return func(x,y);
		}
	}
}
