/*
 * Single-member enum valued 1; its default of 0 is unnamed.
 */
namespace DorleRia.General.UI
{
    public enum eDatabaseState
    {
        RollForwardEnabled = 1
    }
}
