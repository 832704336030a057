using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using Csla;
using Dalbetix.TaskManager.Models;

namespace Dalbetix.TaskManager
{
	/// <summary>
	/// TaskInfo business object.
	/// </summary>
	[Serializable]
	public class TaskInfo : ModelBase<TaskInfo>
	{
		#region Static Fields

		/// <summary>
		/// The <see cref="Id"/> property's name.
		/// </summary>
		public static readonly PropertyInfo<Guid> IdProperty = RegisterProperty<Guid>(c => c.Id);
		/// <summary>
		/// The <see cref="TaskName"/> property's name.
		/// </summary>
		public static readonly PropertyInfo<string> TaskNameProperty = RegisterProperty<string>(c => c.TaskName);
		/// <summary>
		/// The <see cref="RegisterDT"/> property's name.
		/// </summary>
		public static readonly PropertyInfo<DateTime> RegisterDTProperty = RegisterProperty<DateTime>(c => c.RegisterDT);
		/// <summary>
		/// The <see cref="DescriptionFile"/> property's name.
		/// </summary>
		public static readonly PropertyInfo<string> DescriptionFileProperty = RegisterProperty<string>(c => c.DescriptionFile);
		/// <summary>
		/// The <see cref="PriorityLevel"/> property's name.
		/// </summary>
		public static readonly PropertyInfo<PriorityLevel> PriorityLevelProperty = RegisterProperty<PriorityLevel>(c => c.PriorityLevel);
		/// <summary>
		/// The <see cref="TaskFlag"/> property's name.
		/// </summary>
		public static readonly PropertyInfo<TaskFlag> TaskFlagProperty = RegisterProperty<TaskFlag>(c => c.TaskFlag);
		/// <summary>
		/// The <see cref="DueDT"/> property's name.
		/// </summary>
		public static readonly PropertyInfo<DateTime> DueDTProperty = RegisterProperty<DateTime>(c => c.DueDT);
		/// <summary>
		/// The <see cref="ChildTasks"/> property's name.
		/// </summary>
		public static readonly PropertyInfo<ObservableCollection<TaskInfo>> ChildTasksProperty = RegisterProperty<ObservableCollection<TaskInfo>>(c => c.ChildTasks);
		/// <summary>
		/// The <see cref="EnableCirculate"/> property's name.
		/// </summary>
		public static readonly PropertyInfo<bool> EnableCirculateProperty = RegisterProperty<bool>(c => c.EnableCirculate);
		/// <summary>
		/// The <see cref="CirculateInfo"/> property's name.
		/// </summary>
		public static readonly PropertyInfo<CirculateInfo> CirculateInfoProperty = RegisterProperty<CirculateInfo>(c => c.CirculateInfo, relationship:RelationshipTypes.Child);

		#endregion

		#region Properties

		/// <summary>
		/// Gets the Id.
		/// </summary>
		/// <value>The Id.</value>
		public Guid Id
		{
			get { return GetProperty(IdProperty); }
			set { SetProperty(IdProperty, value); }
		}

		/// <summary>
		/// Gets the Task Name.
		/// </summary>
		/// <value>The Task Name.</value>
		public string TaskName
		{
			get { return this.GetProperty(TaskNameProperty); }
			set { SetProperty(TaskNameProperty, value); }
		}

		/// <summary>
		/// Gets the Register D T.
		/// </summary>
		/// <value>The Register D T.</value>
		public DateTime RegisterDT
		{
			get { return GetProperty(RegisterDTProperty); }
			set { SetProperty(RegisterDTProperty, value); }
		}

		/// <summary>
		/// Gets the Description File.
		/// </summary>
		/// <value>The Description File.</value>
		public string DescriptionFile
		{
			get { return GetProperty(DescriptionFileProperty); }
			set { SetProperty(DescriptionFileProperty, value); }
		}

		/// <summary>
		/// Gets the Priority Level.
		/// </summary>
		/// <value>The Priority Level.</value>
		public PriorityLevel PriorityLevel
		{
			get { return GetProperty(PriorityLevelProperty); }
			set { SetProperty(PriorityLevelProperty, value); }
		}

		/// <summary>
		/// Gets the Task Flag.
		/// </summary>
		/// <value>The Task Flag.</value>
		public TaskFlag TaskFlag
		{
			get { return GetProperty(TaskFlagProperty); }
			set { SetProperty(TaskFlagProperty, value); }
		}

		/// <summary>
		/// Gets the Due D T.
		/// </summary>
		/// <value>The Due D T.</value>
		public DateTime DueDT
		{
			get { return GetProperty(DueDTProperty); }
			set { SetProperty(DueDTProperty, value); }
		}

		/// <summary>
		/// Gets the Child Tasks.
		/// </summary>
		/// <value>The Child Tasks.</value>
		public ObservableCollection<TaskInfo> ChildTasks
		{
			get { return GetProperty(ChildTasksProperty); }
			private set { SetProperty(ChildTasksProperty, value); }
		}

		public TaskInfo Parent { get; private set; }

		/// <summary>
		/// Gets the Enable Circulate.
		/// </summary>
		/// <value>The Enable Circulate.</value>
		public bool EnableCirculate
		{
			get { return GetProperty(EnableCirculateProperty); }
			set { SetProperty(EnableCirculateProperty, value); }
		}
		

		/// <summary>
		/// Gets the Circulate Info.
		/// </summary>
		/// <value>The Circulate Info.</value>
		public CirculateInfo CirculateInfo
		{
			get { return GetProperty(CirculateInfoProperty); }
			private set { SetProperty(CirculateInfoProperty, value); }
		}

		#endregion

		#region Factory Methods

