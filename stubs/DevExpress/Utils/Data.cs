// Stand-in for DevExpress.Data (row events) and DevExpress.Data.Linq (EntityInstantFeedbackSource).
using System;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Data
{
    public class RowDeletedEventArgs : EventArgs
    {
        public RowDeletedEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }
    public delegate void RowDeletedEventHandler(object sender, RowDeletedEventArgs e);

    public class RowDeletingEventArgs : CancelEventArgs
    {
        public RowDeletingEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }
    public delegate void RowDeletingEventHandler(object sender, RowDeletingEventArgs e);
}

namespace DevExpress.Data.Linq
{
    public class GetQueryableEventArgs : EventArgs
    {
        public IQueryable QueryableSource { get; set; }
        public string KeyExpression { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>Data source that asks GetQueryable for its rows and lists them.</summary>
    public class EntityInstantFeedbackSource : Component, IListSource
    {
        public EntityInstantFeedbackSource() { }
        public string KeyExpression { get; set; }
        public Type DesignTimeElementType { get; set; }
        public event EventHandler<GetQueryableEventArgs> GetQueryable;
        public bool ContainsListCollection => false;
        public System.Collections.IList GetList()
        {
            var e = new GetQueryableEventArgs { KeyExpression = KeyExpression };
            GetQueryable?.Invoke(this, e);
            var list = new System.Collections.ArrayList();
            if (e.QueryableSource != null) foreach (var o in e.QueryableSource) list.Add(o);
            return list;
        }
    }
}
