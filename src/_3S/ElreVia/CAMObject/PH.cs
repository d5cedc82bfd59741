using System;
using System.Collections.Generic;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Polynomial helper.
	/// </summary>
	public static class PH
	{
		/// <summary>
		/// The minimum and maximum of p over [a, b], found at the ends and at the real roots of p'
		/// inside; p' is handed back, so the next order can follow from it.
		/// </summary>
		public static void ExtremeValues(Polynomial p, double a, double b, out double min, out double max, out Polynomial derivative)
		{
			derivative = p.Derivative();
			min = Math.Min(p.GetValue(a), p.GetValue(b));
			max = Math.Max(p.GetValue(a), p.GetValue(b));
			foreach (double x in RealRoots(derivative, a, b))
			{
				min = Math.Min(min, p.GetValue(x));
				max = Math.Max(max, p.GetValue(x));
			}
		}

		/// <summary>
		/// The roots of p' split [a, b] into pieces on which p is monotonic; each piece holds a root
		/// of p where p is 0 at its start or changes sign over it, and bisection finds it.
		/// </summary>
		private static List<double> RealRoots(Polynomial p, double a, double b)
		{
			List<double> roots = new List<double>();
			if (p.Degree < 1)
				return roots;

			List<double> bounds = new List<double> { a };
			bounds.AddRange(RealRoots(p.Derivative(), a, b));
			bounds.Add(b);
			for (int i = 0; i + 1 < bounds.Count; i++)
			{
				double lo = bounds[i], hi = bounds[i + 1];
				double fLo = p.GetValue(lo);
				if (fLo == 0)
				{
					roots.Add(lo);
					continue;
				}
				if (fLo * p.GetValue(hi) > 0)
					continue;
				for (int n = 0; n < 100; n++)
				{
					double mid = (lo + hi) / 2;
					if (p.GetValue(mid) * fLo > 0)
						lo = mid;
					else
						hi = mid;
				}
				roots.Add(hi);
			}
			return roots;
		}
	}
}
