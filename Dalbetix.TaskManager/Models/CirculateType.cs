/*
 * Recurrence periods; CirculateTypeNVL gives each of the three a display string.
 */
namespace Dalbetix.TaskManager.Models
{
    public enum CirculateType
    {
        Daily,
        Weekly,
        Monthly
    }
}
