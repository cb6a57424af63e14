// Stand-in for the Delphi IDE's data-aware property editors (DBReg unit): TFieldNameProperty lists the field names of a dataset.
using System;
using Borland.Vcl;

namespace Borland.Vcl.Design
{
    /// <summary>TFieldNameProperty: a field name chosen from the fields of GetDataSet (opened for the while if closed).</summary>
    public class TFieldNameProperty : TStringProperty
    {
        public TFieldNameProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
        public override TPropertyAttributes GetAttributes() { return TPropertyAttributes.paValueList | TPropertyAttributes.paSortList | TPropertyAttributes.paMultiSelect; }
        public virtual string GetDataSourcePropName() { return "DataSource"; }
        /// <summary>The component's DataSet property, else the DataSet of its data source property.</summary>
        public virtual TDataSet GetDataSet()
        {
            object c = GetComponent(0);
            if (TPublished.Find(c.GetType(), "DataSet")?.GetValue(c) is TDataSet ds) return ds;
            return (TPublished.Find(c.GetType(), GetDataSourcePropName())?.GetValue(c) as TDataSource)?.DataSet;
        }
        public override void GetValues(TGetStrProc Proc)
        {
            var ds = GetDataSet();
            if (ds == null) return;
            if (ds.Active) { for (int i = 0; i < ds.FieldCount; i++) Proc(ds.Fields.get_Fields(i).FieldName); return; }
            ds.DisableControls();
            try
            {
                ds.Open();
                try { for (int i = 0; i < ds.FieldCount; i++) Proc(ds.Fields.get_Fields(i).FieldName); }
                finally { ds.Close(); }
            }
            finally { ds.EnableControls(); }
        }
    }
}
