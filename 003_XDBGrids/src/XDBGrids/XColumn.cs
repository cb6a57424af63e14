/*
 * Defines one grid column: it binds a dataset field by name, holds display and editing settings,
 * and works out each value either from its own assigned setting or from defaults taken from the
 * grid and the field. FAssignedValues records which of colour, width, font, IME, alignment and
 * read-only were set explicitly; each getter returns the stored value only when its flag is set,
 * and each Is*Stored method decides whether the value differs enough from the default to be
 * written out. Columns form an expand tree by collection order: a column's parent is the nearest
 * earlier column bound to its field's parent field, or whose ExpandCols span reaches it, and
 * visibility, showing state, width and depth follow that chain. Changes are reported through
 * Changed to the collection, and Synchronize copies expand state, visibility and width onto the
 * column at the same index of the grid's ManageGrid.
 */
namespace XDBGrids;

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using XDBFields;

[Borland.Delphi.TUnitName(@"XDBGrids")]
public partial class TXColumn : Borland.Vcl.TCollectionItem
{
    /// <summary>
    /// FField is resolved lazily from FFieldName by GetField and replaced by SetField; FFieldName
    /// can hold a name while no field is bound.
    /// </summary>
    internal TField FField;
    internal string FFieldName;
    internal TColor FColor;
    internal int FWidth;
    internal Borland.Vcl.TFont FFont;
    internal TImeMode FImeMode;
    internal string FImeName;
    internal TStrings FPickList;
    internal TPopupMenu FPopupMenu;
    internal int FDropDownRows;
    internal TXColumnButtonStyle FButtonStyle;
    internal TAlignment FAlignment;
    internal bool FReadonly;
    /// <summary>
    /// Bit set of the properties set explicitly; for any flag not set, getters fall back to the
    /// Default* methods, and RestoreDefaults clears the whole set.
    /// </summary>
    internal TColumnValues FAssignedValues;
    internal bool FVisible;
    internal bool FExpanded;
    /// <summary>
    /// FStored (IsStored) marks a persisted, customized column. When it is false the column was
    /// built from the dataset, and several setters write to the bound field instead of the column.
    /// </summary>
    internal bool FStored;
    internal bool FEllipsis;
    internal bool FShowBlob;
    internal bool FShowEdit;
    internal bool FWordWrap;
    internal TVAlignment FVAlignment;
    internal TImageDraw FImageDraw;
    internal bool FQuickDraw;
    internal bool FTransparent;
    internal bool FWallpaper;
    /// <summary>
    /// Width limits in pixels; -1 means no limit. SetWidth clamps to them, and the two setters keep
    /// minimum at or below maximum.
    /// </summary>
    internal int FWidthMax;
    internal int FWidthMin;
    internal int FImageOffsetX;
    internal int FImageOffsetY;
    internal bool FCheckBox;
    /// <summary>
    /// Two texts separated by ';': the first is the checked value and the second the unchecked one,
    /// each compared case-insensitively with the field's edit text.
    /// </summary>
    internal string FCheckBoxValues;
    internal TCheckBoxToggle FCheckBoxToggle;
    /// <summary>
    /// Designed width: SetWidth updates it only while the grid is not stretching, and GetWidth
    /// returns it while a stretched grid is written, so stored layouts keep the unstretched width.
    /// </summary>
    internal int FBaseWidth;
    internal byte FLockWidth;
    internal string FHint;
    internal string FEditorHint;
    internal bool FToolTips;
    internal TToolTipsWidth FToolTipsWidth;
    internal TImageList FImages;
    internal TColor FTransparentColor;
    internal TStrings FPickText;
    internal TXPickOptions FPickOptions;
    internal TXListOptions FListOptions;
    internal bool FSuppressRTL;
    internal bool FAutoNumber;
    internal TPopupMenu FDropDownMenu;
    internal int FDropDownWidth;
    /// <summary>
    /// Number of following columns this one groups as expandable children when its field is not an
    /// ADT or array; InternalLayout trims it to the columns that exist.
    /// </summary>
    internal int FExpandCols;
    internal TXColumnExpandStyle FExpandStyle;
    internal TDialogOptions FDialogOptions;
    internal TCheckBoxStyle FCheckBoxStyle;
    internal TCheckBoxKind FCheckBoxKind;
    internal TDataSet FLookupDataSet;
    internal string FLookupKeyField;
    internal string FLookupListFields;
    internal TXColumnTitle FTitle;
    internal TXColumnReport FReport;
    internal bool Disposed_;

    internal static class ExpandConsts
    {
        /// <summary>
        /// Column step used by SetExpanded: index 0 (collapsed) moves the selection left, index 1
        /// (expanded) moves it right.
        /// </summary>
        internal static readonly int[] Direction = {-1, 1};
    }

    internal static class ImagesThemes
    {
        /// <summary>
        /// Themed check-box elements indexed [state, image index]: rows are normal, pressed, hot
        /// and disabled (the 0..3 state GetCheckBoxImage picks), and the nine columns repeat
        /// unchecked, checked and mixed for image indexes 0 to 8 from GetCheckBoxImageIndex.
        /// </summary>
        internal static readonly TThemedButton[,] Elements = {
            {TThemedButton.tbCheckBoxUncheckedNormal, TThemedButton.tbCheckBoxCheckedNormal, TThemedButton.tbCheckBoxMixedNormal, TThemedButton.tbCheckBoxUncheckedNormal, TThemedButton.tbCheckBoxCheckedNormal, TThemedButton.tbCheckBoxMixedNormal, TThemedButton.tbCheckBoxUncheckedNormal, TThemedButton.tbCheckBoxCheckedNormal, TThemedButton.tbCheckBoxMixedNormal},
            {TThemedButton.tbCheckBoxUncheckedPressed, TThemedButton.tbCheckBoxCheckedPressed, TThemedButton.tbCheckBoxMixedPressed, TThemedButton.tbCheckBoxUncheckedPressed, TThemedButton.tbCheckBoxCheckedPressed, TThemedButton.tbCheckBoxMixedPressed, TThemedButton.tbCheckBoxUncheckedPressed, TThemedButton.tbCheckBoxCheckedPressed, TThemedButton.tbCheckBoxMixedPressed},
            {TThemedButton.tbCheckBoxUncheckedHot, TThemedButton.tbCheckBoxCheckedHot, TThemedButton.tbCheckBoxMixedHot, TThemedButton.tbCheckBoxUncheckedHot, TThemedButton.tbCheckBoxCheckedHot, TThemedButton.tbCheckBoxMixedHot, TThemedButton.tbCheckBoxUncheckedHot, TThemedButton.tbCheckBoxCheckedHot, TThemedButton.tbCheckBoxMixedHot},
            {TThemedButton.tbCheckBoxUncheckedDisabled, TThemedButton.tbCheckBoxCheckedDisabled, TThemedButton.tbCheckBoxMixedDisabled, TThemedButton.tbCheckBoxUncheckedDisabled, TThemedButton.tbCheckBoxCheckedDisabled, TThemedButton.tbCheckBoxMixedDisabled, TThemedButton.tbCheckBoxUncheckedDisabled, TThemedButton.tbCheckBoxCheckedDisabled, TThemedButton.tbCheckBoxMixedDisabled}};
    }

    internal static class CheckBoxConsts
    {
        /// <summary>
        /// Frame style chosen for cbAuto and cbAutoGray, indexed by the ordinal of the grid's
        /// FixedStyle; both tables have 15 entries, for ordinals 0 to 14.
        /// </summary>
        internal static readonly TCheckBoxStyle[] AutoCheckBoxes = {TCheckBoxStyle.cbDefault, TCheckBoxStyle.cbSoft, TCheckBoxStyle.cbLoweredMild, TCheckBoxStyle.cbFlat, TCheckBoxStyle.cbLoweredGray, TCheckBoxStyle.cbMild, TCheckBoxStyle.cbDefault, TCheckBoxStyle.cbDefault, TCheckBoxStyle.cbLoweredDark, TCheckBoxStyle.cbDefault, TCheckBoxStyle.cbFlat, TCheckBoxStyle.cbFlat, TCheckBoxStyle.cbFlat, TCheckBoxStyle.cbDefault, TCheckBoxStyle.cbDefault};
        internal static readonly TCheckBoxStyle[] AutoGrayCheckBoxes = {TCheckBoxStyle.cbLoweredGray, TCheckBoxStyle.cbLoweredGray, TCheckBoxStyle.cbLoweredGray, TCheckBoxStyle.cbGray, TCheckBoxStyle.cbLoweredGray, TCheckBoxStyle.cbGray, TCheckBoxStyle.cbLoweredGray, TCheckBoxStyle.cbLoweredGray, TCheckBoxStyle.cbLoweredGray, TCheckBoxStyle.cbLoweredGray, TCheckBoxStyle.cbGray, TCheckBoxStyle.cbGray, TCheckBoxStyle.cbGray, TCheckBoxStyle.cbLoweredGray, TCheckBoxStyle.cbLoweredGray};
    }

    /// <summary>
    /// The column metaclass (TXColumnClass): creates a column in a collection.
    /// </summary>
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MetaTXColumn : TCollectionItemClass
    {
        public static new MetaTXColumn Instance = new MetaTXColumn();

        public MetaTXColumn()
        {
            FInstanceTypeHandle = typeof(TXColumn).TypeHandle;
        }

        public override object Create(TCollection Collection)
        {
            return new TXColumn(Collection);
        }
    }

    /// <summary>
    /// BeginGridLayout runs inside the base constructor call, so the grid is already in layout mode
    /// while the item joins the collection; the matching EndLayout is in the finally below. The
    /// helper returns the collection unchanged so it can sit in the base call.
    /// </summary>
    public TXColumn(TCollection Collection) : base(BeginGridLayout(Collection))
    {
        try
        {
            this.FFont = new Borland.Vcl.TFont();
            // The font starts as a copy of the grid font (or of itself with no grid), and
            // FontChanged is attached only afterwards, so this first copy does not mark cvFont.
            this.FFont.Assign(this.DefaultFont());
            this.FFont.OnChange = this.FontChanged;
            this.FImeMode = TImeMode.imDontCare;
            this.FImeName = Borland.Vcl.Units.Forms.Screen.DefaultIme;
            this.FTitle = this.CreateTitle();
            this.FReport = this.CreateReport();
            this.FVisible = true;
            this.FExpanded = true;
            this.FStored = true;
            // RestoreDefaults resets FTitle and FReport, so it runs only after both are created;
            // it also clears the assigned flags and fires Changed.
            this.RestoreDefaults();
        }
        finally
        {
            (Collection as TXDBGridColumns)?.Grid?.EndLayout();
        }
    }

    private static TCollection BeginGridLayout(TCollection Collection)
    {
        (Collection as TXDBGridColumns)?.Grid?.BeginLayout();
        return Collection;
    }

    internal void SetAlignment(TAlignment Value)
    {
        // A customized column stores the alignment and sets cvAlignment. A dataset-built column
        // instead writes it to the bound field while the grid's link is active, and
        // DefaultAlignment then reads it back from there.
        if (this.IsStored)
        {
            // Setting an equal value that was already assigned is a no-op; an equal value that was
            // only the default is still marked as assigned, so it stops following the field.
            if ((this.FAssignedValues & TColumnValues.cvAlignment) != 0 && Value == this.FAlignment)
            {
                return;
            }
            this.FAlignment = Value;
            this.FAssignedValues = this.FAssignedValues | TColumnValues.cvAlignment;
            this.Changed(false);
        }
        else
        {
            TXCustomDBGrid tcGrid = this.GetGrid();
            if (tcGrid != null && tcGrid.DataLink.Active && this.Field != null)
            {
                this.Field.Alignment = Value;
            }
        }
    }

    internal void SetColor(TColor Value)
    {
        if ((this.FAssignedValues & TColumnValues.cvColor) != 0 && Value == this.FColor)
        {
            return;
        }
        this.FColor = Value;
        this.FAssignedValues = this.FAssignedValues | TColumnValues.cvColor;
        this.Changed(false);
    }

    internal void SetImeMode(TImeMode Value)
    {
        // The value is recorded only when it differs from the grid's IME mode or was assigned
        // before, so setting the grid's own mode keeps the column following the grid; Changed
        // fires either way.
        if ((this.FAssignedValues & TColumnValues.cvImeMode) != 0 || Value != this.DefaultImeMode())
        {
            this.FImeMode = Value;
            this.FAssignedValues = this.FAssignedValues | TColumnValues.cvImeMode;
        }
        this.Changed(false);
    }

    internal void SetImeName(string Value)
    {
        if ((this.FAssignedValues & TColumnValues.cvImeName) != 0 || Value != this.DefaultImeName())
        {
            this.FImeName = Value;
            this.FAssignedValues = this.FAssignedValues | TColumnValues.cvImeName;
        }
        this.Changed(false);
    }

