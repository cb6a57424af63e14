/*
 * Keeps a grid's columns as a collection of TXColumn items, plus an Order list of the columns that
 * make up the sort order. Changes that reshape the grid are wrapped in the grid's BeginLayout and
 * EndLayout. Changes to sort markers are wrapped in BeginOrderUpdate and EndOrderUpdate. Saving
 * and loading go through a TXColumnsWrapper component, and while that runs the grid's
 * FColumnsState is set to csWriting or csReading and then reset to 0. When an item changes, Update
 * pushes its width and a repaint to the grid. State reports whether the columns were customized,
 * judged by the first column's IsStored flag.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using static Borland.Vcl.Units.CommCtrl;
using static Borland.Vcl.Units.Graphics;
namespace XDBGrids
{
    [TUnitName("XDBGrids")]
    public partial class TXDBGridColumns : TCollection
    {
        /// <summary>
        /// File-mode values that LoadFromFile and SaveToFile pass to TFileStream.
        /// </summary>
        private const ushort fmOpenRead = 0x0000;
        private const ushort fmCreate = 0xFFFF;
        /// <summary>
        /// The grid this collection belongs to; it is also returned as owner and receives every
        /// layout update. Many methods below skip their work when it is null.
        /// </summary>
        internal TXCustomDBGrid FGrid;
        /// <summary>
        /// Columns in sort order, index 0 first; UpdateMarkers reads each item as a TXColumn.
        /// </summary>
        internal TList FOrder;
        /// <summary>
        /// Guards Destroy so that a second call does not free FOrder again or run the base
        /// destructor twice.
        /// </summary>
        internal bool Disposed_;
        public TXDBGridColumns(TXCustomDBGrid Grid, TXColumn.MetaTXColumn ColumnClass) : base(ColumnClass)
        {
            FGrid = Grid;
            FOrder = new TList();
        }
        public override void Destroy()
        {
            if (!Disposed_)
            {
                FOrder.Free();
                FOrder = null;
                base.Destroy();
                Disposed_ = true;
            }
        }
        /// <summary>
        /// Items are created as the column class given to the constructor; the cast yields null if
        /// an item is not a TXColumn.
        /// </summary>
        public TXColumn Add()
        {
            return base.Add() as TXColumn;
        }
        /// <summary>
        /// For a collection source, stretch mode is switched off while the items are copied and
        /// then restored, all inside one layout bracket, so the grid lays out once at EndLayout.
        /// Any other source goes straight to the base Assign.
        /// </summary>
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TCollection)
            {
                FGrid.BeginLayout();
                try
                {
                    var OldStretchMode = FGrid.StretchMode;
                    FGrid.StretchMode = false;
                    base.Assign(Source);
                    FGrid.StretchMode = OldStretchMode;
                }
                finally
                {
                    FGrid.EndLayout();
                }
            }
            else
                base.Assign(Source);
        }
        /// <summary>
        /// The stream is freed in finally, even when loading fails.
        /// </summary>
        public void LoadFromFile([In] string Filename)
        {
            var Stream = new TFileStream(Filename, fmOpenRead);
            try
            {
                LoadFromStream(Stream);
            }
            finally
            {
                Stream.Free();
            }
        }
        /// <summary>
        /// Steps: a scratch collection from the grid goes into the wrapper. The order is cleared,
        /// and the stream is read with FColumnsState set to csReading. The order is cleared again,
        /// then the loaded columns are copied into this collection and the order fields into the
        /// grid. The whole process runs inside one order-update bracket. The scratch collection and
        /// the wrapper are freed separately, because nothing here ties their lifetimes together.
        /// </summary>
        public void LoadFromStream(TStream S)
        {
            var Wrapper = new TXColumnsWrapper(null);
            try
            {
                Wrapper.Columns = FGrid.CreateColumns();
                FGrid.BeginOrderUpdate();
                try
                {
                    Order.Clear();
                    FGrid.FColumnsState = TComponentState.csReading;
                    try
                    {
                        S.ReadComponent(Wrapper);
                    }
                    finally
                    {
                        FGrid.FColumnsState = 0;
                    }
                    Order.Clear();
                    Assign(Wrapper.Columns);
                    FGrid.OrderFields = Wrapper.OrderFields;
                }
                finally
                {
                    FGrid.EndOrderUpdate();
                }
            }
            finally
            {
                Wrapper.Columns.Free();
                Wrapper.Free();
            }
        }
        /// <summary>
        /// Each column restores its own defaults; BeginUpdate and EndUpdate batch the changes so
        /// the collection reports them together.
        /// </summary>
        public void RestoreDefaults()
        {
            BeginUpdate();
            try
            {
                var loopend_0 = this.Count - 1;
                for (var i = 0; i <= loopend_0; i++)
                    this[i].RestoreDefaults();
            }
            finally
            {
                EndUpdate();
            }
        }
        /// <summary>
        /// Rebuilds the columns from the dataset's fields only when the grid, its data source and
        /// its dataset all exist. Otherwise it only clears, which leaves the collection empty, so
        /// State reads csDefault.
        /// </summary>
        public void RebuildColumns()
        {
            if (FGrid != null && FGrid.DataSource != null && FGrid.DataSource.DataSet != null)
            {
                FGrid.BeginLayout();
                try
                {
                    base.Clear();
                    AddFields(this, FGrid.DataSource.DataSet.Fields, 0);
                }
                finally
                {
                    FGrid.EndLayout();
                }
            }
            else
                base.Clear();
        }
        /// <summary>
        /// Sets every column's marker to none inside one order-update bracket; does nothing without
        /// a grid.
        /// </summary>
        public void RemoveMarkers()
        {
            if (FGrid != null)
            {
                FGrid.BeginOrderUpdate();
                try
                {
                    var loopend_0 = this.Count - 1;
                    for (var i = 0; i <= loopend_0; i++)
                        this[i].Title.Marker = TMarker.tmNone;
                }
                finally
                {
                    FGrid.EndOrderUpdate();
                }
            }
        }
        public void SaveToFile([In] string Filename)
        {
            var Stream = new TFileStream(Filename, fmCreate);
            try
            {
                SaveToStream(Stream);
            }
            finally
            {
                Stream.Free();
            }
        }
        /// <summary>
        /// The wrapper points at this live collection, and only the wrapper is freed afterwards.
        /// FColumnsState is set to csWriting during WriteComponent and reset even if writing fails.
        /// </summary>
        public void SaveToStream(TStream S)
        {
            var Wrapper = new TXColumnsWrapper(null);
            try
            {
                Wrapper.Columns = this;
                Wrapper.OrderFields = FGrid.OrderFields;
                FGrid.FColumnsState = TComponentState.csWriting;
                try
                {
                    S.WriteComponent(Wrapper);
                }
                finally
                {
                    FGrid.FColumnsState = 0;
                }
            }
            finally
            {
                Wrapper.Free();
            }
        }
        /// <summary>
        /// Descend starts true unless dgMarkerAscendOnly is set. With dgMarkerAutoSwitch and a
        /// non-empty Order, only the first ordered column keeps a marker, with index 1 for
        /// descending and 0 otherwise. With AutoSwitch and an empty Order, control falls to the
        /// other branch. With dgMarkerAutoToggle, ordered column i gets index 2 + 2i, plus 1 when
        /// it is descending and Descend is true; for example, the second column (i = 1) sorted
        /// descending gets 5. With only dgMarkerAscendOnly, every ordered column is forced to
        /// ascending.
        /// </summary>
        public void UpdateMarkers()
        {
            if (FGrid != null)
            {
                FGrid.BeginOrderUpdate();
                try
                {
                    int loopend_0;
                    var Descend = (FGrid.Options & TXDBGridOptions.dgMarkerAscendOnly) == 0;
                    if ((FGrid.Options & TXDBGridOptions.dgMarkerAutoSwitch) != 0 && Order.Count > 0)
                    {
                        // The marker is read before RemoveMarkers, because RemoveMarkers resets it
                        // to none.
                        var Title = (Order.get_Items(0) as TXColumn).Title;
                        Descend = Title.Marker == TMarker.tmDescend && Descend;
                        RemoveMarkers();
                        Title.MarkerIndex = (sbyte)(Descend ? 1 : 0);
                    }
                    else
                    {
                        if ((FGrid.Options & TXDBGridOptions.dgMarkerAutoToggle) != 0)
                        {
                            loopend_0 = Order.Count - 1;
                            for (var i = 0; i <= loopend_0; i++)
                            {
                                var Title = (Order.get_Items(i) as TXColumn).Title;
                                Title.MarkerIndex = (sbyte)(2 + (2 * i) + (Title.Marker == TMarker.tmDescend && Descend
                                    ? 1 : 0));
                            }
                        }
                        else if ((FGrid.Options & TXDBGridOptions.dgMarkerAscendOnly) != 0)
                        {
                            loopend_0 = Order.Count - 1;
                            for (var i = 0; i <= loopend_0; i++)
                                (Order.get_Items(i) as TXColumn).Title.Marker = TMarker.tmAscend;
                        }
                    }
                }
                finally
                {
                    FGrid.EndOrderUpdate();
                }
            }
        }
        /// <summary>
        /// Skipped with no grid or while the grid is loading. A null item means the whole
        /// collection changed, so the grid relays out. A single item maps its data index to the
        /// grid's raw column, repaints that column and takes over its width.
        /// </summary>
        protected internal override void Update(TCollectionItem Item)
        {
            if (FGrid == null || (TComponentHelper.get_ComponentState(FGrid) & TComponentState.csLoading) != 0)
                return;
            if (Item == null)
                FGrid.LayoutChanged();
            else
            {
                var Raw = FGrid.DataToRawColumn(Item.Index);
                FGrid.InvalidateCol(Raw);
                FGrid.set_ColWidths(Raw, (Item as TXColumn).Width);
            }
        }
        [Browsable(false)]
        public TDBGridColumnsState State
        {
            get
            {
                var Result = GetState();
                return Result;
            }
            set
            {
                SetState(value);
            }
        }
        internal TXColumn GetColumn(int Index)
        {
            var Result = base.get_Items(Index) as TXColumn;
            return Result;
        }
        /// <summary>
        /// Copies Value's settings into the existing item; the item object itself is not replaced.
        /// </summary>
        internal void SetColumn(int Index, TXColumn Value)
        {
            this[Index].Assign(Value);
        }
        /// <summary>
        /// Customized when the first column is stored; an empty collection, or one whose first
        /// column came from InternalAdd, reads as csDefault.
        /// </summary>
        internal TDBGridColumnsState GetState()
        {
            var Result = this.Count > 0 && this[0].IsStored
                ? TDBGridColumnsState.csCustomized : TDBGridColumnsState.csDefault;
            return Result;
        }
        /// <summary>
        /// Setting the state it already has does nothing. csDefault clears the columns, and any
        /// other value rebuilds them from the dataset's fields.
        /// </summary>
        internal void SetState(TDBGridColumnsState NewState)
        {
            if (NewState != State)
            {
                if (NewState == TDBGridColumnsState.csDefault)
                    base.Clear();
                else
                    RebuildColumns();
            }
        }
        internal TList Order
        {
            get
            {
                var Result = FOrder;
                return Result;
            }
        }
        /// <summary>
        /// The grid is reported as the owner of this collection.
        /// </summary>
        protected override MarshalByRefObject GetOwner()
        {
            MarshalByRefObject Result = FGrid;
            return Result;
        }
        [Browsable(false)]
        public TXCustomDBGrid Grid
        {
            get
            {
                var Result = FGrid;
                return Result;
            }
        }
        [IndexerName("Items")]
        [Browsable(false)]
        public TXColumn this[int Index]
        {
            get
            {
                var Result = GetColumn(Index);
                return Result;
            }
            set
            {
                SetColumn(Index, value);
            }
        }
        /// <summary>
        /// Marks the new column as not stored, so if it is the first column, State reports
        /// csDefault.
        /// </summary>
        internal TXColumn InternalAdd()
        {
            var Result = Add();
            Result.IsStored = false;
            return Result;
        }
        /// <summary>
        /// Adds one column per field, named by the field's FullName. ADT and array fields are
        /// followed by columns for their sub-fields, recursively, so nested fields come right after
        /// their parent.
        /// </summary>
        private static void AddFields([In] TXDBGridColumns Self, TFields Fields, int Depth)
        {
            Depth++;
            var loopend_0 = Fields.Count - 1;
            for (var i = 0; i <= loopend_0; i++)
            {
                var Column = Self.Add();
                Column.FieldName = Fields.get_Fields(i).FullName;
                var DataType = Fields.get_Fields(i).DataType;
                if (DataType == TFieldType.ftADT || DataType == TFieldType.ftArray)
                    AddFields(Self, (Fields.get_Fields(i) as TObjectField).Fields, Depth);
            }
        }
        /// <summary>
        /// Metaclass for the columns collection; its parent is the TCollection metaclass, and its
        /// Create takes the same grid and column class as the constructor.
        /// </summary>
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MetaTXDBGridColumns : TCollection.MetaTCollection
        {
            public MetaTXDBGridColumns()
            {
                this.FInstanceTypeHandle = typeof(TXDBGridColumns).TypeHandle;
                this.FClassParent = TCollection.MetaTCollection.Instance;
            }
            public static MetaTXDBGridColumns Instance;
            static MetaTXDBGridColumns()
            {
                Instance = new MetaTXDBGridColumns();
            }
            public virtual object Create(TXCustomDBGrid Grid, TXColumn.MetaTXColumn ColumnClass)
            {
                object Result = new TXDBGridColumns(Grid, ColumnClass);
                return Result;
            }
        }
    }
}
