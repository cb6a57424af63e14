/*
 * Supplies design-time property editors for the data grid and its columns. The Columns editor
 * opens a separate editor window. The lookup-list field editor chooses the dataset from which
 * field names are offered. The image-index editor fills a drop-down list with index values and
 * draws each entry with its picture. It takes the pictures from one of two image lists, chosen by
 * the component type and property name. Indicator images use negative values so that both lists
 * can share one drop-down list. Each editor has a nested Meta class whose static Instance records
 * the editor's type handle.
 */
using System;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Borland.Vcl.Design;
using Borland.Vcl.Design.Units;
using XDBGrids;
using IDELinesDlg;

namespace IDEGridsDlg
{
	[TUnitName("IDEGridsDlg")]
	public class TXDBGridColumnsProperty : TCollectionProperty
	{
		public override TPropertyAttributes
		GetAttributes()
		{
			// paDialog alone means the value is changed only through the dialog opened by Edit,
			// not typed in.
			TPropertyAttributes Result = TPropertyAttributes.paDialog;
			return(Result);
		}

		public override void
		Edit()
		{
			// Only the first selected component is used, and it must be a TXDBGrid or the cast
			// throws.
			TXDBGridColumnsEditor Editor = new TXDBGridColumnsEditor(Designer, (TXDBGrid)GetComponent(0));
			Editor.Show();
		}

		public TXDBGridColumnsProperty(IDesigner ADesigner, int APropCount)
							: base(ADesigner, APropCount)
		{
		}

		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTXDBGridColumnsProperty : TBasePropertyEditor.MetaTBasePropertyEditor
		{
			public static MetaTXDBGridColumnsProperty Instance = new MetaTXDBGridColumnsProperty();

			public MetaTXDBGridColumnsProperty()
			{
				FInstanceTypeHandle = typeof(TXDBGridColumnsProperty).TypeHandle;
			}
		}

	}

	[TUnitName("IDEGridsDlg")]
	public class TXDBGridLookupListFieldProperty : TXDBGridFieldNameProperty
	{
		public override TDataSet
		GetDataSet()
		{
			// A column bound to a lookup field takes that field's own LookupDataSet; otherwise,
			// including when the column has no field, the column's LookupDataSet is used.
			TDataSet Result;
			TField Field = ((TXColumn)GetComponent(0)).Field;
			if(Field != null && Field.FieldKind == TFieldKind.fkLookup)
			{
				Result = Field.LookupDataSet;
			}
			else
			{
				Result = ((TXColumn)GetComponent(0)).LookupDataSet;
			}
			return(Result);
		}

		public TXDBGridLookupListFieldProperty(IDesigner ADesigner, int APropCount)
							: base(ADesigner, APropCount)
		{
		}

		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTXDBGridLookupListFieldProperty : TBasePropertyEditor.MetaTBasePropertyEditor
		{
			public static MetaTXDBGridLookupListFieldProperty Instance = new MetaTXDBGridLookupListFieldProperty();

			public MetaTXDBGridLookupListFieldProperty()
			{
				FInstanceTypeHandle = typeof(TXDBGridLookupListFieldProperty).TypeHandle;
			}
		}

	}

	[TUnitName("IDEGridsDlg")]
	public class TXDBGridImageIndexProperty : TIntegerProperty, ICustomPropertyDrawing, ICustomPropertyListDrawing
	{
		/// <summary>
		/// Checks only the first selected component. A grid's FillerIndex maps to TitleImages. A
		/// column title's MarkerIndex maps to the grid's Markers, and its ImageIndex maps to the
		/// grid's TitleImages. Every other case gives null. The title's Column.Grid must be a
		/// TXDBGrid or the cast throws.
		/// </summary>
		protected internal virtual TImageList
		GetImageList()
		{
			TImageList Result = null;
			MarshalByRefObject ComponentValue = GetComponent(0);
			if(ComponentValue is TXDBGrid)
			{
				if(SysUtils.CompareText(GetPropInfo().Name, "FillerIndex") == 0)
				{
					Result = ((TXDBGrid)ComponentValue).TitleImages;
				}
			}
			else if(ComponentValue is TXColumnTitle)
			{
				if(SysUtils.CompareText(GetPropInfo().Name, "MarkerIndex") == 0)
				{
					Result = ((TXDBGrid)((TXColumnTitle)ComponentValue).Column.Grid).Markers;
				}
				else if(SysUtils.CompareText(GetPropInfo().Name, "ImageIndex") == 0)
				{
					Result = ((TXDBGrid)((TXColumnTitle)ComponentValue).Column.Grid).TitleImages;
				}
			}
			return(Result);
		}