    internal void SetReadOnly(bool Value)
    {
        TXCustomDBGrid tcGrid = this.GetGrid();
        // For a dataset-built column with an active link the flag goes to the field; otherwise it
        // is stored on the column, as Alignment is.
        if (!this.IsStored && tcGrid != null && tcGrid.DataLink.Active && this.Field != null)
        {
            this.Field.ReadOnly = Value;
        }
        else
        {
            if ((this.FAssignedValues & TColumnValues.cvReadOnly) != 0 && Value == this.FReadonly)
            {
                return;
            }
            this.FReadonly = Value;
            this.FAssignedValues = this.FAssignedValues | TColumnValues.cvReadOnly;
            this.Changed(false);
        }
    }

    internal void SetWidth(int Value)
    {
        TXCustomDBGrid tcGrid = this.GetGrid();
        bool tcDoSetWidth = this.IsStored;
        // -1 passes through unclamped; any other value is clamped to WidthMin..WidthMax wherever
        // those are not -1. Example: WidthMin 30, WidthMax 200 and Value 250 give 200.
        if (Value != -1)
        {
            if (this.FWidthMin > -1 && Value < this.FWidthMin)
            {
                Value = this.FWidthMin;
            }
            if (this.FWidthMax > -1 && Value > this.FWidthMax)
            {
                Value = this.FWidthMax;
            }
        }
        // A dataset-built column converts the pixel width back to the field's DisplayWidth in
        // characters when the grid has a handle and FUpdateFields is set. Example: Value 100,
        // average char width 7, overhang 0: (100 + 3 - 0 - 3) / 7 = 14 characters.
        if (!tcDoSetWidth)
        {
            if (tcGrid != null)
            {
                if (tcGrid.HandleAllocated() && this.Field != null && tcGrid.FUpdateFields)
                {
                    tcGrid.Canvas.Font = this.Font;
                    Borland.Vcl.Units.Windows.GetTextMetrics(tcGrid.Canvas.Handle, out var tcMetrics);
                    this.Field.DisplayWidth = (Value + (tcMetrics.tmAveCharWidth / 2) - tcMetrics.tmOverhang - 3) / tcMetrics.tmAveCharWidth;
                }
                // The column itself takes the width unless the layout comes from the dataset and
                // no width was assigned yet; with no grid it always does.
                if (!tcGrid.FLayoutFromDataset || (this.FAssignedValues & TColumnValues.cvWidth) != 0)
                {
                    tcDoSetWidth = true;
                }
            }
            else
            {
                tcDoSetWidth = true;
            }
        }
        if (tcDoSetWidth)
        {
            // The width is recorded when it was assigned before or differs from the default, but
            // never when it is -1. FBaseWidth follows only while the grid is not stretching, so a
            // stretched width never replaces the designed one.
            if (((this.FAssignedValues & TColumnValues.cvWidth) != 0 || Value != this.DefaultWidth()) && Value != -1)
            {
                this.FWidth = Value;
                if (tcGrid == null || !tcGrid.FStretchActive)
                {
                    this.FBaseWidth = Value;
                }
                this.FAssignedValues = this.FAssignedValues | TColumnValues.cvWidth;
            }
            // Synchronize and Changed run even when nothing was recorded, so the managed grid and
            // the collection still see the call.
            this.Synchronize();
            this.Changed(false);
        }
    }

    internal void FontChanged(object Sender)
    {
        // Any change to the font object, through the Font property or directly, marks it assigned
        // so RefreshDefaultFont stops replacing it; the title then refreshes its own default font.
        this.FAssignedValues = this.FAssignedValues | TColumnValues.cvFont;
        this.Title.RefreshDefaultFont();
        this.Changed(false);
    }

    internal TAlignment GetAlignment()
    {
        TAlignment Result;
        if ((this.FAssignedValues & TColumnValues.cvAlignment) != 0)
        {
            Result = this.FAlignment;
        }
        else
        {
            Result = this.DefaultAlignment();
        }
        return Result;
    }

    internal TColor GetColor()
    {
        TColor Result;
        if ((this.FAssignedValues & TColumnValues.cvColor) != 0)
        {
            Result = this.FColor;
        }
        else
        {
            Result = this.DefaultColor();
        }
        return Result;
    }

    internal bool GetExpanded()
    {
        // Only an expandable column reports itself expanded, so a column with nothing to expand
        // never gives its place to children.
        return this.FExpanded && this.Expandable;
    }

    internal TField GetField()
    {
        TDataSet tcDataSet;
        TXCustomDBGrid tcGrid = this.GetGrid();
        // Resolved lazily: when FField is null and a name is set, the name is looked up in the
        // grid's dataset if that dataset is open or has persistent fields. A miss leaves FField
        // null and the name unchanged, so a later call tries again.
        if (this.FField == null)
        {
            if (!string.IsNullOrEmpty(this.FFieldName) && tcGrid != null && tcGrid.DataLink.DataSet != null)
            {
                tcDataSet = tcGrid.DataLink.DataSet;
                if (tcDataSet.Active || !tcDataSet.DefaultFields)
                {
                    this.SetField(tcDataSet.FindField(this.FieldName));
                }
            }
        }
        return this.FField;
    }

    internal TFont GetFont()
    {
        TNotifyEvent tcOnChange;
        // While cvFont is clear, the font is copied again from the grid whenever their handles
        // differ, with OnChange detached so the copy does not mark the font assigned.
        if ((this.FAssignedValues & TColumnValues.cvFont) == 0 && this.FFont.Handle != this.DefaultFont().Handle)
        {
            tcOnChange = this.FFont.OnChange;
            this.FFont.OnChange = null;
            this.FFont.Assign(this.DefaultFont());
            this.FFont.OnChange = tcOnChange;
        }
        return this.FFont;
    }

    internal TImeMode GetImeMode()
    {
        TImeMode Result;
        if ((this.FAssignedValues & TColumnValues.cvImeMode) != 0)
        {
            Result = this.FImeMode;
        }
        else
        {
            Result = this.DefaultImeMode();
        }
        return Result;
    }

    [return: TImeName]
    internal string GetImeName()
    {
        string Result;
        if ((this.FAssignedValues & TColumnValues.cvImeName) != 0)
        {
            Result = this.FImeName;
        }
        else
        {
            Result = this.DefaultImeName();
        }
        return Result;
    }

    internal TXColumn GetParentColumn()
    {
        int tcIndexInternal;
        TXColumn tcColumn;
        TXColumn Result = null;
        TField tcColumnField = this.Field;
        // For a child field of an ADT or array, the parent is the nearest earlier column bound to
        // the field's ParentField. Otherwise it is the nearest earlier column whose ExpandCols
        // reaches this one. Example: column 2 with ExpandCols 3 and column 4 at distance 2: column
        // 3 is checked first, and if its span is 0, column 2 becomes the parent. The first column
        // never has a parent.
        if (tcColumnField != null && tcColumnField.ParentField != null && this.Collection != null)
        {
            tcIndexInternal = this.Index - 1;
            if (tcIndexInternal >= 0)
            {
                do
                {
                    tcColumn = this.Collection[tcIndexInternal] as TXColumn;
                    if (System.Object.Equals(tcColumnField.ParentField, tcColumn.Field))
                    {
                        Result = tcColumn;
                        break;
                    }
                    tcIndexInternal = tcIndexInternal - 1;
                }
                while (tcIndexInternal != -1);
            }
        }
        else if (this.Collection != null)
        {
            tcIndexInternal = this.Index - 1;
            if (tcIndexInternal >= 0)
            {
                do
                {
                    tcColumn = this.Collection[tcIndexInternal] as TXColumn;
                    if (tcColumn.ExpandCols >= this.Index - tcIndexInternal)
                    {
                        Result = tcColumn;
                        break;
                    }
                    tcIndexInternal = tcIndexInternal - 1;
                }
                while (tcIndexInternal != -1);
            }
        }
        return Result;
    }

    internal TStrings GetPickList()
    {
        // Created on first read, so callers of PickList never see null; SetPickList(null) and
        // RestoreDefaults free it again.
        if (this.FPickList == null)
        {
            this.FPickList = new TStringList();
        }
        return this.FPickList;
    }

    internal bool GetReadOnly()
    {
        bool Result;
        if ((this.FAssignedValues & TColumnValues.cvReadOnly) != 0)
        {
            Result = this.FReadonly;
        }
        else
        {
            Result = this.DefaultReadOnly();
        }
        return Result;
    }

    internal bool GetShowing()
    {
        TXColumn tcColumn;
        // A column shows when it is visible and not itself expanded, since an expanded column's
        // place goes to its children, and when no ancestor is collapsed: the loop climbs while
        // parents are expanded and succeeds only when it runs out of parents. Example: a child of
        // an expanded top-level column shows; a child of a collapsed one stops at that parent and
        // does not.
        bool Result = !this.Expanded && this.Visible;
        if (Result)
        {
            tcColumn = this;
            do
            {
                tcColumn = tcColumn.ParentColumn;
            }
            while (tcColumn != null && tcColumn.Expanded);
            Result = tcColumn == null;
        }
        return Result;
    }

    internal int GetWidth()
    {
        TXCustomDBGrid tcGrid = this.GetGrid();
        // tcStretching is true while the grid, or its column state, is being written out.
        bool tcStretching = tcGrid != null && ((TComponentHelper.get_ComponentState(tcGrid) & TComponentState.csWriting) != 0 || (tcGrid.FColumnsState & TComponentState.csWriting) != 0);
        int Result;
        // A column that is not showing reports 0 when the grid has no column lines and -1
        // otherwise, except while it is being written, when its real width is reported.
        if (!this.Showing && !tcStretching)
        {
            if (tcGrid != null && (tcGrid.Options & TXDBGridOptions.dgColLines) == 0)
            {
                Result = 0;
            }
            else
            {
                Result = -1;
            }
        }
        else if ((this.FAssignedValues & TColumnValues.cvWidth) != 0)
        {
            // While a stretched grid is written, the designed FBaseWidth is returned instead of
            // the stretched FWidth.
            if (tcGrid != null && tcGrid.FStretchActive && tcStretching)
            {
                Result = this.FBaseWidth;
            }
            else
            {
                Result = this.FWidth;
            }
        }
        else
        {
            Result = this.DefaultWidth();
        }
        return Result;
    }

    internal bool GetVisible()
    {
        bool Result = this.FVisible;
        if (Result)
        {
            TXColumn tcParentColumn = this.ParentColumn;
            // Visibility is inherited: a hidden ancestor hides the column, checked recursively
            // through each parent's Visible.
            Result = Result && tcParentColumn?.Visible != false;
        }
        return Result;
    }

    internal bool IsAlignmentStored()
    {
        // Each Is*Stored method needs the flag and a value that differs from the current default,
        // so a value assigned equal to the default is not written out.
        return (this.FAssignedValues & TColumnValues.cvAlignment) != 0 && this.FAlignment != this.DefaultAlignment();
    }

    internal bool IsColorStored()
    {
        return (this.FAssignedValues & TColumnValues.cvColor) != 0 && this.FColor != this.DefaultColor();
    }

    internal bool IsFontStored()
    {
        return (this.FAssignedValues & TColumnValues.cvFont) != 0;
    }

    internal bool IsImeModeStored()
    {
        return (this.FAssignedValues & TColumnValues.cvImeMode) != 0 && this.FImeMode != this.DefaultImeMode();
    }

    internal bool IsImeNameStored()
    {
        // Null IME names are compared as empty strings.
        return (this.FAssignedValues & TColumnValues.cvImeName) != 0 && string.CompareOrdinal(this.FImeName ?? "", this.DefaultImeName() ?? "") != 0;
    }

    internal bool IsReadOnlyStored()
    {
        return (this.FAssignedValues & TColumnValues.cvReadOnly) != 0 && this.FReadonly != this.DefaultReadOnly();
    }

    internal bool IsWidthStored()
    {
        TXCustomDBGrid tcGrid = this.GetGrid();
        bool Result;
        // A stretched grid compares the designed width, any other the current width. A width equal
        // to the default is not stored, except that 64, the no-grid default from DefaultWidth, is
        // still written. Example: default 64 and width 64 give true; default 80 and width 80 give
        // false.
        if (tcGrid != null && tcGrid.FStretchActive)
        {
            Result = (this.FAssignedValues & TColumnValues.cvWidth) != 0 && !(this.FBaseWidth == this.DefaultWidth() && this.FBaseWidth != 64);
        }
        else
        {
            Result = (this.FAssignedValues & TColumnValues.cvWidth) != 0 && !(this.FWidth == this.DefaultWidth() && this.FWidth != 64);
        }
        return Result;
    }

    internal void SetButtonStyle(TXColumnButtonStyle Value)
    {
        if (Value != this.FButtonStyle)
        {
            this.FButtonStyle = Value;
            this.Changed(false);
        }
    }

