using System;
using System.Collections.Generic;
using Quest.Toad.GlobalizedProperties;
using System.ComponentModel;
namespace Quest.Toad.SAP.Util
{
    /// <summary>
    /// DevExpress gridcontrol column info class
    /// </summary>
    public sealed class GDColumnInfo
    {
        /// <summary>
        /// attribute Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// attribute FieldName, match sql column name
        /// </summary>
        public string FieldName { get; set; }
        /// <summary>
        /// attribute Caption, match sql column name
        /// </summary>
        public string Caption { get; set; }
        /// <summary>
        /// attribute Visible, whether display the column
        /// </summary>
        [DefaultValue(true)]
        public bool Visible { get; set; }
        /// <summary>
        /// attribute GDColumnInfo, match the index of the grid control, it must be continuous
        /// </summary>
        public int VisibleIndex { get; set; }
    }

    /// <summary>
    /// GDColumnInfo of collection
    /// </summary>
    [System.ComponentModel.ListBindable(false)]
    public sealed class GDColumnInfoCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// 构造
        /// </summary>
        public GDColumnInfoCollection()
        {

        }

        /// <summary>
        /// collection内添加GDColumnInfo的方法
        /// </summary>
        /// <param name="attribute"></param>
        public void Add(GDColumnInfo columnInfo)
        {
            List.Add(columnInfo);
        }

        /// <summary>
        /// collection内添加GDColumnInfo集合的方法
        /// </summary>
        /// <param name="attributes"></param>
        public void AddRange(GDColumnInfo[] columnInfoes)
        {
            foreach (GDColumnInfo column in columnInfoes)
            {
                this.Add(column);
            }
        }
        /// <summary>
        /// collection内插入GDColumnInfo的方法
        /// </summary>
        /// <param name="index"></param>
        /// <param name="attribute"></param>
        public void Insert(int index, GDColumnInfo columnInfo)
        {
            List.Insert(index, columnInfo);
        }
        /// <summary>
        /// collection内相等GDColumnInfo的方法
        /// </summary>
        /// <param name="attribute"></param>
        public int IndexOf(GDColumnInfo columnInfo)
        {
            int index = List.IndexOf(columnInfo);
            return index;
        }
        /// <summary>
        /// collection内删除GDColumnInfo的方法
        /// </summary>
        /// <param name="attribute"></param>
        public void Remove(GDColumnInfo columnInfo)
        {
            List.Remove(columnInfo);
        }

        #region Event
        /// <summary>
        /// OnClear方法的事件
        /// </summary>
        public event System.EventHandler OnClearEvent;
        /// <summary>
        /// OnRemove方法的事件
        /// </summary>
        public event System.EventHandler OnRemoveEvent;
        /// <summary>
        /// OnInsert方法的事件
        /// </summary>
        public event System.EventHandler OnInsertEvent;

        /// <summary>
        /// OnInsertComplete方法的事件的delegate
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public delegate void CollectionEventHanderDelegate(int index, object value);

        /// <summary>
        /// OnInsertComplete方法的事件
        /// </summary>
        public event CollectionEventHanderDelegate OnInsertCompleteEvent;

        /// <summary>
        /// OnRemoveComplete方法的事件
        /// </summary>
        public event CollectionEventHanderDelegate OnRemoveCompleteEvent;
        #endregion


        /// <summary>
        /// 重载下标属性
        /// </summary>
        public GDColumnInfo this[int index]
        {
            get { return (GDColumnInfo)List[index]; }
            //添加set访问器
            set { List[index] = (GDColumnInfo)value; }
        }

        #region override

        /// <summary>
        /// 本collection的OnClear事件
        /// </summary>
        protected override void OnClear()
        {
            // Handlers fire before the list changes; an exception from a handler stops the change.
            base.OnClear();
            if (OnClearEvent != null)
            {
                OnClearEvent(this, null);
            }
        }

        /// <summary>
        /// 本collection的OnInsert事件
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected override void OnInsert(int index, object value)
        {
            base.OnInsert(index, value);
            if (OnInsertEvent != null)
            {
                OnInsertEvent(this, null);
            }
        }
        /// <summary>
        /// 本collection的OnRemove事件
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected override void OnRemove(int index, object value)
        {
            base.OnRemove(index, value);
            if (OnRemoveEvent != null)
            {
                OnRemoveEvent(this, null);
            }
        }

        /// <summary>
        /// 本collection的OnInsertComplete事件
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected override void OnInsertComplete(int index, object value)
        {
            // Runs after the item is in the list, so handlers see the new state.
            base.OnInsertComplete(index, value);
            if (OnInsertCompleteEvent != null)
            {
                OnInsertCompleteEvent(index, value);
            }
        }

        /// <summary>
        /// 本collection的OnRemoveComplete事件
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            if (OnRemoveCompleteEvent != null)
            {
                OnRemoveCompleteEvent(index, value);
            }
        }

        /// <summary>
        /// 本collection的回写值重载
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Empty so the collection shows no type name where it is displayed as text.
            return String.Empty;
        }
        #endregion
    }
}
