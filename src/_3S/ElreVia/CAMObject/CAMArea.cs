/*
 * Holds four doubles: a start and an end value for a master axis, and the same for a slave axis.
 * Each field is stored and duplicated on its own, as the attributes on that field direct. The
 * properties read and write the fields directly with no range checks, so a start above its end is
 * accepted as given.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using System;

namespace _3S.ElreVia.CAMObject
{
	[TypeGuid("{D33A766F-2682-46e4-9246-C08C4C59ED7E}")]
	[StorageVersion("3.3.0.0")]
	public class CAMArea : GenericObject2, ICAMArea
	{
		[DefaultSerialization("dMasterStart")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private double _dMasterStart;
		[DefaultSerialization("dMasterEnd")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private double _dMasterEnd;
		[DefaultSerialization("dSlaveStart")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private double _dSlaveStart;
		[DefaultSerialization("dSlaveEnd")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private double _dSlaveEnd;

		#region Constructors

		/// <summary>
		/// With no arguments, both ranges span 0 to 360.
		/// </summary>
		public CAMArea()
		{
			_dMasterStart = 0.0;
			_dMasterEnd = 360.0;
			_dSlaveStart = 0.0;
			_dSlaveEnd = 360.0;
		}

		/// <summary>
		/// Arguments come as both starts and then both ends, not in field order; Clone passes its
		/// values in this same order.
		/// </summary>
		public CAMArea(double dMasterStart, double dSlaveStart,
			double dMasterEnd, double dSlaveEnd)
		{
			_dMasterStart = dMasterStart;
			_dMasterEnd = dMasterEnd;
			_dSlaveStart = dSlaveStart;
			_dSlaveEnd = dSlaveEnd;
		}

		#endregion Constructors

		#region ICAMArea Members

		public double dMasterStart
		{
			get { return _dMasterStart; }
			set { _dMasterStart = value; }
		}

		public double dMasterEnd
		{
			get { return _dMasterEnd; }
			set { _dMasterEnd = value; }
		}

		public double dSlaveStart
		{
			get { return _dSlaveStart; }
			set { _dSlaveStart = value; }
		}

		public double dSlaveEnd
		{
			get { return _dSlaveEnd; }
			set { _dSlaveEnd = value; }
		}

		#endregion ICAMArea Members

		#region ICloneable Members

		public override object Clone()
		{
			return new CAMArea(dMasterStart, dSlaveStart, dMasterEnd, dSlaveEnd);
		}

		#endregion ICloneable Members
	}
}