    internal void SetExpanded(bool Value)
    {
        if (Value != this.FExpanded)
        {
            TXCustomDBGrid tcGrid = this.GetGrid();
            // During loading or without a grid only the flag changes; otherwise the editor is
            // hidden, the flag applied and the selection kept on a showing column.
            if (tcGrid == null || (TComponentHelper.get_ComponentState(tcGrid) & TComponentState.csLoading) != 0)
            {
                this.FExpanded = Value;
                this.Changed(true);
            }
            else
            {
                // Whether the selected column was showing is read before the change, so the
                // selection moves only when this change hid it.
                bool tcColumnShowing = tcGrid.Columns[tcGrid.SelectedIndex].Showing;
                bool tcRestoreShowEditor = tcGrid.EditorMode;
                tcGrid.HideEditor();
                try
                {
                    int tcSelIndex = tcGrid.Col;
                    this.FExpanded = Value;
                    this.Synchronize();
                    this.Changed(true);
                    if (tcColumnShowing)
                    {
                        // If the column at the old raw position no longer shows, MoveCol steps
                        // right after expanding or left after collapsing to the next showing
                        // column; if it still shows but Col moved, Col is put back.
                        if (!tcGrid.Columns[tcGrid.RawToDataColumn(tcSelIndex)].Showing)
                        {
                            tcGrid.MoveCol(tcSelIndex, ExpandConsts.Direction[this.FExpanded ? 1 : 0]);
                        }
                        else if (tcGrid.Col != tcSelIndex)
                        {
                            tcGrid.Col = tcSelIndex;
                        }
                    }
                }
                finally
                {
                    // The editor is reopened in finally only if it was open before, even when the
                    // layout change throws.
                    if (tcRestoreShowEditor)
                    {
                        tcGrid.ShowEditor();
                    }
                }
                // After the change the designer, the stretching and the managed grid are updated,
                // and an expandable column is reported through ColExpand.
                tcGrid.UpdateDesigner();
                tcGrid.StretchGrid();
                tcGrid.Synchronize();
                if (this.Expandable)
                {
                    tcGrid.ColExpand(this);
                }
            }
        }
    }

    internal virtual void SetField(TField Value)
    {
        if (!System.Object.Equals(this.FField, Value))
        {
            // Free notification moves from the old field to the new one, so the grid hears when
            // the bound field is destroyed.
            if (this.FField != null)
            {
                if (this.GetGrid() != null)
                {
                    this.FField.RemoveFreeNotification(this.GetGrid());
                }
            }
            // A field already being destroyed is treated as null, so the column never binds to it.
            if (Value != null && (TComponentHelper.get_ComponentState(Value) & TComponentState.csDestroying) != 0)
            {
                Value = null;
            }
            this.FField = Value;
            if (Value != null)
            {
                if (this.GetGrid() != null)
                {
                    this.FField.FreeNotification(this.GetGrid());
                }
                // The name is taken from the field's FullName, so a nested field keeps its
                // qualified name.
                this.FFieldName = Value.FullName;
            }
            // A dataset-built column resets its settings for the new field; when it loses its
            // field, it also drops the name.
            if (!this.IsStored)
            {
                if (Value == null)
                {
                    this.FFieldName = "";
                }
                this.RestoreDefaults();
            }
            this.Changed(false);
        }
    }

    internal void SetFieldName([In()] string Value)
    {
        TXCustomDBGrid tcGrid;
        TField tcField = null;
        tcGrid = this.GetGrid();
        // The field is looked up only when the grid has a dataset and is not loading; otherwise
        // tcField stays null and the bound field is cleared by SetField(null).
        if (tcGrid != null && tcGrid.DataLink.DataSet != null && (TComponentHelper.get_ComponentState(tcGrid) & TComponentState.csLoading) == 0)
        {
            if (((Value != null) ? Value.Length : 0) > 0)
            {
                tcField = tcGrid.DataLink.DataSet.FindField(Value);
            }
        }
        this.FFieldName = Value;
        this.SetField(tcField);
        this.Changed(false);
    }

    internal void SetFont(TFont Value)
    {
        // Copies the given font, marks it assigned and refreshes the open editor so it draws with
        // the new font.
        this.FFont.Assign(Value);
        this.FAssignedValues = this.FAssignedValues | TColumnValues.cvFont;
        this.Changed(false);
        this.GetGrid()?.InvalidateEditor();
    }

    internal void SetPickList(TStrings Value)
    {
        // null frees the list, and GetPickList creates an empty one on the next read. Otherwise
        // the items are copied, and Changed fires only when one of the listed pick options is set.
        if (Value == null)
        {
            this.FPickList.Free();
            this.FPickList = null;
        }
        else
        {
            this.PickList.Assign(Value);
            if ((((TXPickOptions.poSelectPickList | TXPickOptions.poAcceptPickList | TXPickOptions.poListValueOnly) | (TXPickOptions.poSelectPickText | TXPickOptions.poAcceptPickText | TXPickOptions.poListValueOnly)) & this.PickOptions) != 0)
            {
                this.Changed(false);
            }
        }
    }

    internal void SetPopupMenu(TPopupMenu Value)
    {
        this.FPopupMenu = Value;
        // The grid registers for notification when the menu is destroyed.
        Value?.FreeNotification(this.GetGrid());
    }

    internal void SetTitle(TXColumnTitle Value)
    {
        this.FTitle.Assign(Value);
    }

    internal void SetVisible(bool Value)
    {
        if (Value != this.FVisible)
        {
            this.FVisible = Value;
            TXCustomDBGrid tcGrid = this.GetGrid();
            // On a stretching grid FStretching is held for the duration of Synchronize and cleared
            // in finally; StretchGrid then runs once, after Changed.
            if (tcGrid != null && tcGrid.FStretchActive && !tcGrid.FStretching)
            {
                tcGrid.FStretching = true;
                try
                {
                    this.Synchronize();
                }
                finally
                {
                    tcGrid.FStretching = false;
                }
            }
            else
            {
                this.Synchronize();
            }
            this.Changed(true);
            tcGrid?.StretchGrid();
        }
    }

    internal bool GetExpandable()
    {
        TField tcField = this.Field;
        bool Result;
        // ADT and array fields are always expandable; any other column is expandable when it
        // groups following columns through ExpandCols.
        if (tcField != null && (tcField.DataType == TFieldType.ftADT || tcField.DataType == TFieldType.ftArray))
        {
            Result = true;
        }
        else
        {
            Result = this.FExpandCols > 0;
        }
        return Result;
    }

    internal int GetExpandIndex()
    {
        int tcMax, tcIndex;
        TXCustomDBGrid tcGrid;
        int Result = this.Index;
        tcGrid = this.GetGrid();
        // Last collection index covered by this column and its descendants, found recursively
        // through each child's ExpandIndex; a column that cannot expand returns its own index.
        // Example: column 2 with children 3 and 4, where 4 has child 5, gives 5.
        if (this.Expandable)
        {
            tcMax = tcGrid.Columns.Count - 1;
            tcIndex = this.Index + 1;
            if (tcMax >= tcIndex)
            {
                tcMax = tcMax + 1;
                do
                {
                    if (System.Object.Equals(tcGrid.Columns[tcIndex].ParentColumn, this))
                    {
                        Result = XDBGrids.Units.XDBGrids.Max(Result, tcGrid.Columns[tcIndex].ExpandIndex);
                    }
                    tcIndex = tcIndex + 1;
                }
                while (tcIndex != tcMax);
            }
        }
        return Result;
    }

    internal int GetExpandWidth()
    {
        int tcMax, tcIndex;
        TXCustomDBGrid tcGrid;
        int Result = 0;
        if (this.Visible)
        {
            tcGrid = this.GetGrid();
            // An expanded column's width is the sum of its children's expand widths; a collapsed
            // one counts its own width plus one grid line; a hidden one counts 0. Example:
            // collapsed children 60 and 80 wide with ColLineWidth 1 give 61 + 81 = 142.
            if (this.Expanded)
            {
                tcMax = tcGrid.Columns.Count - 1;
                tcIndex = this.Index + 1;
                if (tcMax >= tcIndex)
                {
                    tcMax = tcMax + 1;
                    do
                    {
                        if (System.Object.Equals(tcGrid.Columns[tcIndex].ParentColumn, this))
                        {
                            Result = Result + tcGrid.Columns[tcIndex].ExpandWidth;
                        }
                        tcIndex = tcIndex + 1;
                    }
                    while (tcIndex != tcMax);
                }
            }
            else
            {
                Result = this.Width + tcGrid.ColLineWidth;
            }
        }
        return Result;
    }

    internal int GetCheckBoxImageIndex()
    {
        int Result;
        // 0 for unchecked, 1 for checked, 2 for a value matching neither, then 3 is added for each
        // step of CheckBoxKind. Example: the second kind (ordinal 1) when checked gives 1 + 3 = 4.
        if (this.IsCheckBoxValue(true))
        {
            Result = 1;
        }
        else if (this.IsCheckBoxValue(false))
        {
            Result = 0;
        }
        else
        {
            Result = 2;
        }
        Result = Result + (3 * (int)this.CheckBoxKind);
        TXCustomDBGrid tcGrid = this.GetGrid();
        if (tcGrid != null)
        {
            // Falls back to the first three images when the index is beyond the image list: in
            // plain drawing only when Images is set, in themed drawing also when Images is null.
            // Example: 4 becomes 4 % 3 = 1.
            if ((!tcGrid.IsGridThemed() && this.Images != null && Result >= this.Images.Count) || (tcGrid.IsGridThemed() && (this.Images == null || Result >= this.Images.Count)))
            {
                Result = Result % 3;
            }
        }
        return Result;
    }

    internal MarshalByRefObject GetCheckBoxImage(ref TBitmap Bitmap)
    {
        TXCustomDBGrid tcGrid;
        TImageList tcImageList;
        MarshalByRefObject Result = null;
        tcGrid = this.GetGrid();
        if (tcGrid != null)
        {
            // A new bitmap is created on each call and returned both through Bitmap and as the
            // result.
            Bitmap = new TBitmap();
            int tcThemedState;
            TColor tcColorSave;
            TDrawingStyle tcDrawStyleSave;
            if (tcGrid.IsGridThemed())
            {
                Bitmap.Width = tcGrid.FCheckBoxes.Width;
                Bitmap.Height = tcGrid.FCheckBoxes.Height;
                if (tcGrid.DrawEnabled())
                {
                    // Themed state: pressed (1) or hot (2) only for the cell under the mouse that
                    // is also being painted, and for ctSelectClick only when it is the current
                    // cell; otherwise 0 (normal), and 3 when the grid draws disabled.
                    if (tcGrid.FTrackCell.X == tcGrid.FPaintCell.X && tcGrid.FTrackCell.Y == tcGrid.FPaintCell.Y)
                    {
                        if (this.CheckBoxToggle == TCheckBoxToggle.ctOnCellClick || (this.CheckBoxToggle == TCheckBoxToggle.ctSelectClick && tcGrid.FTrackCell.X == tcGrid.Col && tcGrid.FTrackCell.Y == tcGrid.Row))
                        {
                            if (tcGrid.FCellPressed)
                            {
                                tcThemedState = 1;
                            }
                            else if (tcGrid.FHotCell)
                            {
                                tcThemedState = 2;
                            }
                            else
                            {
                                tcThemedState = 0;
                            }
                        }
                        else
                        {
                            tcThemedState = 0;
                        }
                    }
                    else
                    {
                        tcThemedState = 0;
                    }
                }
                else
                {
                    tcThemedState = 3;
                }
                // The state picks the row of ImagesThemes.Elements and the image index picks its
                // column.
                TThemedElementDetails tcDetails = Borland.Vcl.Units.Themes.ThemeServices().GetElementDetails(ImagesThemes.Elements[tcThemedState, this.GetCheckBoxImageIndex()]);
                Borland.Vcl.Units.Themes.ThemeServices().DrawElement(Bitmap.Canvas.Handle, tcDetails, Bitmap.Canvas.ClipRect);
            }
            else
            {
                tcImageList = tcGrid.FCheckBoxes;
                if (tcGrid.DrawEnabled())
                {
                    // Plain drawing copies the image from the grid's check-box list and adds the
                    // frame of the column's CheckBoxStyle.
                    tcImageList.GetBitmap(this.GetCheckBoxImageIndex(), Bitmap);
                    DrawCheckBoxFrame(this, ref Bitmap, true);
                }
                else
                {
                    // For disabled drawing, the list's blend colour and drawing style are switched
                    // to a selected-style blend with the grid's FixedColor and restored in
                    // finally, even if GetBitmap throws.
                    tcColorSave = tcImageList.BlendColor;
                    tcDrawStyleSave = tcImageList.DrawingStyle;
                    tcImageList.BlendColor = tcGrid.FixedColor;
                    tcImageList.DrawingStyle = TDrawingStyle.dsSelected;
                    try
                    {
                        tcImageList.GetBitmap(this.GetCheckBoxImageIndex(), Bitmap);
                        DrawCheckBoxFrame(this, ref Bitmap, false);
                    }
                    finally
                    {
                        tcImageList.DrawingStyle = tcDrawStyleSave;
                        tcImageList.BlendColor = tcColorSave;
                    }
                }
            }
            // White pixels of the result are treated as transparent.
            Bitmap.TransparentMode = TTransparentMode.tmFixed;
            Bitmap.TransparentColor = Borland.Vcl.Units.Graphics.clWhite;
            Result = Bitmap;
        }
        return Result;
    }

