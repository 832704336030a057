// Stand-in for CSLA .NET: a read-only list of key/value pairs, filled by its DataPortal_Fetch.
using System;
using System.ComponentModel;
using System.Linq;

namespace Csla
{
    /// <summary>
    /// A key/value list that is read-only from construction; InsertItem, and so Add, throws while
    /// IsReadOnly is set, so a fetch must clear it before filling.
    /// </summary>
    [Serializable]
    public abstract class NameValueListBase<K, V> : BindingList<NameValueListBase<K, V>.NameValuePair>
    {
        protected NameValueListBase()
        {
            IsReadOnly = true;
        }

        /// <summary>
        /// While true, Add throws.
        /// </summary>
        public bool IsReadOnly { get; protected set; }

        public NameValuePair GetItemByKey(K key)
        {
            return this.FirstOrDefault(item => Equals(item.Key, key));
        }

        protected override void InsertItem(int index, NameValuePair item)
        {
            if (IsReadOnly)
                throw new NotSupportedException("The list is read only.");
            base.InsertItem(index, item);
        }

        [Serializable]
        public class NameValuePair
        {
            public NameValuePair(K key, V value)
            {
                Key = key;
                Value = value;
            }

            public K Key { get; private set; }
            public V Value { get; private set; }
        }
    }
}
