// Stand-in for VCL.NET's DBCtrls unit: TPopupDataList, the drop-down list of a lookup over a dataset.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Borland.Vcl
{
    /// <summary>TPopupDataList: the rows of ListDataSet, shown by ListField, chosen by KeyField.</summary>
    public class TPopupDataList : TCustomListBox
    {
        readonly List<object> FKeys = new List<object>();
        public TPopupDataList(Component AOwner) : base(AOwner) { }
        public TDataSet ListDataSet { get; set; }
        public string KeyField { get; set; } = string.Empty;
        public string ListField { get; set; } = string.Empty;
        protected internal override bool AllowsNoParent() { return true; }
        /// <summary>Lists the dataset's rows (the first of ListField's ';'-separated fields is shown); keeps the bookmark.</summary>
        public void LoadList()
        {
            Items.Clear(); FKeys.Clear();
            var ds = ListDataSet;
            if (ds == null || !ds.Active) return;
            var key = ds.FieldByName(KeyField);
            var list = ds.FieldByName(ListField.Split(';')[0].Trim().Length > 0 ? ListField.Split(';')[0].Trim() : KeyField);
            var bm = ds.Bookmark;
            ds.DisableControls();
            try
            {
                for (ds.First(); !ds.Eof; ds.Next()) { Items.Add(list.DisplayText); FKeys.Add(key.Value); }
            }
            finally { if (!string.IsNullOrEmpty(bm)) ds.Bookmark = bm; ds.EnableControls(); }
        }
        /// <summary>The key of the selected row; setting it selects the row with that key.</summary>
        public object KeyValue
        {
            get { return ItemIndex >= 0 && ItemIndex < FKeys.Count ? FKeys[ItemIndex] : null; }
            set { ItemIndex = FKeys.FindIndex(k => Equals(k, value) || (k != null && value != null && Convert.ToString(k) == Convert.ToString(value))); }
        }
    }
}
