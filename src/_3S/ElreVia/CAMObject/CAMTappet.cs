/*
 * Holds one tappet: its master position and one CAMTappetPass per direction, each built in the
 * constructor from an action type. Each field carries a storage name, storage version and
 * duplication method for the host; X is copied and the passes are deep-duplicated. Only getters
 * are exposed, so a tappet keeps its position and actions once built.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.CAMObject
{
	[TypeGuid("{E035D6C2-EA40-4029-B463-3B67CDAFF667}")]
	[StorageVersion("3.3.0.0")]
	public class CAMTappet : GenericObject2, ICAMTappet
	{
		[DefaultSerialization("X")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private double _X;
		[DefaultSerialization("PositivePass")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Deep)]
		private CAMTappetPass _PositivePass;
		[DefaultSerialization("NegativePass")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Deep)]
		private CAMTappetPass _NegativePass;

		public CAMTappet(double X, CAMTappetActionType positivePass, CAMTappetActionType negativePass)
		{
			_X = X;
			_PositivePass = new CAMTappetPass(positivePass);
			_NegativePass = new CAMTappetPass(negativePass);
		}

		public double X
		{
			get { return _X; }
		}

		public ICAMTappetPass PositivePass
		{
			get { return _PositivePass; }
		}

		public ICAMTappetPass NegativePass
		{
			get { return _NegativePass; }
		}
	}
}
