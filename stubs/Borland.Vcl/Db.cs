// Stand-in for VCL.NET's DB layer: the Db unit (TDataSet with Delphi's record buffer window, TField and its classes, TFieldDefs, TDataSource, TDataLink), DBCtrls' alignment helper and the memory dataset TClientDataSet over a System.Data.DataTable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
    public enum TFieldType { ftUnknown, ftString, ftSmallint, ftInteger, ftWord, ftBoolean, ftFloat, ftCurrency, ftBCD, ftDate, ftTime, ftDateTime, ftBytes, ftVarBytes, ftAutoInc, ftBlob, ftMemo, ftGraphic, ftFmtMemo, ftParadoxOle, ftDBaseOle, ftTypedBinary, ftCursor, ftFixedChar, ftWideString, ftLargeint, ftADT, ftArray, ftReference, ftDataSet, ftOraBlob, ftOraClob, ftVariant, ftInterface, ftIDispatch, ftGuid, ftTimeStamp, ftFMTBcd }
    public enum TFieldKind { fkData, fkCalculated, fkLookup, fkInternalCalc, fkAggregate }
    public enum TDataSetState { dsInactive, dsBrowse, dsEdit, dsInsert, dsSetKey, dsCalcFields, dsFilter, dsNewValue, dsOldValue, dsCurValue, dsBlockRead, dsInternalCalc, dsOpening }
    public enum TDataEvent { deFieldChange, deRecordChange, deDataSetChange, deDataSetScroll, deLayoutChange, deUpdateRecord, deUpdateState, deCheckBrowseMode, dePropertyChange, deFieldListChange, deFocusControl, deParentScroll, deConnectChange, deReconcileError, deDisabledStateChange }
    public enum TBlobStreamMode { bmRead, bmWrite, bmReadWrite }
    [Flags] public enum TResyncMode { rmExact = 1, rmCenter = 2 }
    internal enum TGetMode { gmCurrent, gmNext, gmPrior }
    internal enum TGetResult { grOK, grBOF, grEOF, grError }
    internal enum TBookmarkFlag { bfCurrent, bfBOF, bfEOF, bfInserted }

    public delegate void TFieldGetTextEvent(TField Sender, ref string Text, bool DisplayText);
    public delegate void TFieldSetTextEvent(TField Sender, string Text);
    public delegate void TFieldNotifyEvent(TField Sender);

    public class EDatabaseError : Exception { public EDatabaseError(string Msg) : base(Msg) { } }

    /// <summary>A record buffer: the values of the data fields by slot, the bookmark flag and the bookmark (the row id as text).</summary>
    internal sealed class TRecordBuffer
    {
        public object[] Values;
        public TBookmarkFlag Flag;
        public string Bookmark;
        public TRecordBuffer(int Slots) { Values = new object[Slots]; }
    }

    /// <summary>
    /// TDataSet: Delphi's record-buffer model. FBuffers holds FBufferCount records (plus one spare) around the cursor,
    /// FRecordCount of them filled, FActiveRecord the one the fields read. Descendants supply the records (GetRecord and the Internal* methods).
    /// </summary>
    public class TDataSet : TComponent
    {
        internal readonly List<TDataSource> FDataSources = new List<TDataSource>();
        internal TRecordBuffer[] FBuffers = new TRecordBuffer[0];
        internal int FBufferCount, FRecordCount, FActiveRecord, FCurrentRecord = -1, FSlotCount, FDisableCount;
        internal bool FBOF = true, FEOF = true, FModified, FDefaultFields, FStreamedActive;
        internal TDataSetState FState, FDisableState;
        internal TDataEvent FEnableEvent;
        readonly TFields FFields;
        readonly TFieldList FFieldList = new TFieldList();
        internal bool FFieldListValid;
        TFieldDefs FFieldDefs;

        public TDataSet(Component AOwner) : base(AOwner) { FFields = new TFields(this); }

        // ---- state
        public TDataSetState State => FState;
        public bool Active { get { return FState != TDataSetState.dsInactive; } set { SetActive(value); } }
        public bool Modified => FModified;
        public bool Bof => FBOF;
        public bool Eof => FEOF;
        public bool DefaultFields => FDefaultFields;
        /// <summary>
        /// Fixed at false in this stub, whereas Delphi's TDataSet reads a flag here that a
        /// descendant can set through the protected SetUniDirectional.
        /// </summary>
        public bool IsUniDirectional => false;
        public bool CanModify => GetCanModify();
        public int RecordCount => GetRecordCount();
        public int RecNo { get { return GetRecNo(); } set { SetRecNo(value); } }
        public virtual bool IsSequenced() { return true; }
        public bool IsEmpty() { return FActiveRecord >= FRecordCount; }
        public void Open() { Active = true; }
        public void Close() { Active = false; }
        protected internal virtual bool GetCanModify() { return true; }
        protected internal virtual int GetRecordCount() { return -1; }
        protected internal virtual int GetRecNo() { return -1; }
        protected internal virtual void SetRecNo(int Value) { }

        // ---- fields
        public TFields Fields => FFields;
        public int FieldCount => FFields.Count;
        public TFieldDefs FieldDefs => FFieldDefs ?? (FFieldDefs = new TFieldDefs(this));
        /// <summary>All fields, the object fields' children after their parent, by FullName.</summary>
        public TFieldList FieldList
        {
            get
            {
                if (!FFieldListValid) { FFieldList.FList.Clear(); AddToList(FFields); FFieldListValid = true; }
                return FFieldList;
            }
        }
        void AddToList(TFields Fields) { foreach (TField f in Fields.FList) { FFieldList.FList.Add(f); if (f is TObjectField o) AddToList(o.Fields); } }
        internal void FieldListChanged() { FFieldListValid = false; }
        public TField FindField(string FieldName) { return FFields.FindField(FieldName) ?? FieldList.Find(FieldName); }
        public TField FieldByName(string FieldName)
        {
            var f = FindField(FieldName);
            if (f == null) Db.DatabaseError(SysUtils.Format(DBConsts.SFieldNotFound, FieldName), this);
            return f;
        }
        internal void CreateFields() { foreach (TFieldDef d in FieldDefs) d.CreateField(this); }
        internal void DestroyFields() { FFields.Clear(); }
        /// <summary>BindFields: gives each data field its slot in the record buffers.</summary>
        internal virtual void BindFields()
        {
            FSlotCount = 0;
            foreach (TField f in FieldList.FList) f.FSlot = f is TObjectField || f.FieldKind != TFieldKind.fkData ? -1 : FSlotCount++;
        }

        // ---- opening and closing
        void SetActive(bool Value)
        {
            if ((ComponentState & (TComponentState.csReading | TComponentState.csLoading)) != 0) { FStreamedActive = Value; return; }
            if (Active == Value) return;
            if (Value)
            {
                bool complete = false;
                try
                {
                    FDefaultFields = FieldCount == 0;
                    InternalOpen();
                    complete = true;
                    UpdateBufferCount();
                    FBOF = true;
                }
                finally
                {
                    if (complete) SetState(TDataSetState.dsBrowse); else { CloseCursor(); if (FDefaultFields) DestroyFields(); }
                }
            }
            else
            {
                SetState(TDataSetState.dsInactive);
                CloseCursor();
            }
        }
        void CloseCursor() { ClearBuffers(); SetBufferCount(0); if (IsCursorOpen()) InternalClose(); }
        protected internal override void Loaded() { base.Loaded(); if (FStreamedActive) { FStreamedActive = false; Active = true; } }
        internal void SetState(TDataSetState Value)
        {
            if (FState == Value) return;
            FState = Value;
            FModified = false;
            DataEvent(TDataEvent.deUpdateState, 0);
        }
        internal void CheckActive() { if (FState == TDataSetState.dsInactive) Db.DatabaseError(DBConsts.SDataSetClosed, this); }
        internal void CheckInactive() { if (Active) Db.DatabaseError(DBConsts.SDataSetOpen, this); }
        void CheckCanModify() { if (!CanModify) Db.DatabaseError(DBConsts.SDataSetReadOnly, this); }

        // ---- what a descendant supplies
        internal virtual bool IsCursorOpen() { return false; }
        /// <summary>
        /// These base bodies do nothing: IsCursorOpen gives false and GetRecord gives grError. In
        /// Delphi, TDataSet declares InternalOpen, InternalClose, InternalFirst, InternalLast,
        /// IsCursorOpen and GetRecord abstract, so a descendant that leaves one of them out raises
        /// EAbstractError there instead of quietly doing nothing.
        /// </summary>
        internal virtual void InternalOpen() { }
        internal virtual void InternalClose() { }
        internal virtual void InternalFirst() { }
        internal virtual void InternalLast() { }
        internal virtual TGetResult GetRecord(TRecordBuffer Buffer, TGetMode GetMode, bool DoCheck) { return TGetResult.grError; }
        internal virtual void InternalGotoBookmarkStr(string Bookmark) { }
        internal virtual bool BookmarkStrValid(string Bookmark) { return false; }
        /// <summary>
        /// Without an override, bookmark texts compare ordinally here, so "10" sorts before "9"
        /// because '1' comes before '9'. Delphi's base TDataSet.CompareBookmarks instead returns 0
        /// for any pair and leaves ordering to descendants.
        /// </summary>
        internal virtual int CompareBookmarkStr(string Bookmark1, string Bookmark2) { return string.CompareOrdinal(Bookmark1, Bookmark2); }
        internal virtual void InternalEdit() { }
        internal virtual void InternalInsert() { }
        internal virtual void InternalPost() { }
        internal virtual void InternalCancel() { }
        internal virtual void InternalDelete() { }
        internal virtual object LookupValue(string KeyFields, object KeyValue, string ResultField) { return null; }
        /// <summary>Positions the cursor on a bookmark (TBookmark: an ANSI string in unmanaged memory).</summary>
        protected internal virtual void InternalGotoBookmark(IntPtr Bookmark) { InternalGotoBookmarkStr(Marshal.PtrToStringAnsi(Bookmark)); }
        void InternalSetToRecord(TRecordBuffer Buffer) { InternalGotoBookmarkStr(Buffer.Bookmark); }

        // ---- the buffer window
        internal TRecordBuffer ActiveBuffer => FBuffers[FActiveRecord];
        /// <summary>The buffer that the fields read: the active record, none when the dataset is closed or empty.</summary>
        internal TRecordBuffer GetActiveRecBuf()
        {
            if (FState == TDataSetState.dsInactive || FState == TDataSetState.dsOpening || IsEmpty() || FActiveRecord < 0) return null;
            return FBuffers[FActiveRecord];
        }
        internal void UpdateBufferCount()
        {
            if (!IsCursorOpen()) return;
            int max = 1;
            foreach (var ds in FDataSources) foreach (var l in ds.FDataLinks) if (l.FBufferCount > max) max = l.FBufferCount;
            SetBufferCount(max);
        }
        IEnumerable<TDataLink> ActiveLinks()
        {
            var r = new List<TDataLink>();
            foreach (var ds in FDataSources) foreach (var l in ds.FDataLinks) if (l.FActive) r.Add(l);
            return r;
        }
        void AdjustFirstRecord(int Delta) { if (Delta != 0) foreach (var l in ActiveLinks()) l.FFirstRecord += Delta; }
        internal void SetBufferCount(int Value)
        {
            if (FBufferCount == Value) return;
            if (FBufferCount > Value && FRecordCount > 0)
            {
                // keep the records of the active links' windows, drop those before the first of them
                int delta = FActiveRecord;
                foreach (var l in ActiveLinks()) if (l.FFirstRecord < delta) delta = l.FFirstRecord;
                if (FActiveRecord - delta >= Value) delta = FActiveRecord - Value + 1;
                if (delta < 0) delta = 0;
                if (delta > 0) { var rot = new TRecordBuffer[FBuffers.Length]; for (int i = 0; i < rot.Length; i++) rot[i] = FBuffers[(i + delta) % rot.Length]; FBuffers = rot; }
                FActiveRecord -= delta;
                if (FCurrentRecord != -1) FCurrentRecord -= delta;
                FRecordCount = Math.Max(0, Math.Min(FRecordCount - delta, Value));
                AdjustFirstRecord(-delta);
            }
            var old = FBuffers;
            FBuffers = new TRecordBuffer[Value + 1];
            for (int i = 0; i <= Value; i++) FBuffers[i] = i < old.Length && old[i] != null && old[i].Values.Length == FSlotCount ? old[i] : new TRecordBuffer(FSlotCount);
            FBufferCount = Value;
            if (FCurrentRecord >= FRecordCount) CursorPosChanged();
            GetNextRecords();
            AdjustFirstRecord(GetPriorRecords());
            foreach (var l in ActiveLinks()) l.UpdateRange();
        }
        void MoveBuffer(int CurIndex, int NewIndex)
        {
            if (CurIndex == NewIndex) return;
            var b = FBuffers[CurIndex];
            if (CurIndex < NewIndex) Array.Copy(FBuffers, CurIndex + 1, FBuffers, CurIndex, NewIndex - CurIndex);
            else Array.Copy(FBuffers, NewIndex, FBuffers, NewIndex + 1, CurIndex - NewIndex);
            FBuffers[NewIndex] = b;
        }
        void ActivateBuffers() { FRecordCount = 1; FActiveRecord = 0; FCurrentRecord = 0; FBOF = false; FEOF = false; }
        void ClearBuffers() { FRecordCount = 0; FActiveRecord = 0; FCurrentRecord = -1; FBOF = true; FEOF = true; }
        internal void CursorPosChanged() { FCurrentRecord = -1; }
        internal void UpdateCursorPos() { if (FRecordCount > 0) SetCurrentRecord(FActiveRecord); }
        void SetCurrentRecord(int Index)
        {
            if (FCurrentRecord == Index) return;
            var b = FBuffers[Index];
            switch (b.Flag)
            {
                case TBookmarkFlag.bfCurrent: case TBookmarkFlag.bfInserted: InternalSetToRecord(b); break;
                case TBookmarkFlag.bfBOF: InternalFirst(); break;
                case TBookmarkFlag.bfEOF: InternalLast(); break;
            }
            FCurrentRecord = Index;
        }
        bool GetNextRecord()
        {
            var mode = TGetMode.gmNext;
            if (FRecordCount > 0)
            {
                SetCurrentRecord(FRecordCount - 1);
                // an inserted record stands before the record its bookmark names: that one comes next
                if (FState == TDataSetState.dsInsert && FCurrentRecord == FActiveRecord && ActiveBuffer.Flag == TBookmarkFlag.bfInserted) mode = TGetMode.gmCurrent;
            }
            bool ok = GetRecord(FBuffers[FRecordCount], mode, true) == TGetResult.grOK;
            if (ok)
            {
                if (FRecordCount == 0) ActivateBuffers();
                else if (FRecordCount < FBufferCount) FRecordCount++;
                else MoveBuffer(0, FRecordCount);
                FCurrentRecord = FRecordCount - 1;
            }
            else CursorPosChanged();
            return ok;
        }
        bool GetPriorRecord()
        {
            if (FRecordCount > 0) SetCurrentRecord(0);
            bool ok = GetRecord(FBuffers[FRecordCount], TGetMode.gmPrior, true) == TGetResult.grOK;
            if (ok)
            {
                if (FRecordCount == 0) ActivateBuffers();
                else
                {
                    MoveBuffer(FRecordCount, 0);
                    if (FRecordCount < FBufferCount) { FRecordCount++; FActiveRecord++; }
                }
                FCurrentRecord = 0;
            }
            else CursorPosChanged();
            return ok;
        }
        int GetNextRecords() { int n = 0; while (FRecordCount < FBufferCount && GetNextRecord()) n++; return n; }
        int GetPriorRecords() { int n = 0; while (FRecordCount < FBufferCount && GetPriorRecord()) n++; return n; }
        void InitRecord(TRecordBuffer Buffer) { Array.Clear(Buffer.Values, 0, Buffer.Values.Length); Buffer.Flag = TBookmarkFlag.bfInserted; Buffer.Bookmark = null; }

        /// <summary>Resync: refetches the window around the cursor's record (rmExact: that record or an error; rmCenter: centred).</summary>
        public virtual void Resync(TResyncMode Mode)
        {
            if ((Mode & TResyncMode.rmExact) != 0)
            {
                CursorPosChanged();
                if (GetRecord(FBuffers[FRecordCount], TGetMode.gmCurrent, true) != TGetResult.grOK) Db.DatabaseError(DBConsts.SRecordNotFound, this);
            }
            else if (GetRecord(FBuffers[FRecordCount], TGetMode.gmCurrent, false) != TGetResult.grOK &&
                     GetRecord(FBuffers[FRecordCount], TGetMode.gmNext, false) != TGetResult.grOK &&
                     GetRecord(FBuffers[FRecordCount], TGetMode.gmPrior, false) != TGetResult.grOK)
            {
                ClearBuffers();
                DataEvent(TDataEvent.deDataSetChange, 0);
                return;
            }
            int count = (Mode & TResyncMode.rmCenter) != 0 ? (FBufferCount - 1) / 2 : FActiveRecord;
            MoveBuffer(FRecordCount, 0);
            ActivateBuffers();
            try { while (count > 0 && GetPriorRecord()) count--; GetNextRecords(); GetPriorRecords(); }
            finally { DataEvent(TDataEvent.deDataSetChange, 0); }
        }

        // ---- navigation
        public void First()
        {
            CheckBrowseMode();
            ClearBuffers();
            try { InternalFirst(); GetNextRecord(); GetNextRecords(); }
            finally { FBOF = true; DataEvent(TDataEvent.deDataSetChange, 0); }
        }
        public void Last()
        {
            CheckBrowseMode();
            ClearBuffers();
            try { InternalLast(); GetPriorRecord(); GetPriorRecords(); }
            finally { FEOF = true; DataEvent(TDataEvent.deDataSetChange, 0); }
        }
        public void Next() { MoveBy(1); }
        public void Prior() { MoveBy(-1); }
        /// <summary>MoveBy: moves the active record, fetching and shifting the window at its ends; tells the links how far the window shifted.</summary>
        public int MoveBy(int Distance)
        {
            CheckBrowseMode();
            int result = 0;
            if ((Distance > 0 && !FEOF) || (Distance < 0 && !FBOF))
            {
                FBOF = false; FEOF = false;
                int scroll = 0;
                try
                {
                    while (Distance > 0)
                    {
                        if (FActiveRecord < FRecordCount - 1) FActiveRecord++;
                        else
                        {
                            bool full = FRecordCount >= FBufferCount;
                            if (!GetNextRecord()) { FEOF = true; break; }
                            if (full) scroll--; else FActiveRecord++;
                        }
                        Distance--; result++;
                    }
                    while (Distance < 0)
                    {
                        if (FActiveRecord > 0) FActiveRecord--;
                        else
                        {
                            bool full = FRecordCount >= FBufferCount;
                            if (!GetPriorRecord()) { FBOF = true; break; }
                            scroll++;
                            if (!full) FActiveRecord--;
                        }
                        Distance++; result--;
                    }
                }
                finally { DataEvent(TDataEvent.deDataSetScroll, scroll); }
            }
            return result;
        }

        // ---- bookmarks (TBookmarkStr: the row id as text; TBookmark: the same as an ANSI string in unmanaged memory)
        bool BookmarkAvailable() { return (FState == TDataSetState.dsBrowse || FState == TDataSetState.dsEdit || FState == TDataSetState.dsInsert) && !IsEmpty() && ActiveBuffer.Flag == TBookmarkFlag.bfCurrent; }
        public string Bookmark
        {
            get { return BookmarkAvailable() ? ActiveBuffer.Bookmark : string.Empty; }
            set { if (string.IsNullOrEmpty(value)) return; CheckBrowseMode(); InternalGotoBookmarkStr(value); Resync(TResyncMode.rmExact | TResyncMode.rmCenter); }
        }
        public void GotoBookmark(IntPtr Bookmark) { if (Bookmark != IntPtr.Zero) this.Bookmark = Marshal.PtrToStringAnsi(Bookmark); }
        public virtual bool BookmarkValid(IntPtr Bookmark) { return Bookmark != IntPtr.Zero && Active && BookmarkStrValid(Marshal.PtrToStringAnsi(Bookmark)); }
        /// <summary>CompareBookmarks on bookmark strings (as the project calls it): by record order; an empty one (nil) first.</summary>
        public virtual int CompareBookmarks(string Bookmark1, string Bookmark2)
        {
            bool n1 = string.IsNullOrEmpty(Bookmark1), n2 = string.IsNullOrEmpty(Bookmark2);
            if (n1 || n2) return n1 == n2 ? 0 : n1 ? -1 : 1;
            return CompareBookmarkStr(Bookmark1, Bookmark2);
        }

        // ---- editing
        public void Edit()
        {
            if (FState == TDataSetState.dsEdit || FState == TDataSetState.dsInsert) return;
            if (FRecordCount == 0) { Insert(); return; }
            CheckBrowseMode();
            CheckCanModify();
            UpdateCursorPos(); InternalEdit();
            SetState(TDataSetState.dsEdit);
            DataEvent(TDataEvent.deRecordChange, 0);
        }
        public void Insert()
        {
            CheckBrowseMode(); CheckCanModify();
            string oldCurrent = Bookmark;
            MoveBuffer(FRecordCount, FActiveRecord);
            CursorPosChanged();
            var b = ActiveBuffer;
            InitRecord(b);
            if (FRecordCount == 0) b.Flag = TBookmarkFlag.bfBOF; else b.Bookmark = oldCurrent;
            if (FRecordCount < FBufferCount) FRecordCount++;
            InternalInsert();
            EndInsertAppend();
        }
        public void Append()
        {
            CheckBrowseMode(); CheckCanModify();
            ClearBuffers();
            var b = FBuffers[0];
            InitRecord(b);
            b.Flag = TBookmarkFlag.bfEOF;
            FRecordCount = 1; FBOF = false;
            GetPriorRecords();
            InternalInsert();
            EndInsertAppend();
        }
        void EndInsertAppend() { SetState(TDataSetState.dsInsert); FModified = false; DataEvent(TDataEvent.deDataSetChange, 0); }
        public void Post()
        {
            UpdateRecord();
            if (FState != TDataSetState.dsEdit && FState != TDataSetState.dsInsert) return;
            DataEvent(TDataEvent.deCheckBrowseMode, 0);
            CheckRequiredFields();
            UpdateCursorPos(); InternalPost();
            SetState(TDataSetState.dsBrowse);
            Resync(0);
        }
        public void Cancel()
        {
            if (FState != TDataSetState.dsEdit && FState != TDataSetState.dsInsert) return;
            DataEvent(TDataEvent.deCheckBrowseMode, 0);
            UpdateCursorPos(); InternalCancel();
            SetState(TDataSetState.dsBrowse);
            Resync(0);
        }
        public void Delete()
        {
            CheckActive();
            if (FState == TDataSetState.dsInsert) { Cancel(); return; }
            if (FRecordCount == 0) Db.DatabaseError(DBConsts.SDataSetEmpty, this);
            CheckCanModify();
            DataEvent(TDataEvent.deCheckBrowseMode, 0);
            UpdateCursorPos(); InternalDelete();
            SetState(TDataSetState.dsBrowse);
            Resync(0);
        }
        public void CheckBrowseMode()
        {
            CheckActive();
            DataEvent(TDataEvent.deCheckBrowseMode, 0);
            if (FState == TDataSetState.dsEdit || FState == TDataSetState.dsInsert) { UpdateRecord(); if (FModified) Post(); else Cancel(); }
        }
        public void UpdateRecord()
        {
            if (FState != TDataSetState.dsEdit && FState != TDataSetState.dsInsert && FState != TDataSetState.dsSetKey) Db.DatabaseError(DBConsts.SNotEditing, this);
            DataEvent(TDataEvent.deUpdateRecord, 0);
        }
        void CheckRequiredFields()
        {
            foreach (TField f in FieldList.FList)
                if (f.Required && !f.ReadOnly && f.FieldKind == TFieldKind.fkData && !(f is TObjectField) && f.IsNull)
                {
                    f.FocusControl();
                    Db.DatabaseError(SysUtils.Format(DBConsts.SFieldRequired, f.DisplayName));
                }
        }

        // ---- field values
        internal object GetFieldValue(TField Field)
        {
            var b = GetActiveRecBuf();
            if (b == null) return null;
            if (Field.FieldKind == TFieldKind.fkLookup) return Field.LookupValue();
            return Field.FSlot >= 0 && Field.FSlot < b.Values.Length ? b.Values[Field.FSlot] : null;
        }
        internal void SetFieldValue(TField Field, object Value)
        {
            if (FState != TDataSetState.dsEdit && FState != TDataSetState.dsInsert) Db.DatabaseError(DBConsts.SNotEditing, this);
            if (Field.ReadOnly || Field.FieldKind != TFieldKind.fkData || Field.FSlot < 0) Db.DatabaseError(SysUtils.Format(DBConsts.SFieldReadOnly, Field.DisplayName));
            Field.Validate(Value);
            ActiveBuffer.Values[Field.FSlot] = Value;
            DataEvent(TDataEvent.deFieldChange, Field.FHandle);
            Field.OnChange?.Invoke(Field);
        }
        /// <summary>CreateBlobStream: a stream over the field's bytes in the active record; in bmWrite/bmReadWrite what is written goes back to the field on Free.</summary>
        public virtual TStream CreateBlobStream(TField Field, TBlobStreamMode Mode) { return new TBlobStream(Field, Mode); }

        // ---- controls and notification
        public void DisableControls()
        {
            if (FDisableCount == 0) { FDisableState = FState; FEnableEvent = TDataEvent.deDataSetChange; }
            FDisableCount++;
        }
        public void EnableControls()
        {
            if (FDisableCount == 0) return;
            if (--FDisableCount > 0) return;
            bool stale = FDisableState != FState;
            foreach (var ds in FDataSources) if (ds.FState != ds.TargetState()) stale = true;
            if (stale) DataEvent(TDataEvent.deUpdateState, 0);
            if (FDisableState != TDataSetState.dsInactive && FState != TDataSetState.dsInactive) DataEvent(FEnableEvent, 0);
        }
        public bool ControlsDisabled() { return FDisableCount != 0; }
        /// <summary>DataEvent: the dataset's own bookkeeping, then the news to the data sources and their links.</summary>
        protected internal virtual void DataEvent(TDataEvent Event, int Info)
        {
            bool notify = !(ControlsDisabled() || FState == TDataSetState.dsBlockRead);
            switch (Event)
            {
                case TDataEvent.deFieldChange:
                    var f = TField.FromHandle(Info);
                    if (f != null && (f.FieldKind == TFieldKind.fkData || f.FieldKind == TFieldKind.fkInternalCalc)) FModified = true;
                    break;
                case TDataEvent.deFieldListChange: FFieldListValid = false; break;
                case TDataEvent.deLayoutChange: FFieldListValid = false; if (ControlsDisabled()) FEnableEvent = TDataEvent.deLayoutChange; break;
                case TDataEvent.deUpdateState:
                    if (ControlsDisabled()) { Event = TDataEvent.deDisabledStateChange; Info = FState != TDataSetState.dsInactive ? 1 : 0; notify = true; }
                    break;
            }
            if (notify) foreach (var ds in FDataSources.ToArray()) ds.DataEvent(Event, Info);
        }
        internal void AddDataSource(TDataSource DataSource) { FDataSources.Add(DataSource); DataSource.FDataSet = this; UpdateBufferCount(); DataSource.UpdateState(); }
        internal void RemoveDataSource(TDataSource DataSource) { DataSource.FDataSet = null; FDataSources.Remove(DataSource); DataSource.UpdateState(); UpdateBufferCount(); }

        public override void Destroy()
        {
            Close();
            while (FDataSources.Count > 0) RemoveDataSource(FDataSources[FDataSources.Count - 1]);
            DestroyFields();
            base.Destroy();
        }
    }

    /// <summary>The blob stream of CreateBlobStream: the field's bytes; written back to the field when freed.</summary>
    internal sealed class TBlobStream : TStream
    {
        readonly TField FField; readonly TBlobStreamMode FMode; readonly byte[] FOriginal;
        /// <summary>
        /// In this stub the base TDataSet.CreateBlobStream already hands out this stream, whereas
        /// Delphi's base TDataSet.CreateBlobStream returns nil and only descendants supply a
        /// stream.
        /// </summary>
        public TBlobStream(TField Field, TBlobStreamMode Mode) : base(new System.IO.MemoryStream())
        {
            FField = Field; FMode = Mode;
            if (Mode != TBlobStreamMode.bmRead)
            {
                if (Field.ReadOnly) Db.DatabaseError(SysUtils.Format(DBConsts.SFieldReadOnly, Field.DisplayName), Field.DataSet);
                if (Field.DataSet == null || (Field.DataSet.State != TDataSetState.dsEdit && Field.DataSet.State != TDataSetState.dsInsert)) Db.DatabaseError(DBConsts.SNotEditing, Field.DataSet);
            }
            FOriginal = Mode == TBlobStreamMode.bmWrite ? new byte[0] : Field is TBlobField b ? b.GetBytes() ?? new byte[0] : Encoding.UTF8.GetBytes(Field.AsString);
            FStream.Write(FOriginal, 0, FOriginal.Length);
            FStream.Position = 0;
        }
        public override void Destroy()
        {
            if (FMode != TBlobStreamMode.bmRead && FStream != null)
            {
                var bytes = ((System.IO.MemoryStream)FStream).ToArray();
                if (FMode == TBlobStreamMode.bmWrite || !bytes.AsSpan().SequenceEqual(FOriginal))
                {
                    if (FField is TBlobField) FField.SetData(bytes.Length == 0 ? null : bytes); else FField.AsString = Encoding.UTF8.GetString(bytes);
                }
            }
            base.Destroy();
        }
    }

    /// <summary>TFields: a dataset's (or an object field's) list of fields.</summary>
    public class TFields : IEnumerable
    {
        internal readonly List<TField> FList = new List<TField>();
        readonly TDataSet FDataSet; readonly TObjectField FOwnerField;
        public TFields(TDataSet ADataSet) { FDataSet = ADataSet; }
        internal TFields(TObjectField AOwnerField) { FOwnerField = AOwnerField; }
        public TDataSet DataSet => FOwnerField != null ? FOwnerField.DataSet : FDataSet;
        public int Count => FList.Count;
        public TField this[int Index] => get_Fields(Index);
        public TField get_Fields(int Index)
        {
            if (Index < 0 || Index >= FList.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
            return FList[Index];
        }
        public int IndexOf(TField Field) { return FList.IndexOf(Field); }
        public TField FindField(string FieldName)
        {
            foreach (var f in FList) if (string.Equals(f.FieldName, FieldName, StringComparison.OrdinalIgnoreCase)) return f;
            return null;
        }
        public TField FieldByName(string FieldName)
        {
            var f = FindField(FieldName);
            if (f == null) Db.DatabaseError(SysUtils.Format(DBConsts.SFieldNotFound, FieldName), DataSet);
            return f;
        }
        public void Add(TField Field)
        {
            if (FList.Contains(Field)) return;
            if (!string.IsNullOrEmpty(Field.FieldName) && FindField(Field.FieldName) != null) Db.DatabaseError(SysUtils.Format(DBConsts.SDuplicateFieldName, Field.FieldName), DataSet);
            FList.Add(Field);
            Field.FFields = this; Field.FParentField = FOwnerField;
            Field.SetDataSetInternal(DataSet);
            Changed();
        }
        public void Remove(TField Field)
        {
            if (!FList.Remove(Field)) return;
            Field.FFields = null; Field.FParentField = null;
            Field.SetDataSetInternal(null);
            Changed();
        }
        public void Clear()
        {
            if (FList.Count == 0) return;
            while (FList.Count > 0)
            {
                var f = FList[FList.Count - 1];
                FList.RemoveAt(FList.Count - 1);
                f.FFields = null; f.SetDataSetInternal(null);
                f.Free();
            }
            Changed();
        }
        internal void SetFieldIndex(TField Field, int Value)
        {
            int cur = FList.IndexOf(Field);
            if (cur < 0) return;
            if (Value < 0) Value = 0;
            if (Value >= FList.Count) Value = FList.Count - 1;
            if (Value == cur) return;
            FList.RemoveAt(cur); FList.Insert(Value, Field);
            Changed();
            Field.PropertyChanged(true);
        }
        void Changed() { DataSet?.FieldListChanged(); }
        public IEnumerator GetEnumerator() { return FList.GetEnumerator(); }
    }

    /// <summary>TFieldList: the dataset's flat list of all fields, nested ones included.</summary>
    public class TFieldList : IEnumerable
    {
        internal readonly List<TField> FList = new List<TField>();
        public int Count => FList.Count;
        public TField this[int Index] => get_Fields(Index);
        public TField get_Fields(int Index)
        {
            if (Index < 0 || Index >= FList.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
            return FList[Index];
        }
        public int IndexOfObject(object AObject) { return AObject is TField f ? FList.IndexOf(f) : -1; }
        public TField Find(string FullName)
        {
            foreach (var f in FList) if (string.Equals(f.FullName, FullName, StringComparison.OrdinalIgnoreCase)) return f;
            return null;
        }
        public IEnumerator GetEnumerator() { return FList.GetEnumerator(); }
    }

    /// <summary>TField: a column of a dataset; reads and writes the dataset's active record buffer.</summary>
    public class TField : TComponent
    {
        /// <summary>TFieldClass, with the class function IsBlob.</summary>
        public class MetaTField : TClass
        {
            public MetaTField() { FInstanceTypeHandle = typeof(TField).TypeHandle; }
            public static MetaTField Instance = new MetaTField();
            public virtual bool IsBlob() { return typeof(TBlobField).IsAssignableFrom(InstanceType); }
        }

        // Delphi passes a field in DataEvent's Info as its address: here a handle that maps back to the field.
        static int FNextHandle;
        static readonly Dictionary<int, WeakReference<TField>> FHandles = new Dictionary<int, WeakReference<TField>>();
        internal static TField FromHandle(int Handle)
        {
            lock (FHandles) return Handle != 0 && FHandles.TryGetValue(Handle, out var w) && w.TryGetTarget(out var f) ? f : null;
        }
        internal readonly int FHandle;
        internal TDataSet FDataSet;
        internal TFields FFields;
        internal TObjectField FParentField;
        internal int FSlot = -1;
        TFieldType FDataType;
        TFieldKind FFieldKind;
        TAlignment FAlignment;
        string FFieldName = "", FDisplayLabel = "", FEditMask = "", FKeyFields = "", FLookupKeyFields = "", FLookupResultField = "";
        bool FVisible = true, FReadOnly, FRequired, FValidating;
        int FSize, FDisplayWidth;
        TDataSet FLookupDataSet;
        object FValidateValue;

        public TField(Component AOwner) : base(AOwner)
        {
            lock (FHandles) { FHandle = ++FNextHandle; FHandles[FHandle] = new WeakReference<TField>(this); }
        }

        public TDataSet DataSet
        {
            get { return FDataSet; }
            set
            {
                if (value == FDataSet && FFields != null) return;
                FDataSet?.CheckInactive(); value?.CheckInactive();
                FFields?.Remove(this);
                value?.Fields.Add(this);
            }
        }
        internal virtual void SetDataSetInternal(TDataSet Value) { FDataSet = Value; }
        public TObjectField ParentField
        {
            get { return FParentField; }
            set { if (value == FParentField) return; FFields?.Remove(this); value?.Fields.Add(this); }
        }
        public string FieldName { get { return FFieldName; } set { FFieldName = value ?? ""; FDataSet?.FieldListChanged(); } }
        public string FullName
        {
            get
            {
                if (FParentField == null) return FFieldName;
                if (FParentField is TArrayField) return FParentField.FullName + FFieldName.Substring(Math.Min(FFieldName.Length, FParentField.FieldName.Length));
                return FParentField.FullName + "." + FFieldName;
            }
        }
        public string DisplayName => FDisplayLabel != "" ? FDisplayLabel : FFieldName;
        public string DisplayLabel { get { return DisplayName; } set { FDisplayLabel = value == FFieldName ? "" : value ?? ""; PropertyChanged(true); } }
        public int DisplayWidth { get { return FDisplayWidth > 0 ? FDisplayWidth : GetDefaultWidth(); } set { FDisplayWidth = value; PropertyChanged(true); } }
        public TAlignment Alignment { get { return FAlignment; } set { FAlignment = value; PropertyChanged(false); } }
        public bool Visible { get { return FVisible; } set { FVisible = value; PropertyChanged(true); } }
        public bool ReadOnly { get { return FReadOnly; } set { FReadOnly = value; PropertyChanged(true); } }
        public bool Required { get { return FRequired; } set { FRequired = value; } }
        public int Size { get { return FSize; } set { FDataSet?.CheckInactive(); FSize = value; } }
        public int Index { get { return FFields?.IndexOf(this) ?? -1; } set { FFields?.SetFieldIndex(this, value); } }
        public TFieldType DataType => FDataType;
        protected internal void SetDataType(TFieldType Value) { FDataType = Value; }
        public TFieldKind FieldKind { get { return FFieldKind; } set { FDataSet?.CheckInactive(); FFieldKind = value; } }
        public string EditMask { get { return FEditMask; } set { FEditMask = value ?? ""; PropertyChanged(false); } }
        public string KeyFields { get { return FKeyFields; } set { FDataSet?.CheckInactive(); FKeyFields = value ?? ""; } }
        public string LookupKeyFields { get { return FLookupKeyFields; } set { FDataSet?.CheckInactive(); FLookupKeyFields = value ?? ""; } }
        public string LookupResultField { get { return FLookupResultField; } set { FDataSet?.CheckInactive(); FLookupResultField = value ?? ""; } }
        public TDataSet LookupDataSet
        {
            get { return FLookupDataSet; }
            set { FDataSet?.CheckInactive(); FLookupDataSet = value; value?.FreeNotification(this); }
        }
        public TFieldGetTextEvent OnGetText { get; set; }
        public TFieldSetTextEvent OnSetText { get; set; }
        public TFieldNotifyEvent OnChange { get; set; }
        public TFieldNotifyEvent OnValidate { get; set; }

        // ---- values
        public bool CanModify => GetCanModify();
        public bool IsNull => GetIsNull();
        public object Value { get { return GetAsVariant(); } set { if (value == null || value is DBNull) Clear(); else SetVarValue(value); } }
        public object AsVariant { get { return Value; } set { Value = value; } }
        public string AsString { get { return GetAsString(); } set { SetAsString(value); } }
        public int AsInteger { get { return GetAsInteger(); } set { SetAsInteger(value); } }
        public double AsFloat { get { return GetAsFloat(); } set { SetAsFloat(value); } }
        public bool AsBoolean { get { return GetAsBoolean(); } set { SetAsBoolean(value); } }
        public TDateTime AsDateTime { get { return GetAsDateTime(); } set { SetAsDateTime(value); } }
        /// <summary>The edit text: OnGetText's, else the field's own.</summary>
        public string Text
        {
            get { string s = ""; if (OnGetText != null) OnGetText(this, ref s, false); else GetText(ref s, false); return s; }
            set { if (OnSetText != null) OnSetText(this, value); else SetText(value); }
        }
        public string DisplayText { get { string s = ""; if (OnGetText != null) OnGetText(this, ref s, true); else GetText(ref s, true); return s; } }
        public void Clear() { SetData(null); }
        public virtual bool IsValidChar(char InputChar) { return true; }
        public void FocusControl() { if (FDataSet != null && FDataSet.Active) FDataSet.DataEvent(TDataEvent.deFocusControl, FHandle); }

        internal object GetData()
        {
            if (FValidating) return FValidateValue;
            if (FDataSet == null) Db.DatabaseError(SysUtils.Format(DBConsts.SDataSetMissing, DisplayName));
            return FDataSet.GetFieldValue(this);
        }
        internal void SetData(object Value)
        {
            if (FDataSet == null) Db.DatabaseError(SysUtils.Format(DBConsts.SDataSetMissing, DisplayName));
            FDataSet.SetFieldValue(this, Value);
        }
        internal void Validate(object Value)
        {
            if (OnValidate == null) return;
            FValidating = true; FValidateValue = Value;
            try { OnValidate(this); } finally { FValidating = false; FValidateValue = null; }
        }
        internal object LookupValue()
        {
            if (FLookupDataSet == null || FDataSet == null) return null;
            var key = FDataSet.FindField(FKeyFields)?.GetData();
            return key == null ? null : FLookupDataSet.LookupValue(FLookupKeyFields, key, FLookupResultField);
        }
        internal EDatabaseError AccessError(string TypeName) { return Db.Error(SysUtils.Format(DBConsts.SFieldAccessError, DisplayName, TypeName), null); }

        protected internal virtual bool GetIsNull() { return GetData() == null; }
        protected internal virtual bool GetCanModify() { return FFieldKind == TFieldKind.fkData && !FReadOnly && FDataSet != null && FDataSet.CanModify; }
        protected internal virtual string GetAsString() { return GetClassDesc(); }
        protected internal virtual void SetAsString(string Value) { throw AccessError("String"); }
        protected internal virtual int GetAsInteger() { throw AccessError("Integer"); }
        protected internal virtual void SetAsInteger(int Value) { throw AccessError("Integer"); }
        protected internal virtual double GetAsFloat() { throw AccessError("Float"); }
        protected internal virtual void SetAsFloat(double Value) { throw AccessError("Float"); }
        protected internal virtual bool GetAsBoolean() { throw AccessError("Boolean"); }
        protected internal virtual void SetAsBoolean(bool Value) { throw AccessError("Boolean"); }
        protected internal virtual TDateTime GetAsDateTime() { throw AccessError("DateTime"); }
        protected internal virtual void SetAsDateTime(TDateTime Value) { throw AccessError("DateTime"); }
        protected internal virtual object GetAsVariant() { return GetData() ?? DBNull.Value; }
        /// <summary>Value := V: by the value's type, as the variant conversion does.</summary>
        protected internal virtual void SetVarValue(object Value)
        {
            switch (Value)
            {
                case string s: SetAsString(s); break;
                case bool b: SetAsBoolean(b); break;
                case DateTime d: SetAsDateTime(TDateTime.FromDateTime(d)); break;
                case TDateTime t: SetAsDateTime(t); break;
                case int _: case short _: case byte _: case sbyte _: case ushort _: case uint _: case long _: SetAsInteger(Convert.ToInt32(Value)); break;
                case double _: case float _: case decimal _: SetAsFloat(Convert.ToDouble(Value)); break;
                default: throw AccessError(Value.GetType().Name);
            }
        }
        protected internal virtual void GetText(ref string Text, bool DisplayText) { Text = GetAsString(); }
        protected internal virtual void SetText(string Value) { SetAsString(Value); }
        protected internal virtual int GetDefaultWidth() { return 10; }
        /// <summary>"(Blob)" from the class name, upper case when the field has a value.</summary>
        protected internal string GetClassDesc()
        {
            string s = GetType().Name;
            if (s.StartsWith("T")) s = s.Substring(1);
            if (s.Length > 5 && s.EndsWith("Field")) s = s.Substring(0, s.Length - 5);
            s = "(" + s + ")";
            return IsNull ? s.ToLowerInvariant() : s.ToUpperInvariant();
        }
        protected internal void PropertyChanged(bool LayoutAffected)
        {
            if (FDataSet != null && FDataSet.Active) FDataSet.DataEvent(LayoutAffected ? TDataEvent.deLayoutChange : TDataEvent.deDataSetChange, 0);
        }
        protected internal override void Notification(Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
            if (Operation == TOperation.opRemove && AComponent == FLookupDataSet) FLookupDataSet = null;
        }
        public override void Destroy()
        {
            if (FDataSet != null && FParentField == null) FDataSet.Close();
            FFields?.Remove(this);
            lock (FHandles) FHandles.Remove(FHandle);
            base.Destroy();
        }

        internal static double ParseFloat(string S, TField Field)
        {
            double d;
            if (!double.TryParse(S, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d))
                Db.DatabaseError(SysUtils.Format(DBConsts.SInvalidFloatValue, S, Field.DisplayName));
            return d;
        }
    }

    public class TStringField : TField
    {
        public TStringField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftString); Size = 20; }
        protected internal override string GetAsString() { var v = GetData(); return v == null ? "" : Convert.ToString(v, CultureInfo.CurrentCulture); }
        /// <summary>Stores at most Size characters.</summary>
        protected internal override void SetAsString(string Value) { if (Value != null && Size > 0 && Value.Length > Size) Value = Value.Substring(0, Size); SetData(Value); }
        protected internal override int GetAsInteger()
        {
            int i; var s = GetAsString();
            if (!SysUtils.TryStrToInt(s, out i)) Db.DatabaseError(SysUtils.Format(DBConsts.SInvalidIntegerValue, s, DisplayName));
            return i;
        }
        protected internal override void SetAsInteger(int Value) { SetAsString(SysUtils.IntToStr(Value)); }
        protected internal override double GetAsFloat() { return ParseFloat(GetAsString(), this); }
        protected internal override void SetAsFloat(double Value) { SetAsString(SysUtils.FloatToStr(Value)); }
        protected internal override bool GetAsBoolean() { var s = GetAsString(); return s.Length > 0 && "TtYy".IndexOf(s[0]) >= 0; }
        protected internal override void SetAsBoolean(bool Value) { SetAsString(Value ? "T" : "F"); }
        protected internal override TDateTime GetAsDateTime()
        {
            DateTime d; var s = GetAsString();
            if (!DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) Db.DatabaseError(SysUtils.Format(DBConsts.SInvalidDateValue, s, DisplayName));
            return TDateTime.FromDateTime(d);
        }
        protected internal override void SetAsDateTime(TDateTime Value) { SetAsString(SysUtils.DateTimeToStr(Value)); }
        protected internal override int GetDefaultWidth() { return Size; }
    }

    public class TWideStringField : TStringField { public TWideStringField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftWideString); } }

    /// <summary>TNumericField: right-justified by default.</summary>
    public class TNumericField : TField { public TNumericField(Component AOwner) : base(AOwner) { Alignment = TAlignment.taRightJustify; } }

    public class TIntegerField : TNumericField
    {
        internal int FMinRange = int.MinValue, FMaxRange = int.MaxValue;
        public TIntegerField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftInteger); }
        protected internal override int GetAsInteger() { var v = GetData(); return v == null ? 0 : Convert.ToInt32(v); }
        protected internal override void SetAsInteger(int Value)
        {
            if (Value < FMinRange || Value > FMaxRange) Db.DatabaseError(SysUtils.Format(DBConsts.SFieldRangeError, Value, DisplayName, FMinRange, FMaxRange));
            SetData(Value);
        }
        protected internal override string GetAsString() { var v = GetData(); return v == null ? "" : Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture); }
        protected internal override void SetAsString(string Value)
        {
            if (string.IsNullOrEmpty(Value)) { Clear(); return; }
            int i;
            if (!SysUtils.TryStrToInt(Value, out i)) Db.DatabaseError(SysUtils.Format(DBConsts.SInvalidIntegerValue, Value, DisplayName));
            SetAsInteger(i);
        }
        protected internal override double GetAsFloat() { return GetAsInteger(); }
        protected internal override void SetAsFloat(double Value) { SetAsInteger((int)Math.Round(Value)); }
        public override bool IsValidChar(char InputChar) { return "+-0123456789".IndexOf(InputChar) >= 0; }
        protected internal override int GetDefaultWidth() { return 11; }
    }
    public class TSmallintField : TIntegerField { public TSmallintField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftSmallint); FMinRange = short.MinValue; FMaxRange = short.MaxValue; } protected internal override int GetDefaultWidth() { return 6; } }
    public class TWordField : TIntegerField { public TWordField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftWord); FMinRange = 0; FMaxRange = ushort.MaxValue; } protected internal override int GetDefaultWidth() { return 5; } }
    public class TAutoIncField : TIntegerField { public TAutoIncField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftAutoInc); } }

    public class TLargeintField : TNumericField
    {
        public TLargeintField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftLargeint); }
        long GetLong() { var v = GetData(); return v == null ? 0 : Convert.ToInt64(v); }
        protected internal override int GetAsInteger() { return (int)GetLong(); }
        protected internal override void SetAsInteger(int Value) { SetData((long)Value); }
        protected internal override double GetAsFloat() { return GetLong(); }
        protected internal override void SetAsFloat(double Value) { SetData((long)Math.Round(Value)); }
        protected internal override string GetAsString() { return GetData() == null ? "" : GetLong().ToString(CultureInfo.InvariantCulture); }
        protected internal override void SetAsString(string Value)
        {
            if (string.IsNullOrEmpty(Value)) { Clear(); return; }
            long l;
            if (!long.TryParse(Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) Db.DatabaseError(SysUtils.Format(DBConsts.SInvalidIntegerValue, Value, DisplayName));
            SetData(l);
        }
        protected internal override void SetVarValue(object Value) { if (Value is long l) SetData(l); else base.SetVarValue(Value); }
        public override bool IsValidChar(char InputChar) { return "+-0123456789".IndexOf(InputChar) >= 0; }
        protected internal override int GetDefaultWidth() { return 15; }
    }

    public class TFloatField : TNumericField
    {
        bool FCurrency; int FPrecision = 15;
        public TFloatField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftFloat); }
        public bool Currency { get { return FCurrency; } set { FCurrency = value; PropertyChanged(false); } }
        public int Precision { get { return FPrecision; } set { FPrecision = value < 2 ? 2 : value > 15 ? 15 : value; PropertyChanged(false); } }
        protected internal override double GetAsFloat() { var v = GetData(); return v == null ? 0 : Convert.ToDouble(v); }
        protected internal override void SetAsFloat(double Value) { SetData(Value); }
        protected internal override int GetAsInteger() { return (int)Math.Round(GetAsFloat()); }
        protected internal override void SetAsInteger(int Value) { SetAsFloat(Value); }
        protected internal override string GetAsString() { return GetData() == null ? "" : GetAsFloat().ToString("G" + FPrecision, CultureInfo.CurrentCulture); }
        protected internal override void SetAsString(string Value) { if (string.IsNullOrEmpty(Value)) Clear(); else SetAsFloat(ParseFloat(Value, this)); }
        /// <summary>General format with Precision digits; currency: the currency format to show, fixed two decimals to edit.</summary>
        protected internal override void GetText(ref string Text, bool DisplayText)
        {
            if (GetData() == null) { Text = ""; return; }
            double f = GetAsFloat();
            Text = FCurrency ? f.ToString(DisplayText ? "C2" : "F2", CultureInfo.CurrentCulture) : f.ToString("G" + FPrecision, CultureInfo.CurrentCulture);
        }
        protected internal override void SetText(string Value)
        {
            if (FCurrency && !string.IsNullOrEmpty(Value))
            {
                double d;
                if (double.TryParse(Value, NumberStyles.Currency, CultureInfo.CurrentCulture, out d)) { SetAsFloat(d); return; }
            }
            SetAsString(Value);
        }
        public override bool IsValidChar(char InputChar) { return ("+-0123456789Ee" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).IndexOf(InputChar) >= 0; }
    }
    public class TCurrencyField : TFloatField { public TCurrencyField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftCurrency); Currency = true; } }

    public class TBooleanField : TField
    {
        string FDisplayValues = "";
        readonly string[] FTextValues = new string[2];
        public TBooleanField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftBoolean); LoadTextValues(); }
        /// <summary>"TrueText;FalseText"; empty: DBConsts' True and False.</summary>
        public string DisplayValues { get { return FDisplayValues; } set { FDisplayValues = value ?? ""; LoadTextValues(); PropertyChanged(true); } }
        void LoadTextValues()
        {
            if (FDisplayValues == "") { FTextValues[0] = DBConsts.STextFalse; FTextValues[1] = DBConsts.STextTrue; return; }
            int p = FDisplayValues.IndexOf(';');
            FTextValues[1] = p < 0 ? FDisplayValues : FDisplayValues.Substring(0, p);
            FTextValues[0] = p < 0 ? "" : FDisplayValues.Substring(p + 1);
        }
        protected internal override bool GetAsBoolean() { var v = GetData(); return v != null && Convert.ToBoolean(v); }
        protected internal override void SetAsBoolean(bool Value) { SetData(Value); }
        protected internal override string GetAsString() { var v = GetData(); return v == null ? "" : FTextValues[Convert.ToBoolean(v) ? 1 : 0]; }
        protected internal override void SetAsString(string Value)
        {
            if (string.IsNullOrEmpty(Value))
            {
                if (FTextValues[0] == "") SetAsBoolean(false); else if (FTextValues[1] == "") SetAsBoolean(true); else Clear();
                return;
            }
            for (int b = 0; b <= 1; b++)
                if (FTextValues[b].StartsWith(Value, StringComparison.CurrentCultureIgnoreCase)) { SetAsBoolean(b == 1); return; }
            Db.DatabaseError(SysUtils.Format(DBConsts.SInvalidBoolValue, Value, DisplayName));
        }
        protected internal override int GetDefaultWidth() { return Math.Max(FTextValues[0].Length, FTextValues[1].Length); }
    }

    /// <summary>TDateTimeField: the value is a DateTime; TDateField keeps the date part, TTimeField the time of day.</summary>
    public class TDateTimeField : TField
    {
        public TDateTimeField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftDateTime); }
        internal virtual DateTime Normalize(DateTime D) { return D; }
        internal virtual string FormatValue(DateTime D) { return SysUtils.DateTimeToStr(TDateTime.FromDateTime(D)); }
        protected internal override TDateTime GetAsDateTime() { var v = GetData(); return v == null ? new TDateTime(0) : TDateTime.FromDateTime(Convert.ToDateTime(v)); }
        protected internal override void SetAsDateTime(TDateTime Value) { SetData(Normalize(Value.ToDateTime())); }
        protected internal override double GetAsFloat() { return GetAsDateTime().Value; }
        protected internal override void SetAsFloat(double Value) { SetAsDateTime(new TDateTime(Value)); }
        protected internal override string GetAsString() { var v = GetData(); return v == null ? "" : FormatValue(Convert.ToDateTime(v)); }
        protected internal override void SetAsString(string Value)
        {
            if (string.IsNullOrEmpty(Value)) { Clear(); return; }
            DateTime d;
            if (!DateTime.TryParse(Value, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) Db.DatabaseError(SysUtils.Format(DBConsts.SInvalidDateValue, Value, DisplayName));
            SetData(Normalize(d));
        }
        protected internal override int GetDefaultWidth() { return 18; }
    }
    public class TDateField : TDateTimeField
    {
        public TDateField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftDate); }
        internal override DateTime Normalize(DateTime D) { return D.Date; }
        internal override string FormatValue(DateTime D) { return SysUtils.DateToStr(TDateTime.FromDateTime(D)); }
        protected internal override int GetDefaultWidth() { return 10; }
    }
    public class TTimeField : TDateTimeField
    {
        public TTimeField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftTime); }
        internal override DateTime Normalize(DateTime D) { return TDateTime.Epoch + D.TimeOfDay; }
        internal override string FormatValue(DateTime D) { return D.ToString("T", CultureInfo.CurrentCulture); }
        protected internal override int GetDefaultWidth() { return 10; }
    }

    /// <summary>TBlobField: bytes; its text is "(BLOB)", AsString the bytes one character each.</summary>
    public class TBlobField : TField
    {
        public TBlobField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftBlob); }
        public TFieldType BlobType { get { return DataType; } set { SetDataType(value); } }
        internal virtual Encoding TextEncoding => Encoding.Latin1;
        internal byte[] GetBytes() { var v = GetData(); return v as byte[] ?? (v is string s ? TextEncoding.GetBytes(s) : null); }
        protected internal override bool GetIsNull() { var b = GetBytes(); return b == null || b.Length == 0; }
        protected internal override string GetAsString() { var b = GetBytes(); return b == null ? "" : TextEncoding.GetString(b); }
        protected internal override void SetAsString(string Value) { SetData(string.IsNullOrEmpty(Value) ? null : TextEncoding.GetBytes(Value)); }
        protected internal override object GetAsVariant() { return (object)GetBytes() ?? DBNull.Value; }
        protected internal override void SetVarValue(object Value) { if (Value is byte[] b) SetData(b.Length == 0 ? null : (byte[])b.Clone()); else base.SetVarValue(Value); }
        protected internal override void GetText(ref string Text, bool DisplayText) { Text = GetClassDesc(); }
        public void LoadFromStream(TStream Stream)
        {
            Stream.Position = 0;
            var b = new byte[Stream.Size];
            Stream.ReadBuffer(b, b.Length);
            SetData(b.Length == 0 ? null : b);
        }
        public void SaveToStream(TStream Stream) { var b = GetBytes(); if (b != null) Stream.WriteBuffer(b, b.Length); }
        /// <summary>A picture gets the blob as a bitmap, past the graphic header (Count 1, HType $0100) if there is one.</summary>
        protected internal override void AssignTo(MarshalByRefObject Dest)
        {
            if (!(Dest is TPicture p)) { base.AssignTo(Dest); return; }
            var b = GetBytes() ?? new byte[0];
            int skip = b.Length >= 8 && b[0] == 1 && b[1] == 0 && b[2] == 0 && b[3] == 1 ? 8 : 0;
            var s = new TMemoryStream(); s.Write(b, skip, b.Length - skip); s.Position = 0;
            p.Bitmap.LoadFromStream(s);
        }
    }
    /// <summary>TMemoField: text kept as UTF-8 bytes.</summary>
    public class TMemoField : TBlobField
    {
        public TMemoField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftMemo); }
        internal override Encoding TextEncoding => Encoding.UTF8;
    }
    public class TGraphicField : TBlobField { public TGraphicField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftGraphic); } }

    /// <summary>TObjectField: a field made of child fields (ADT, array); its text is "(child, child…)".</summary>
    public class TObjectField : TField
    {
        readonly TFields FFieldsOwned;
        public TObjectField(Component AOwner) : base(AOwner) { FFieldsOwned = new TFields(this); }
        public TFields Fields => FFieldsOwned;
        public int FieldCount => FFieldsOwned.Count;
        internal override void SetDataSetInternal(TDataSet Value) { base.SetDataSetInternal(Value); foreach (TField f in FFieldsOwned.FList) f.SetDataSetInternal(Value); }
        protected internal override bool GetIsNull() { foreach (TField f in FFieldsOwned.FList) if (!f.IsNull) return false; return true; }
        protected internal override string GetAsString()
        {
            if (IsNull) return "";
            var parts = new List<string>();
            foreach (TField f in FFieldsOwned.FList) parts.Add(f.DisplayText);
            return "(" + string.Join(", ", parts) + ")";
        }
        protected internal override object GetAsVariant()
        {
            if (IsNull) return DBNull.Value;
            var r = new object[FFieldsOwned.Count];
            for (int i = 0; i < r.Length; i++) r[i] = FFieldsOwned.FList[i].Value;
            return r;
        }
        public override void Destroy() { FFieldsOwned.Clear(); base.Destroy(); }
    }
    public class TADTField : TObjectField { public TADTField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftADT); } }
    public class TArrayField : TObjectField { public TArrayField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftArray); } }

    /// <summary>TFieldDefs: the definitions a dataset's fields and table columns are made from.</summary>
    public class TFieldDefs : TCollection
    {
        static readonly TCollectionItemClass FItemMeta = MakeMeta();
        static TCollectionItemClass MakeMeta() { var m = new TCollectionItemClass(); m.FInstanceTypeHandle = typeof(TFieldDef).TypeHandle; return m; }
        internal readonly TDataSet FDataSet; readonly MarshalByRefObject FOwner;
        public TFieldDefs(MarshalByRefObject AOwner) : base(FItemMeta)
        {
            FOwner = AOwner;
            FDataSet = AOwner as TDataSet ?? ((AOwner as TFieldDef)?.Collection as TFieldDefs)?.FDataSet;
        }
        public TDataSet DataSet => FDataSet;
        public new TFieldDef get_Items(int Index) { return (TFieldDef)base.get_Items(Index); }
        public TFieldDef this[int Index] => get_Items(Index);
        public TFieldDef AddFieldDef() { return (TFieldDef)Add(); }
        /// <summary>Add: a new definition (Delphi's procedure; the definition is returned to add child definitions to).</summary>
        public TFieldDef Add(string Name, TFieldType DataType, int Size = 0, bool Required = false)
        {
            if (IndexOf(Name) >= 0) Db.DatabaseError(SysUtils.Format(DBConsts.SDuplicateFieldName, Name), FDataSet);
            var d = AddFieldDef();
            d.Name = Name; d.DataType = DataType; d.Size = Size; d.Required = Required;
            return d;
        }
        public int IndexOf(string Name) { for (int i = 0; i < Count; i++) if (string.Equals(get_Items(i).Name, Name, StringComparison.OrdinalIgnoreCase)) return i; return -1; }
        public TFieldDef Find(string Name)
        {
            int i = IndexOf(Name);
            if (i < 0) Db.DatabaseError(SysUtils.Format(DBConsts.SFieldNotFound, Name), FDataSet);
            return get_Items(i);
        }
        protected override MarshalByRefObject GetOwner() { return FOwner; }
    }

    public class TFieldDef : TCollectionItem
    {
        TFieldDefs FChildDefs;
        public TFieldDef(TCollection Collection) : base(Collection) { }
        public string Name { get; set; } = "";
        public TFieldType DataType { get; set; }
        public int Size { get; set; }
        public bool Required { get; set; }
        public TFieldDefs ChildDefs => FChildDefs ?? (FChildDefs = new TFieldDefs(this));
        public bool HasChildDefs() { return FChildDefs != null && FChildDefs.Count > 0; }
        public TFieldDef AddChild() { return ChildDefs.AddFieldDef(); }
        protected internal override string GetDisplayName() { return Name; }
        /// <summary>The field class for a field type, null for the types the stand-in has no field class for.</summary>
        internal static TField NewField(TFieldType T, Component Owner)
        {
            switch (T)
            {
                case TFieldType.ftString: case TFieldType.ftFixedChar: return new TStringField(Owner);
                case TFieldType.ftWideString: return new TWideStringField(Owner);
                case TFieldType.ftSmallint: return new TSmallintField(Owner);
                case TFieldType.ftInteger: return new TIntegerField(Owner);
                case TFieldType.ftWord: return new TWordField(Owner);
                case TFieldType.ftAutoInc: return new TAutoIncField(Owner);
                case TFieldType.ftLargeint: return new TLargeintField(Owner);
                case TFieldType.ftBoolean: return new TBooleanField(Owner);
                case TFieldType.ftFloat: return new TFloatField(Owner);
                case TFieldType.ftCurrency: return new TCurrencyField(Owner);
                case TFieldType.ftDate: return new TDateField(Owner);
                case TFieldType.ftTime: return new TTimeField(Owner);
                case TFieldType.ftDateTime: case TFieldType.ftTimeStamp: return new TDateTimeField(Owner);
                case TFieldType.ftBlob: case TFieldType.ftTypedBinary: return new TBlobField(Owner);
                case TFieldType.ftMemo: case TFieldType.ftFmtMemo: return new TMemoField(Owner);
                case TFieldType.ftGraphic: return new TGraphicField(Owner);
                case TFieldType.ftADT: return new TADTField(Owner);
                case TFieldType.ftArray: return new TArrayField(Owner);
                default: return null;
            }
        }
        /// <summary>Creates the field (and its children) for this definition, in the dataset or under ParentField.</summary>
        public TField CreateField(Component Owner, TObjectField ParentField = null, string FieldName = "", bool CreateChildren = true)
        {
            var f = NewField(DataType, Owner);
            if (f == null) Db.DatabaseError(SysUtils.Format(DBConsts.SUnknownFieldType, Name), (Collection as TFieldDefs)?.FDataSet);
            f.FieldName = string.IsNullOrEmpty(FieldName) ? Name : FieldName;
            if (f is TStringField && Size > 0) f.Size = Size;
            if (f is TArrayField) f.Size = Size;
            f.Required = Required;
            f.SetDataType(DataType);
            if (ParentField != null) f.ParentField = ParentField; else f.DataSet = (Collection as TFieldDefs)?.FDataSet;
            if (CreateChildren && f is TObjectField o && HasChildDefs())
            {
                if (DataType == TFieldType.ftArray) for (int i = 0; i < Size; i++) ChildDefs[0].CreateField(Owner, o, f.FieldName + "[" + i + "]");
                else foreach (TFieldDef c in ChildDefs) c.CreateField(Owner, o);
            }
            return f;
        }
    }

    /// <summary>TDataSource: connects a dataset to data links; passes the dataset's events to them.</summary>
    public class TDataSource : TComponent
    {
        internal TDataSet FDataSet;
        internal readonly List<TDataLink> FDataLinks = new List<TDataLink>();
        internal TDataSetState FState;
        bool FEnabled = true;
        public TDataSource(Component AOwner) : base(AOwner) { }
        public TDataSet DataSet
        {
            get { return FDataSet; }
            set { if (value == FDataSet) return; FDataSet?.RemoveDataSource(this); value?.AddDataSource(this); }
        }
        public bool Enabled { get { return FEnabled; } set { FEnabled = value; UpdateState(); } }
        public bool AutoEdit { get; set; } = true;
        public TDataSetState State => FState;
        public void Edit() { if (AutoEdit && FState == TDataSetState.dsBrowse) FDataSet.Edit(); }
        internal TDataSetState TargetState() { return FEnabled && FDataSet != null ? FDataSet.State : TDataSetState.dsInactive; }
        internal void UpdateState() { SetState(TargetState()); }
        void SetState(TDataSetState Value)
        {
            if (FState == Value) return;
            FState = Value;
            NotifyDataLinks(TDataEvent.deUpdateState, 0);
        }
        internal void DataEvent(TDataEvent Event, int Info)
        {
            if (Event == TDataEvent.deUpdateState) UpdateState();
            else if (Event == TDataEvent.deDisabledStateChange) { if (Info == 0) UpdateState(); }
            else if (FState != TDataSetState.dsInactive) NotifyDataLinks(Event, Info);
        }
        /// <summary>The single-record links first, then the multi-record ones (grids), as Delphi does.</summary>
        void NotifyDataLinks(TDataEvent Event, int Info)
        {
            var links = FDataLinks.ToArray();
            for (int i = links.Length - 1; i >= 0; i--) if (links[i].FBufferCount == 1) links[i].DataEvent(Event, Info);
            for (int i = links.Length - 1; i >= 0; i--) if (links[i].FBufferCount > 1) links[i].DataEvent(Event, Info);
        }
        internal void AddDataLink(TDataLink DataLink) { FDataLinks.Add(DataLink); DataLink.FDataSource = this; FDataSet?.UpdateBufferCount(); DataLink.UpdateState(); }
        internal void RemoveDataLink(TDataLink DataLink) { DataLink.FDataSource = null; FDataLinks.Remove(DataLink); DataLink.UpdateState(); FDataSet?.UpdateBufferCount(); }
        public override void Destroy()
        {
            DataSet = null;
            while (FDataLinks.Count > 0) RemoveDataLink(FDataLinks[FDataLinks.Count - 1]);
            base.Destroy();
        }
    }

    /// <summary>
    /// TDataLink: a control's view of a data source. It sees BufferCount records of the dataset's window, from FFirstRecord on;
    /// ActiveRecord is the dataset's active record relative to that first one, and setting it switches the record the fields read.
    /// </summary>
    public class TDataLink : TPersistentObject
    {
        internal TDataSource FDataSource;
        internal int FBufferCount = 1, FFirstRecord;
        internal bool FActive, FEditing, FReadOnly, FUpdating;
        public TDataLink() { }
        public TDataSource DataSource
        {
            get { return FDataSource; }
            set { if (value == FDataSource) return; FDataSource?.RemoveDataLink(this); value?.AddDataLink(this); }
        }
        public TDataSet DataSet => FDataSource?.DataSet;
        public bool Active => FActive;
        public bool Editing => FEditing;
        public bool VisualControl { get; set; }
        public bool ReadOnly { get { return FReadOnly; } set { if (FReadOnly != value) { FReadOnly = value; UpdateState(); } } }
        public int ActiveRecord
        {
            get { var ds = DataSet; return ds == null || ds.State == TDataSetState.dsSetKey ? 0 : ds.FActiveRecord - FFirstRecord; }
            set { var ds = DataSet; if (ds != null && ds.State != TDataSetState.dsSetKey) ds.FActiveRecord = value + FFirstRecord; }
        }
        public int BufferCount
        {
            get { return FBufferCount; }
            set
            {
                if (FBufferCount == value) return;
                FBufferCount = value;
                if (FActive) { UpdateRange(); DataSet.UpdateBufferCount(); UpdateRange(); }
            }
        }
        public int RecordCount { get { var ds = DataSet; return ds == null ? 0 : Math.Min(ds.FRecordCount, FBufferCount); } }
        public bool BOF => DataSet.Bof;
        public bool Eof => DataSet.Eof;
        public bool Edit() { if (!FReadOnly && FDataSource != null) FDataSource.Edit(); return FEditing; }
        public void UpdateRecord() { FUpdating = true; try { UpdateData(); } finally { FUpdating = false; } }
        public virtual bool ExecuteAction(TBasicAction Action) { if (Action.HandlesTarget(DataSource)) { Action.ExecuteTarget(DataSource); return true; } return false; }
        public virtual bool UpdateAction(TBasicAction Action) { if (Action.HandlesTarget(DataSource)) { Action.UpdateTarget(DataSource); return true; } return false; }

        internal void UpdateState()
        {
            SetActive(FDataSource != null && FDataSource.State != TDataSetState.dsInactive);
            SetEditing(FDataSource != null && !FReadOnly && (FDataSource.State == TDataSetState.dsEdit || FDataSource.State == TDataSetState.dsInsert || FDataSource.State == TDataSetState.dsSetKey));
        }
        void SetActive(bool Value)
        {
            if (FActive == Value) return;
            FActive = Value;
            if (Value) UpdateRange(); else FFirstRecord = 0;
            ActiveChanged();
        }
        void SetEditing(bool Value) { if (FEditing != Value) { FEditing = Value; EditingChanged(); } }
        /// <summary>Keeps the dataset's active record inside this link's window, and the window full where the records allow.</summary>
        internal void UpdateRange()
        {
            var ds = DataSet;
            if (ds == null) return;
            int min = Math.Max(0, ds.FActiveRecord - FBufferCount + 1);
            int max = Math.Min(ds.FBufferCount - FBufferCount, ds.FActiveRecord);
            if (FFirstRecord < min) FFirstRecord = min;
            if (FFirstRecord > max) FFirstRecord = max;
            if (FFirstRecord > 0 && ds.FRecordCount - FFirstRecord < FBufferCount) FFirstRecord = Math.Max(0, ds.FRecordCount - FBufferCount);
            if (FFirstRecord < 0) FFirstRecord = 0;
        }

        /// <summary>DataEvent: the dataset's news turned into the link's virtuals; scrolling reports how far this link's window moved.</summary>
        protected internal virtual void DataEvent(TDataEvent Event, int Info)
        {
            if (Event == TDataEvent.deUpdateState) { UpdateState(); return; }
            if (!FActive) return;
            switch (Event)
            {
                case TDataEvent.deFieldChange: case TDataEvent.deRecordChange:
                    if (!FUpdating) RecordChanged(Event == TDataEvent.deFieldChange ? TField.FromHandle(Info) : null);
                    break;
                case TDataEvent.deDataSetChange: case TDataEvent.deDataSetScroll: case TDataEvent.deLayoutChange:
                    FFirstRecord += Info;
                    int first = FFirstRecord;
                    UpdateRange();
                    if (Event == TDataEvent.deDataSetChange) DataSetChanged();
                    else if (Event == TDataEvent.deDataSetScroll) DataSetScrolled(FFirstRecord - first);
                    else LayoutChanged();
                    break;
                case TDataEvent.deUpdateRecord: UpdateRecord(); break;
                case TDataEvent.deCheckBrowseMode: CheckBrowseMode(); break;
                case TDataEvent.deFocusControl: FocusControl(TField.FromHandle(Info)); break;
            }
        }
        protected internal virtual void ActiveChanged() { }
        protected internal virtual void CheckBrowseMode() { }
        protected internal virtual void DataSetChanged() { RecordChanged(null); }
        protected internal virtual void DataSetScrolled(int Distance) { DataSetChanged(); }
        protected internal virtual void EditingChanged() { }
        protected internal virtual void FocusControl([In] TField Field) { }
        protected internal virtual void LayoutChanged() { DataSetChanged(); }
        protected internal virtual void RecordChanged(TField Field) { }
        protected internal virtual void UpdateData() { }
        protected internal virtual int MoveBy(int Distance) { return DataSet.MoveBy(Distance); }
        public override void Destroy() { FActive = false; FEditing = false; DataSource = null; base.Destroy(); }
    }

    /// <summary>
    /// TClientDataSet: the memory dataset. Its rows live in a System.Data.DataTable, one column a leaf field (by FullName)
    /// plus a hidden row id that is the bookmark; the cursor is a row index (-1 before the first, Count after the last).
    /// </summary>
    public class TClientDataSet : TDataSet
    {
        const string RowIdColumn = "\u0001RowId";
        DataTable FTable;
        DataColumn FIdColumn;
        DataColumn[] FColumns = new DataColumn[0];
        int FCursor = -1, FNextId = 1;
        bool FCursorOpen, FReadOnly;
        public TClientDataSet(Component AOwner) : base(AOwner) { }
        public bool ReadOnly { get { return FReadOnly; } set { FReadOnly = value; } }
        /// <summary>CreateDataSet: a new empty table from FieldDefs (or, without them, from the persistent fields), then Open.</summary>
        public void CreateDataSet()
        {
            CheckInactive();
            if (FieldDefs.Count == 0 && FieldCount > 0) DefsFromFields(FieldDefs, Fields);
            if (FieldDefs.Count == 0) Db.DatabaseError(DBConsts.SMissingDataPacket, this);
            FTable = new DataTable(string.IsNullOrEmpty(Name) ? "ClientDataSet" : Name);
            FIdColumn = FTable.Columns.Add(RowIdColumn, typeof(int));
            foreach (TFieldDef d in FieldDefs) AddColumn(d, d.Name);
            FNextId = 1;
            Open();
        }
        static void DefsFromFields(TFieldDefs Defs, TFields Fields)
        {
            foreach (TField f in Fields.FList)
            {
                if (f.FieldKind != TFieldKind.fkData) continue;
                var d = Defs.AddFieldDef();
                d.Name = f.FieldName; d.DataType = f.DataType; d.Required = f.Required; d.Size = f is TStringField ? f.Size : 0;
                if (f is TObjectField o)
                {
                    if (f is TArrayField) { d.Size = o.FieldCount; if (o.FieldCount > 0) DefsFromFields(d.ChildDefs, FirstOnly(o.Fields)); }
                    else DefsFromFields(d.ChildDefs, o.Fields);
                }
            }
        }
        static TFields FirstOnly(TFields Fields) { var r = new TFields((TDataSet)null); r.FList.Add(Fields.FList[0]); return r; }
        void AddColumn(TFieldDef D, string Path)
        {
            if (D.DataType == TFieldType.ftADT) { foreach (TFieldDef c in D.ChildDefs) AddColumn(c, Path + "." + c.Name); return; }
            if (D.DataType == TFieldType.ftArray)
            {
                if (!D.HasChildDefs()) Db.DatabaseError(SysUtils.Format(DBConsts.SUnknownFieldType, D.Name), this);
                for (int i = 0; i < D.Size; i++) AddColumn(D.ChildDefs[0], Path + "[" + i + "]");
                return;
            }
            var t = ColumnType(D.DataType);
            if (t == null) Db.DatabaseError(SysUtils.Format(DBConsts.SUnknownFieldType, D.Name), this);
            var col = FTable.Columns.Add(Path, t);
            if (t == typeof(string) && D.Size > 0) col.MaxLength = D.Size;
            if (D.DataType == TFieldType.ftAutoInc) { col.AutoIncrement = true; col.AutoIncrementSeed = 1; }
        }
        static Type ColumnType(TFieldType T)
        {
            switch (T)
            {
                case TFieldType.ftString: case TFieldType.ftFixedChar: case TFieldType.ftWideString: return typeof(string);
                case TFieldType.ftSmallint: case TFieldType.ftInteger: case TFieldType.ftWord: case TFieldType.ftAutoInc: return typeof(int);
                case TFieldType.ftLargeint: return typeof(long);
                case TFieldType.ftBoolean: return typeof(bool);
                case TFieldType.ftFloat: case TFieldType.ftCurrency: return typeof(double);
                case TFieldType.ftDate: case TFieldType.ftTime: case TFieldType.ftDateTime: case TFieldType.ftTimeStamp: return typeof(DateTime);
                case TFieldType.ftBlob: case TFieldType.ftMemo: case TFieldType.ftGraphic: case TFieldType.ftFmtMemo: case TFieldType.ftTypedBinary: return typeof(byte[]);
                default: return null;
            }
        }

        internal override bool IsCursorOpen() { return FCursorOpen; }
        internal override void InternalOpen()
        {
            if (FTable == null) Db.DatabaseError(DBConsts.SMissingDataPacket, this);
            if (DefaultFields) CreateFields();
            BindFields();
            FCursor = -1;
            FCursorOpen = true;
        }
        internal override void BindFields()
        {
            base.BindFields();
            FColumns = new DataColumn[FSlotCount];
            foreach (TField f in FieldList.FList)
            {
                if (f.FSlot < 0) continue;
                var col = FTable.Columns[f.FullName];
                if (col == null) Db.DatabaseError(SysUtils.Format(DBConsts.SFieldNotFound, f.FullName), this);
                FColumns[f.FSlot] = col;
            }
        }
        internal override void InternalClose() { FCursorOpen = false; if (DefaultFields) DestroyFields(); FColumns = new DataColumn[0]; }
        internal override void InternalFirst() { FCursor = -1; }
        internal override void InternalLast() { FCursor = FTable.Rows.Count; }
        internal override TGetResult GetRecord(TRecordBuffer Buffer, TGetMode GetMode, bool DoCheck)
        {
            int n = FTable.Rows.Count;
            switch (GetMode)
            {
                case TGetMode.gmNext: if (FCursor >= n - 1) { FCursor = n; return TGetResult.grEOF; } FCursor++; break;
                case TGetMode.gmPrior: if (FCursor <= 0) { FCursor = -1; return TGetResult.grBOF; } FCursor = Math.Min(FCursor, n) - 1; break;
                default: if (FCursor < 0 || FCursor >= n) return TGetResult.grError; break;
            }
            var row = FTable.Rows[FCursor];
            for (int i = 0; i < FColumns.Length && i < Buffer.Values.Length; i++) { var v = FColumns[i] == null ? null : row[FColumns[i]]; Buffer.Values[i] = v is DBNull ? null : v is byte[] b ? b.Clone() : v; }
            Buffer.Flag = TBookmarkFlag.bfCurrent;
            Buffer.Bookmark = ((int)row[FIdColumn]).ToString(CultureInfo.InvariantCulture);
            return TGetResult.grOK;
        }
        int IndexOfBookmark(string Bookmark)
        {
            int id;
            if (FTable == null || !int.TryParse(Bookmark, NumberStyles.None, CultureInfo.InvariantCulture, out id)) return -1;
            for (int i = 0; i < FTable.Rows.Count; i++) if ((int)FTable.Rows[i][FIdColumn] == id) return i;
            return -1;
        }
        internal override void InternalGotoBookmarkStr(string Bookmark)
        {
            int i = IndexOfBookmark(Bookmark);
            if (i < 0) Db.DatabaseError(DBConsts.SRecordNotFound, this);
            FCursor = i;
        }
        internal override bool BookmarkStrValid(string Bookmark) { return IndexOfBookmark(Bookmark) >= 0; }
        /// <summary>Bookmarks compare by record position; one of a deleted record by its row id.</summary>
        internal override int CompareBookmarkStr(string Bookmark1, string Bookmark2)
        {
            int a = IndexOfBookmark(Bookmark1), b = IndexOfBookmark(Bookmark2);
            if (a >= 0 && b >= 0) return Math.Sign(a - b);
            int x, y;
            int.TryParse(Bookmark1, NumberStyles.None, CultureInfo.InvariantCulture, out x); int.TryParse(Bookmark2, NumberStyles.None, CultureInfo.InvariantCulture, out y);
            return Math.Sign(x - y);
        }
        protected internal override bool GetCanModify() { return !FReadOnly; }
        protected internal override int GetRecordCount() { CheckActive(); return FTable.Rows.Count; }
        protected internal override int GetRecNo()
        {
            CheckActive();
            var b = GetActiveRecBuf();
            return b == null || b.Flag != TBookmarkFlag.bfCurrent ? -1 : IndexOfBookmark(b.Bookmark) + 1;
        }
        protected internal override void SetRecNo(int Value)
        {
            CheckBrowseMode();
            int n = FTable.Rows.Count;
            if (n == 0 || Value == RecNo) return;
            FCursor = Math.Max(1, Math.Min(Value, n)) - 1;
            Resync(TResyncMode.rmCenter);
        }
        internal override void InternalPost()
        {
            var buf = ActiveBuffer;
            bool insert = State == TDataSetState.dsInsert;
            var row = insert ? FTable.NewRow() : FTable.Rows[FCursor];
            for (int i = 0; i < FColumns.Length; i++)
            {
                var col = FColumns[i];
                if (col == null || (insert && col.AutoIncrement && buf.Values[i] == null)) continue;
                row[col] = buf.Values[i] ?? DBNull.Value;
            }
            if (!insert) return;
            row[FIdColumn] = FNextId++;
            int at = buf.Flag == TBookmarkFlag.bfInserted ? IndexOfBookmark(buf.Bookmark) : -1;
            if (at < 0) { FTable.Rows.Add(row); FCursor = FTable.Rows.Count - 1; }
            else { FTable.Rows.InsertAt(row, at); FCursor = at; }
        }
        internal override void InternalDelete() { FTable.Rows.RemoveAt(FCursor); }
        internal override object LookupValue(string KeyFields, object KeyValue, string ResultField)
        {
            if (FTable == null) return null;
            var kc = FTable.Columns[KeyFields]; var rc = FTable.Columns[ResultField];
            if (kc == null || rc == null) return null;
            string key = Convert.ToString(KeyValue, CultureInfo.InvariantCulture);
            foreach (DataRow r in FTable.Rows)
                if (Convert.ToString(r[kc], CultureInfo.InvariantCulture) == key) { var v = r[rc]; return v is DBNull ? null : v; }
            return null;
        }
    }
}

namespace Borland.Vcl.Units
{
    /// <summary>The Db unit.</summary>
    public sealed partial class Db
    {
        /// <summary>Raises EDatabaseError, prefixed with the component's name like Delphi.</summary>
        public static void DatabaseError(string Message, Component Component = null) { throw Error(Message, Component); }
        internal static EDatabaseError Error(string Message, Component Component)
        {
            string n = Component == null ? "" : TComponentHelper.GetName(Component);
            return new EDatabaseError(string.IsNullOrEmpty(n) ? Message : SysUtils.Format("%s: %s", n, Message));
        }
    }

    /// <summary>The DBCtrls unit.</summary>
    public sealed partial class DBCtrls
    {
        /// <summary>Whether a right-to-left control may mirror the alignment: not for numeric and date/time fields.</summary>
        public static bool OkToChangeFieldAlignment(TField AField, TAlignment Alignment)
        {
            if (AField == null) return Alignment != TAlignment.taCenter;
            var t = AField.DataType;
            return t < TFieldType.ftSmallint || t == TFieldType.ftBoolean ||
                (t > TFieldType.ftDateTime && t != TFieldType.ftAutoInc && t != TFieldType.ftFMTBcd && t != TFieldType.ftTimeStamp);
        }
    }
}
