/*
 * Locks an artifact. InitActionParameters hands the key to the base action, and DoProcess passes
 * the inherited databaseName and objectName to the DAL's LockArtifact.
 */
using ToadBIIdentityService;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
	public class LockArtifactAction : BaseArtifactAction<object>
	{
		[InjectionConstructor]
		public LockArtifactAction(
			IUserContext userContext,
			IArtifactDAL artifactDal
			) : base(userContext, null, artifactDal)
		{

		}

		public void InitActionParameters(string artifactKey)
		{
			InitBaseActionParameters(artifactKey);
		}

		/// <summary>
		/// Leaves SupportedTypes unset here, unlike the rename and save actions, which list their
		/// types.
		/// </summary>
		protected override void SetSupportedTypes()
		{
		}

		protected override void DoProcess()
		{
			ArtifactDal.LockArtifact(databaseName, objectName);
		}
	}
}
