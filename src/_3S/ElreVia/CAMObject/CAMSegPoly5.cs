/*
 * Models a segment as the quintic y(t) = p0 + p1·t + ... + p5·t^5 over t in [0, 1] between the
 * start and end points. CalcParams fits the six coefficients so that Y, V and A match at both
 * ends. CalcMinMax passes the polynomial through PH.ExtremeValues and rescales the results to x
 * units. The *Standard methods evaluate the curve and its derivatives in t, and the base class
 * rescales them.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.CAMObject
{
	[TypeGuid("{3BFB4CBA-336C-4ed3-B189-88789DD9592E}")]
	[StorageVersion("3.3.0.0")]
	public class CAMSegPoly5 : CAMStandardSegment
	{
		#region Attributes
		[DefaultSerialization("p0")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		protected double _p0;
		[DefaultSerialization("p1")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		protected double _p1;
		[DefaultSerialization("p2")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		protected double _p2;
		[DefaultSerialization("p3")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		protected double _p3;
		[DefaultSerialization("p4")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		protected double _p4;
		[DefaultSerialization("p5")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		protected double _p5;
		#endregion
		#region Constructors
		public CAMSegPoly5() { }
		/// <summary>
		/// The base copy constructor leaves the cached-parameters flag false, so the copy refits
		/// its coefficients from the cloned points on its first Min or Max read.
		/// </summary>
		public CAMSegPoly5(CAMSegPoly5 c) : base(c)
		{
			_p0 = c._p0; _p1 = c._p1; _p2 = c._p2; _p3 = c._p3; _p4 = c._p4; _p5 = c._p5;
		}

		public CAMSegPoly5(ICAMPoint cp0, ICAMPoint cp1)
		{
			SetPoints(cp0, cp1);
		}
		#endregion
		#region Get functions

		public override CAMSegmentType Type
		{
			get { return CAMSegmentType.Poly5; }
		}

		public override string SegmentType
		{
			get
			{
				return "Poly5";
			}
		}

		/// <summary>
		/// Always returns true; the coefficients depend only on the two endpoints.
		/// </summary>
		public override bool CalcParams()
		{
			double y0 = _cp0.Y,
				y1,
				v0 = _cp0.V,
				v1,
				a0 = _cp0.A,
				a1;

			y1 = _cp1.Y;
			v1 = _cp1.V;
			a1 = _cp1.A;
			// Derivatives are given per x but the polynomial runs in t. So V is scaled by the
			// width w = x1 - x0 and A by w²; for example, w = 2 and V = 3 becomes 6.
			v1 *= _cp1.X - _cp0.X;
			v0 *= _cp1.X - _cp0.X;
			a1 *= (_cp1.X - _cp0.X) * (_cp1.X - _cp0.X);
			a0 *= (_cp1.X - _cp0.X) * (_cp1.X - _cp0.X);

			_p0 = y0;
			_p1 = v0;
			_p2 = a0 / 2.0;
			// Example: rest-to-rest from 0 to 1 (v and a all 0) gives p3 = 10, p4 = -15, p5 = 6.
			_p5 = -a0 / 2 + a1 / 2.0 - 3 * v0 - 3 * v1 - 6 * y0 + 6 * y1;
			// A second case: y going from 0 to 1 with V = 1 at both ends, A = 0 and w = 1 makes
			// p3, p4 and p5 all 0, so the curve is the straight line y = t.
			_p4 = 1.5 * a0 - a1 + 8 * v0 + 7 * v1 + 15 * y0 - 15 * y1;
			_p3 = -1.5 * a0 + a1 / 2.0 - 6 * v0 - 4 * v1 - 10 * y0 + 10 * y1;
			return true;
		}

		public override bool CalcMinMax()
		{
			double factX = _cp1.X - _cp0.X;
			Polynomial p;
			// The out polynomial of each ExtremeValues call is handed to the next call. The V, A
			// and J results are divided by w, w² and w³ to return to x units.
			PH.ExtremeValues(new Polynomial(new double[] { _p0, _p1, _p2, _p3, _p4, _p5 }), 0.0, 1.0, out _dMinY, out _dMaxY, out p);
			Polynomial p1;
			PH.ExtremeValues(p, 0.0, 1.0, out _dMinV, out _dMaxV, out p1);
			_dMinV /= factX;
			_dMaxV /= factX;
			Polynomial p2;
			PH.ExtremeValues(p1, 0.0, 1.0, out _dMinA, out _dMaxA, out p2);
			_dMinA /= factX * factX;
			_dMaxA /= factX * factX;
			Polynomial p3;
			PH.ExtremeValues(p2, 0.0, 1.0, out _dMinJ, out _dMaxJ, out p3);
			_dMinJ /= factX * factX * factX;
			_dMaxJ /= factX * factX * factX;
			return true;
		}

		public override double GetYStandard(double t)
		{
			// Horner evaluation; the V, A and J methods below are its first three derivatives in
			// t.
			return ((((_p5 * t + _p4) * t + _p3) * t + _p2) * t + _p1) * t + _p0;
		}

		public override double GetVStandard(double t)
		{
			return (((5 * _p5 * t + 4 * _p4) * t + 3 * _p3) * t + 2 * _p2) * t + _p1;
		}

		public override double GetAStandard(double t)
		{
			return ((20 * _p5 * t + 12 * _p4) * t + 6 * _p3) * t + 2 * _p2;
		}

		public override double GetJStandard(double t)
		{
			return (60 * _p5 * t + 24 * _p4) * t + 6 * _p3;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is CAMSegPoly5))
				return false;
			CAMSegPoly5 p = (CAMSegPoly5)obj;
			return base.Equals(obj) &&
				_p0 == p._p0 && _p1 == p._p1 && _p2 == p._p2 && _p3 == p._p3 && _p4 == p._p4 && _p5 == p._p5;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion Get functions
		#region Determined values
		public override bool DeterminesY { get { return false; } }
		public override bool DeterminesV { get { return false; } }
		public override bool DeterminesA { get { return false; } }
		public override bool DeterminesJ { get { return true; } }
		#endregion

		public override object Clone()
		{
			CAMSegPoly5 res = new CAMSegPoly5(this);
			res.AfterClone();
			return res;
		}
	}
}
