/*
 * Connects the grid to a data source and maps grid column positions to dataset fields. AddMapping
 * appends field-list indexes to FFieldMap, growing it by doubling, and GetFields turns a position
 * back into a field; with SparseMap, names that are not found map to -1 instead of raising.
 * Dataset events are forwarded to the grid, and FModified, set by Modified, decides whether editor
 * text is written back on UpdateData or RecordChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
namespace XDBGrids
{
	[Borland.Delphi.TUnitName("XDBGrids")]
	public class TXGridDataLink : Borland.Vcl.TDataLink
	{
		internal TXCustomDBGrid FGrid;
		internal int FFieldCount;
		internal int[] FFieldMap;
		internal bool FModified;
		internal bool FInUpdateData;
		internal bool FSparseMap;
		internal bool Disposed_;
		internal bool GetDefaultFields()
		{
			int i;
			bool result = true;
			if (DataSet != null)
			{
				result = DataSet.DefaultFields;
			}
			// With a sparse map, any unmapped name means the columns no longer match the dataset's
			// default fields.
			if (result && SparseMap)
			{
				for (i = 0; i <= FFieldCount - 1; i++)
				{
					if (FFieldMap[i] < 0)
					{
						result = false;
						break;
					}
				}
			}
			return result;
		}
		internal TField GetFields(int I)
		{
			TField result;
			// Positions out of range and unmapped entries give null.
			if (0 <= I && I < FFieldCount && FFieldMap[I] >= 0)
			{
				result = DataSet.FieldList[FFieldMap[I]];
			}
			else
			{
				result = null;
			}
			return result;
		}
		protected internal override void ActiveChanged()
		{
			if (Active)
			{
				if (DataSource != null)
				{
					if (DataSource.DataSet != null)
					{
						if (DataSource.DataSet.IsUniDirectional)
						{
							Db.DatabaseError(DBConsts.SDataSetUnidirectional, null);
						}
					}
				}
			}
			// Unidirectional datasets are rejected before the grid hears of the new state, and any
			// pending edit flag is dropped.
			FGrid.LinkActive(Active);
			FModified = false;
		}
		protected internal void BuildAggMap()
		{
		}
		protected internal override void DataSetChanged()
		{
			FGrid.DataChanged();
			FModified = false;
		}
		protected internal override void DataSetScrolled(int Distance)
		{
			FGrid.Scroll(Distance);
		}
		protected internal override void FocusControl([In] TField Field)
		{
			if (Field != null)
			{
				FGrid.SelectedField = Field;
				if (object.Equals(FGrid.SelectedField, Field) && FGrid.AcquireFocus())
				{
					FGrid.ShowEditor();
				}
			}
		}
		protected internal override void EditingChanged()
		{
			FGrid.EditingChanged();
		}
		protected internal virtual bool IsAggRow(int Value)
		{
			bool result = false;
			return result;
		}
		protected internal override void LayoutChanged()
		{
			// FLayoutFromDataset is raised while the grid relayouts, so columns know the change
			// came from the dataset, and it is restored in finally.
			bool SaveLayoutFromDataset = FGrid.FLayoutFromDataset;
			FGrid.FLayoutFromDataset = true;
			try
			{
				FGrid.LayoutChanged();
			}
			finally
			{
				FGrid.FLayoutFromDataset = SaveLayoutFromDataset;
			}
			base.LayoutChanged();
		}
		protected internal override int MoveBy(int Distance)
		{
			int result = base.MoveBy(Distance);
			return result;
		}
		protected internal override void RecordChanged(TField Field)
		{
			// A pending edit is posted when another data field changes, but not when the changed
			// field is the selected one.
			if (FModified && Field != null && Field.FieldKind == TFieldKind.fkData)
			{
				if (!object.Equals(FGrid.SelectedField, Field))
				{
					FGrid.UpdateData();
				}
			}
			FGrid.RecordChanged(Field);
			FModified = false;
		}
		protected internal override void UpdateData()
		{
			// FInUpdateData marks the write-back in progress and is cleared in finally, even if
			// the grid throws.
			FInUpdateData = true;
			try
			{
				if (FModified)
				{
					FGrid.UpdateData();
				}
				FModified = false;
			}
			finally
			{
				FInUpdateData = false;
			}
		}
		protected internal int GetMappedIndex(int ColIndex)
		{
			int result;
			if (0 <= ColIndex && ColIndex < FFieldCount)
			{
				result = FFieldMap[ColIndex];
			}
			else
			{
				result = -1;
			}
			return result;
		}
		public TXGridDataLink(TXCustomDBGrid AGrid)
		{
			FGrid = AGrid;
			VisualControl = true;
		}
		public override void Destroy()
		{
			if (!Disposed_)
			{
				ClearMapping();
				base.Destroy();
				Disposed_ = true;
			}
		}
		public bool AddMapping([In] string FieldName)
		{
			bool result = true;
			int Delta = default(int);
			TField Field = default(TField);
			// The map holds at most 268435455 entries.
			if (FFieldCount >= 268435455)
			{
				XDBGrids.Units.XDBGrids.RaiseGridError(DBConsts.STooManyColumns);
			}
			// A sparse map tolerates unknown names through FindField; otherwise FieldByName raises
			// for them.
			if (SparseMap)
			{
				Field = DataSet.FindField(FieldName);
			}
			else
			{
				Field = DataSet.FieldByName(FieldName);
			}
			int[] OldMap = FFieldMap;
			// Grows only when full: 8 slots first, then doubling, clamped to the cap. Example: 8
			// full becomes 16, then 32.
			if (FFieldCount == (OldMap != null ? OldMap.Length : 0))
			{
				Delta = OldMap != null ? OldMap.Length : 0;
				if (Delta == 0)
				{
					Delta = 8;
				}
				else
				{
					Delta += Delta;
				}
				if (Delta < FFieldCount)
				{
					Delta = FFieldCount + 1;
				}
				if (Delta > 268435455)
				{
					Delta = 268435455;
				}
				{
					int[] NewMap = new int[Delta];
					if (OldMap != null)
					{
						int CopyLength = OldMap.Length;
						if (CopyLength > Delta)
						{
							CopyLength = Delta;
						}
						if (CopyLength > 0)
						{
							Array.Copy(OldMap, NewMap, CopyLength);
						}
					}
					FFieldMap = NewMap;
				}
			}
			if (Field != null)
			{
				// Stores the field's position in the dataset's field list and registers the grid
				// for notification when the field is freed.
				FFieldMap[FFieldCount] = DataSet.FieldList.IndexOfObject(Field);
				Field.FreeNotification(FGrid);
			}
			else
			{
				FFieldMap[FFieldCount] = -1;
			}
			FFieldCount++;
			return result;
		}
		public void ClearMapping()
		{
			FFieldMap = null;
			FFieldCount = 0;
		}
		public void Modified()
		{
			FModified = true;
		}
		public void Reset()
		{
			// With unsaved editor changes, resetting refreshes the record and editor from the
			// fields instead of cancelling the dataset.
			if (FModified)
			{
				RecordChanged(null);
			}
			else
			{
				DataSet.Cancel();
			}
		}
		[System.ComponentModel.Browsable(false)]
		public bool DefaultFields
		{
			get
			{
				bool result = GetDefaultFields();
				return result;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public int FieldCount
		{
			get
			{
				int result = FFieldCount;
				return result;
			}
		}
		[IndexerName("Fields")]
		[System.ComponentModel.Browsable(false)]
		public TField this[int I]
		{
			get
			{
				TField result = GetFields(I);
				return result;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public bool SparseMap
		{
			get
			{
				bool result = FSparseMap;
				return result;
			}
			set
			{
				FSparseMap = value;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public TXCustomDBGrid Grid
		{
			get
			{
				TXCustomDBGrid result = FGrid;
				return result;
			}
		}
		static TXGridDataLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof(XDBGrids.Units.XDBGrids).TypeHandle);
		}
	}
}
