/*
 * Supplies display text for each CirculateType value when fetched through the data portal.
 */
using Csla;
using Dalbetix.TaskManager.Models;

namespace Dalbetix.TaskManager
{
    public class CirculateTypeNVL : NameValueListBase<CirculateType, string>
    {
        private void DataPortal_Fetch()
        {
            // Events are turned off and read-only is lifted so the three Adds can fill the list.
            this.RaiseListChangedEvents = false;
            this.IsReadOnly = false;
            this.Add(new NameValuePair(CirculateType.Daily, "每一天"));
            this.Add(new NameValuePair(CirculateType.Weekly, "每一周"));
            this.Add(new NameValuePair(CirculateType.Monthly, "每个月"));
        }
    }
}
