using System;
using System.Collections.Generic;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Refactoring;

namespace _3S.ElreVia.CAMObject
{
	[TypeGuid("{078079F7-2989-461C-B6E7-EDDDC48392E0}")]
	public class ProvideCamVariableNameRefactoring : IProvideDependentRefactorings
	{
		/// <summary>
		/// A cam's rename renames the variable of the cam's global variable list that bears its
		/// name; any other operation has no dependent refactoring here.
		/// </summary>
		public IEnumerable<IRefactoringOperation> GetDependentRefactorings(IRefactoringOperation operation)
		{
			IRefactoringRenameLanguageModelProvidingObjectOperation rename = operation as IRefactoringRenameLanguageModelProvidingObjectOperation;
			if (rename != null && IsCamObject(rename.ObjectGuid))
			{
				// The global variable list's signature id is the cam's object guid (see GetLanguageModel).
				yield return new RefactoringRenameVariableOperation(rename.ProjectHandle, rename.ObjectGuid, rename.OldName, rename.NewName);
			}
		}

		/// <summary>
		/// Checks existence first, so an unknown guid yields false instead of reaching
		/// GetMetaObjectStub; only the primary project is searched.
		/// </summary>
		private static bool IsCamObject(Guid gdObj)
		{
			int nPrimProj = APEnvironment.Engine.Projects.PrimaryProject.Handle;
			if (APEnvironment.ObjectMgr.ExistsObject(nPrimProj, gdObj))
			{
				IMetaObjectStub meta = APEnvironment.ObjectMgr.GetMetaObjectStub(nPrimProj, gdObj);
				// Tests the stored type without loading the object, so derived cam types also
				// count.
				return (typeof(ICAMObject).IsAssignableFrom(meta.ObjectType));
			}
			return false;
		}
	}
}