    internal MarshalByRefObject GetGraphicImage(ref TGraphic Graphic)
    {
        MarshalByRefObject Result = null;
        TGraphicHeader tcGraphicHeader = default;
        // Only ftGraphic fields produce an image. The result is the field itself when it is a
        // TXGraphicField, or when its graphic class is absent or TBitmap; otherwise it is a newly
        // created graphic loaded from the field's blob.
        if (this.Field != null && this.Field.DataType == TFieldType.ftGraphic)
        {
            Result = this.Field;
            if (string.CompareOrdinal(this.Field.GetType().Name, "TXGraphicField") != 0)
            {
                var tcGraphicFieldClass = XDBFields.Units.XDBFields.FieldGraphicClass(this.Field);
                if (tcGraphicFieldClass != null && !System.Object.Equals(tcGraphicFieldClass.InstanceType, typeof(TBitmap)))
                {
                    TStream tcStream;
                    tcStream = this.Field.DataSet.CreateBlobStream(this.Field, TBlobStreamMode.bmRead);
                    try
                    {
                        Graphic = Activator.CreateInstance(tcGraphicFieldClass.InstanceType) as TGraphic;
                        tcStream.Read(ref tcGraphicHeader.Count, 2);
                        tcStream.Read(ref tcGraphicHeader.HType, 2);
                        tcStream.Read(ref tcGraphicHeader.Size, 4);
                        // The blob may start with an 8-byte header (Count, HType, Size). When it
                        // does not hold Count 1 and HType 256, the stream is rewound so the
                        // graphic is read from the first byte.
                        if (tcGraphicHeader.Count != 1 || tcGraphicHeader.HType != 256)
                        {
                            tcStream.Position = 0;
                        }
                        Graphic.LoadFromStream(tcStream);
                        Result = Graphic;
                    }
                    finally
                    {
                        tcStream.Free();
                    }
                }
            }
        }
        return Result;
    }

    internal int GetImageIndex()
    {
        int Result;
        // Check boxes use the check-box index, and a Boolean field gives 1 or 0. Any other field's
        // text is read as an integer, giving -1 when it is not a number or there is no field.
        // Example: '3' gives 3, 'abc' gives -1.
        if (this.CheckBox)
        {
            Result = this.GetCheckBoxImageIndex();
        }
        else if (this.Field != null)
        {
            if (this.Field.DataType == TFieldType.ftBoolean)
            {
                Result = this.Field.AsBoolean ? 1 : 0;
            }
            else
            {
                Result = Borland.Vcl.Units.SysUtils.StrToIntDef(this.Field.AsString, -1);
            }
        }
        else
        {
            Result = -1;
        }
        return Result;
    }

    internal MarshalByRefObject GetImage(int Index, ref TBitmap Bitmap)
    {
        TImageList tcImageList;
        TXCustomDBGrid tcGrid;
        MarshalByRefObject Result = null;
        tcGrid = this.GetGrid();
        // With no grid, no image list, or an index outside 0..Images.Count-1, the result is null
        // and Bitmap is left untouched.
        if (tcGrid != null && this.Images != null && Index >= 0 && Index < this.Images.Count)
        {
            Bitmap = new TBitmap();
            tcImageList = this.Images;
            if (tcGrid.DrawEnabled())
            {
                tcImageList.GetBitmap(Index, Bitmap);
            }
            else
            {
                TColor tcColorSave = tcImageList.BlendColor;
                TDrawingStyle tcDrawStyleSave = tcImageList.DrawingStyle;
                tcImageList.BlendColor = tcGrid.FixedColor;
                tcImageList.DrawingStyle = TDrawingStyle.dsSelected;
                try
                {
                    tcImageList.GetBitmap(Index, Bitmap);
                }
                finally
                {
                    tcImageList.DrawingStyle = tcDrawStyleSave;
                    tcImageList.BlendColor = tcColorSave;
                }
            }
            // clNone leaves the bitmap opaque; any other colour becomes its fixed transparent
            // colour.
            if (this.FTransparentColor != Borland.Vcl.Units.Graphics.clNone)
            {
                Bitmap.TransparentMode = TTransparentMode.tmFixed;
                Bitmap.TransparentColor = this.FTransparentColor;
            }
            Result = Bitmap;
        }
        return Result;
    }

    internal TStrings GetPickText()
    {
        if (this.FPickText == null)
        {
            this.FPickText = new TStringList();
        }
        return this.FPickText;
    }

    internal int GetTrueWidth()
    {
        int Result;
        if ((this.FAssignedValues & TColumnValues.cvWidth) != 0)
        {
            Result = this.FWidth;
        }
        else
        {
            Result = this.DefaultWidth();
        }
        return Result;
    }

    internal bool GetVisibility()
    {
        return this.FVisible;
    }

    internal int GetWidthBase()
    {
        TXCustomDBGrid tcGrid = this.GetGrid();
        int Result;
        // With stretching active this is the designed width; otherwise it is the assigned or
        // default width, whether or not the column shows.
        if (tcGrid != null && tcGrid.FStretchActive)
        {
            Result = this.FBaseWidth;
        }
        else
        {
            Result = this.TrueWidth;
        }
        return Result;
    }

    internal bool IsCheckBoxValuesStored()
    {
        // Stored only when the values differ from the resource true and false texts joined by ';',
        // which RestoreDefaults and SetCheckBoxValues fall back to.
        return string.CompareOrdinal(this.FCheckBoxValues ?? "", string.Concat(Borland.Delphi.Units.System.ResString(typeof(Borland.Vcl.Units.DBConsts), @"Borland.Vcl.DBConsts:STextTrue"), @";", Borland.Delphi.Units.System.ResString(typeof(Borland.Vcl.Units.DBConsts), @"Borland.Vcl.DBConsts:STextFalse"))) != 0;
    }

    internal void SetAutoNumber(bool Value)
    {
        if (Value != this.FAutoNumber)
        {
            this.FAutoNumber = Value;
            this.Changed(true);
        }
    }

    internal void SetCheckBox(bool Value)
    {
        if (Value != this.FCheckBox)
        {
            this.FCheckBox = Value;
            if (this.FCheckBox)
            {
                // Re-applies the current ImageDraw through its setter, so a scaled mode is reduced
                // to idCenter once the column is a check box.
                this.ImageDraw = this.FImageDraw;
            }
            this.Changed(true);
        }
    }

    internal void SetCheckBoxKind(TCheckBoxKind Value)
    {
        if (Value != this.FCheckBoxKind)
        {
            this.FCheckBoxKind = Value;
            this.Changed(false);
        }
    }

    internal void SetCheckBoxStyle(TCheckBoxStyle Value)
    {
        if (Value != this.FCheckBoxStyle)
        {
            this.FCheckBoxStyle = Value;
            this.Changed(false);
        }
    }

    internal void SetCheckBoxValues(string Value)
    {
        // An empty or null value restores the resource true and false texts joined by ';'.
        if (string.IsNullOrEmpty(Value))
        {
            Value = string.Concat(Borland.Delphi.Units.System.ResString(typeof(Borland.Vcl.Units.DBConsts), @"Borland.Vcl.DBConsts:STextTrue"), @";", Borland.Delphi.Units.System.ResString(typeof(Borland.Vcl.Units.DBConsts), @"Borland.Vcl.DBConsts:STextFalse"));
        }
        if (string.CompareOrdinal(Value, this.FCheckBoxValues ?? "") != 0)
        {
            this.FCheckBoxValues = Value;
            this.Changed(false);
        }
    }

    internal void SetDropDownMenu(TPopupMenu Value)
    {
        this.FDropDownMenu = Value;
        Value?.FreeNotification(this.GetGrid());
        // Attaching a menu switches an automatic button to the drop-down menu style, and removing
        // it switches back; any other explicit style is left alone.
        if (Value != null && this.ButtonStyle == TXColumnButtonStyle.cbsAuto)
        {
            this.ButtonStyle = TXColumnButtonStyle.cbsDropDownMenu;
        }
        else if (Value == null && this.ButtonStyle == TXColumnButtonStyle.cbsDropDownMenu)
        {
            this.ButtonStyle = TXColumnButtonStyle.cbsAuto;
        }
    }

    internal void SetDropDownRows(int Value)
    {
        // Negative row counts are treated as 0, as are negative widths and spans in the setters
        // below.
        if (Value < 0)
        {
            Value = 0;
        }
        if (Value != this.FDropDownRows)
        {
            this.FDropDownRows = Value;
            this.Changed(false);
        }
    }

    internal void SetDropDownWidth(int Value)
    {
        if (Value < 0)
        {
            Value = 0;
        }
        if (Value != this.FDropDownWidth)
        {
            this.FDropDownWidth = Value;
            this.Changed(false);
        }
    }

    internal void SetEllipsis(bool Value)
    {
        if (Value != this.FEllipsis)
        {
            this.FEllipsis = Value;
            this.Changed(false);
        }
    }

    internal void SetExpandCols(int Value)
    {
        if (Value < 0)
        {
            Value = 0;
        }
        if (Value != this.FExpandCols)
        {
            this.FExpandCols = Value;
            // Changed(true) reports a change to all items, because the parent of each following
            // column depends on this span.
            this.Changed(true);
        }
    }

    internal void SetExpandStyle(TXColumnExpandStyle Value)
    {
        if (Value != this.FExpandStyle)
        {
            this.FExpandStyle = Value;
            this.Changed(true);
        }
    }

    internal void SetImageDraw(TImageDraw Value)
    {
        // Check boxes cannot use idScaled or any later draw mode; they are drawn centred instead.
        if (this.CheckBox && Value >= TImageDraw.idScaled)
        {
            Value = TImageDraw.idCenter;
        }
        if (Value != this.FImageDraw)
        {
            this.FImageDraw = Value;
            this.Changed(false);
        }
    }

    internal void SetImageOffsetX(int Value)
    {
        if (Value != this.FImageOffsetX)
        {
            this.FImageOffsetX = Value;
            this.Changed(false);
        }
    }

    internal void SetImageOffsetY(int Value)
    {
        if (Value != this.FImageOffsetY)
        {
            this.FImageOffsetY = Value;
            this.Changed(false);
        }
    }

    internal void SetImages(TImageList Value)
    {
        if (!System.Object.Equals(Value, this.FImages))
        {
            this.FImages = Value;
            if (Value != null)
            {
                TXCustomDBGrid tcGrid = this.GetGrid();
                Value.FreeNotification(tcGrid);
                // At design time and outside loading, a new image list whose background colour is
                // clNone makes the column transparent, unless it already is.
                if (tcGrid != null && (TComponentHelper.get_ComponentState(tcGrid) & (TComponentState.csDesigning | TComponentState.csLoading)) == TComponentState.csDesigning && !this.FTransparent && Value.BkColor == Borland.Vcl.Units.Graphics.clNone)
                {
                    this.FTransparent = true;
                }
            }
            this.Changed(false);
        }
    }

    internal void SetLookupDataSet(TDataSet Value)
    {
        if (!System.Object.Equals(Value, this.FLookupDataSet))
        {
            this.FLookupDataSet = Value;
            Value?.FreeNotification(this.Grid);
        }
    }

    internal void SetPickOptions(TXPickOptions Value)
    {
        if (Value != this.FPickOptions)
        {
            this.FPickOptions = Value;
            this.Changed(false);
        }
    }

    internal void SetPickText(TStrings Value)
    {
        if (Value == null)
        {
            this.FPickText.Free();
            this.FPickText = null;
        }
        else
        {
            this.PickText.Assign(Value);
            if ((((TXPickOptions.poSelectPickList | TXPickOptions.poAcceptPickList | TXPickOptions.poListValueOnly) | (TXPickOptions.poSelectPickText | TXPickOptions.poAcceptPickText | TXPickOptions.poListValueOnly)) & this.PickOptions) != 0)
            {
                this.Changed(false);
            }
        }
    }

    internal void SetQuickDraw(bool Value)
    {
        if (Value != this.FQuickDraw)
        {
            this.FQuickDraw = Value;
            this.Changed(false);
        }
    }

    internal void SetReport(TXColumnReport Value)
    {
        this.FReport.Assign(Value);
    }

    internal void SetShowBlob(bool Value)
    {
        if (Value != this.FShowBlob)
        {
            this.FShowBlob = Value;
            this.Changed(false);
        }
    }

    internal void SetShowEdit(bool Value)
    {
        if (Value != this.FShowEdit)
        {
            this.FShowEdit = Value;
            // Changed(true), since ShowEdit feeds CanEditShow, which InternalLayout checks on
            // every showing column.
            this.Changed(true);
        }
    }

