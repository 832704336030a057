/*
 * Each Task is one node in a tree of tasks and keeps its children in an ObservableCollection. When
 * that collection changes, TasksChildChanged links or unlinks the parent, keeps
 * TaskManager.LeafTasks current and refreshes the parent. Business rules connect the properties.
 * Progress and TaskStatus set each other. A change of status pushes the averaged progress up
 * through every ancestor. A valid date change makes the ancestors span their children's dates
 * again through RefleshData. DoCreate and DoFetch each create a fresh Childs collection and attach
 * the change handler before the node is used in a tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csla;
using Dalbetix.Core;
using System.ComponentModel;

namespace Dalbetix.TaskManager
{
    /// <summary>
    /// 任务节点
    /// </summary>
    [Serializable]
    public class Task : ModelBase<Task>
    {
        /// <summary>
        /// 任务节点的唯一标识
        /// </summary>
        public static readonly PropertyInfo<Guid> IdProperty =
                RegisterProperty<Guid>(c => c.Id);

        /// <summary>
        /// 任务开始节点
        /// </summary>
        public static readonly PropertyInfo<DateTime> StartDTProperty =
                RegisterProperty<DateTime>(c => c.StartDT);

        /// <summary>
        /// 任务结束节点
        /// </summary>
        public static readonly PropertyInfo<DateTime> EndDTProperty =
                RegisterProperty<DateTime>(c => c.EndDT);

        /// <summary>
        /// 任务主题
        /// </summary>
        public static readonly PropertyInfo<string> SubjectProperty =
                RegisterProperty<string>(c => c.Subject);

        /// <summary>
        /// 是否为全天事件
        /// </summary>
        public static readonly PropertyInfo<bool> IsAllDayProperty =
                RegisterProperty<bool>(c => c.IsAllDay);

        /// <summary>
        /// 任务描述
        /// </summary>
        public static readonly PropertyInfo<string> DescriptionProperty =
                RegisterProperty<string>(c => c.Description);

        /// <summary>
        /// 子任务（为空表示该任务是一个叶子任务）
        /// </summary>
        public static readonly PropertyInfo<ObservableCollection<Task>> ChildsProperty =
                RegisterProperty<ObservableCollection<Task>>(c => c.Childs);

        /// <summary>
        /// 是否为树状结构中的父
        /// </summary>
        public static readonly PropertyInfo<bool> IsTaskCatagoryProperty =
                RegisterProperty<bool>(c => c.IsTaskCatagory);

        /// <summary>
        /// 完成度
        /// </summary>
        public static readonly PropertyInfo<int> ProgressProperty =
                RegisterProperty<int>(c => c.Progress);

        /// <summary>
        /// 标识号（默认为0）
        /// </summary>
        public static readonly PropertyInfo<int> LabelIdProperty =
                RegisterProperty<int>(c => c.LabelId);


        /// <summary>
        /// 任务状态
        /// </summary>
        public static readonly PropertyInfo<TaskStatus> TaskStatusProperty =
                RegisterProperty<TaskStatus>(c => c.TaskStatus);

        /// <summary>
        /// 父节点
        /// </summary>
        public static readonly PropertyInfo<Task> ParentTaskProperty =
                RegisterProperty<Task>(c => c.ParentTask);

        /// <summary>
        /// 重复事件信息
        /// </summary>
        public static readonly PropertyInfo<string> RecurrenceInfoProperty =
                RegisterProperty<string>(c => c.RecurrenceInfo);

        /// <summary>
        /// Registered like the other properties, with no rule attached; DoCreate sets it to 1.
        /// </summary>
        public static readonly PropertyInfo<int> AppTypeProperty =
                RegisterProperty<int>(c => c.AppType);


        /// <summary>
        /// 任务节点唯一标识（务必注意该属性的数据类型，这个类型会影响到Csla的几乎全部功能）
        /// </summary>
        public Guid Id
        {
            get { return GetProperty(IdProperty); }
            set { SetProperty(IdProperty, value); }
        }

        /// <summary>
        /// 开始时间节点
        /// </summary>
        public DateTime StartDT
        {
            get { return GetProperty(StartDTProperty); }
            set { SetProperty(StartDTProperty, value); }
        }

        /// <summary>
        /// 结束时间节点
        /// </summary>
        public DateTime EndDT
        {
            get { return GetProperty(EndDTProperty); }
            set { SetProperty(EndDTProperty, value); }
        }

        /// <summary>
        /// 事件主题
        /// </summary>
        public string Subject
        {
            get { return GetProperty(SubjectProperty); }
            set { SetProperty(SubjectProperty, value); }
        }

        /// <summary>
        /// 全天事件？
        /// </summary>
        public bool IsAllDay
        {
            get { return GetProperty(IsAllDayProperty); }
            set { SetProperty(IsAllDayProperty, value); }
        }

        /// <summary>
        /// 事件描述
        /// </summary>
        public string Description
        {
            get { return GetProperty(DescriptionProperty); }
            set { SetProperty(DescriptionProperty, value); }
        }


        /// <summary>
        /// 子节点
        /// </summary>
        public ObservableCollection<Task> Childs
        {
            // Only the collection that DoCreate or DoFetch creates is subscribed to
            // TasksChildChanged. A collection assigned later through this setter is not watched
            // unless it is subscribed as well.
            get { return GetProperty(ChildsProperty); }
            set { SetProperty(ChildsProperty, value); }
        }

        /// <summary>
        /// 任务节点：true ：非任务节点：false
        /// </summary>
        public bool IsTaskCatagory
        {
            get { return GetProperty(IsTaskCatagoryProperty); }
            // LoadProperty stores the value without running rules, so only TasksChildChanged and
            // DoCreate maintain this flag, based on whether Childs is empty.
            private set { LoadProperty(IsTaskCatagoryProperty, value); }
        }



        /// <summary>
        /// 完成情况
        /// </summary>
        public int Progress
        {
            get { return GetProperty(ProgressProperty); }
            set { SetProperty(ProgressProperty, value); }
        }

        /// <summary>
        /// 类型标识ID
        /// </summary>
        public int LabelId
        {
            get { return GetProperty(LabelIdProperty); }
            set { SetProperty(LabelIdProperty, value); }
        }

        /// <summary>
        /// 事件类型
        /// </summary>
        public TaskStatus TaskStatus
        {
            get { return GetProperty(TaskStatusProperty); }
            set { SetProperty(TaskStatusProperty, value); }
        }

        /// <summary>
        /// 父亲节点
        /// </summary>
        public Task ParentTask
        {
            // Set by the parent's TasksChildChanged when a child is added, and cleared when the
            // child is removed. Delete, RefleshData and the status rule all walk upward through
            // it, so a null value marks a root node.
            get { return GetProperty(ParentTaskProperty); }
            set { SetProperty(ParentTaskProperty, value); }
        }

        /// <summary>
        /// 事件重复信息
        /// </summary>
        public string RecurrenceInfo
        {
            get { return GetProperty(RecurrenceInfoProperty); }
            set { SetProperty(RecurrenceInfoProperty, value); }
        }

        /// <summary>
        /// 不同的应用类型
        /// </summary>
        public int AppType
        {
            get { return GetProperty(AppTypeProperty); }
            set { SetProperty(AppTypeProperty, value); }
        }


        /// <summary>
        /// Code outside the class cannot construct a Task directly. DoCreate and DoFetch prepare
        /// the state that a usable node needs.
        /// </summary>
        private Task() { }


        /// <summary>
        /// 执行创建操作
        /// </summary>
        /// <param name="createParam"></param>
        protected override void DoCreate(object createParam)
        {
            base.DoCreate(createParam);
            // Inside BypassPropertyChecks the setters store values without running business rules.
            // So these defaults do not trigger the date, subject or status rules while the node is
            // built.
            using (BypassPropertyChecks)
            {
                // A fresh Guid per created node, which gives each node its own identity.
                Id = Guid.NewGuid();
                // Every created node starts as a leaf with an empty collection. The handler
                // attached below makes later adds and removes flow through TasksChildChanged.
                Childs = new ObservableCollection<Task>();
                Subject = "新增任务 ";
                IsTaskCatagory = false;
                //默认日期的定义
                StartDT = DateTime.Now;
                // The default span is one day from creation time, so the end is never before the
                // start.
                EndDT = DateTime.Now.AddDays(1);

                Description = @"无备注";

                #region 任务重复信息添加
                // A scheduler RecurrenceInfo object is built and configured here only to produce
                // its XML form. Just that serialized string is kept on the task.
                DevExpress.XtraScheduler.RecurrenceInfo info = new DevExpress.XtraScheduler.RecurrenceInfo(System.DateTime.Now, 100);
                info.Type = DevExpress.XtraScheduler.RecurrenceType.Daily;
                info.Periodicity = 3;
                info.DayNumber = 2;
                info.Range = DevExpress.XtraScheduler.RecurrenceRange.NoEndDate;
                info.End = new DateTime(2020, 3, 3);
                RecurrenceInfo = info.ToXml();
                #endregion

                AppType = 1;
                //为任务集合设置添加任务后的触发事件
                Childs.CollectionChanged += TasksChildChanged;
            }
        }

       
        /// <summary>
        /// 执行查询操作
        /// </summary>
        /// <param name="fetchParam"></param>
        protected override void DoFetch(object fetchParam)
        {
            // Fetched tasks get a fresh empty Childs collection, followed as in DoCreate.
            base.DoFetch(fetchParam);
            // A fetched node gets the same empty, subscribed Childs collection that DoCreate sets
            // up. Without it, adding children would throw or would never update parents.
            using (BypassPropertyChecks)
            {
                Childs = new ObservableCollection<Task>();
                Childs.CollectionChanged += TasksChildChanged;
            }
        }
        /// <summary>
        /// Delete的时候看是不是在ParentTask被删除
        /// </summary>
        public override void Delete()
        {
            // A root has no parent collection to leave, so deleting it only writes an error to the
            // log and changes nothing.
            if (ParentTask == null)
            {
                DalbetixServiceManager.LogServ.Error("该任务节点是根节点不能被删除");
                return;
            }
            // Removing the node from its parent's Childs raises the parent's Remove notification.
            // That handler recomputes progress, updates LeafTasks and clears this node's
            // ParentTask.
            ParentTask.Childs.Remove(this);
        }

        #region 业务规则

        /// <summary>
        /// 添加业务规则
        /// </summary>
        protected override void AddBusinessRules()
        {
            // Each rule below is a lambda tied to one property, so it runs when that property is
            // checked or changed.
            base.AddBusinessRules();

            //添加开始时间（不能大于结束时间）
            AddStartDTRule();
            // Both date properties get the same ordering check, so whichever of the two is edited,
            // an end before the start is reported on that property.
            AddEndDTRule();

            //添加主题（不能为空）
            AddSubjectRule();

            AddIsAllDayRule();

            AddStatusRule();

            AddProgressRule();
        }

        //当任务的进度被改变的时候
        #region 添加进度改变影响规则

        private void AddProgressRule()
        {
            // Progress and status drive each other: 100 gives Finished, any other value gives
            // InProgress. The status rule then keeps a partial value such as 40.
            CommonRules.Lambda lambda = new CommonRules.Lambda(ProgressProperty, (t) =>
            {
                Task task = t.Target as Task;
                // Only an exact value of 100 counts as finished. For example, 99 or 0 gives
                // InProgress.
                if (task.Progress == 100)
                {
                    task.TaskStatus = Dalbetix.TaskManager.TaskStatus.Finished;
                }
                else
                {
                    task.TaskStatus = Dalbetix.TaskManager.TaskStatus.InProgress;
                }
            });
            BusinessRules.AddRule(lambda);
        }

        #endregion

        //任务状态改变
        #region 添加状态改变影响规则

        private void AddStatusRule()
        {
            // This rule is run for a child after it is linked to or unlinked from a parent, and
            // for the parent itself after its children change.
            CommonRules.Lambda lambda = new CommonRules.Lambda(TaskStatusProperty, (t) =>
              {
                  //当子节点完成或者是被放弃的时候设置进度为100%
                  Task task = t.Target as Task;
                  // Mapping: Finished or Abandon gives 100, InProgress keeps a partial progress (a
                  // finished one goes back to 0), any other status gives 50.
                  if (task.TaskStatus == Dalbetix.TaskManager.TaskStatus.Finished || task.TaskStatus == Dalbetix.TaskManager.TaskStatus.Abandon)
                  {
                      task.Progress = 100;
                  }
                  else if (task.TaskStatus == Dalbetix.TaskManager.TaskStatus.InProgress)
                  {
                      // Moving a finished task back to InProgress resets its progress from 100 to
                      // 0, so the progress rule does not set Finished again.
                      if (task.Progress == 100)
                          task.Progress = 0;
                  }
                  else
                  {
                      task.Progress = 50;
                  }
                  #region //最底部的叶子节点状态变化会影响所有的祖先节点状态
                  // The rule then walks from the direct parent to the root. For example, children
                  // at 100 and 40 give the parent 140 / 2 = 70, so the parent becomes InProgress.
                  // Integer division means children at 100, 100 and 0 give 66.
                  Task parent = task.ParentTask;
                  while (parent != null)
                  {
                      // Parent progress is the children's sum divided once, so 3 children at 100
                      // give 100. A parent with no children stays 0.
                      parent.Progress = 0;
                      int sum = 0;
                      foreach (Task child in parent.Childs)
                      {
                          sum += child.Progress;
                      }
                      // The assignment triggers the parent's progress rule, which also sets the
                      // parent's status.
                      if (parent.Childs.Count != 0)
                          parent.Progress = sum / parent.Childs.Count;
                      // The loop ends at a node whose ParentTask is null, so every ancestor up to
                      // the root is recomputed.
                      parent = parent.ParentTask;
                  }
                  #endregion
              });
            BusinessRules.AddRule(lambda);
        }

        #endregion

        //添加开始时间改变影响规则
        #region 添加开始时间改变影响规则

        /// <summary>
        /// 添加开始时间改变影响规则
        /// </summary>
        private void AddStartDTRule()
        {
            CommonRules.Lambda lambda = new CommonRules.Lambda(StartDTProperty, (t) =>
            {
                Task task = t.Target as Task;
                // A negative tick difference means the end is earlier than the start. Equal times
                // are allowed, which lets all-day tasks have EndDT equal to StartDT.
                if ((task.EndDT - task.StartDT).Ticks < 0)
                {
                    t.AddErrorResult(StartDTProperty, "开始时间不能晚于结束时间");
                }
                else
                {
                    if (task.ParentTask != null)
                    {
                        // Only a valid change is passed up. The parent re-spans its dates over all
                        // its children and then passes the update further up.
                        task.ParentTask.RefleshData();
                    }
                }
            });
            BusinessRules.AddRule(lambda);
        }

        #endregion

        //添加结束时间改变影响规则
        #region 添加结束时间改变影响规则

        /// <summary>
        /// 添加结束时间改变影响规则
        /// </summary>
        private void AddEndDTRule()
        {
            CommonRules.Lambda lambda = new CommonRules.Lambda(EndDTProperty, (t) =>
            {
                Task task = t.Target as Task;
                // This repeats the start-date check so that an edit to EndDT alone is also
                // rejected when it falls before StartDT.
                if ((task.EndDT - task.StartDT).Ticks < 0)
                {
                    t.AddErrorResult(EndDTProperty, "开始时间不能晚于结束时间");
                }
                else
                {
                    if (task.ParentTask != null)
                    {
                        task.ParentTask.RefleshData();
                    }
                }
            });
            BusinessRules.AddRule(lambda);
        }
        #endregion

        //添加Subject不能为空
        #region 添加Subject不能为空

        /// <summary>
        /// 主题不能为空
        /// </summary>
        private void AddSubjectRule()
        {
            CommonRules.Lambda lambda = new CommonRules.Lambda(SubjectProperty, (t) =>
            {
                Task task = t.Target as Task;
                // A subject that is null, empty or only whitespace is rejected. The error carries
                // no property name, so it belongs to the rule's own property, Subject.
                if (string.IsNullOrWhiteSpace(task.Subject))
                    t.AddErrorResult("请填写一个主题");
            });
            BusinessRules.AddRule(lambda);
        }
        #endregion

        //添加全天事件规则：结束时间与开始时间一致
        #region 添加全天事件

        /// <summary>
        /// 添加全天事件
        /// </summary>
        private void AddIsAllDayRule()
        {
            CommonRules.Lambda lambda = new CommonRules.Lambda(IsAllDayProperty, (t) =>
              {
                  Task task = t.Target as Task;
                  // Turning the flag on collapses the task to a single instant by moving EndDT
                  // onto StartDT. Turning it off leaves both dates unchanged.
                  if (task.IsAllDay)
                  {
                      task.EndDT = task.StartDT;
                      t.AddInformationResult(IsAllDayProperty, "默认以开始时间为标准的一天");
                  }
              });
            BusinessRules.AddRule(lambda);
        }

        #endregion

        #endregion

        //当任务树有子节点进行添加的时候成立（主要是被子节点调用）
        #region 当任务树有子节点进行添加的时候成立（主要是被子节点调用）

        /// <summary>
        /// 刷新数据
        /// </summary>
        public void RefleshData()
        {
            //如果没有叶子节点（相当于删除节点把自己这层节点直接删掉了）
            if (Childs.Count == 0)
            {
                // An empty node has no dates to take over, so it only passes the refresh up to its
                // parent.
                if (ParentTask != null)
                {
                    ParentTask.RefleshData();
                }
                return;
            }
            //这里本身不改变进度，进度的改变只在【任务状态改变】和【进度改变】会进行改变
            
            StartDT = Childs[0].StartDT;
            // Seed from the first child, then widen to the earliest start and latest end among all
            // children. The start rule ran against the old end, so it is checked again.
            EndDT = Childs[0].EndDT;
            // Copying both values from the first child gives a starting span. For example,
            // children with starts on days 3 and 1 and ends on days 5 and 9 give day 3 to day 5
            // from the first child, and the loop then widens that to day 1 to day 9.
            BusinessRules.CheckRules(StartDTProperty);
            foreach (Task child in Childs)
            {
                // A child that starts earlier than the current StartDT pulls the parent's start
                // back.
                if ((child.StartDT - StartDT).Ticks < 0)
                {
                    StartDT = child.StartDT;
                    OnPropertyChanged(StartDTProperty);
                }
                // A child that ends later than the current EndDT pushes the parent's end forward.
                if ((EndDT - child.EndDT).Ticks < 0)
                {
                    EndDT = child.EndDT;
                    OnPropertyChanged(EndDTProperty);
                }
            }
            // Refreshing continues upward, so every ancestor ends up spanning the whole subtree.
            if (ParentTask != null)
            {
                ParentTask.RefleshData();
            }
        }

        #endregion

        #region 任务的子节点发生改变的时候

        /// <summary>
        /// 任务的子节点发生改变的时候执行的函数
        /// 参数中的sender是进行操作的对象
        /// 参数中的e是具体操作对象
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TasksChildChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            //如果还有叶子节点
            if (Childs.Count != 0)
            {
                // The node counts as a category while it has at least one child and as a leaf once
                // Childs is empty.
                IsTaskCatagory = true;
            }
            else
            {
                IsTaskCatagory = false;
            }
            //具体看操作动作
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                // All LeafTasks bookkeeping for an add needs the shared manager. Before
                // InitService has run, an add changes only the category flag.
                if (TaskManagerService.TaskManager != null)
                {
                    // A node that gains children is no longer a leaf, so it leaves LeafTasks
                    // before its new children are added to it.
                    if (TaskManagerService.TaskManager.LeafTasks.IndexOf(this) != -1)
                    {
                        TaskManagerService.TaskManager.LeafTasks.Remove(this);
                    }
                    //给新的子节点Task设置父节点
                    foreach (Task task in e.NewItems)
                    {
                        // Each new child is added to LeafTasks and linked to this node. Checking
                        // the child's status rule then averages this node's progress and its
                        // ancestors' progress with the child included.
                        TaskManagerService.TaskManager.LeafTasks.Add(task);
                        task.ParentTask = this;
                        task.BusinessRules.CheckRules(TaskStatusProperty);
                    }
                    // Once all the new children are linked, the dates of this node and of every
                    // ancestor are re-spanned.
                    RefleshData();
                }
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                foreach (Task task in e.OldItems)
                {
                    // The link is still set here, so the status rule recomputes this parent's
                    // progress from the children left; then the removed task is let go.
                    task.BusinessRules.CheckRules(TaskStatusProperty);
                    if (TaskManagerService.TaskManager != null)
                        TaskManagerService.TaskManager.LeafTasks.Remove(task);
                    // The child is unlinked only after its status rule has run against this
                    // parent, so the removed task no longer refers upward afterwards.
                    task.ParentTask = null;
                }
                // A parent whose last child was removed goes back into LeafTasks.
                if (Childs.Count == 0 && TaskManagerService.TaskManager != null)
                {
                    TaskManagerService.TaskManager.LeafTasks.Add(this);
                }
                // The remaining children set the span again. If none are left, the refresh passes
                // straight up to the parent.
                RefleshData();
            }
            //检查设置父节点会不会影响自己的任务状态
            BusinessRules.CheckRules(TaskStatusProperty);
            // Raises a change notification for Childs, because Add and Remove on the collection do
            // not run Childs' setter.
            OnPropertyChanged(ChildsProperty);
        }
        #endregion
    }
}
