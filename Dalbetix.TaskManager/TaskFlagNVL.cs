/*
 * Builds a read-only list that pairs each of eight TaskFlag values with its display name. While
 * the fetch adds the fixed pairs, the list is unlocked and its change notifications are muted;
 * both are restored afterwards.
 */
using Csla;
using Dalbetix.TaskManager.Models;

namespace Dalbetix.TaskManager
{
	/// <summary>
	/// TaskFlagNVL (read only list).
	/// </summary>
	public class TaskFlagNVL : NameValueListBase<TaskFlag,string>
	{
		#region Data Access

		/// <summary>
		/// Loads a <see cref="TaskFlagNVL"/> collection.
		/// </summary>
		private void DataPortal_Fetch()
		{
			// Stops each Add from raising its own ListChanged event.
			this.RaiseListChangedEvents = false;
             // The list must be writable here, because adds fail while it is read-only.
             this.IsReadOnly = false;			
			this.Add(new NameValuePair(TaskFlag.FlagBug,"Bug"));
			this.Add(new NameValuePair(TaskFlag.FlagCatalog,"分类"));
			this.Add(new NameValuePair(TaskFlag.FlagProject,"项目"));
			this.Add(new NameValuePair(TaskFlag.FlagModule,"模块"));
			this.Add(new NameValuePair(TaskFlag.FlagCoding,"编码"));
			this.Add(new NameValuePair(TaskFlag.FlagTest,"测试"));
			this.Add(new NameValuePair(TaskFlag.FlagBacklog,"待办事项"));
			this.Add(new NameValuePair(TaskFlag.FlagImprovement,"改进"));
			this.IsReadOnly = true;
			this.RaiseListChangedEvents = true;
		}

		#endregion
	}
}