		private TaskInfo()
		{ /* Require use of factory methods */ }

		#endregion

		private XElement GetXml()
		{
			// Builds the element for this task only; the repeat schedule and each subtask then
			// append their own elements, so one call yields the whole subtree.
			var el = new XElement("TaskInfo",
					new XAttribute("Id",this.Id.ToString()),
					new XAttribute("TaskName", this.TaskName),
					new XAttribute("RegisterDT", this.RegisterDT),
					new XAttribute("DescriptionFile",this.DescriptionFile),
					new XAttribute("PriorityLevel",this.PriorityLevel),
					new XAttribute("TaskFlag",this.TaskFlag),
					new XAttribute("EnableCirculate",this.EnableCirculate)
					);

			// The schedule element is added before the child TaskInfo elements, and DoFetch reads
			// it by name and the children by name, so this order is not relied on when loading.
			this.CirculateInfo.SaveToXml(t => el.Add(t));
			foreach (var child in this.ChildTasks)
			{
				child.SaveToXml(t => el.Add(t));
			}
			return el;
		}

		protected override void DoCreate(object createParam)
		{
			base.DoCreate(createParam);
			// Property checks are bypassed so the empty TaskName set here does not fire the name
			// rule while the task is being created.
			using (BypassPropertyChecks)
			{
				this.Id = Guid.NewGuid();
				// A new task starts with an empty name, which the name rule reports as an error
				// until the user enters one.
				this.TaskName = "";
				this.RegisterDT = DateTime.Now;
				// A new task is due one day after it is created, e.g. created at 10:00 on one day,
				// due at 10:00 the next.
				this.DueDT = DateTime.Now.AddDays(1);
				this.DescriptionFile = "";
				this.PriorityLevel = PriorityLevel.Medium;
				this.TaskFlag = TaskFlag.FlagCatalog;
				this.ChildTasks = new ObservableCollection<TaskInfo>();
				this.EnableCirculate = false;
				this.CirculateInfo = CirculateInfo.CreateAsChild();
			}
		}

		protected override void DoFetch(object fetchParam)
		{
			base.DoFetch(fetchParam);

			using (BypassPropertyChecks)
			{
				// fetchParam must be a TaskInfo XElement; a missing attribute, or a value Parse
				// cannot read, throws here.
				XElement data = fetchParam as XElement;
				this.Id = Guid.Parse(data.Attribute("Id").Value);
				this.TaskName = data.Attribute("TaskName").Value;
				this.RegisterDT = DateTime.Parse(data.Attribute("RegisterDT").Value);
				this.DescriptionFile = data.Attribute("DescriptionFile").Value;
				this.PriorityLevel = (PriorityLevel)Enum.Parse(typeof(PriorityLevel), data.Attribute("PriorityLevel").Value);
				this.TaskFlag = (TaskFlag)Enum.Parse(typeof(TaskFlag), data.Attribute("TaskFlag").Value);
				this.EnableCirculate = bool.Parse(data.Attribute("EnableCirculate").Value);

				// FetchAsChild is given null when the CirculateInfo element is absent.
				this.CirculateInfo = CirculateInfo.FetchAsChild(data.Element("CirculateInfo"));

				this.ChildTasks = new ObservableCollection<TaskInfo>();
				// Only direct TaskInfo child elements are read; each one loads its own subtasks in
				// turn.
				foreach (var childElement in data.Elements("TaskInfo"))
				{
					AddSubTask(TaskInfo.FetchAsChild(childElement));
				}
			}
		}

		public void SaveToXml(Action<XElement> saveFunc)
		{
			// Save runs before the XML is built, so the element reflects the object after CSLA's
			// save step.
			this.Save(true);
			saveFunc(this.GetXml());
			this.DataPortal_Update();
		}

		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();
			AddTaskNameRule();
		}

		private void AddTaskNameRule()
		{
			var rule = new Csla.Rules.CommonRules.Lambda(TaskNameProperty,
				t =>
				{
					var item = t.Target as TaskInfo;
					// Rules are checked in order and only the first failing one is reported: empty
					// name, then slash, then a duplicate among siblings.
					if (item.TaskName == "")
						t.AddErrorResult("任务名不能为空");
					else if (item.TaskName.Contains("/"))
						t.AddErrorResult("任务名不能包含分隔符:/");
					else
					{
						// Siblings are the parent's ChildTasks, or the manager's root list for a
						// top-level task. The check uses Parent, which AddSubTask sets (loading
						// too), so a task added straight into ChildTasks is compared against the
						// roots instead.
						if (item.Parent != null)
						{
							foreach (var task in item.Parent.ChildTasks)
							{
								// Compared by reference so the task does not clash with its own
								// name; the comparison is case-sensitive.
								if (task != item && task.TaskName == item.TaskName)
									t.AddErrorResult(item.TaskName + " 同级任务中已经存在!");
							}
						}
						else
						{
							foreach (var task in TaskManager.Instance.TaskRoots)
							{
								if (task != item && task.TaskName == item.TaskName)
									t.AddErrorResult(item.TaskName + " 同级任务中已经存在!");
							}
						}
					}
				});
			BusinessRules.AddRule(rule);
		}

		public void AddSubTask(TaskInfo taskInfo)
		{
			taskInfo.Parent = this;
			ChildTasks.Add(taskInfo);
		}

		public string GetTreePath()
		{
			var p = this;
			// Builds the names of ancestors only, e.g. under A then B it gives "/A/B/". The task's
			// own name is not added.
			string path = "/";
			while (p.Parent != null)
			{
				path = "/" + p.Parent.TaskName + path;
				p = p.Parent;
			}
			return path;
		}
	}
}
