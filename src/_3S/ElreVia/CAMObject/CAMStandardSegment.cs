/*
 * Base for cam segments spanning two CAMPoints. It keeps the endpoints, cached extremes of Y, V, A
 * and J, and a flag that stays false until UpdateParams first runs. Subclasses fit coefficients in
 * CalcParams, fill the extremes in CalcMinMax and evaluate on t in [0, 1]. GetY, GetV, GetA and
 * GetJ map x to t and divide by powers of the width.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.CAMObject
{
	[TypeGuid("{54415503-E9EE-4990-8509-1BF7602B0C2D}")]
	[StorageVersion("3.3.0.0")]
	public abstract class CAMStandardSegment : GenericObject2, ICAMSegment2
	{
		public static readonly double _cEpsilon = 1.0e-6;

		/// <summary>
		/// Endpoints are cloned on duplication rather than shared by reference.
		/// </summary>
		[DefaultSerialization("cp0")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Clone)]
		protected CAMPoint _cp0;
		[DefaultSerialization("cp1")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Clone)]
		protected CAMPoint _cp1;

		/// <summary>
		/// Nothing in this class clears the flag. After the first calculation, the extremes change
		/// only through an explicit UpdateParams or SetPoints call.
		/// </summary>
		protected bool _bParamsInit = false;
		protected double _dMinY;
		protected double _dMaxY;
		protected double _dMinV;
		protected double _dMaxV;
		protected double _dMinA;
		protected double _dMaxA;
		protected double _dMinJ;
		protected double _dMaxJ;

		public CAMStandardSegment() { }

		/// <summary>
		/// Both endpoints of cs must be set, as each is cloned. The flag is not copied, so the copy
		/// recalculates on its first Min or Max read.
		/// </summary>
		public CAMStandardSegment(CAMStandardSegment cs)
		{
			_cp0 = (CAMPoint)cs._cp0.Clone();
			_cp1 = (CAMPoint)cs._cp1.Clone();

			_dMinY = cs._dMinY;
			_dMaxY = cs._dMaxY;
			_dMinV = cs._dMinV;
			_dMaxV = cs._dMaxV;
			_dMinA = cs._dMinA;
			_dMaxA = cs._dMaxA;
			_dMinJ = cs._dMinJ;
			_dMaxJ = cs._dMaxJ;
		}

		#region ICAMSegment2 members
		public abstract CAMSegmentType Type { get; }

		public double MinY { get { if (!_bParamsInit) { UpdateParams(); } return _dMinY; } }

		public double MaxY { get { if (!_bParamsInit) { UpdateParams(); } return _dMaxY; } }

		public double MinV { get { if (!_bParamsInit) { UpdateParams(); } return _dMinV; } }

		public double MaxV { get { if (!_bParamsInit) { UpdateParams(); } return _dMaxV; } }

		public double MinA { get { if (!_bParamsInit) { UpdateParams(); } return _dMinA; } }

		public double MaxA { get { if (!_bParamsInit) { UpdateParams(); } return _dMaxA; } }

		public double MinJ { get { if (!_bParamsInit) { UpdateParams(); } return _dMinJ; } }

		public double MaxJ { get { if (!_bParamsInit) { UpdateParams(); } return _dMaxJ; } }

		public ICAMPoint StartPoint { get { return _cp0; } }

		public ICAMPoint EndPoint { get { return _cp1; } }

		public virtual string SegmentType { get { return "unknown"; } }

		/// <summary>
		/// The points must be CAMPoint instances and are kept by reference, not copied. If the
		/// calculation reports failure, each point's Y, V, A and J are overwritten with the values
		/// the segment gives at that point's X.
		/// </summary>
		public virtual bool SetPoints(ICAMPoint start, ICAMPoint end)
		{
			_cp0 = (CAMPoint)start;
			_cp1 = (CAMPoint)end;
			bool noerr = UpdateParams();
			if (!noerr)
			{
				_cp0.Y = GetY(_cp0.X);
				_cp0.V = GetV(_cp0.X);
				_cp0.A = GetA(_cp0.X);
				_cp0.J = GetJ(_cp0.X);
				_cp1.Y = GetY(_cp1.X);
				_cp1.V = GetV(_cp1.X);
				_cp1.A = GetA(_cp1.X);
				_cp1.J = GetJ(_cp1.X);
			}
			return noerr;
		}

		public bool IsInside(double x) { return x >= _cp0.X && x <= _cp1.X; }
		/// <summary>
		/// The flag is set before calculating, so a Min or Max read during the calculation does not
		/// start it again. CalcMinMax runs even when CalcParams fails, and the result is true only
		/// if both succeed.
		/// </summary>
		public virtual bool UpdateParams()
		{
			_bParamsInit = true;
			bool b = CalcParams();
			return CalcMinMax() && b;
		}

		public double GetY(double x)
		{
			// For x0 = 10, x1 = 20 and x = 15, t = 0.5. Equal endpoint X values make the width 0,
			// giving NaN or infinity instead of an exception.
			double t = (x - _cp0.X) / (_cp1.X - _cp0.X);
			return GetYStandard(t);
		}

		public double GetV(double x)
		{
			double t = (x - _cp0.X) / (_cp1.X - _cp0.X);
			// Chain rule: dy/dx = (dy/dt) / w, with w = x1 - x0.
			return GetVStandard(t) / (_cp1.X - _cp0.X);
		}

		public double GetA(double x)
		{
			double t = (x - _cp0.X) / (_cp1.X - _cp0.X);
			return GetAStandard(t) / Math.Pow(_cp1.X - _cp0.X, 2.0);
		}

		public double GetJ(double x)
		{
			double t = (x - _cp0.X) / (_cp1.X - _cp0.X);
			return GetJStandard(t) / Math.Pow(_cp1.X - _cp0.X, 3.0);
		}

		public abstract bool CalcParams();
		public abstract bool CalcMinMax();
		public abstract double GetYStandard(double t);
		public abstract double GetVStandard(double t);
		public abstract double GetAStandard(double t);
		public abstract double GetJStandard(double t);

		public abstract bool DeterminesY { get; }
		public abstract bool DeterminesV { get; }
		public abstract bool DeterminesA { get; }
		public abstract bool DeterminesJ { get; }
		#endregion ICAMSegment2 members

		#region Object members

		public override bool Equals(object obj)
		{
			CAMStandardSegment ss = (CAMStandardSegment)obj;
			// Compares only the endpoints. CAMSegPoly5 checks the type before calling this and
			// also compares its coefficients.
			return _cp0.Equals(ss._cp0) && _cp1.Equals(ss._cp1);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion Object members
	}
}
