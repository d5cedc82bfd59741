using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// What a tappet does when it is passed in one direction.
	/// </summary>
	[TypeGuid("{72F478E2-05E5-4841-A0EC-202EBEB341CE}")]
	[StorageVersion("3.3.0.0")]
	public class CAMTappetPass : GenericObject2, ICAMTappetPass
	{
		[DefaultSerialization("ActionType")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private int _ActionType;

		public CAMTappetPass(CAMTappetActionType actionType)
		{
			_ActionType = (int)actionType;
		}

		public CAMTappetActionType ActionType
		{
			get { return (CAMTappetActionType)_ActionType; }
		}
	}
}