    internal void SetSuppressRTL(bool Value)
    {
        if (Value != this.FSuppressRTL)
        {
            this.FSuppressRTL = Value;
            this.Changed(false);
        }
    }

    internal void SetToolTips(bool Value)
    {
        if (Value != this.FToolTips)
        {
            this.FToolTips = Value;
            this.Changed(false);
        }
    }

    internal void SetToolTipsWidth(TToolTipsWidth Value)
    {
        if (Value != this.FToolTipsWidth)
        {
            this.FToolTipsWidth = Value;
            this.Changed(false);
        }
    }

    internal void SetTransparent(bool Value)
    {
        if (Value != this.FTransparent)
        {
            this.FTransparent = Value;
            this.Changed(false);
        }
    }

    internal void SetTransparentColor(TColor Value)
    {
        if (Value != this.FTransparentColor)
        {
            this.FTransparentColor = Value;
            this.Changed(false);
        }
    }

    internal void SetVAlignment(TVAlignment Value)
    {
        if (Value != this.FVAlignment)
        {
            this.FVAlignment = Value;
            this.Changed(false);
        }
    }

    internal void SetWallpaper(bool Value)
    {
        if (Value != this.FWallpaper)
        {
            this.FWallpaper = Value;
            this.Changed(false);
        }
    }

    internal void SetWidthBase(int Value)
    {
        TXCustomDBGrid tcGrid = this.GetGrid();
        // With stretching, only the designed width changes and the grid stretches again, and -1 is
        // ignored; otherwise this is the same as setting Width.
        if (tcGrid != null && tcGrid.FStretchActive)
        {
            if (Value > -1 && Value != this.FBaseWidth)
            {
                this.FBaseWidth = Value;
                tcGrid.StretchGrid();
            }
        }
        else
        {
            this.Width = Value;
        }
    }

    internal void SetWidthMax(int Value)
    {
        // Values below -1 are ignored. A maximum below the minimum is raised to it, and a current
        // width above the new maximum is cut down through Width. Example: WidthMin 50 and Value 40
        // give WidthMax 50.
        if (Value >= -1)
        {
            if (Value != -1 && Value < this.WidthMin)
            {
                Value = this.WidthMin;
            }
            if (Value != this.FWidthMax)
            {
                this.FWidthMax = Value;
                if (this.FWidthMax != -1 && this.TrueWidth > this.FWidthMax)
                {
                    this.Width = this.FWidthMax;
                }
                this.Changed(false);
            }
        }
    }

    internal void SetWidthMin(int Value)
    {
        // Values below -1 are ignored. A minimum above the maximum is lowered to it, and a current
        // width below the new minimum is raised through Width.
        if (Value >= -1)
        {
            if (this.WidthMax != -1 && Value > this.WidthMax)
            {
                Value = this.WidthMax;
            }
            if (Value != this.FWidthMin)
            {
                this.FWidthMin = Value;
                if (this.FWidthMin != -1 && this.TrueWidth < this.FWidthMin)
                {
                    this.Width = this.FWidthMin;
                }
                this.Changed(false);
            }
        }
    }

    internal void SetWordWrap(bool Value)
    {
        if (Value != this.FWordWrap)
        {
            this.FWordWrap = Value;
            this.Changed(false);
        }
    }

    protected internal virtual bool CanEditShow()
    {
        // Check-box and auto-number columns never get the text editor, whatever ShowEdit says.
        return this.ShowEdit && !this.CheckBox && !this.AutoNumber;
    }

    protected internal virtual bool CanCellTrack()
    {
        return this.CheckBox;
    }

    protected internal void Changed(bool AllItems)
    {
        // Raises the collection item's Changed under protected internal access, so other types in
        // the assembly can report changes.
        base.Changed(AllItems);
    }

    protected internal virtual TXColumnReport CreateReport()
    {
        return new TXColumnReport(this);
    }

    protected internal virtual TXColumnTitle CreateTitle()
    {
        return new TXColumnTitle(this);
    }

    protected internal TXCustomDBGrid GetGrid()
    {
        TXCustomDBGrid Result;
        // Null when the column is not in a TXDBGridColumns collection; most members check for this
        // and use defaults that don't need a grid.
        if (this.Collection != null && this.Collection is TXDBGridColumns)
        {
            Result = (this.Collection as TXDBGridColumns).Grid;
        }
        else
        {
            Result = null;
        }
        return Result;
    }

    protected internal override string GetDisplayName()
    {
        // Name order: field name, else the title caption in parentheses, cut to 20 characters plus
        // '...', else the base name. A child column is prefixed with its parent's display name and
        // a dot, using the field's own FieldName for nested fields. Example: caption 'Customer
        // address line one' gives '(Customer address lin...)'.
        string Result = this.FFieldName;
        if (string.IsNullOrEmpty(Result))
        {
            Result = this.Title.Caption;
            if (string.IsNullOrEmpty(Result))
            {
                Result = base.GetDisplayName();
            }
            else
            {
                if (((Result != null) ? Result.Length : 0) > 20)
                {
                    Result = Result.Substring(0, 20) + @"...";
                }
                Result = "(" + Result + ")";
            }
        }
        if (this.ParentColumn != null)
        {
            if (this.Field != null && this.Field.ParentField != null)
            {
                Result = this.Field.FieldName;
            }
            Result = this.ParentColumn.DisplayName + "." + Result;
        }
        return Result;
    }

    protected internal void RefreshDefaultFont()
    {
        TNotifyEvent tcOnChange;
        // Copies the grid font only while cvFont is clear, with OnChange detached in try/finally
        // so the copy never marks the font assigned.
        if ((this.FAssignedValues & TColumnValues.cvFont) == 0)
        {
            tcOnChange = this.FFont.OnChange;
            this.FFont.OnChange = null;
            try
            {
                this.FFont.Assign(this.DefaultFont());
            }
            finally
            {
                this.FFont.OnChange = tcOnChange;
            }
        }
    }

    protected internal override void SetIndex(int Value)
    {
        int tcColumnExpandIndex;
        TXColumn tcColumn;
        int tcIndex = this.Index;
        TXCustomDBGrid tcGrid = this.GetGrid();
        // Moving a customized column carries its whole subtree of children along; moving a
        // dataset-built column also reorders the underlying fields.
        if (Value >= 0 && Value != tcIndex)
        {
            TField tcDataColumnField;
            if (this.IsStored)
            {
                tcGrid.BeginLayout();
                try
                {
                    // tcColumnExpandIndex is the last index of this column's subtree, and a target
                    // inside that range is a no-op.
                    tcColumnExpandIndex = (this.Collection[tcIndex] as TXColumn).ExpandIndex;
                    if (Value >= this.Collection.Count)
                    {
                        Value = this.Collection.Count - 1;
                    }
                    if (Value >= tcIndex && Value <= tcColumnExpandIndex)
                    {
                        return;
                    }
                    // Walking the subtree from its end, each direct child (with its own subtree)
                    // is sent to Value, and the indexes are adjusted by its size. Example: column
                    // 5 with children 6 and 7 moving to 1: child 7 goes to 1 and this column
                    // shifts to 6; then child 6 goes to 1 and this column is at 7;
                    // base.SetIndex(1) then leaves children 6 and 7 at 2 and 3.
                    if (tcColumnExpandIndex > tcIndex)
                    {
                        do
                        {
                            tcColumn = this.Collection[tcColumnExpandIndex] as TXColumn;
                            if (System.Object.Equals(tcColumn.ParentColumn, this))
                            {
                                int tcChildrenCount = tcColumn.ExpandIndex - tcColumn.Index + 1;
                                tcColumn.Index = Value;
                                if (tcIndex > Value)
                                {
                                    tcIndex = tcIndex + tcChildrenCount;
                                    tcColumnExpandIndex = tcColumnExpandIndex + tcChildrenCount - 1;
                                }
                                else
                                {
                                    Value = Value - tcChildrenCount;
                                    tcColumnExpandIndex = tcColumnExpandIndex - 1;
                                }
                            }
                            else
                            {
                                tcColumnExpandIndex = tcColumnExpandIndex - 1;
                            }
                        }
                        while (tcColumnExpandIndex > tcIndex);
                    }
                    base.SetIndex(Value);
                }
                finally
                {
                    tcGrid.EndLayout();
                }
            }
            else
            {
                // Only with an active link and the layout lock held: the target column's ancestor
                // at this column's depth gives the field whose index this column's field takes,
                // and the column itself then moves.
                if (tcGrid?.DataLink.Active == true && tcGrid.AcquireLayoutLock())
                {
                    try
                    {
                        TXColumn tcDataColumn = tcGrid.ColumnAtDepth(tcGrid.Columns[Value], this.Depth());
                        if (tcDataColumn != null)
                        {
                            tcDataColumnField = tcDataColumn.Field;
                            if (tcDataColumnField != null)
                            {
                                this.Field.Index = tcDataColumnField.Index;
                            }
                        }
                    }
                    finally
                    {
                        tcGrid.EndLayout();
                    }
                }
                base.SetIndex(Value);
            }
        }
    }

    protected internal bool IsStored
    {
        get
        {
            bool result = this.FStored;
            return result;
        }
        set
        {
            this.FStored = value;
        }
    }

    public override void Destroy()
    {
        if (!this.Disposed_)
        {
            TXDBGridColumns tcColumns;
            // The column is removed from the collection's Order list before its owned objects are
            // freed.
            if (this.Collection is TXDBGridColumns)
            {
                tcColumns = this.Collection as TXDBGridColumns;
                if (tcColumns.Order != null)
                {
                    tcColumns.Order.Remove(this);
                }
            }
            // Each owned object is freed through FreeAndNil on an object local, and the field is
            // reassigned from it so it ends up null.
            object tcReport = this.FReport;
            Borland.Vcl.Units.SysUtils.FreeAndNil(ref tcReport);
            this.FReport = tcReport as TXColumnReport;
            object tcTitle = this.FTitle;
            Borland.Vcl.Units.SysUtils.FreeAndNil(ref tcTitle);
            this.FTitle = tcTitle as TXColumnTitle;
            object tcFont = this.FFont;
            Borland.Vcl.Units.SysUtils.FreeAndNil(ref tcFont);
            this.FFont = tcFont as Borland.Vcl.TFont;
            object tcPickList = this.FPickList;
            Borland.Vcl.Units.SysUtils.FreeAndNil(ref tcPickList);
            this.FPickList = tcPickList as TStrings;
            object tcPickText = this.FPickText;
            Borland.Vcl.Units.SysUtils.FreeAndNil(ref tcPickText);
            this.FPickText = tcPickText as TStrings;
            base.Destroy();
            this.Disposed_ = true;
        }
    }

