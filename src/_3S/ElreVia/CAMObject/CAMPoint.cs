/*
 * Represents one cam point: a position X, a value Y, and the values V, A and J that the segments
 * treat as its first, second and third derivatives. Each value is paired with a flag telling
 * whether it may be edited. Every field is persisted under its serialization name and copied on
 * duplication. Equality compares all ten fields exactly, and Clone rebuilds the point through the
 * full constructor before calling AfterClone.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.CAMObject
{
	[TypeGuid("{33AF5B4B-B53E-4699-8A38-5B974F57F906}")]
	[StorageVersion("3.3.0.0")]
	public class CAMPoint : GenericObject2, ICAMPoint2
	{
		[DefaultSerialization("X")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private double _X;
		[DefaultSerialization("Y")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private double _Y;
		[DefaultSerialization("V")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private double _V;
		[DefaultSerialization("A")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private double _A;
		[DefaultSerialization("J")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private double _J;
		/// <summary>
		/// The five flags only record editability; the setters of X to J do not consult them.
		/// </summary>
		[DefaultSerialization("XEditable")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private bool _XEditable;
		[DefaultSerialization("YEditable")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private bool _YEditable;
		[DefaultSerialization("VEditable")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private bool _VEditable;
		[DefaultSerialization("AEditable")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private bool _AEditable;
		[DefaultSerialization("JEditable")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private bool _JEditable;

		#region Constructors

		/// <summary>
		/// Values start at 0.0. X, Y, V and A are editable and J is not, the same defaults the
		/// five-value constructor uses.
		/// </summary>
		public CAMPoint()
		{
			_XEditable = true;
			_YEditable = true;
			_VEditable = true;
			_AEditable = true;
			_JEditable = false;
		}

		public CAMPoint(double X, double Y, double V, double A, double J)
		{
			_X = X;
			_Y = Y;
			_V = V;
			_A = A;
			_J = J;
			_XEditable = true;
			_YEditable = true;
			_VEditable = true;
			_AEditable = true;
			_JEditable = false;
		}

		/// <summary>
		/// Sets every field, flags included, which lets Clone reproduce a point exactly.
		/// </summary>
		public CAMPoint(double X, double Y, double V, double A, double J,
			bool XE, bool YE, bool VE, bool AE, bool JE)
		{
			_X = X;
			_Y = Y;
			_V = V;
			_A = A;
			_J = J;
			_XEditable = XE;
			_YEditable = YE;
			_VEditable = VE;
			_AEditable = AE;
			_JEditable = JE;
		}

		#endregion Constructors

		#region ICAMPoint members

		public double X
		{
			get { return _X; }
			set { _X = value; }
		}

		public double Y
		{
			get { return _Y; }
			set { _Y = value; }
		}

		public double V
		{
			get { return _V; }
			set { _V = value; }
		}

		public double A
		{
			get { return _A; }
			set { _A = value; }
		}

		public double J
		{
			get { return _J; }
			set { _J = value; }
		}

		public bool IsXEditable
		{
			get { return _XEditable; }
			set { _XEditable = value; }
		}

		public bool IsYEditable
		{
			get { return _YEditable; }
			set { _YEditable = value; }
		}

		public bool IsVEditable
		{
			get { return _VEditable; }
			set {_VEditable = value;}
		}

		public bool IsAEditable
		{
			get { return _AEditable; }
			set { _AEditable = value; }
		}

		public bool IsJEditable
		{
			get { return _JEditable; }
			set { _JEditable = value; }
		}

		#endregion ICAMPoint members

		#region Object members

		/// <summary>
		/// Subclasses of CAMPoint also pass the type test. Doubles compare with ==, so points that
		/// differ only by rounding are unequal, for example 0.1 + 0.2 against 0.3. A NaN field
		/// makes a point unequal even to itself.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is CAMPoint) {
				CAMPoint cp = (CAMPoint)obj;
				return (_X == cp._X && _Y == cp._Y && _V == cp._V && _A == cp._A && _J == cp._J &&
					_XEditable == cp._XEditable && _YEditable == cp._YEditable &&
					_VEditable == cp._VEditable && _AEditable == cp._AEditable && _JEditable == cp._JEditable);
			}
			else {
				return false;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion Object members

		#region ICloneable members

		/// <summary>
		/// The copy shares no state with the original, since all ten fields are value types.
		/// </summary>
		public override object Clone()
		{
			CAMPoint dst = new CAMPoint(_X, _Y, _V, _A, _J, _XEditable, _YEditable, _VEditable, _AEditable, _JEditable);
			dst.AfterClone();
			return dst;
		}

		#endregion ICloneable members
	}
}