		/// <summary>
		/// Indicator images apply only to a grid's FillerIndex property; everything else returns
		/// null, so no negative entries are listed for it.
		/// </summary>
		protected internal virtual TImageList
		GetIndicators()
		{
			TImageList Result = null;
			MarshalByRefObject ComponentValue = GetComponent(0);
			if((ComponentValue is TXDBGrid) && SysUtils.CompareText(GetPropInfo().Name, "FillerIndex") == 0)
			{
				Result = ((TXDBGrid)ComponentValue).Indicators;
			}
			return(Result);
		}

		public override TPropertyAttributes
		GetAttributes()
		{
			// paValueList makes the inspector call GetValues for the drop-down list, and
			// paMultiSelect lets the editor appear when several components are selected.
			TPropertyAttributes Result = TPropertyAttributes.paMultiSelect | 
			                             TPropertyAttributes.paValueList | 
			                             TPropertyAttributes.paRevertable;
			return(Result);
		}

		/// <summary>
		/// Normal images are listed as 0 to Count-1. The indicators follow, each listed as -i-2, so
		/// with three indicators the values are -2, -3 and -4. The value -1 is never produced,
		/// which keeps the two ranges apart.
		/// </summary>
		public override void
		GetValues(TGetStrProc Proc)
		{
			TImageList ImgList;
			int i;
			ImgList = GetImageList();
			if(ImgList != null)
			{
				for(i = 0; i <= ImgList.Count - 1; i++)
				{
					Proc(SysUtils.IntToStr(i));
				}
			}
			ImgList = GetIndicators();
			if(ImgList != null)
			{
				for(i = 0; i <= ImgList.Count - 1; i++)
				{
					Proc(SysUtils.IntToStr(-i - 2));
				}
			}
		}

		public void
		ListDrawValue(string Value, TCanvas ACanvas, TRect ARect, bool ASelected)
		{
			TImageList ImgList;
			// Text that is not a number becomes -1, which takes the image-list branch and then
			// fails the Index < 0 test, so it is drawn as plain text.
			int Index = SysUtils.StrToIntDef(Value, -1);
			if(Index < -1)
			{
				ImgList = GetIndicators();
				// Undoes the encoding from GetValues: "-4" gives Index -4, taken as indicator 4-2
				// = 2.
				Index = -Index - 2;
			}
			else
			{
				ImgList = GetImageList();
			}
			// The code falls back to text-only drawing when there is no list or the index is out
			// of range. It also does so when the image plus a 2-pixel margin on each side will not
			// fit inside ARect.
			if(ImgList == null || Index < 0 || Index >= ImgList.Count || ImgList.Height + 4 > ARect.Bottom - ARect.Top
			   || ImgList.Width + 4 > ARect.Right - ARect.Left)
			{
				VCLEditors.DefaultPropertyListDrawValue(Value, ACanvas, ARect, ASelected);
			}
			else
			{
				int right = ARect.Left + ImgList.Width + 4;
				// Centres the image vertically: a 24-pixel-high row with 16-pixel images gives
				// (24-16-4)/2 = 2, added to the 2-pixel margin.
				int TopOffset = (ARect.Bottom - ARect.Top - ImgList.Height - 4) / 2;
				if(TopOffset < 0)
				{
					TopOffset = 0;
				}
				try
				{
					TColor SavePen = ACanvas.Pen.Color;
					// Setting the pen to the brush colour makes the rectangle clear the image
					// strip with no visible border; the pen is restored afterwards.
					ACanvas.Pen.Color = ACanvas.Brush.Color;
					ACanvas.Rectangle(ARect.Left, ARect.Top, right, ARect.Bottom);
					ImgList.Draw(ACanvas, ARect.Left + 2, ARect.Top + 2 + TopOffset, Index, true);
					ACanvas.Pen.Color = SavePen;
				}
				finally
				{
					// The value text is always drawn to the right of the image strip, even if
					// painting the image throws.
					VCLEditors.DefaultPropertyListDrawValue(Value, ACanvas, Types.Rect(right, ARect.Top, ARect.Right, ARect.Bottom), ASelected);
				}
			}
		}