    public override void Assign(MarshalByRefObject Source)
    {
        // Copies another column under BeginUpdate, so the collection reports one change. Defaults
        // are restored first; then only the properties flagged as assigned in the source go
        // through the setters, so the others keep following this column's own grid. Width comes
        // from the source's WidthBase. Most later settings are copied field by field, bypassing
        // their setters.
        if (Source is TXColumn)
        {
            if (this.Collection != null)
            {
                this.Collection.BeginUpdate();
            }
            try
            {
                this.RestoreDefaults();
                this.FieldName = (Source as TXColumn).FieldName;
                if (((Source as TXColumn).AssignedValues & TColumnValues.cvColor) != 0)
                {
                    this.Color = (Source as TXColumn).Color;
                }
                if (((Source as TXColumn).AssignedValues & TColumnValues.cvWidth) != 0)
                {
                    this.Width = (Source as TXColumn).WidthBase;
                }
                if (((Source as TXColumn).AssignedValues & TColumnValues.cvFont) != 0)
                {
                    this.Font = (Source as TXColumn).Font;
                }
                if (((Source as TXColumn).AssignedValues & TColumnValues.cvImeMode) != 0)
                {
                    this.ImeMode = (Source as TXColumn).ImeMode;
                }
                if (((Source as TXColumn).AssignedValues & TColumnValues.cvImeName) != 0)
                {
                    this.ImeName = (Source as TXColumn).ImeName;
                }
                if (((Source as TXColumn).AssignedValues & TColumnValues.cvAlignment) != 0)
                {
                    this.Alignment = (Source as TXColumn).Alignment;
                }
                if (((Source as TXColumn).AssignedValues & TColumnValues.cvReadOnly) != 0)
                {
                    this.ReadOnly = (Source as TXColumn).ReadOnly;
                }
                this.Title = (Source as TXColumn).Title;
                this.ButtonStyle = (Source as TXColumn).ButtonStyle;
                this.PickList = (Source as TXColumn).PickList;
                this.PopupMenu = (Source as TXColumn).PopupMenu;
                this.FVisible = (Source as TXColumn).FVisible;
                this.FExpanded = (Source as TXColumn).FExpanded;
                this.FEllipsis = (Source as TXColumn).FEllipsis;
                this.FShowBlob = (Source as TXColumn).FShowBlob;
                this.FShowEdit = (Source as TXColumn).FShowEdit;
                this.FWordWrap = (Source as TXColumn).FWordWrap;
                this.FVAlignment = (Source as TXColumn).FVAlignment;
                this.FImageDraw = (Source as TXColumn).FImageDraw;
                this.FQuickDraw = (Source as TXColumn).FQuickDraw;
                this.FTransparent = (Source as TXColumn).FTransparent;
                this.FWallpaper = (Source as TXColumn).FWallpaper;
                this.FWidthMax = (Source as TXColumn).FWidthMax;
                this.FWidthMin = (Source as TXColumn).FWidthMin;
                this.FImageOffsetX = (Source as TXColumn).FImageOffsetX;
                this.FImageOffsetY = (Source as TXColumn).FImageOffsetY;
                this.FCheckBox = (Source as TXColumn).FCheckBox;
                this.FCheckBoxKind = (Source as TXColumn).FCheckBoxKind;
                this.FCheckBoxStyle = (Source as TXColumn).FCheckBoxStyle;
                this.FCheckBoxToggle = (Source as TXColumn).FCheckBoxToggle;
                this.FCheckBoxValues = (Source as TXColumn).FCheckBoxValues;
                this.FHint = (Source as TXColumn).FHint;
                this.FEditorHint = (Source as TXColumn).FEditorHint;
                this.FToolTips = (Source as TXColumn).FToolTips;
                this.FToolTipsWidth = (Source as TXColumn).FToolTipsWidth;
                this.Images = (Source as TXColumn).Images;
                this.FTransparentColor = (Source as TXColumn).FTransparentColor;
                this.PickText = (Source as TXColumn).PickText;
                this.FPickOptions = (Source as TXColumn).FPickOptions;
                this.FListOptions = (Source as TXColumn).FListOptions;
                this.FSuppressRTL = (Source as TXColumn).FSuppressRTL;
                this.FAutoNumber = (Source as TXColumn).FAutoNumber;
                this.DropDownMenu = (Source as TXColumn).DropDownMenu;
                this.FDropDownRows = (Source as TXColumn).FDropDownRows;
                this.FDropDownWidth = (Source as TXColumn).FDropDownWidth;
                this.FExpandCols = (Source as TXColumn).FExpandCols;
                this.FExpandStyle = (Source as TXColumn).FExpandStyle;
                this.FDialogOptions = (Source as TXColumn).FDialogOptions;
                this.LookupDataSet = (Source as TXColumn).LookupDataSet;
                this.FLookupKeyField = (Source as TXColumn).FLookupKeyField;
                this.FLookupListFields = (Source as TXColumn).FLookupListFields;
                this.Report = (Source as TXColumn).Report;
            }
            finally
            {
                if (this.Collection != null)
                {
                    this.Collection.EndUpdate();
                }
            }
        }
        else
        {
            base.Assign(Source);
        }
    }

    public TAlignment DefaultAlignment()
    {
        TAlignment Result;
        // The Default* methods give the values used for properties without an assigned flag: the
        // grid's or the field's value, or fixed fallbacks when neither exists.
        if (this.Field != null)
        {
            Result = this.FField.Alignment;
        }
        else
        {
            Result = TAlignment.taLeftJustify;
        }
        return Result;
    }

    public TColor DefaultColor()
    {
        TXCustomDBGrid tcGrid;
        TColor Result;
        tcGrid = this.GetGrid();
        if (tcGrid != null)
        {
            Result = tcGrid.Color;
        }
        else
        {
            Result = Borland.Vcl.Units.Graphics.clWindow;
        }
        return Result;
    }

    public TFont DefaultFont()
    {
        TXCustomDBGrid tcGrid;
        TFont Result;
        tcGrid = this.GetGrid();
        if (tcGrid != null)
        {
            Result = tcGrid.Font;
        }
        else
        {
            // Without a grid the column's own font is its default, so GetFont never replaces it.
            Result = this.FFont;
        }
        return Result;
    }

    public TImeMode DefaultImeMode()
    {
        TXCustomDBGrid tcGrid;
        TImeMode Result;
        tcGrid = this.GetGrid();
        if (tcGrid != null)
        {
            Result = tcGrid.ImeMode;
        }
        else
        {
            Result = this.FImeMode;
        }
        return Result;
    }

    [return: TImeName]
    public string DefaultImeName()
    {
        TXCustomDBGrid tcGrid;
        string Result;
        tcGrid = this.GetGrid();
        if (tcGrid != null)
        {
            Result = tcGrid.ImeName;
        }
        else
        {
            Result = this.FImeName;
        }
        return Result;
    }

    public bool DefaultReadOnly()
    {
        TXCustomDBGrid tcGrid = this.GetGrid();
        // Read-only when the grid is, or when the bound field is.
        return tcGrid?.ReadOnly == true || (this.Field != null && this.FField.ReadOnly);
    }

    public int DefaultWidth()
    {
        TXCustomDBGrid tcGrid;
        int Result;
        // 64 pixels with no grid, the grid's DefaultColWidth with no field, otherwise measured
        // from the field's DisplayWidth with the column font.
        if (this.GetGrid() == null)
        {
            Result = 64;
        }
        else
        {
            tcGrid = this.GetGrid();
            if (this.Field != null)
            {
                bool tcNoHandle;
                tcNoHandle = !tcGrid.HandleAllocated();
                // Without a window handle the grid canvas borrows the screen DC, which is released
                // in finally with the canvas handle reset to 0.
                if (tcNoHandle)
                {
                    tcGrid.Canvas.Handle = Borland.Vcl.Units.Windows.GetDC(0);
                }
                uint tcCanvasHandle;
                try
                {
                    tcGrid.Canvas.Font.Assign(this.Font);
                    Borland.Vcl.Units.Windows.GetTextMetrics(tcGrid.Canvas.Handle, out var tcMetrics);
                    // DisplayWidth times the digit width, less overhang, plus overhang and 4
                    // pixels. Example: DisplayWidth 10, '0' 7 pixels wide, overhang 0: 10 * 7 + 0
                    // + 4 = 74.
                    Result = this.Field.DisplayWidth * (tcGrid.Canvas.TextWidth("0") - tcMetrics.tmOverhang) + tcMetrics.tmOverhang + 4;
                    // With titles shown and dgTitleWidthOff clear, the column widens to fit its
                    // title lines plus 4 pixels.
                    if ((tcGrid.Options & TXDBGridOptions.dgTitles) != 0 && (tcGrid.Options & TXDBGridOptions.dgTitleWidthOff) == 0)
                    {
                        tcGrid.Canvas.Font.Assign(this.Title.Font);
                        int tcTitleW = XDBGrids.Units.XDBGrids.TextLinesWidth(this.Title.Caption, tcGrid.Canvas) + 4;
                        if (Result < tcTitleW)
                        {
                            Result = tcTitleW;
                        }
                    }
                }
                finally
                {
                    if (tcNoHandle)
                    {
                        tcCanvasHandle = tcGrid.Canvas.Handle;
                        tcGrid.Canvas.Handle = 0;
                        Borland.Vcl.Units.Windows.ReleaseDC(0, tcCanvasHandle);
                    }
                }
            }
            else
            {
                Result = tcGrid.DefaultColWidth;
            }
        }
        return Result;
    }

    public int Depth()
    {
        TXColumn tcColumn;
        int Result = 0;
        tcColumn = this.ParentColumn;
        if (tcColumn != null)
        {
            // 0 for a top-level column, plus one for each ancestor.
            Result = tcColumn.Depth() + 1;
        }
        return Result;
    }

    public bool IsCheckBoxValue(bool Checked)
    {
        int tcDelimPos;
        TXCustomDBGrid tcGrid = this.GetGrid();
        bool Result;
        if (this.Field == null)
        {
            // Without a field the check box reflects whether the current row is among the grid's
            // selected rows; with an inactive link it reads as unchecked.
            Result = (((tcGrid?.DataLink.Active == true && tcGrid.SelectedRows.CurrentRowSelected) ? 1 : 0) == (Checked ? 1 : 0));
        }
        else
        {
            // Pos is 1-based and returns 0 when there is no ';', and 256 then makes the first part
            // the whole text (up to 255 characters) and the second part empty. Example: 'Y;N'
            // gives position 2, checked 'Y', unchecked 'N'.
            tcDelimPos = Borland.Delphi.Units.System.Pos(";", this.CheckBoxValues);
            if (tcDelimPos == 0)
            {
                tcDelimPos = 256;
            }
            string tcText;
            if (this.Field != null)
            {
                tcText = tcGrid.ColGetText(this, this.Field.AsString, TTextKind.tkEdit);
            }
            else
            {
                tcText = "";
            }
            if (Checked)
            {
                // The field's edit text passes through OnColGetText before the case-insensitive
                // comparison.
                Result = Borland.Vcl.Units.SysUtils.AnsiCompareText(tcText, CopyText(this.CheckBoxValues, 1, tcDelimPos - 1)) == 0;
            }
            else
            {
                Result = Borland.Vcl.Units.SysUtils.AnsiCompareText(tcText, CopyText(this.CheckBoxValues, tcDelimPos + 1, 255)) == 0;
            }
        }
        return Result;
    }

    public void MoveTo(int ToIndex)
    {
        int tcSelIndex;
        TXCustomDBGrid tcGrid = this.GetGrid();
        tcSelIndex = this.Index;
        // The column moves here first, then the column at the old index in ManageGrid is moved the
        // same way while FManagement is raised, so a managed grid that mirrors back into this grid
        // stops at this check. The mirror is skipped when either index is outside ManageGrid's
        // columns.
        if (!tcGrid.FManagement && ToIndex >= 0 && ToIndex != tcSelIndex)
        {
            this.Index = ToIndex;
            tcGrid.FManagement = true;
            try
            {
                if (tcGrid.ManageGrid != null && XDBGrids.Units.XDBGrids.Max(tcSelIndex, ToIndex) < tcGrid.ManageGrid.Columns.Count)
                {
                    tcGrid.ManageGrid.Columns[tcSelIndex].MoveTo(ToIndex);
                }
            }
            finally
            {
                tcGrid.FManagement = false;
            }
        }
    }

    public int OptimalWidth()
    {
        TXCustomDBGrid tcGrid = this.GetGrid();
        int tcIndex, tcMax;
        int Result;
        // With an active link, measures the text of each buffered record (not the whole dataset)
        // and returns the widest plus 4 pixels, adding the button width when the editor is open
        // with a button; otherwise returns WidthBase.
        if (tcGrid != null && tcGrid.DataLink != null && tcGrid.DataLink.Active)
        {
            int tcSavedRecord;
            bool tcNoHandle;
            tcNoHandle = !tcGrid.HandleAllocated();
            if (tcNoHandle)
            {
                tcGrid.Canvas.Handle = Borland.Vcl.Units.Windows.GetDC(0);
            }
            string tcText;
            uint tcCanvasHandle;
            try
            {
                Result = 0;
                tcGrid.Canvas.Font.Assign(this.Font);
                // The active record is switched to each buffer row in turn and restored in
                // finally; during the scan FRowNumber holds the row's offset from the saved
                // record, and it is reset to 0 afterwards.
                tcSavedRecord = tcGrid.FDataLink.ActiveRecord;
                try
                {
                    tcMax = tcGrid.FDataLink.RecordCount - 1;
                    tcIndex = 0;
                    if (tcMax >= tcIndex)
                    {
                        tcMax = tcMax + 1;
                        do
                        {
                            tcGrid.FDataLink.ActiveRecord = tcIndex;
                            tcGrid.FRowNumber = tcIndex - tcSavedRecord;
                            if (this.Field != null)
                            {
                                // Memo fields with ShowBlob are measured by their full text, other
                                // fields by DisplayText, and a column without a field by what
                                // OnColGetText returns for an empty string.
                                if (this.ShowBlob && (this.Field.DataType == TFieldType.ftMemo || this.Field.DataType == TFieldType.ftFmtMemo))
                                {
                                    tcText = tcGrid.ColGetText(this, this.Field.AsString, TTextKind.tkDisplay);
                                }
                                else
                                {
                                    tcText = tcGrid.ColGetText(this, this.Field.DisplayText, TTextKind.tkDisplay);
                                }
                            }
                            else
                            {
                                tcText = tcGrid.ColGetText(this, "", TTextKind.tkDisplay);
                            }
                            Result = XDBGrids.Units.XDBGrids.Max(Result, XDBGrids.Units.XDBGrids.TextLinesWidth(tcText, tcGrid.Canvas) + 4);
                            tcIndex = tcIndex + 1;
                        }
                        while (tcIndex != tcMax);
                    }
                    if (tcGrid.EditorMode && tcGrid.InplaceEditor != null)
                    {
                        var tcInplaceEdit = tcGrid.InplaceEditor as TXDBGridInplaceEdit;
                        if (tcInplaceEdit.EditStyle != TXEditStyle.esSimple)
                        {
                            Result = Result + tcInplaceEdit.ButtonWidth;
                        }
                    }
                }
                finally
                {
                    tcGrid.FDataLink.ActiveRecord = tcSavedRecord;
                    tcGrid.FRowNumber = 0;
                }
            }
            finally
            {
                if (tcNoHandle)
                {
                    tcCanvasHandle = tcGrid.Canvas.Handle;
                    tcGrid.Canvas.Handle = 0;
                    Borland.Vcl.Units.Windows.ReleaseDC(0, tcCanvasHandle);
                }
            }
        }
        else
        {
            Result = this.WidthBase;
        }
        return Result;
    }

