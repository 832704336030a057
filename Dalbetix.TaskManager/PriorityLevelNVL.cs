using Csla;
using Dalbetix.TaskManager.Models;

namespace Dalbetix.TaskManager
{
    public class PriorityLevelNVL : NameValueListBase<PriorityLevel, string>
    {
        /// <summary>
        /// Filled in code, from the highest priority to the lowest, the order of the priority
        /// selector.
        /// </summary>
        private void DataPortal_Fetch()
        {
            this.RaiseListChangedEvents = false;
            this.IsReadOnly = false;
            this.Add(new NameValuePair(PriorityLevel.VeryHigh, "非常高"));
            this.Add(new NameValuePair(PriorityLevel.High, "高"));
            this.Add(new NameValuePair(PriorityLevel.Medium, "中"));
            this.Add(new NameValuePair(PriorityLevel.Low, "低"));
            this.Add(new NameValuePair(PriorityLevel.VeryLow, "非常低"));
        }
    }
}
