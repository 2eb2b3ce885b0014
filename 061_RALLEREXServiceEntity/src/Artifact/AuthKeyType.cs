/*
 * Key kinds, with None as 0 and the rest following implicitly as 1 to 3.
 */
namespace RALLEREXService.Entity.Artifact
{
    public enum AuthKeyType
    {
        None = 0,
        PersonalKey,
        SharedKey,
        RedirectKey,
    }
}
