/*
 * Provides property editors for grid columns. The MasterGrid editor filters the designer's
 * component names, dropping any grid whose MasterGrid chain leads back to the grid being edited.
 * The field name editor lists every field, including nested ADT and array fields, of the column's
 * grid dataset. The lookup key editor does the same for the column's LookupDataSet. Each editor
 * has a Meta class whose static Instance records the editor's type handle.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Borland.Vcl.Design;

namespace IDEGridsDlg
{
	[TUnitName("IDEGridsDlg")]
	public class TXDBGridMasterGridProperty : TComponentProperty
	{
		/// <summary>
		/// Holds the caller's callback only for the duration of GetValues.
		/// </summary>
		internal TGetStrProc FSourceProc;

		internal void FilterProc([In] String AName)
		{
			XDBGrids.TXDBGrid VParent;
			XDBGrids.TXDBGrid VGrid;

			VGrid = this.GetComponent(0) as XDBGrids.TXDBGrid;
			VParent = this.Designer.GetComponent(AName) as XDBGrids.TXDBGrid;
			// Follows MasterGrid links until the chain ends or reaches the edited grid. For
			// example, if B's master is the edited grid A, the walk from B reaches A, so B is not
			// offered; A itself is never offered.
			while (VParent != null && !object.Equals(VParent, VGrid))
				VParent = VParent.MasterGrid as XDBGrids.TXDBGrid;
			if (VParent == null)
				this.FSourceProc(AName);
		}

		public override void GetValues(TGetStrProc Proc)
		{
			this.FSourceProc = Proc;
			try
			{
				// The base lists the names through FilterProc, which passes on only those that
				// were not dropped.
				base.GetValues(new TGetStrProc(this.FilterProc));
			}
			finally
			{
				this.FSourceProc = null;
			}
		}

		public TXDBGridMasterGridProperty([In] IDesigner ADesigner, Int32 APropCount)
			: base(ADesigner, APropCount)
		{
		}

		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTXDBGridMasterGridProperty : TBasePropertyEditor.MetaTBasePropertyEditor
		{
			public static MetaTXDBGridMasterGridProperty Instance = new MetaTXDBGridMasterGridProperty();

			public MetaTXDBGridMasterGridProperty()
			{
				FInstanceTypeHandle = typeof(TXDBGridMasterGridProperty).TypeHandle;
			}
		}
	}

	[TUnitName("IDEGridsDlg")]
	public class TXDBGridFieldNameProperty : TStringProperty
	{
		public override TPropertyAttributes GetAttributes()
		{
			TPropertyAttributes Result;

			// Allows multiple selection, a sorted drop-down value list and reverting.
			Result = TPropertyAttributes.paMultiSelect | TPropertyAttributes.paSortList | TPropertyAttributes.paValueList | TPropertyAttributes.paRevertable;
			return Result;
		}

		public virtual Borland.Vcl.TDataSet GetDataSet()
		{
			TDataSet Result;
			XDBGrids.TXDBGrid VGrid;

			Result = null;
			VGrid = (XDBGrids.TXDBGrid)(((XDBGrids.TXColumn)this.GetComponent(0)).Grid);
			if (VGrid.DataSource != null)
				Result = VGrid.DataSource.DataSet;
			return Result;
		}

		public override void GetValues(TGetStrProc Proc)
		{
			TDataSet VDataSet;
			int I;

			VDataSet = this.GetDataSet();
			if (VDataSet != null)
			{
				// An inactive dataset is opened just long enough to read its fields and then
				// closed, with its controls disabled throughout.
				if (VDataSet.Active)
				{
					for (I = 0; I <= VDataSet.FieldCount - 1; I++)
						AddField(Proc, VDataSet.Fields.get_Fields(I));
				}
				else
				{
					VDataSet.DisableControls();
					try
					{
						VDataSet.Open();
						for (I = 0; I <= VDataSet.FieldCount - 1; I++)
							AddField(Proc, VDataSet.Fields.get_Fields(I));
						VDataSet.Close();
					}
					finally
					{
						VDataSet.EnableControls();
					}
				}
			}
		}

		public TXDBGridFieldNameProperty([In] IDesigner ADesigner, Int32 APropCount)
			: base(ADesigner, APropCount)
		{
		}

		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTXDBGridFieldNameProperty : TBasePropertyEditor.MetaTBasePropertyEditor
		{
			public static MetaTXDBGridFieldNameProperty Instance = new MetaTXDBGridFieldNameProperty();

			public MetaTXDBGridFieldNameProperty()
			{
				FInstanceTypeHandle = typeof(TXDBGridFieldNameProperty).TypeHandle;
			}
		}

		/// <summary>
		/// Reports the field's FullName, then recurses into the child fields of ADT and array
		/// fields, so nested fields appear after their parent.
		/// </summary>
		private static void AddField(TGetStrProc Proc, TField Field)
		{
			int I;

			Proc(Field.FullName);
			switch (Field.DataType)
			{
				case TFieldType.ftADT:
				case TFieldType.ftArray:
					{
						TObjectField VField = (TObjectField)(Field);
						for (I = 0; I <= VField.FieldCount - 1; I++)
							AddField(Proc, VField.Fields.get_Fields(I));
						break;
					}
			}
		}
	}

	[TUnitName("IDEGridsDlg")]
	public class TXDBGridLookupKeyFieldProperty : TXDBGridFieldNameProperty
	{
		public override Borland.Vcl.TDataSet GetDataSet()
		{
			TDataSet Result;

			// Lists fields from the column's lookup dataset instead of the grid's data source.
			Result = ((XDBGrids.TXColumn)this.GetComponent(0)).LookupDataSet;
			return Result;
		}

		public TXDBGridLookupKeyFieldProperty([In] IDesigner ADesigner, Int32 APropCount)
			: base(ADesigner, APropCount)
		{
		}

		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTXDBGridLookupKeyFieldProperty : TBasePropertyEditor.MetaTBasePropertyEditor
		{
			public static MetaTXDBGridLookupKeyFieldProperty Instance = new MetaTXDBGridLookupKeyFieldProperty();

			public MetaTXDBGridLookupKeyFieldProperty()
			{
				FInstanceTypeHandle = typeof(TXDBGridLookupKeyFieldProperty).TypeHandle;
			}
		}
	}
}