    public virtual void RestoreDefaults()
    {
        // The font flag is read before the flags are cleared, so Changed(true) is raised only when
        // an assigned font falls back to the grid's.
        bool tcUpdateFont = (this.FAssignedValues & TColumnValues.cvFont) != 0;
        this.FTitle.RestoreDefaults();
        // Clearing FAssignedValues first lets RefreshDefaultFont copy the grid font back.
        this.FAssignedValues = 0;
        this.RefreshDefaultFont();
        this.FPickList.Free();
        this.FPickList = null;
        // ButtonStyle goes through its setter and may fire Changed itself; the other settings are
        // reset directly, with one Changed at the end.
        this.ButtonStyle = TXColumnButtonStyle.cbsAuto;
        this.FDropDownRows = 7;
        this.FPopupMenu = null;
        this.FEllipsis = true;
        this.FShowBlob = true;
        this.FShowEdit = true;
        this.FWordWrap = true;
        this.FVAlignment = TVAlignment.tvCenter;
        this.FImageDraw = TImageDraw.idCenter;
        this.FQuickDraw = true;
        this.FTransparent = false;
        this.FWallpaper = false;
        this.FWidthMax = -1;
        this.FWidthMin = -1;
        this.FImageOffsetX = 0;
        this.FImageOffsetY = 0;
        this.FCheckBox = false;
        this.FCheckBoxValues = string.Concat(Borland.Delphi.Units.System.ResString(typeof(Borland.Vcl.Units.DBConsts), @"Borland.Vcl.DBConsts:STextTrue"), @";", Borland.Delphi.Units.System.ResString(typeof(Borland.Vcl.Units.DBConsts), @"Borland.Vcl.DBConsts:STextFalse"));
        this.FCheckBoxToggle = TCheckBoxToggle.ctOnCellClick;
        this.FHint = "";
        this.FEditorHint = "";
        this.FToolTips = true;
        this.FToolTipsWidth = TToolTipsWidth.ttAutoWidth;
        this.FTransparentColor = Borland.Vcl.Units.Graphics.clNone;
        this.FPickText.Free();
        this.FPickText = null;
        this.FPickOptions = TXPickOptions.poSelectPickText | TXPickOptions.poAcceptPickList;
        this.FListOptions = TXListOptions.loSelectNextValue | TXListOptions.loAllowClearValue | TXListOptions.loShowToday;
        this.FSuppressRTL = false;
        this.FAutoNumber = false;
        this.FDropDownMenu = null;
        this.FDropDownWidth = 0;
        this.FExpandCols = 0;
        this.FExpandStyle = TXColumnExpandStyle.cesAuto;
        this.FDialogOptions = TDialogOptions.doShowColumn | TDialogOptions.doItemEnabled;
        this.FCheckBoxStyle = TCheckBoxStyle.cbAuto;
        this.FCheckBoxKind = TCheckBoxKind.ckCheck;
        this.FLookupDataSet = null;
        this.FLookupKeyField = "";
        this.FLookupListFields = "";
        this.FReport.RestoreDefaults();
        this.Changed(tcUpdateFont);
    }

    public void Synchronize()
    {
        TXCustomDBGrid tcGrid;
        tcGrid = this.GetGrid();
        // Copies this column onto the column at the same index in ManageGrid, if that index
        // exists. FManagement is raised here and cleared in finally, so when the managed grid's
        // setters mirror back into this grid, they stop here.
        if (tcGrid != null && tcGrid.ManageGrid != null && !tcGrid.FManagement)
        {
            tcGrid.FManagement = true;
            try
            {
                if (this.Index < tcGrid.ManageGrid.Columns.Count)
                {
                    // Expanded is copied only when both columns can expand; Width gets TrueWidth,
                    // the assigned or default width, not the width currently displayed.
                    if (this.Expandable && tcGrid.ManageGrid.Columns[this.Index].Expandable)
                    {
                        tcGrid.ManageGrid.Columns[this.Index].Expanded = this.Expanded;
                    }
                    tcGrid.ManageGrid.Columns[this.Index].Visible = this.Visible;
                    tcGrid.ManageGrid.Columns[this.Index].Width = this.TrueWidth;
                }
            }
            finally
            {
                tcGrid.FManagement = false;
            }
        }
    }

    public void ToggleCheckBoxValue()
    {
        TXCustomDBGrid tcGrid = this.GetGrid();
        if (this.CheckBox && tcGrid != null)
        {
            int tcDelimPos;
            // Without a field the toggle selects or unselects the current row, and only when
            // dgMultiSelect is off.
            if (this.Field == null)
            {
                if (tcGrid.DataLink.Active && (tcGrid.Options & TXDBGridOptions.dgMultiSelect) == 0)
                {
                    TXBookmarkList tcRows = tcGrid.SelectedRows;
                    tcRows.CurrentRowSelected = !tcRows.CurrentRowSelected;
                }
            }
            else
            {
                // With a field, and only when the grid allows modifying the column: a value equal
                // to the checked text becomes the unchecked text, and anything else, including a
                // third state, becomes checked. Each text passes through OnColSetText.
                if (tcGrid.CanColumnModify(this))
                {
                    tcDelimPos = Borland.Delphi.Units.System.Pos(";", this.CheckBoxValues);
                    if (tcDelimPos == 0)
                    {
                        tcDelimPos = 256;
                    }
                    if (Borland.Vcl.Units.SysUtils.AnsiCompareText(tcGrid.ColGetText(this, this.Field.AsString, TTextKind.tkEdit), CopyText(this.CheckBoxValues, 1, tcDelimPos - 1)) == 0)
                    {
                        this.Field.AsString = tcGrid.ColSetText(this, CopyText(this.CheckBoxValues, tcDelimPos + 1, 255));
                    }
                    else
                    {
                        this.Field.AsString = tcGrid.ColSetText(this, CopyText(this.CheckBoxValues, 1, tcDelimPos - 1));
                    }
                }
            }
        }
    }

    [BrowsableAttribute(false)]
    public TXCustomDBGrid Grid
    {
        get
        {
            TXCustomDBGrid result = GetGrid();
            return result;
        }
    }

    [BrowsableAttribute(false)]
    public TColumnValues AssignedValues
    {
        get
        {
            TColumnValues result = FAssignedValues;
            return result;
        }
    }

    [BrowsableAttribute(false)]
    public bool Expandable
    {
        get
        {
            bool result = GetExpandable();
            return result;
        }
    }

    [BrowsableAttribute(false)]
    public int ExpandIndex
    {
        get
        {
            int result = GetExpandIndex();
            return result;
        }
    }

    [BrowsableAttribute(false)]
    public int ExpandWidth
    {
        get
        {
            int result = GetExpandWidth();
            return result;
        }
    }

    [BrowsableAttribute(false)]
    public TField Field
    {
        get
        {
            TField result = GetField();
            return result;
        }
        set
        {
            SetField(value);
        }
    }

    [BrowsableAttribute(false)]
    public TXColumn ParentColumn
    {
        get
        {
            TXColumn result = GetParentColumn();
            return result;
        }
    }

    [BrowsableAttribute(false)]
    public bool Showing
    {
        get
        {
            bool result = GetShowing();
            return result;
        }
    }

    [BrowsableAttribute(false)]
    public int TrueWidth
    {
        get
        {
            int result = GetTrueWidth();
            return result;
        }
    }

    [BrowsableAttribute(false)]
    public bool Visibility
    {
        get
        {
            bool result = GetVisibility();
            return result;
        }
    }

    public TAlignment Alignment
    {
        get
        {
            TAlignment result = GetAlignment();
            return result;
        }
        set
        {
            SetAlignment(value);
        }
    }

    public bool stored_Alignment()
    {
        bool result = IsAlignmentStored();
        return result;
    }

    [DefaultValueAttribute((short)0)]
    [BrowsableAttribute(true)]
    public bool AutoNumber
    {
        get
        {
            bool result = FAutoNumber;
            return result;
        }
        set
        {
            SetAutoNumber(value);
        }
    }

    [DefaultValueAttribute((short)0)]
    [BrowsableAttribute(true)]
    public TXColumnButtonStyle ButtonStyle
    {
        get
        {
            TXColumnButtonStyle result = FButtonStyle;
            return result;
        }
        set
        {
            SetButtonStyle(value);
        }
    }

    [DefaultValueAttribute((short)0)]
    [BrowsableAttribute(true)]
    public bool CheckBox
    {
        get
        {
            bool result = FCheckBox;
            return result;
        }
        set
        {
            SetCheckBox(value);
        }
    }

    [BrowsableAttribute(true)]
    [DefaultValueAttribute((short)0)]
    public TCheckBoxKind CheckBoxKind
    {
        get
        {
            TCheckBoxKind result = FCheckBoxKind;
            return result;
        }
        set
        {
            SetCheckBoxKind(value);
        }
    }

    [DefaultValueAttribute((short)0)]
    [BrowsableAttribute(true)]
    public TCheckBoxStyle CheckBoxStyle
    {
        get
        {
            TCheckBoxStyle result = FCheckBoxStyle;
            return result;
        }
        set
        {
            SetCheckBoxStyle(value);
        }
    }

    [DefaultValueAttribute((short)2)]
    [BrowsableAttribute(true)]
    public TCheckBoxToggle CheckBoxToggle
    {
        get
        {
            TCheckBoxToggle result = FCheckBoxToggle;
            return result;
        }
        set
        {
            // Unlike most properties, this setter stores the value directly and does not call
            // Changed.
            FCheckBoxToggle = value;
        }
    }

    public string CheckBoxValues
    {
        get
        {
            string result = FCheckBoxValues;
            return result;
        }
        set
        {
            SetCheckBoxValues(value);
        }
    }

    public bool stored_CheckBoxValues()
    {
        bool result = IsCheckBoxValuesStored();
        return result;
    }

    [DefaultValueAttribute((short)3)]
    [BrowsableAttribute(true)]
    public TDialogOptions DialogOptions
    {
        get
        {
            TDialogOptions result = FDialogOptions;
            return result;
        }
        set
        {
            FDialogOptions = value;
        }
    }

    public TColor Color
    {
        get
        {
            TColor result = GetColor();
            return result;
        }
        set
        {
            SetColor(value);
        }
    }

    public bool stored_Color()
    {
        bool result = IsColorStored();
        return result;
    }

    [BrowsableAttribute(true)]
    public TPopupMenu DropDownMenu
    {
        get
        {
            TPopupMenu result = FDropDownMenu;
            return result;
        }
        set
        {
            SetDropDownMenu(value);
        }
    }

    [DefaultValueAttribute(7)]
    [BrowsableAttribute(true)]
    public int DropDownRows
    {
        get
        {
            int result = FDropDownRows;
            return result;
        }
        set
        {
            SetDropDownRows(value);
        }
    }

    [DefaultValueAttribute(0)]
    [BrowsableAttribute(true)]
    public int DropDownWidth
    {
        get
        {
            int result = FDropDownWidth;
            return result;
        }
        set
        {
            SetDropDownWidth(value);
        }
    }

    [BrowsableAttribute(true)]
    public string EditorHint
    {
        get
        {
            string result = FEditorHint;
            return result;
        }
        set
        {
            FEditorHint = value;
        }
    }

    [DefaultValueAttribute((short)(-1))]
    [BrowsableAttribute(true)]
    public bool Ellipsis
    {
        get
        {
            bool result = FEllipsis;
            return result;
        }
        set
        {
            SetEllipsis(value);
        }
    }

    [DefaultValueAttribute(0)]
    [BrowsableAttribute(true)]
    public int ExpandCols
    {
        get
        {
            int result = FExpandCols;
            return result;
        }
        set
        {
            SetExpandCols(value);
        }
    }

    [DefaultValueAttribute((short)(-1))]
    [BrowsableAttribute(true)]
    public bool Expanded
    {
        get
        {
            bool result = GetExpanded();
            return result;
        }
        set
        {
            SetExpanded(value);
        }
    }

    [DefaultValueAttribute((short)0)]
    [BrowsableAttribute(true)]
    public TXColumnExpandStyle ExpandStyle
    {
        get
        {
            TXColumnExpandStyle result = FExpandStyle;
            return result;
        }
        set
        {
            SetExpandStyle(value);
        }
    }

