/*
 * Five task lifecycle states, with default values 0 through 4.
 */
namespace Dalbetix.TaskManager.Models
{
    public enum TaskStatus
    {
        Prepare,
        Processing,
        Resolve,
        Posttreatment,
        Abandon
    }
}
