/*
 * Checks that renaming a cam object yields a matching variable rename. It also checks that a cam
 * announces rename support only once the object manager has given it a meta object. RenameObject
 * plays the rename operation raised on an object, always from Cam_1 to Cam_2, in the project
 * handle that Host creates.
 */
using System;
using System.Linq;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Refactoring;
using Xunit;

namespace CamTests
{
	public class RefactoringTests
	{
		private class RenameObject : IRefactoringRenameLanguageModelProvidingObjectOperation
		{
			public RenameObject(Guid objectGuid)
			{
				ObjectGuid = objectGuid;
			}

			/// <summary>
			/// This matches the handle 1 that Host gives its project.
			/// </summary>
			public int ProjectHandle => 1;
			public Guid ObjectGuid { get; }
			public string OldName => "Cam_1";
			public string NewName => "Cam_2";
		}

		[Fact]
		public void RenamingACamRenamesItsVariable()
		{
			Host host = new Host();
			Guid camGuid = host.AddCam().MetaObject.ObjectGuid;
			IProvideDependentRefactorings provider = new ProvideCamVariableNameRefactoring();

			// Exactly one dependent rename follows, keyed to the cam's Guid.
			IRefactoringRenameVariableOperation rename = Assert.IsAssignableFrom<IRefactoringRenameVariableOperation>(
				Assert.Single(provider.GetDependentRefactorings(new RenameObject(camGuid))));
			Assert.Equal(camGuid, rename.SignatureGuid);
			Assert.Equal("Cam_1", rename.OldName);
			Assert.Equal("Cam_2", rename.NewName);

			// No rename follows for a non-cam object, for an unknown Guid, or for an operation
			// that is not an object rename.
			Assert.Empty(provider.GetDependentRefactorings(new RenameObject(host.Application.MetaObject.ObjectGuid)));
			Assert.Empty(provider.GetDependentRefactorings(new RenameObject(Guid.NewGuid())));
			Assert.Empty(provider.GetDependentRefactorings(rename));
		}

		[Fact]
		public void CamSupportsRenamesOnceItHasAMetaObject()
		{
			Host host = new Host();
			ISupportRefactoring cam = new CAMObject();
			Guid signature;
			string stDescription;

			// A bare cam has no meta object yet, so it offers no support and no context.
			Assert.False(cam.Supports(typeof(IRefactoringRenameVariableOperation)));
			Assert.Equal(RefactoringContextType.None, cam.GetRefactoringContext(out signature, out stDescription));

			APEnvironment.ObjectMgr.AddObject(host.Project.Handle, host.Application.MetaObject.ObjectGuid, (CAMObject)cam, "Cam_1");
			Assert.True(cam.Supports(typeof(IRefactoringRenameVariableOperation)));
			Assert.True(cam.Supports(typeof(IRefactoringRenameLanguageModelProvidingObjectOperation)));
			// Only the two rename interfaces are supported, not the base operation type.
			Assert.False(cam.Supports(typeof(IRefactoringOperation)));
			Assert.Equal(RefactoringContextType.LANGUAGEMODELPROVIDER, cam.GetRefactoringContext(out signature, out stDescription));
			Assert.Equal(((CAMObject)cam).MetaObject.ObjectGuid, signature);
			Assert.Equal("Cam_1", stDescription);
			// Perform does nothing here and reports false.
			Assert.False(cam.Perform(new RefactoringExecutionPerformerEventArgs(), null));
		}
	}
}
