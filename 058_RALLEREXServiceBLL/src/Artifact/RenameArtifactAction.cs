/*
 * Renames a view, snapshot or dataset. InitActionParameters passes the key to the base action and
 * keeps the new name, and DoProcess dispatches on the inherited objectType to the matching DAL
 * rename call.
 */
using System.Collections.Generic;
using ToadBIIdentityService;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
	public class RenameArtifactAction : BaseArtifactAction<object>
	{
		private string newArtifactName = string.Empty;

		[InjectionConstructor]
		public RenameArtifactAction(
			IUserContext userContext,
			IArtifactDAL artifactDal
			) : base(userContext, null, artifactDal)
		{

		}
		
		public void InitActionParameters(string artifactKey, string newArtifactName)
		{
			InitBaseActionParameters(artifactKey);
			this.newArtifactName = newArtifactName;
		}

		protected override void SetSupportedTypes()
		{
			// Lists exactly the three types that DoProcess handles.
			SupportedTypes = new List<string> { "VIEW", "SNAPSHOT", "DATASET" };
		}

		protected override void DoProcess()
		{
			// Comparisons ignore case, so "view" reaches RenameView. A type matching none of the
			// three falls through and renames nothing.
			if (objectType.EqualsIgnoreCase("VIEW"))
			{
				ArtifactDal.RenameView(databaseName, objectName, newArtifactName);
				return;
			}
			if (objectType.EqualsIgnoreCase("SNAPSHOT"))
			{
				ArtifactDal.RenameSnapshot(databaseName, objectName, newArtifactName);
				return;
			}
			if (objectType.EqualsIgnoreCase("DATASET"))
			{
				ArtifactDal.RenameDataset(databaseName, objectName, newArtifactName);
				return;
			}
		}
	}
}