    [BrowsableAttribute(true)]
    public string FieldName
    {
        get
        {
            string result = FFieldName;
            return result;
        }
        [param: In()]
        set
        {
            SetFieldName(value);
        }
    }

    public TFont Font
    {
        get
        {
            TFont result = GetFont();
            return result;
        }
        set
        {
            SetFont(value);
        }
    }

    public bool stored_Font()
    {
        bool result = IsFontStored();
        return result;
    }

    [BrowsableAttribute(true)]
    public string Hint
    {
        get
        {
            string result = FHint;
            return result;
        }
        set
        {
            FHint = value;
        }
    }

    [DefaultValueAttribute((short)2)]
    [BrowsableAttribute(true)]
    public TImageDraw ImageDraw
    {
        get
        {
            TImageDraw result = FImageDraw;
            return result;
        }
        set
        {
            SetImageDraw(value);
        }
    }

    [DefaultValueAttribute(0)]
    [BrowsableAttribute(true)]
    public int ImageOffsetX
    {
        get
        {
            int result = FImageOffsetX;
            return result;
        }
        set
        {
            SetImageOffsetX(value);
        }
    }

    [DefaultValueAttribute(0)]
    [BrowsableAttribute(true)]
    public int ImageOffsetY
    {
        get
        {
            int result = FImageOffsetY;
            return result;
        }
        set
        {
            SetImageOffsetY(value);
        }
    }

    [BrowsableAttribute(true)]
    public TImageList Images
    {
        get
        {
            TImageList result = FImages;
            return result;
        }
        set
        {
            SetImages(value);
        }
    }

    public TImeMode ImeMode
    {
        get
        {
            TImeMode result = GetImeMode();
            return result;
        }
        set
        {
            SetImeMode(value);
        }
    }

    public bool stored_ImeMode()
    {
        bool result = IsImeModeStored();
        return result;
    }

    public string ImeName
    {
        [return: TImeName]
        get
        {
            string result = GetImeName();
            return result;
        }
        [param: TImeName]
        set
        {
            SetImeName(value);
        }
    }

    public bool stored_ImeName()
    {
        bool result = IsImeNameStored();
        return result;
    }

    [DefaultValueAttribute((short)14)]
    [BrowsableAttribute(true)]
    public TXListOptions ListOptions
    {
        get
        {
            TXListOptions result = FListOptions;
            return result;
        }
        set
        {
            FListOptions = value;
        }
    }

    [BrowsableAttribute(true)]
    public TDataSet LookupDataSet
    {
        get
        {
            TDataSet result = FLookupDataSet;
            return result;
        }
        set
        {
            SetLookupDataSet(value);
        }
    }

    [BrowsableAttribute(true)]
    public string LookupKeyField
    {
        get
        {
            string result = FLookupKeyField;
            return result;
        }
        set
        {
            FLookupKeyField = value;
        }
    }

    [BrowsableAttribute(true)]
    public string LookupListFields
    {
        get
        {
            string result = FLookupListFields;
            return result;
        }
        set
        {
            FLookupListFields = value;
        }
    }

    [BrowsableAttribute(true)]
    public TStrings PickList
    {
        get
        {
            TStrings result = GetPickList();
            return result;
        }
        set
        {
            SetPickList(value);
        }
    }

    [DefaultValueAttribute((short)20)]
    [BrowsableAttribute(true)]
    public TXPickOptions PickOptions
    {
        get
        {
            TXPickOptions result = FPickOptions;
            return result;
        }
        set
        {
            SetPickOptions(value);
        }
    }

    [BrowsableAttribute(true)]
    public TStrings PickText
    {
        get
        {
            TStrings result = GetPickText();
            return result;
        }
        set
        {
            SetPickText(value);
        }
    }

    [BrowsableAttribute(true)]
    public TPopupMenu PopupMenu
    {
        get
        {
            TPopupMenu result = FPopupMenu;
            return result;
        }
        set
        {
            SetPopupMenu(value);
        }
    }

    [BrowsableAttribute(true)]
    public TXColumnReport Report
    {
        get
        {
            TXColumnReport result = FReport;
            return result;
        }
        set
        {
            SetReport(value);
        }
    }

    [BrowsableAttribute(true)]
    [DefaultValueAttribute((short)(-1))]
    public bool QuickDraw
    {
        get
        {
            bool result = FQuickDraw;
            return result;
        }
        set
        {
            SetQuickDraw(value);
        }
    }

    public bool ReadOnly
    {
        get
        {
            bool result = GetReadOnly();
            return result;
        }
        set
        {
            SetReadOnly(value);
        }
    }

    public bool stored_ReadOnly()
    {
        bool result = IsReadOnlyStored();
        return result;
    }

    [BrowsableAttribute(true)]
    [DefaultValueAttribute((short)(-1))]
    public bool ShowBlob
    {
        get
        {
            bool result = FShowBlob;
            return result;
        }
        set
        {
            SetShowBlob(value);
        }
    }

    [DefaultValueAttribute((short)(-1))]
    [BrowsableAttribute(true)]
    public bool ShowEdit
    {
        get
        {
            bool result = FShowEdit;
            return result;
        }
        set
        {
            SetShowEdit(value);
        }
    }

    [BrowsableAttribute(true)]
    [DefaultValueAttribute((short)0)]
    public bool SuppressRTL
    {
        get
        {
            bool result = FSuppressRTL;
            return result;
        }
        set
        {
            SetSuppressRTL(value);
        }
    }

    [BrowsableAttribute(true)]
    public TXColumnTitle Title
    {
        get
        {
            TXColumnTitle result = FTitle;
            return result;
        }
        set
        {
            SetTitle(value);
        }
    }

    [DefaultValueAttribute((short)(-1))]
    [BrowsableAttribute(true)]
    public bool ToolTips
    {
        get
        {
            bool result = FToolTips;
            return result;
        }
        set
        {
            SetToolTips(value);
        }
    }

    [BrowsableAttribute(true)]
    [DefaultValueAttribute((short)0)]
    public TToolTipsWidth ToolTipsWidth
    {
        get
        {
            TToolTipsWidth result = FToolTipsWidth;
            return result;
        }
        set
        {
            SetToolTipsWidth(value);
        }
    }

    [BrowsableAttribute(true)]
    [DefaultValueAttribute((short)0)]
    public bool Transparent
    {
        get
        {
            bool result = FTransparent;
            return result;
        }
        set
        {
            SetTransparent(value);
        }
    }

    [BrowsableAttribute(true)]
    [DefaultValueAttribute(536870911)]
    public TColor TransparentColor
    {
        get
        {
            TColor result = FTransparentColor;
            return result;
        }
        set
        {
            SetTransparentColor(value);
        }
    }

    [DefaultValueAttribute((short)2)]
    [BrowsableAttribute(true)]
    public TVAlignment VAlignment
    {
        get
        {
            TVAlignment result = FVAlignment;
            return result;
        }
        set
        {
            SetVAlignment(value);
        }
    }

    [BrowsableAttribute(true)]
    public bool Visible
    {
        get
        {
            bool result = GetVisible();
            return result;
        }
        set
        {
            SetVisible(value);
        }
    }

    [DefaultValueAttribute((short)0)]
    [BrowsableAttribute(true)]
    public bool Wallpaper
    {
        get
        {
            bool result = FWallpaper;
            return result;
        }
        set
        {
            SetWallpaper(value);
        }
    }

    public int Width
    {
        get
        {
            int result = GetWidth();
            return result;
        }
        set
        {
            SetWidth(value);
        }
    }

    public bool stored_Width()
    {
        bool result = IsWidthStored();
        return result;
    }

    public int WidthBase
    {
        get
        {
            int result = GetWidthBase();
            return result;
        }
        set
        {
            SetWidthBase(value);
        }
    }

    public bool stored_WidthBase()
    {
        // WidthBase is never written out on its own.
        bool result = false;
        return result;
    }

    [DefaultValueAttribute(-1)]
    [BrowsableAttribute(true)]
    public int WidthMax
    {
        get
        {
            int result = FWidthMax;
            return result;
        }
        set
        {
            SetWidthMax(value);
        }
    }

    [DefaultValueAttribute(-1)]
    [BrowsableAttribute(true)]
    public int WidthMin
    {
        get
        {
            int result = FWidthMin;
            return result;
        }
        set
        {
            SetWidthMin(value);
        }
    }

    [DefaultValueAttribute((short)(-1))]
    [BrowsableAttribute(true)]
    public bool WordWrap
    {
        get
        {
            bool result = FWordWrap;
            return result;
        }
        set
        {
            SetWordWrap(value);
        }
    }

    private static void DrawCheckBoxFrame(
        [In()] TXColumn Self,
        [In()] ref TBitmap Bitmap,
        bool Enabled)
    {
        // The frame is drawn over the bitmap's clip rectangle. Disabled drawing uses cbMild;
        // cbAuto and cbAutoGray take the style from their table by the grid's FixedStyle; any
        // other style is used as given.
        if (Bitmap != null)
        {
            TRect tcRect = Bitmap.Canvas.ClipRect;
            uint tcDC = Bitmap.Canvas.Handle;
            TCheckBoxStyle tcSource;
            if (!Enabled)
            {
                tcSource = TCheckBoxStyle.cbMild;
            }
            else if (Self.CheckBoxStyle == TCheckBoxStyle.cbAuto)
            {
                tcSource = CheckBoxConsts.AutoCheckBoxes[(int)Self.Grid.FixedStyle];
            }
            else if (Self.CheckBoxStyle == TCheckBoxStyle.cbAutoGray)
            {
                tcSource = CheckBoxConsts.AutoGrayCheckBoxes[(int)Self.Grid.FixedStyle];
            }
            else
            {
                tcSource = Self.CheckBoxStyle;
            }
            // Each style draws one or two edges with DrawEdge; a style without a case here leaves
            // the bitmap without a frame.
            switch (tcSource)
            {
                case TCheckBoxStyle.cbDefault:
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_SUNKENOUTER, Borland.Vcl.Units.Windows.BF_RECT);
                    Borland.Vcl.Units.Windows.InflateRect(ref tcRect, -1, -1);
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_SUNKENOUTER, 32771u);
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_SUNKENINNER, Borland.Vcl.Units.Windows.BF_BOTTOMRIGHT);
                    break;
                case TCheckBoxStyle.cbSoft:
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_SUNKENOUTER, Borland.Vcl.Units.Windows.BF_RECT);
                    Borland.Vcl.Units.Windows.InflateRect(ref tcRect, -1, -1);
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_SUNKENINNER, Borland.Vcl.Units.Windows.BF_RECT);
                    break;
                case TCheckBoxStyle.cbLoweredDark:
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_SUNKENOUTER, 32771u);
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_SUNKENINNER, Borland.Vcl.Units.Windows.BF_BOTTOMRIGHT);
                    break;
                case TCheckBoxStyle.cbLoweredGray:
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_SUNKENINNER, Borland.Vcl.Units.Windows.BF_TOPLEFT);
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_SUNKENINNER, Borland.Vcl.Units.Windows.BF_BOTTOMRIGHT);
                    break;
                case TCheckBoxStyle.cbLoweredMild:
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_SUNKENOUTER, Borland.Vcl.Units.Windows.BF_TOPLEFT);
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_SUNKENINNER, Borland.Vcl.Units.Windows.BF_BOTTOMRIGHT);
                    break;
                case TCheckBoxStyle.cbFlat:
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_SUNKENOUTER, 32771u);
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_RAISEDOUTER, 32780u);
                    break;
                case TCheckBoxStyle.cbGray:
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_SUNKENINNER, Borland.Vcl.Units.Windows.BF_TOPLEFT);
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_RAISEDOUTER, Borland.Vcl.Units.Windows.BF_BOTTOMRIGHT);
                    break;
                case TCheckBoxStyle.cbMild:
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_SUNKENOUTER, Borland.Vcl.Units.Windows.BF_TOPLEFT);
                    Borland.Vcl.Units.Windows.DrawEdge(tcDC, ref tcRect, Borland.Vcl.Units.Windows.BDR_RAISEDINNER, Borland.Vcl.Units.Windows.BF_BOTTOMRIGHT);
                    break;
            }
        }
    }

    private static string CopyText(string Text, int Index, int Count)
    {
        // 1-based substring in the manner of Delphi's Copy: null counts as empty, an Index below 1
        // starts at the first character, and a start past the end or a Count of 0 or less gives an
        // empty string. Example: ('Y;N', 3, 255) gives 'N'.
        string tcText = Text ?? "";
        int tcStart = Math.Max(Index, 1) - 1;
        if (Count <= 0 || tcStart >= tcText.Length)
        {
            return "";
        }
        return tcText.Substring(tcStart, Math.Min(Count, tcText.Length - tcStart));
    }

    static TXColumn()
    {
        // Runs the XDBGrids unit class's static initialisation before any column is used.
        RuntimeHelpers.RunClassConstructor(typeof(XDBGrids.Units.XDBGrids).TypeHandle);
    }
}
