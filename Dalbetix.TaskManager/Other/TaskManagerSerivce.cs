/*
 * Declares a public class with no members.
 */
using Dalbetix.TaskManager.Models;

namespace Dalbetix.TaskManager.Other
{
    public class TaskManagerSerivce
    {
    }
}