		/// <summary>
		/// Only ever raises AHeight, to the taller image list's height plus 4, so rows stay tall
		/// enough for the test in ListDrawValue.
		/// </summary>
		public void
		ListMeasureHeight(string Value, TCanvas ACanvas, ref int AHeight)
		{
			TImageList ImgList = GetImageList();
			if(ImgList != null && ImgList.Height + 4 > AHeight)
			{
				AHeight = ImgList.Height + 4;
			}

			ImgList = GetIndicators();
			if(ImgList != null && ImgList.Height + 4 > AHeight)
			{
				AHeight = ImgList.Height + 4;
			}
		}

		/// <summary>
		/// Widens the list by the wider of the two image lists plus 4. When both lists are missing
		/// or zero-width, AWidth is left unchanged.
		/// </summary>
		public void
		ListMeasureWidth(string Value, TCanvas ACanvas, ref int AWidth)
		{
			int W = 0;
			TImageList ImgList = GetIndicators();
			if(ImgList != null)
			{
				W = ImgList.Width;
			}
			ImgList = GetImageList();
			// A null list makes the lifted comparison false, so W keeps the indicator width.
			if(ImgList?.Width > W)
			{
				W = ImgList.Width;
			}

			if(W > 0)
			{
				AWidth = AWidth + W + 4;
			}
		}

		public void
		PropDrawName(TCanvas ACanvas, TRect ARect, bool ASelected)
		{
			VCLEditors.DefaultPropertyDrawName(this, ACanvas, ARect);
		}

		public void
		PropDrawValue(TCanvas ACanvas, TRect ARect, bool ASelected)
		{
			// An empty or null visual value skips the image path and uses the inspector's default
			// value drawing.
			if(!string.IsNullOrEmpty(GetVisualValue()))
			{
				ListDrawValue(GetVisualValue(), ACanvas, ARect, ASelected);
			}
			else
			{
				VCLEditors.DefaultPropertyDrawValue(this, ACanvas, ARect);
			}
		}

		public TXDBGridImageIndexProperty(IDesigner ADesigner, int APropCount)
							: base(ADesigner, APropCount)
		{
		}

		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTXDBGridImageIndexProperty : TBasePropertyEditor.MetaTBasePropertyEditor
		{
			public static MetaTXDBGridImageIndexProperty Instance = new MetaTXDBGridImageIndexProperty();

			public MetaTXDBGridImageIndexProperty()
			{
				FInstanceTypeHandle = typeof(TXDBGridImageIndexProperty).TypeHandle;
			}
		}

	}
}

namespace IDEGridsDlg.Units
{
	public sealed class IDEGridsDlg
	{
		/// <summary>
		/// Runs the class constructors of the listed units, including the grid unit, before this
		/// unit is first used.
		/// </summary>
		static
		IDEGridsDlg()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignIntf).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignEditors).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignWindows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.VCLEditors).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ComCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Menus).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActnList).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ImgList).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActnPopup).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ToolWin).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Registry).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(XDBGrids.Units.XDBGrids).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Types).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.ComponentDesigner).TypeHandle);
		}
	}

}
