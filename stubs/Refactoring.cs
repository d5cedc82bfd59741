// Stands in for the IDE host: its refactoring engine's types.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Refactoring
{
	public enum RefactoringContextType
	{
		None,
		LANGUAGEMODELPROVIDER
	}

	public interface IRefactoringCommandContext
	{
	}

	public interface ICrossRefCollection
	{
	}

	public class RefactoringExecutionPerformerEventArgs : EventArgs
	{
	}

	public interface ISupportRefactoring
	{
		RefactoringContextType GetRefactoringContext(out Guid signatureGuid, out string stDescription);
		bool Supports(Type operation);
		bool Perform(RefactoringExecutionPerformerEventArgs refactoringEvent, ICrossRefCollection crossReferences);
	}

	public interface IRefactoringOperation
	{
	}

	public interface IRefactoringRenameLanguageModelProvidingObjectOperation : IRefactoringOperation
	{
		int ProjectHandle { get; }
		Guid ObjectGuid { get; }
		string OldName { get; }
		string NewName { get; }
	}

	public interface IRefactoringRenameSignatureOperation : IRefactoringOperation
	{
	}

	public interface IRefactoringRenameVariableOperation : IRefactoringOperation
	{
		int ProjectHandle { get; }
		Guid SignatureGuid { get; }
		string OldName { get; }
		string NewName { get; }
	}

	/// <summary>
	/// Renames the variable OldName of the signature SignatureGuid to NewName.
	/// </summary>
	public class RefactoringRenameVariableOperation : IRefactoringRenameVariableOperation
	{
		public RefactoringRenameVariableOperation(int nProjectHandle, Guid signatureGuid, string stOldName, string stNewName)
		{
			ProjectHandle = nProjectHandle;
			SignatureGuid = signatureGuid;
			OldName = stOldName;
			NewName = stNewName;
		}

		public int ProjectHandle { get; }
		public Guid SignatureGuid { get; }
		public string OldName { get; }
		public string NewName { get; }
	}

	/// <summary>
	/// Asked by the refactoring engine for the refactorings that follow from one being performed.
	/// </summary>
	public interface IProvideDependentRefactorings
	{
		IEnumerable<IRefactoringOperation> GetDependentRefactorings(IRefactoringOperation operation);
	}
}
