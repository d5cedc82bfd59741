namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// A real polynomial; coefficient i belongs to x^i.
	/// </summary>
	public class Polynomial
	{
		private readonly double[] _coefficients;

		public Polynomial(double[] coefficients)
		{
			_coefficients = coefficients;
		}

		/// <summary>
		/// The highest power with a coefficient other than 0; -1 for the zero polynomial.
		/// </summary>
		public int Degree
		{
			get
			{
				int n = _coefficients.Length - 1;
				while (n >= 0 && _coefficients[n] == 0)
					n--;
				return n;
			}
		}

		public double GetValue(double x)
		{
			double d = 0;
			for (int i = _coefficients.Length - 1; i >= 0; i--)
				d = d * x + _coefficients[i];
			return d;
		}

		public Polynomial Derivative()
		{
			double[] coefficients = new double[System.Math.Max(_coefficients.Length - 1, 0)];
			for (int i = 0; i < coefficients.Length; i++)
				coefficients[i] = (i + 1) * _coefficients[i + 1];
			return new Polynomial(coefficients);
		}
	}
}
