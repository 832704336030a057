/*
 * Five task priority levels, so VeryHigh has value 0 and VeryLow 4.
 */
namespace Dalbetix.TaskManager.Models
{
    public enum PriorityLevel
    {
        VeryHigh,
        High,
        Medium,
        Low,
        VeryLow
    }
}
