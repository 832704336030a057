/*
 * Eight task flag kinds; TaskInfoEditViewModel builds one icon-bearing list item per member.
 */
namespace Dalbetix.TaskManager.Models
{
    public enum TaskFlag
    {
        FlagCatalog,
        FlagProject,
        FlagModule,
        FlagCoding,
        FlagTest,
        FlagBug,
        FlagImprovement,
        FlagBacklog
    }
}
