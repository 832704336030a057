using System;
using System.Xml.Linq;
using Csla;
using Dalbetix.TaskManager.Models;

namespace Dalbetix.TaskManager
{
    /// <summary>
    /// How a task repeats; a child of its TaskInfo, saved inside the TaskInfo element.
    /// </summary>
    [Serializable]
    public class CirculateInfo : ModelBase<CirculateInfo>
    {
        public static readonly PropertyInfo<CirculateType> CirculateTypeProperty = RegisterProperty<CirculateType>(c => c.CirculateType);

        public CirculateType CirculateType
        {
            get { return GetProperty(CirculateTypeProperty); }
            set { SetProperty(CirculateTypeProperty, value); }
        }

        private CirculateInfo()
        { /* Require use of factory methods */ }

        /// <summary>
        /// fetchParam is the CirculateInfo element, or null when the TaskInfo has none, which
        /// keeps the defaults.
        /// </summary>
        protected override void DoFetch(object fetchParam)
        {
            base.DoFetch(fetchParam);
            XElement data = fetchParam as XElement;
            if (data == null)
                return;
            using (BypassPropertyChecks)
            {
                this.CirculateType = (CirculateType)Enum.Parse(typeof(CirculateType), data.Attribute("CirculateType").Value);
            }
        }

        public void SaveToXml(Action<XElement> saveFunc)
        {
            saveFunc(new XElement("CirculateInfo", new XAttribute("CirculateType", this.CirculateType)));
            this.DataPortal_Update();
        }
    }
}
