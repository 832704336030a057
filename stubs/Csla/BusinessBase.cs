// Stand-in for CSLA .NET: editable business objects with managed properties, rules, dirty state and n-level undo.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Csla.Rules;

namespace Csla
{
    [Flags]
    public enum RelationshipTypes
    {
        None = 0,
        Child = 1
    }

    public class PropertyInfo<P> : Core.IPropertyInfo
    {
        public PropertyInfo(string name, RelationshipTypes relationship)
        {
            Name = name;
            RelationshipType = relationship;
            // As in CSLA, an unset string property reads as "".
            DefaultValue = typeof(P) == typeof(string) ? (P)(object)string.Empty : default(P);
        }

        public string Name { get; private set; }
        public RelationshipTypes RelationshipType { get; private set; }
        public P DefaultValue { get; private set; }
    }

    [Serializable]
    public abstract class BusinessBase<T> : Core.BusinessBase where T : BusinessBase<T>
    {
        protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, object>> propertyLambda, RelationshipTypes relationship = RelationshipTypes.None)
        {
            var body = propertyLambda.Body as UnaryExpression;
            var member = (MemberExpression)(body != null ? body.Operand : propertyLambda.Body);
            return new PropertyInfo<P>(member.Member.Name, relationship);
        }

        public virtual T Save()
        {
            return DataPortal.Update((T)this);
        }

        public virtual T Save(bool forceUpdate)
        {
            return Save();
        }
    }
}

namespace Csla.Core
{
    public interface IPropertyInfo
    {
        string Name { get; }
        RelationshipTypes RelationshipType { get; }
    }

    public class ChildChangedEventArgs : EventArgs
    {
        public ChildChangedEventArgs(object childObject, PropertyChangedEventArgs propertyArgs)
        {
            ChildObject = childObject;
            PropertyChangedArgs = propertyArgs;
        }

        public object ChildObject { get; private set; }
        public PropertyChangedEventArgs PropertyChangedArgs { get; private set; }
    }

    /// <summary>
    /// Values live in a per-instance map keyed by PropertyInfo. Properties registered as
    /// RelationshipTypes.Child count toward IsValid/IsDirty, follow the edit levels and raise ChildChanged.
    /// </summary>
    [Serializable]
    public abstract class BusinessBase : INotifyPropertyChanged
    {
        private Dictionary<IPropertyInfo, object> _values = new Dictionary<IPropertyInfo, object>();
        private readonly Stack<Tuple<Dictionary<IPropertyInfo, object>, bool, object>> _editLevels = new Stack<Tuple<Dictionary<IPropertyInfo, object>, bool, object>>();
        private BusinessRules _businessRules;
        private bool _isDirty;
        private int _bypass;

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<ChildChangedEventArgs> ChildChanged;

        /// <summary>
        /// Created on first use, when AddBusinessRules runs once for this instance.
        /// </summary>
        protected BusinessRules BusinessRules
        {
            get
            {
                if (_businessRules == null)
                {
                    _businessRules = new BusinessRules(this);
                    AddBusinessRules();
                }
                return _businessRules;
            }
        }

        protected virtual void AddBusinessRules()
        {
        }

        public virtual bool IsValid
        {
            get { return BusinessRules.HasNoErrors && Children(_values).All(c => c.IsValid); }
        }

        public virtual bool IsDirty
        {
            get { return _isDirty || Children(_values).Any(c => c.IsDirty); }
        }

        protected internal void MarkDirty()
        {
            _isDirty = true;
            RaisePropertyChanged("IsDirty");
        }

        internal void MarkClean()
        {
            _isDirty = false;
            foreach (var child in Children(_values))
            {
                child.MarkClean();
            }
        }

        /// <summary>
        /// While a returned object is not disposed, SetProperty only stores values.
        /// </summary>
        protected IDisposable BypassPropertyChecks
        {
            get { return new BypassObject(this); }
        }

        protected P GetProperty<P>(PropertyInfo<P> propertyInfo)
        {
            object value;
            return _values.TryGetValue(propertyInfo, out value) ? (P)value : propertyInfo.DefaultValue;
        }

        protected void LoadProperty<P>(PropertyInfo<P> propertyInfo, P newValue)
        {
            Store(propertyInfo, newValue);
        }

        protected void SetProperty<P>(PropertyInfo<P> propertyInfo, P newValue)
        {
            if (_bypass > 0)
            {
                Store(propertyInfo, newValue);
                return;
            }
            if (Equals(GetProperty(propertyInfo), newValue))
                return;
            Store(propertyInfo, newValue);
            _isDirty = true;
            BusinessRules.CheckRules(propertyInfo);
            OnPropertyChanged(propertyInfo);
        }

        protected virtual void OnPropertyChanged(IPropertyInfo propertyInfo)
        {
            RaisePropertyChanged(propertyInfo.Name);
        }

        public void BeginEdit()
        {
            _editLevels.Push(Tuple.Create(new Dictionary<IPropertyInfo, object>(_values), _isDirty, BusinessRules.Snapshot()));
            foreach (var child in Children(_values))
            {
                child.BeginEdit();
            }
        }

        public void ApplyEdit()
        {
            if (_editLevels.Count == 0)
                return;
            foreach (var child in Children(_editLevels.Pop().Item1))
            {
                child.ApplyEdit();
            }
        }

        /// <summary>
        /// Restores the values, dirty state and rule results of the matching BeginEdit.
        /// </summary>
        public void CancelEdit()
        {
            if (_editLevels.Count == 0)
                return;
            var level = _editLevels.Pop();
            foreach (var child in Children(_values))
            {
                child.PropertyChanged -= ChildPropertyChanged;
            }
            _values = level.Item1;
            _isDirty = level.Item2;
            BusinessRules.Restore(level.Item3);
            foreach (var child in Children(_values))
            {
                child.PropertyChanged += ChildPropertyChanged;
                child.CancelEdit();
            }
            RaisePropertyChanged(string.Empty);
        }

        public virtual void Delete()
        {
            MarkDirty();
        }

        protected virtual void DataPortal_Update()
        {
            MarkClean();
        }

        protected virtual void Child_Create()
        {
            BusinessRules.CheckRules();
        }

        private void Store(IPropertyInfo propertyInfo, object newValue)
        {
            object oldValue;
            var child = propertyInfo.RelationshipType.HasFlag(RelationshipTypes.Child);
            if (child && _values.TryGetValue(propertyInfo, out oldValue) && oldValue is BusinessBase)
                ((BusinessBase)oldValue).PropertyChanged -= ChildPropertyChanged;
            _values[propertyInfo] = newValue;
            if (child && newValue is BusinessBase)
                ((BusinessBase)newValue).PropertyChanged += ChildPropertyChanged;
        }

        private void ChildPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ChildChanged != null)
                ChildChanged(this, new ChildChangedEventArgs(sender, e));
        }

        private void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        private static IEnumerable<BusinessBase> Children(Dictionary<IPropertyInfo, object> values)
        {
            return values.Where(v => v.Key.RelationshipType.HasFlag(RelationshipTypes.Child)).Select(v => v.Value).OfType<BusinessBase>();
        }

        private class BypassObject : IDisposable
        {
            private readonly BusinessBase _target;

            public BypassObject(BusinessBase target)
            {
                _target = target;
                _target._bypass++;
            }

            public void Dispose()
            {
                _target._bypass--;
            }
        }
    }
}
