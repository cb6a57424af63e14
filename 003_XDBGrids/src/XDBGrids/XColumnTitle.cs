namespace XDBGrids {
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System;
    using System.ComponentModel;
    using Borland.Vcl;
    using Borland.Delphi; 
    
    /// <summary>
    ///  Draws a grid column title. It is associated with a TXColumn and cannot be
    /// used by itself. It contains a header and optionally a sorting mark.
    /// @member Assign Assigns another object to this object
    /// @member Create Constructs and initializes a new instance of the object, 
    /// including any internal objects
    /// @member DefaultAlignment Returns Alignment property's default value
    /// @member DefaultColor Returns Color property's default value
    /// @member DefaultFont Returns Font property's default value
    /// @member DefaultCaption Returns Caption property's default value
    /// @member Destroy Destroys the object and its internal ones.
    /// @member FontChanged Called when the font is changed
    /// @member GetAlignment Returns the Alignment property
    /// @member GetCaption Returns the Caption property
    /// @member GetColor Returns the Color property
    /// @member GetFont Returns the Font property
    /// @member GetHeader Returns the Header property
    /// @member GetHeaderHintRows Returns the HeaderHintRows property
    /// @member SetButton Sets the Button property
    /// @member SetDropDownMenu Sets the DropDownMenu property
    /// @member SetEllipsis Sets the Ellipsis property
    /// @member SetHeader Sets the Header property
    /// @member SetImageIndex Sets the ImageIndex property
    /// @member SetMarker Sets the Marker property
    /// @member SetMarkerIndex Sets the MarkerIndex property
    /// @member SetPopupMenu Sets the PopupMenu property
    /// @member SetVAlignment Sets the VAlignment property
    /// @member SetWordWrap Sets the WordWrap property
    /// @member stored_Color Tells if the Color property needs to be stored
    /// @member stored_Font Tells if the Font property needs to be stored
    ///  </summary>
    [Borland.Delphi.TUnitName("XDBGrids")]
    public partial class TXColumnTitle : MarshalByRefObject, IDisposable, Borland.Vcl.TPersistent {
        /// <summary>
        /// Owning column, set by the constructor. The title's assigned-value flags live in
        /// FColumn.FAssignedValues, not in this object.
        /// </summary>
        internal TXColumn FColumn;
        internal TFont FFont;
        internal TAlignment FAlignment;
        internal TColor FColor;
        internal string FCaption;
        internal string FHeader;
        internal bool FButton;
        internal bool FEllipsis;
        internal int FImageIndex;
        internal TMarker FMarker;
        /// <summary>
        /// MarkerIndex encodes order and direction: even means ascending, odd means descending,
        /// MarkerIndex / 2 is the OrderIndex, and -1 means no marker. E.g. 5 is descending with
        /// OrderIndex 2.
        /// </summary>
        internal int FMarkerIndex;
        internal TVAlignment FVAlignment;
        internal bool FWordWrap;
        internal string FHint;
        internal string FHeaderHint;
        internal bool FAutoToggle;
        internal TPopupMenu FPopupMenu;
        internal TPopupMenu FDropDownMenu;
        internal bool Disposed_;

        /// <summary>
        /// Returns early only when the value is already assigned and equal. Setting the default
        /// value for the first time still marks it as assigned, so it stops following the default.
        /// </summary>
        internal void SetAlignment(TAlignment Value) {
            if (((FColumn.FAssignedValues & TColumnValues.cvTitleAlignment) != 0) 
                        && (Value == FAlignment)) {
                return;
            }
            FAlignment = Value;
            FColumn.FAssignedValues |= TColumnValues.cvTitleAlignment;
            FColumn.Changed(false);
        }

        internal void SetCaption(string Value) {
            // For a column that is not stored, the caption goes to the field's DisplayLabel
            // instead. This happens only while the grid's data link is active and the field
            // exists; otherwise the value is dropped.
            if (!FColumn.IsStored) {
                TXCustomDBGrid Grid = FColumn.GetGrid();
                if ((Grid != null) && Grid.DataLink.Active && (FColumn.Field != null)) {
                    FColumn.Field.DisplayLabel = Value;
                }
            }
            else {
                if (((FColumn.FAssignedValues & TColumnValues.cvTitleCaption) != 0) 
                            && (Value == FCaption)) {
                    return;
                }
                FCaption = Value;
                FColumn.FAssignedValues |= TColumnValues.cvTitleCaption;
                FColumn.Changed(false);
            }
        }

        internal void SetColor(TColor Value) {
            if (((FColumn.FAssignedValues & TColumnValues.cvTitleColor) != 0) 
                        && (Value == FColor)) {
                return;
            }
            FColor = Value;
            FColumn.FAssignedValues |= TColumnValues.cvTitleColor;
            FColumn.Changed(false);
        }

        /// <summary>
        /// Any change to FFont through OnChange marks the font as explicitly set. Code that syncs
        /// FFont to the default must detach OnChange first, as GetFont and RefreshDefaultFont do.
        /// </summary>
        internal void FontChanged(object Sender) {
            TXCustomDBGrid dbGrid;
            FColumn.FAssignedValues |= TColumnValues.cvTitleFont;
            FColumn.Changed(true);
            dbGrid = Column.GetGrid();
            dbGrid?.InvalidateEditor();
        }

        internal TAlignment GetAlignment() {
            TAlignment AlignmentRet;
            if ((FColumn.FAssignedValues & TColumnValues.cvTitleAlignment) != 0) {
                AlignmentRet = FAlignment;
            }
            else {
                AlignmentRet = DefaultAlignment();
            }
            return AlignmentRet;
        }

        internal TColor GetColor() {
            TColor ColorRet;
            if ((FColumn.FAssignedValues & TColumnValues.cvTitleColor) != 0) {
                ColorRet = FColor;
            }
            else {
                ColorRet = DefaultColor();
            }
            return ColorRet;
        }

        internal string GetCaption() {
            string CaptionRet;
            if ((FColumn.FAssignedValues & TColumnValues.cvTitleCaption) != 0) {
                CaptionRet = FCaption;
            }
            else {
                CaptionRet = DefaultCaption();
            }
            return CaptionRet;
        }

        /// <summary>
        /// While the font is not assigned, FFont is re-synced to the default on every read. Handle
        /// and color are compared first to skip needless copies.
        /// </summary>
        internal TFont GetFont() {
            TFont FontRet;
            if ((FColumn.FAssignedValues & TColumnValues.cvTitleFont) == 0) {
                TFont DefFont = DefaultFont();
                if ((FFont.Handle != DefFont.Handle) 
                            || (FFont.Color != DefFont.Color)) {
                    // OnChange is detached during the copy. Otherwise FontChanged would flag the
                    // default font as assigned and call Changed.
                    Borland.Vcl.TNotifyEvent SavedOnChange = FFont.OnChange;
                    FFont.OnChange = null;
                    FFont.Assign(DefaultFont());
                    FFont.OnChange = SavedOnChange;
                }
            }
            FontRet = FFont;
            return FontRet;
        }

        /// <summary>
        /// Written only when assigned and different from the default.
        /// </summary>
        internal bool IsAlignmentStored() {
            int Stored;
            if (((FColumn.FAssignedValues & TColumnValues.cvTitleAlignment) == 0) 
                        || object.Equals(FAlignment, DefaultAlignment())) {
                Stored = 0;
            }
            else {
                Stored = 1;
            }
            return Stored != 0;
        }

        internal bool IsColorStored() {
            int Stored;
            if (((FColumn.FAssignedValues & TColumnValues.cvTitleColor) == 0) 
                        || (FColor == DefaultColor())) {
                Stored = 0;
            }
            else {
                Stored = 1;
            }
            return Stored != 0;
        }

        internal bool IsFontStored() {
            return (FColumn.FAssignedValues & TColumnValues.cvTitleFont) != 0;
        }

        /// <summary>
        /// Null and empty captions compare as equal here.
        /// </summary>
        internal bool IsCaptionStored() {
            int Stored;
            if (((FColumn.FAssignedValues & TColumnValues.cvTitleCaption) == 0) 
                        || (string.CompareOrdinal(FCaption ?? "", DefaultCaption() ?? "") == 0)) {
                Stored = 0;
            }
            else {
                Stored = 1;
            }
            return Stored != 0;
        }

        /// <summary>
        /// Copies into the owned FFont rather than keeping Value. The copy fires OnChange, which
        /// marks the font as assigned.
        /// </summary>
        internal void SetFont(Borland.Vcl.TFont Value) {
            FFont.Assign(Value);
        }

        /// <summary>
        /// With ExpandHeader and a parent column, the parent's header and caption are prefixed as
        /// extra rows. E.g. parent Header "A", parent Caption "B" and own header "C" give "A|B|C";
        /// with no own header the result is "A|B".
        /// </summary>
        internal string GetHeader() {
            string HeaderRet = FHeader;
            {
                TXColumn Base = FColumn.ParentColumn;
                if (Base != null) {
                    TXCustomDBGrid Grid = FColumn.Grid;
                    if ((Grid != null) && Grid.ExpandHeader) {
                        HeaderRet = Base.Title.Header;
                        if (string.IsNullOrEmpty(HeaderRet)) {
                            HeaderRet = Base.Title.Caption;
                        }
                        else {
                            HeaderRet = (HeaderRet + "|" + Base.Title.Caption);
                        }
                        // A single space keeps the parent row non-empty when the parent has
                        // neither header nor caption.
                        if (string.IsNullOrEmpty(HeaderRet)) {
                            HeaderRet = " ";
                        }
                        if (!string.IsNullOrEmpty(FHeader)) {
                            HeaderRet = (HeaderRet + "|" + FHeader);
                        }
                    }
                }

            }
            return HeaderRet;
        }

        internal string GetHeaderHintRows(int Index) {
            return GetHeaderText(HeaderHint, Index);
        }

        /// <summary>
        /// Rows are the '|'-separated parts: "A|B|C" gives 3, "A" gives 1, and null or empty gives
        /// 0. A trailing '|' counts as one more, empty, row.
        /// </summary>
        internal int GetHeaderRowCount() {
            int HeaderRowCountRet;
            string HeaderText = Header;
            if (string.IsNullOrEmpty(HeaderText)) {
                HeaderRowCountRet = 0;
            }
            else {
                HeaderRowCountRet = 1;
            }
            // Uses a 1-based index as in Delphi strings; Stop is one past the last character.
            int Index = 1;
            int Len = ((HeaderText != null) ? HeaderText.Length : 0);
            if (Len >= Index) {
                int Stop = (Len + 1);
                do  {
                    if ((HeaderText[(Index - 1)] == '|')) {
                        HeaderRowCountRet++;
                    }
                    Index++;
                }
                while (Index != Stop);
            }
            return HeaderRowCountRet;
        }

        internal string GetHeaderRows(int Index) {
            return GetHeaderText(Header, Index);
        }

        /// <summary>
        /// Returns the Index-th '|'-separated part of S, counting from 0, or "" when S has fewer
        /// parts. E.g. "A|B|C" with Index 1 gives "B", and with Index 3 gives "".
        /// </summary>
        internal string GetHeaderText([System.Runtime.InteropServices.In()] string S, int Index) {
            string GetHeaderTextRet = "";
            int n = 0;
            int i = 1;
            while (((n < Index) 
                        && (i <= ((S != null) ? S.Length : 0)))) {
                if ((S[(i - 1)] == '|')) {
                    n++;
                }
                i++;
            }
            // n becomes the 1-based start of the part; i stops at the next '|' or one past the
            // end.
            if ((n == Index)) {
                n = i;
                while (((i <= ((S != null) ? S.Length : 0)) 
                            && (S[(i - 1)] != '|'))) {
                    i++;
                }
                GetHeaderTextRet = ((S != null) ? S.Substring((n - 1), (i - n)) : "");
            }
            return GetHeaderTextRet;
        }

        /// <summary>
        /// MarkerIndex / 2, so 4 and 5 both give 2; -1 stays -1.
        /// </summary>
        internal int GetOrderIndex() {
            int OrderIndexRet = MarkerIndex;
            if ((OrderIndexRet >= 0)) {
                OrderIndexRet = (OrderIndexRet / 2);
            }
            return OrderIndexRet;
        }

        internal void SetButton(bool Value) {
            if ((Value != FButton)) {
                FButton = Value;
                FColumn.Changed(false);
            }
        }

        /// <summary>
        /// FreeNotification lets the grid learn when the menu is freed. ExpandStyle only moves
        /// between cesAuto and cesDropDownMenu; any other style is left as set.
        /// </summary>
        internal void SetDropDownMenu(Borland.Vcl.TPopupMenu Value) {
            if ((object.Equals(Value, FDropDownMenu) == false)) {
                FDropDownMenu = Value;
                FDropDownMenu?.FreeNotification(FColumn.Grid);
                if (((Value != null) 
                            && (FColumn.ExpandStyle == TXColumnExpandStyle.cesAuto))) {
                    FColumn.ExpandStyle = TXColumnExpandStyle.cesDropDownMenu;
                }
                else {
                    if (((Value == null) 
                                && (FColumn.ExpandStyle 
                                == TXColumnExpandStyle.cesDropDownMenu))) {
                        FColumn.ExpandStyle = TXColumnExpandStyle.cesAuto;
                    }
                }
            }
        }

        internal void SetEllipsis(bool Value) {
            if ((Value != FEllipsis)) {
                FEllipsis = Value;
                FColumn.Changed(FColumn.Expanded);
            }
        }

        internal void SetHeader([System.Runtime.InteropServices.In()] string Value) {
            if ((string.CompareOrdinal(Value ?? "", FHeader ?? "") != 0)) {
                FHeader = Value;
                FColumn.Changed(true);
            }
        }

        internal void SetImageIndex(int Value) {
            if ((Value != FImageIndex)) {
                FImageIndex = Value;
                FColumn.Changed(FColumn.Expanded);
            }
        }

        /// <summary>
        /// Does nothing when the column has no grid, so without a grid the marker is not stored.
        /// BeginOrderUpdate and EndOrderUpdate are paired in try/finally, so order-update mode
        /// always ends.
        /// </summary>
        internal void SetMarker(TMarker Value) {
            if ((Value != FMarker)) {
                TXCustomDBGrid Grid = FColumn.Grid;
                if ((Grid != null)) {
                    Grid.BeginOrderUpdate();
                    try {
                        // With dgMarkerAscendOnly, a descending request becomes ascending.
                        if ((Value == TMarker.tmDescend)
                                        && ((Grid.Options 
                                        & TXDBGridOptions.dgMarkerAscendOnly) != 0)) {
                            Value = TMarker.tmAscend; 
                        }
                        if (((Value != TMarker.tmNone) 
                                        && ((Grid.Options 
                                        & TXDBGridOptions.dgMarkerAutoSwitch) != 0))) {
                            // With dgMarkerAutoSwitch, this column is cleared first and then every
                            // marker is removed before the new one is applied.
                            FMarker = TMarker.tmNone; 
                            Grid.Columns.RemoveMarkers();
                        }
                        Borland.Vcl.TList Order = Grid.Columns.Order;
                        // The column joins the order list when it gets its first marker and leaves
                        // it when the marker is cleared. Switching between ascending and
                        // descending leaves the list untouched.
                        if (((Value != TMarker.tmNone) 
                                        && (Order.IndexOf(Column) < 0))) {
                            Order.Add(Column);
                        }
                        else {
                            if (((Value == TMarker.tmNone) 
                                            && (Order.IndexOf(Column) >= 0))) {
                                // Remove the column from order list
                                Order.Remove(Column); 
                                if (((Grid.Options 
                                                & TXDBGridOptions.dgMarkerAutoSwitch) == 0)) {
                                    // The column lost the last order, so
                                    // there is another column to get it
                                    Grid.Columns.UpdateMarkers(); 
                                }
                            }
                        }
                        // FMarker is set before MarkerIndex because SetMarkerIndex assigns Marker
                        // back. With FMarker already equal, that nested call returns at once
                        // instead of re-entering this logic.
                        FMarker = Value; 
                        // Keeps the order part of MarkerIndex and sets the low bit for descending.
                        // E.g. -1 becomes 0 or 1, and 4 with tmDescend becomes 5.
                        if ((Value == TMarker.tmNone)) {
                            MarkerIndex = -1;
                        }
                        else {
                            // Don't forget there are both ascend and descend
                            // orders
                            MarkerIndex = ((XDBGrids.Units.XDBGrids.Max(0, MarkerIndex) & -2) 
                                        | ((Value == TMarker.tmDescend) ? 1 : 0)); 
                        }
                        FColumn.Changed(FColumn.Expanded);
                    }
                    finally {
                        Grid.EndOrderUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing without a grid. A negative value removes the marker; otherwise the low bit
        /// picks the direction.
        /// </summary>
        internal void SetMarkerIndex(int Value) {
            if ((Value != FMarkerIndex)) {
                TXCustomDBGrid Grid = FColumn.Grid;
                if ((Grid != null)) {
                    Grid.BeginOrderUpdate();
                    try {
                        if (((Value >= 0) 
                                        && ((Grid.Options 
                                        & TXDBGridOptions.dgMarkerAscendOnly) != 0))) {
                            // Only ascending orders (even) are allowed
                            Value = (Value & -2); 
                        }
                        Borland.Vcl.TList Order = Grid.Columns.Order;
                        if (((Value >= 0) 
                                        && (Order.IndexOf(Column) < 0))) {
                            Order.Add(Column);
                        }
                        else {
                            if (((Value < 0) 
                                            && (Order.IndexOf(Column) >= 0))) {
                                // Remove the column from order list
                                Order.Remove(Column); 
                                if (((Grid.Options 
                                                & TXDBGridOptions.dgMarkerAutoSwitch) == 0)) {
                                    // The column lost the last order, so
                                    // there is another column to get it
                                    Grid.Columns.UpdateMarkers(); 
                                }
                            }
                        }
                        // The final value is normalised here. With dgMarkerAutoSwitch only the
                        // direction bit is kept (0 or 1). With dgMarkerAutoToggle the value is
                        // rebuilt from the column's position in the order list, e.g. position 1
                        // and descending gives 2 + 2 + 1 = 5, which is OrderIndex 2.
                        Borland.Vcl.TList CurrentOrder = Grid.Columns.Order;
                        if ((Value >= 0)) {
                            if (((Grid.Options 
                                            & TXDBGridOptions.dgMarkerAutoSwitch) 
                                            != 0)) {
                                // Grid supports only one order
                                Value = (Value & 1); 
                            }
                            else {
                                if (((Grid.Options 
                                                & TXDBGridOptions.dgMarkerAutoToggle) 
                                                != 0)) {
                                    Value = ((2 
                                                + (2 
                                                * CurrentOrder.IndexOf(Column))) 
                                                + (Value & 1)); 
                                }
                            }
                        }
                        // FMarkerIndex is stored first, so the nested Marker assignment, which
                        // itself sets MarkerIndex, starts from the new value.
                        FMarkerIndex = Value;
                        if ((Value < 0)) {
                            Marker = TMarker.tmNone;
                        }
                        else {
                            Marker = (((Value & 1) != 0) ? TMarker.tmDescend : TMarker.tmAscend);
                        }
                        FColumn.Changed(FColumn.Expanded);
                    }
                    finally {
                        Grid.EndOrderUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// A negative value clears the marker through MarkerIndex. With dgMarkerAutoToggle set and
        /// dgMarkerAutoSwitch clear, the column is moved in the order list, which decides its
        /// index. In any other mode MarkerIndex is written directly.
        /// </summary>
        internal void SetOrderIndex(int Value) {
            if ((Value != OrderIndex)) {
                TXCustomDBGrid Grid = FColumn.Grid;
                if ((Grid != null)) {
                    Grid.BeginOrderUpdate();
                    try {
                        if ((Value < 0)) {
                            MarkerIndex = Value;
                        }
                        else {
                            if (((Grid.Options & (TXDBGridOptions.dgMarkerAutoSwitch | TXDBGridOptions.dgMarkerAutoToggle)) 
                                            == TXDBGridOptions.dgMarkerAutoToggle)) {
                                // The grid has multiple order, it is then
                                // adequate to move the column in the order list
                                Borland.Vcl.TList Order = Grid.Columns.Order;
                                // OrderIndex k corresponds to order-list position k - 1, because
                                // MarkerIndex is 2 + 2 * position. The value is therefore shifted
                                // down, and 0 stays position 0.
                                if ((Value > 0)) {
                                    Value--; 
                                }
                                // Returning here still runs EndOrderUpdate through finally, but
                                // skips Changed.
                                if ((Value == Order.IndexOf(Column))) {
                                    return;
                                }
                                if ((Order.IndexOf(Column) >= 0)) {
                                    Order.Remove(Column); 
                                }
                                if ((Value > Order.Count)) {
                                    // Just in case
                                    Value = Order.Count; 
                                }
                                // Insert accepts positions 0 to Count, hence the clamp above.
                                Order.Insert(Value, Column);
                                Grid.Columns.UpdateMarkers();
                            }
                            else {
                                // The grid supports only one order:
                                // MarkerIndex = 2 * OrderIndex + (Marker ==>
                                // tmDescend)
                                MarkerIndex = ((2 
                                            * Value) 
                                            + ((Marker == TMarker.tmDescend) ? 1 : 0)); 
                            }
                        }
                        FColumn.Changed(FColumn.Expanded);
                    }
                    finally {
                        Grid.EndOrderUpdate();
                    }
                }
            }
        }

        internal void SetPopupMenu(Borland.Vcl.TPopupMenu Value) {
            if ((object.Equals(Value, FPopupMenu) == false)) {
                FPopupMenu = Value;
                FPopupMenu?.FreeNotification(FColumn.Grid);
            }
        }

        internal void SetVAlignment(TVAlignment Value) {
            if ((Value != FVAlignment)) {
                FVAlignment = Value;
                FColumn.Changed(FColumn.Expanded);
            }
        }

        internal void SetWordWrap(bool Value) {
            if ((Value != FWordWrap)) {
                FWordWrap = Value;
                FColumn.Changed(FColumn.Expanded);
            }
        }

        /// <summary>
        /// Re-copies the default font only while the font is not assigned. OnChange is detached so
        /// the copy does not count as an explicit change, and finally restores the handler even if
        /// Assign throws.
        /// </summary>
        protected internal void RefreshDefaultFont() {
            if ((FColumn.FAssignedValues & TColumnValues.cvTitleFont) == 0) {
                Borland.Vcl.TNotifyEvent SavedOnChange = FFont.OnChange;
                FFont.OnChange = null;
                try {
                    FFont.Assign(DefaultFont());
                }
                finally {
                    FFont.OnChange = SavedOnChange;
                }
            }
        }
        
        /// <summary>
        ///  Constructor: creates a new instance of an title object
        /// @param AColumn Parent column
        /// The following member functions are used to implement the published
        /// properties: SetAlignment, GetAlignment, SetCaption, GetCaption, 
        /// SetColor
        /// GetColor, SetFont, GetFont, GetHeader, SetHeader, GetHeaderRows, 
        /// SetImageIndex, SetMarker, SetMarkerIndex, GetOrderIndex, 
        /// SetOrderIndex, SetVAlignment, SetWordWrap.
        /// The other properties (without Get/Set member functions are:
        /// HeaderHint: String;
        /// Hint: String;
        /// Ellipsis: Boolean;
        ///  </summary>
        public TXColumnTitle(TXColumn Column) {
            TPersistentHelper.Create(this);
            FColumn = Column;
            FFont = new TFont();
            FFont.Assign(DefaultFont());
            // The default font is copied before OnChange is hooked, so that first copy does not
            // mark the font as assigned.
            FFont.OnChange = FontChanged;
            FButton = true;
            FEllipsis = true;
            FWordWrap = true;
            FVAlignment = TVAlignment.tvCenter;
            // -1 means no image and no marker.
            FImageIndex = -1;
            FMarkerIndex = -1;
            FAutoToggle = true;
        }
        
        /// <summary>
        ///  Destructor: call Destroy instead
        /// (cf. Delphi help about TComponent)
        ///  </summary>
        public virtual void Dispose() {
            // Disposed_ makes a second call do nothing. FreeAndNil takes a ref object, hence the
            // temporary; FFont ends up null.
            if (!Disposed_) {
                object tempVar = FFont;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref tempVar);
                FFont = tempVar as TFont;
                Disposed_ = true;
            }
        }
        
        /// <summary>
        ///  Assignes another object to this object
        /// @param Source Object to be assigned to this object
        ///  </summary>
        public virtual void Assign(MarshalByRefObject Source) {
            // Alignment, color, caption and font are copied only when the source has them
            // assigned. Values the source merely inherits therefore stay derived here.
            if ((Source is TXColumnTitle)) {
                if ((((TXColumnTitle)(Source)).FColumn.FAssignedValues 
                            & TColumnValues.cvTitleAlignment) != 0) {
                    Alignment = ((TXColumnTitle)(Source)).Alignment;
                }
                if ((((TXColumnTitle)(Source)).FColumn.FAssignedValues 
                            & TColumnValues.cvTitleColor) != 0) {
                    Color = ((TXColumnTitle)(Source)).Color;
                }
                if ((((TXColumnTitle)(Source)).FColumn.FAssignedValues 
                            & TColumnValues.cvTitleCaption) != 0) {
                    Caption = ((TXColumnTitle)(Source)).Caption;
                }
                if ((((TXColumnTitle)(Source)).FColumn.FAssignedValues 
                            & TColumnValues.cvTitleFont) != 0) {
                    Font = ((TXColumnTitle)(Source)).Font;
                }
                // The remaining properties have no assigned flag. They are always copied, each
                // through its setter, so change handling runs.
                Button = ((TXColumnTitle)(Source)).Button;
                Ellipsis = ((TXColumnTitle)(Source)).Ellipsis;
                Marker = ((TXColumnTitle)(Source)).Marker;
                Header = ((TXColumnTitle)(Source)).Header;
                WordWrap = ((TXColumnTitle)(Source)).WordWrap;
                VAlignment = ((TXColumnTitle)(Source)).VAlignment;
                Hint = ((TXColumnTitle)(Source)).Hint;
                HeaderHint = ((TXColumnTitle)(Source)).HeaderHint;
                ImageIndex = ((TXColumnTitle)(Source)).ImageIndex;
                // Copied after Marker, so the source's marker index wins over the one SetMarker
                // derives.
                MarkerIndex = ((TXColumnTitle)(Source)).MarkerIndex;
                AutoToggle = ((TXColumnTitle)(Source)).AutoToggle;
                PopupMenu = ((TXColumnTitle)(Source)).PopupMenu;
                DropDownMenu = ((TXColumnTitle)(Source)).DropDownMenu;
            }
            else {
                // Any other source type goes to the generic TPersistent handling.
                TPersistentHelper.Assign(this,Source);
            }
        }
        
        /// <summary>
        ///  Default Alignment title
        ///  </summary>
        public Borland.Vcl.TAlignment DefaultAlignment() {
            return Borland.Vcl.TAlignment.taLeftJustify;
        }
        
        /// <summary>
        ///  Default Color title
        ///  </summary>
        public Borland.Vcl.TColor DefaultColor() {
            // Follows the grid's FixedColor; clBtnFace is used only when the column has no grid.
            Borland.Vcl.TColor DefaultColorRet;
            TXCustomDBGrid Grid = FColumn.GetGrid();
            if ((Grid != null)) {
                DefaultColorRet = Grid.FixedColor;
            }
            else {
                DefaultColorRet = Borland.Vcl.TColor.clBtnFace;
            }
            return DefaultColorRet;
        }
        
        /// <summary>
        ///  Default Font title
        ///  </summary>
        public Borland.Vcl.TFont DefaultFont() {
            // Returns the grid's or the column's font object itself, not a copy; callers Assign
            // from it.
            Borland.Vcl.TFont DefaultFontRet;
            TXCustomDBGrid Grid = FColumn.GetGrid();
            if ((Grid != null)) {
                DefaultFontRet = Grid.TitleFont;
            }
            else {
                DefaultFontRet = FColumn.Font;
            }
            return DefaultFontRet;
        }
        
        /// <summary>
        ///  Default Caption title
        ///  </summary>
        public string DefaultCaption() {
            // Uses the field's display name when a field is bound, else the raw FieldName.
            string DefaultCaptionRet;
            TField Field = FColumn.Field;
            if ((Field != null)) {
                DefaultCaptionRet = Field.DisplayName;
            }
            else {
                DefaultCaptionRet = FColumn.FieldName;
            }
            return DefaultCaptionRet;
        }
        
        /// <summary>
        ///  Returns the column that hold the same header
        /// comparing all the lines up to Index. Self is not returned.
        ///  </summary>
        public XDBGrids.TXColumn HeaderLeft(int Index) {
            // Walks left past invisible columns and, unless ExpandHeader is set, past columns with
            // another ParentColumn. Only that nearest neighbour is tested. It qualifies when it
            // has row Index, sits on the same side of FixedCols, and has identical rows 0 to
            // Index. E.g. "A|B" and "A|C" match for Index 0 but not for Index 1. Returns null
            // otherwise.
            XDBGrids.TXColumn HeaderLeftRet = null;
            if (((Index >= 0) 
                        && ((Index < HeaderRowCount) 
                        && (FColumn.Grid != null)))) {
                int i = (FColumn.Index - 1);
                TXCustomDBGrid Grid = FColumn.Grid;
                // Index of the previous column if any
                // In any case, do not consider invisible columns
                while (((i >= 0) 
                            && (!Grid.Columns[i].Visible 
                            || (!Grid.ExpandHeader 
                            && !object.Equals(FColumn.ParentColumn, Grid.Columns[i].ParentColumn))))) {
                    i--;
                }
                if (((i >= 0) 
                            && ((Index < Grid.Columns[i].Title.HeaderRowCount) 
                            && ((i >= Grid.FixedCols) 
                            == (FColumn.Index >= Grid.FixedCols))))) {
                    bool Same = true;
                    for (int j = 0; ((j <= Index) && Same); j++) {
                        if ((get_HeaderRows(j) != Grid.Columns[i].Title.get_HeaderRows(j))) {
                            Same = false;
                        }
                    }
                    if (Same) {
                        HeaderLeftRet = Grid.Columns[i];
                    }
                }
            }
            return HeaderLeftRet;
        }
        
        /// <summary>
        ///  Returns the column that hold the same header
        /// comparing all the lines up to Index. Self is not returned.
        ///  </summary>
        public XDBGrids.TXColumn HeaderRight(int Index) {
            // Mirror of HeaderLeft, scanning right up to Columns.Count with the same rules.
            XDBGrids.TXColumn HeaderRightRet = null;
            if (((Index >= 0) 
                        && ((Index < HeaderRowCount) 
                        && (FColumn.Grid != null)))) {
                int i = (FColumn.Index + 1);
                TXCustomDBGrid Grid = FColumn.Grid;
                // Index of the next column if any
                while (((i < Grid.Columns.Count) 
                            && (!Grid.Columns[i].Visible 
                            || (!Grid.ExpandHeader 
                            && !object.Equals(FColumn.ParentColumn, Grid.Columns[i].ParentColumn))))) {
                    i++;
                }
                if (((i < Grid.Columns.Count) 
                            && ((Index 
                            < Grid.Columns[i].Title.HeaderRowCount) 
                            && ((i >= Grid.FixedCols) 
                            == (FColumn.Index >= Grid.FixedCols))))) {
                    bool Same = true;
                    for (int j = 0; ((j <= Index) && Same); j++) {
                        if ((get_HeaderRows(j) != Grid.Columns[i].Title.get_HeaderRows(j))) {
                            Same = false;
                        }
                    }
                    if (Same) {
                        HeaderRightRet = Grid.Columns[i];
                    }
                }
            }
            return HeaderRightRet;
        }
        
        /// <summary>
        ///  Restores the default values
        ///  </summary>
        public virtual void RestoreDefaults() {
            // Read before the flags are cleared; it becomes the argument to Changed at the end.
            bool FontStored = (FColumn.FAssignedValues & TColumnValues.cvTitleFont) != 0;
            FColumn.FAssignedValues = 
                    (FColumn.FAssignedValues 
                        & ~(TColumnValues.cvTitleAlignment 
                        | TColumnValues.cvTitleColor 
                        | TColumnValues.cvTitleCaption 
                        | TColumnValues.cvTitleFont));
            FCaption = "";
            // Runs after cvTitleFont is cleared, since RefreshDefaultFont only copies while that
            // flag is off.
            RefreshDefaultFont();
            FButton = true;
            FEllipsis = true;
            FMarker = TMarker.tmNone;
            FHeader = "";
            FWordWrap = true;
            FVAlignment = TVAlignment.tvCenter;
            FHint = "";
            FHeaderHint = "";
            FImageIndex = -1;
            // Goes through the setter, so the column also leaves the order list. FMarker is
            // already tmNone, so the Marker assignment inside the setter does nothing more.
            MarkerIndex = -1;
            FAutoToggle = true;
            FPopupMenu = null;
            FColumn.Changed(FontStored);
        }
        
        /// <summary>
        ///  Toggle the marker or set it to a default value according to current
        /// order,
        /// depending on the setting of dgMarkerAutoToggle in the Options property
        /// of the Grid
        ///  </summary>
        public void ToggleMarker(bool NewOrder) {
            // Does nothing without a grid. With NewOrder or dgMarkerAutoSwitch, all markers are
            // removed first, so the call starts a new single order.
            TXCustomDBGrid Grid = FColumn.Grid;
            if ((Grid != null)) {
                Grid.BeginOrderUpdate();
                try {
                    bool Scan;
                    if ((NewOrder 
                                || ((Grid.Options 
                                & TXDBGridOptions.dgMarkerAutoSwitch) != 0))) {
                        // A column marked ascending gets a descending
                        // marker unless only ascending markers are allowed
                        Scan = (!((Marker != TMarker.tmAscend) 
                                    || ((Grid.Options & TXDBGridOptions.dgMarkerAscendOnly) != 0)));
                        // Scan reads the current Marker, so it must be computed before the markers
                        // are removed.
                        Grid.Columns.RemoveMarkers();
                    }
                    else {
                        Scan = false;
                    }
                    Borland.Vcl.TList Order = Grid.Columns.Order;
                    // k is the column's position in the order list, or -1 when it is absent.
                    int k = Order.IndexOf(Column);
                    if ((k >= 0)) {
                        if (((Marker == TMarker.tmAscend) 
                                        && ((Grid.Options 
                                        & TXDBGridOptions.dgMarkerAscendOnly) 
                                        == 0))) {
                            Marker = TMarker.tmDescend;
                        }
                        else {
                            // The last of several markers is removed,
                            // otherwise the marker becomes ascending
                            if (((k == (Order.Count - 1)) 
                                        && (k != 0))) {
                                Marker = TMarker.tmNone;
                            }
                            else {
                                Marker = TMarker.tmAscend;
                            }
                        }
                    }
                    else {
                        // Add a marker only if less than 9 markers defined
                        // There are 2 kinds of markers (ascend and descend)
                        if ((Order.Count < 9)) {
                            // New markers go to the end of the order. E.g. with 2 columns already
                            // ordered and Scan false, MarkerIndex is 2 + 4 + 0 = 6, which is
                            // OrderIndex 3. Once 9 columns are ordered, nothing is added.
                            MarkerIndex = ((2 + (2 
                                            * Order.Count)) 
                                            + (Scan ? 1 : 0)); 
                        }
                    }
                }
                finally {
                    Grid.EndOrderUpdate();
                }
            }
        }
        
        /// <summary>
        ///  Link to parent column
        ///  </summary>
        [System.ComponentModel.Browsable(false)]
        public XDBGrids.TXColumn Column {
            get {
                return FColumn;
            }
        }
        
        /// <summary>
        ///  Returns the text lines of the header hint
        ///  </summary>
        [System.Runtime.CompilerServices.IndexerName("HeaderHintRows")]
        [System.ComponentModel.Browsable(false)]
        public string this[int Index] {
            get {
                return GetHeaderHintRows(Index);
            }
        }
        
        /// <summary>
        ///  Returns the number of text lines of the multi-line title
        ///  </summary>
        [System.ComponentModel.Browsable(false)]
        public int HeaderRowCount {
            get {
                return GetHeaderRowCount();
            }
        }
        
        /// <summary>
        /// Getter for the indexed header rows; row numbers start at 0, as in GetHeaderText.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public string get_HeaderRows(int Index) {
            return GetHeaderRows(Index);
        }
        
        /// <summary>
        ///  Alignment of the title
        ///  </summary>
        public Borland.Vcl.TAlignment Alignment {
            get {
                return GetAlignment();
            }
            set {
                SetAlignment(value);
            }
        }
        
        /// <summary>
        ///  Alignment of the title
        ///  </summary>
        public bool stored_Alignment() {
            return IsAlignmentStored();
        }
        
        [System.ComponentModel.DefaultValue(((short)(-1)))]
        [System.ComponentModel.Browsable(true)]
        public bool AutoToggle {
            get {
                return FAutoToggle;
            }
            set {
                FAutoToggle = value;
            }
        }
        
        /// <summary>
        ///  Shows a pushed title button for each column
        ///  </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(((short)(-1)))]
        public bool Button {
            get {
                return FButton;
            }
            set {
                SetButton(value);
            }
        }
        
        /// <summary>
        /// The setter behaves differently for columns that are not stored; see SetCaption.
        /// </summary>
        public string Caption {
            get {
                return GetCaption();
            }
            [param: System.Runtime.InteropServices.In()]
            set {
                SetCaption(value);
            }
        }
        
        /// <summary>
        /// The stored_ methods tell streaming whether to write the property; they return false for
        /// values that still follow their defaults.
        /// </summary>
        public bool stored_Caption() {
            return IsCaptionStored();
        }
        
        public Borland.Vcl.TColor Color {
            get {
                return GetColor();
            }
            set {
                SetColor(value);
            }
        }
        
        public bool stored_Color() {
            return IsColorStored();
        }
        
        /// <summary>
        ///  @component Control assigned to the button popup menu
        ///  </summary>
        [System.ComponentModel.Browsable(true)]
        public Borland.Vcl.TPopupMenu DropDownMenu {
            get {
                return FDropDownMenu;
            }
            set {
                SetDropDownMenu(value);
            }
        }
        
        /// <summary>
        ///  Shows ellipses to indicate incomplete text
        ///  </summary>
        [System.ComponentModel.DefaultValue(((short)(-1)))]
        [System.ComponentModel.Browsable(true)]
        public bool Ellipsis {
            get {
                return FEllipsis;
            }
            set {
                SetEllipsis(value);
            }
        }
        
        /// <summary>
        ///  Font
        ///  </summary>
        public Borland.Vcl.TFont Font {
            get {
                return GetFont();
            }
            set {
                SetFont(value);
            }
        }
        
        public bool stored_Font() {
            return IsFontStored();
        }
        
        /// <summary>
        ///  Title multi-line header text
        ///  </summary>
        [System.ComponentModel.Browsable(true)]
        public string Header {
            get {
                return GetHeader();
            }
            [param: System.Runtime.InteropServices.In()]
            set {
                SetHeader(value);
            }
        }
        
        /// <summary>
        ///  One line header text of the grid header for the hint
        ///  </summary>
        [System.ComponentModel.Browsable(true)]
        public string HeaderHint {
            get {
                return FHeaderHint;
            }
            set {
                FHeaderHint = value;
            }
        }
        
        /// <summary>
        ///  Hint
        ///  </summary>
        [System.ComponentModel.Browsable(true)]
        public string Hint {
            get {
                return FHint;
            }
            set {
                FHint = value;
            }
        }
        
        /// <summary>
        ///  Index for images in the column's header
        ///  </summary>
        [System.ComponentModel.DefaultValue(-1)]
        [System.ComponentModel.Browsable(true)]
        public int ImageIndex {
            get {
                return FImageIndex;
            }
            set {
                SetImageIndex(value);
            }
        }
        
        /// <summary>
        ///  Indicates if and how this column holds a marker (ascending or
        /// descending)
        ///  </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(((short)(0)))]
        public TMarker Marker {
            get {
                return FMarker;
            }
            set {
                SetMarker(value);
            }
        }
        
        /// <summary>
        ///  Index of the marker
        ///  </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(-1)]
        public int MarkerIndex {
            get {
                return FMarkerIndex;
            }
            set {
                SetMarkerIndex(value);
            }
        }
        
        /// <summary>
        /// Derived from MarkerIndex (MarkerIndex / 2) and never streamed; see stored_OrderIndex.
        /// </summary>
        public int OrderIndex {
            get {
                return GetOrderIndex();
            }
            set {
                SetOrderIndex(value);
            }
        }
        
        /// <summary>
        ///  Do not save/load the OrderIndex property because stored columns may
        /// have
        ///  been reordered by the user and their row order don't match anymore
        /// the
        ///  row order of the originally defined columns. When putting back the
        ///  columns in the grid, the order indices of the stored columns are
        /// used.
        ///  </summary>
        public bool stored_OrderIndex() {
            return false;
        }
        
        /// <summary>
        ///  @component Control assigned to the button popup menu
        ///  </summary>
        [System.ComponentModel.Browsable(true)]
        public Borland.Vcl.TPopupMenu PopupMenu {
            get {
                return FPopupMenu;
            }
            set {
                SetPopupMenu(value);
            }
        }
        
        /// <summary>
        ///  VAlignment of the title
        ///  </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(((short)(2)))]
        public TVAlignment VAlignment {
            get {
                return FVAlignment;
            }
            set {
                SetVAlignment(value);
            }
        }
        
        /// <summary>
        ///  Title text is wrapped
        ///  </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(((short)(-1)))]
        public bool WordWrap {
            get {
                return FWordWrap;
            }
            set {
                SetWordWrap(value);
            }
        }
        
        /// <summary>
        ///  Assigns another object to this object
        /// @param Dest Object that gets the properties of this object
        ///  </summary>
        protected internal virtual void AssignTo(MarshalByRefObject Dest) {
            TPersistentHelper.AssignTo(this,Dest);
        }
        
        /// <summary>
        /// The explicit TPersistent implementation forwards to the virtual method, so overrides in
        /// descendants are used.
        /// </summary>
        void TPersistent.AssignTo(MarshalByRefObject Dest) {
            this.AssignTo(Dest);
        }
        
        /// <summary>
        ///  This function allows you to define additional properties to be
        /// persisted that the streaming system wouldn't normally persist, such as
        /// properties that are invalid because of a "Stored = False" in the
        /// property declaration.
        /// @param Filer The Filer object to specify the properties to
        /// stream (defines two methods, DefineProperty and DefineBinaryProperty)
        ///  </summary>
        protected internal virtual void DefineProperties(Borland.Vcl.TFiler Filer) {
            TPersistentHelper.DefineProperties(this,Filer);
        }
        
        void TPersistent.DefineProperties(Borland.Vcl.TFiler Filer) {
            this.DefineProperties(Filer);
        }
        
        protected internal virtual MarshalByRefObject GetOwner() {
            return TPersistentHelper.GetOwner(this);
        }
        
        MarshalByRefObject TPersistent.GetOwner() {
            return this.GetOwner();
        }
        
        /// <summary>
        ///  Returns the object name and all its owners' name separated by dots
        ///  </summary>
        public virtual string GetNamePath() {
            return TPersistentHelper.GetNamePath(this);
        }
        
        /// <summary>
        ///  Returns the designer object for the form
        ///  </summary>
        public virtual IDesignerNotify GetRootDesigner() {
            return TPersistentHelper.GetRootDesigner(this);
        } 
    }    
    public partial class TXColumnTitle 
            : MarshalByRefObject, IDisposable, Borland.Vcl.TPersistent {
        
        public void Free() {
            TObjectHelper.Free(this);
        }
        
        [return: Borland.Delphi.TAliasType(typeof(TClass))]
        public TClass ClassType() {
            TClass Result = TObjectHelper.ClassType(this);
            return Result;
        }
        
        [TMethod(MethodKind.mkClassMethod)]
        public static string ClassName(MetaTXColumnTitle Self) {
            string Result = TObjectHelper.ClassName(Self);
            return Result;
        }
        
        [TMethod(MethodKind.mkClassMethod)]
        public static bool ClassNameIs(MetaTXColumnTitle Self, [In()] string Name) {
            bool Result = TObjectHelper.ClassNameIs(Self,Name);
            return Result;
        }
        
        [TMethod(MethodKind.mkClassMethod)]
        [return: Borland.Delphi.TAliasType(typeof(TClass))]
        public static TClass ClassParent(MetaTXColumnTitle Self) {
            TClass Result = TObjectHelper.ClassParent(Self);
            return Result;
        }
        
        [TMethod(MethodKind.mkClassMethod)]
        public static Type ClassInfo(MetaTXColumnTitle Self) {
            Type Result = TObjectHelper.ClassInfo(Self);
            return Result;
        }
        
        [TMethod(MethodKind.mkClassMethod)]
        public static bool InheritsFrom(MetaTXColumnTitle Self, TClass AClass) {
            bool Result = TObjectHelper.InheritsFrom(Self,AClass);
            return Result;
        }
        
        [TMethod(MethodKind.mkClassMethod)]
        public static MemberInfo MethodAddress(MetaTXColumnTitle Self, 
                    [In()] string AName) {
            MemberInfo Result = TObjectHelper.MethodAddress(Self,AName);
            return Result;
        }
        
        [TMethod(MethodKind.mkClassMethod)]
        public static string MethodName(MetaTXColumnTitle Self, MemberInfo ACode) {
            string Result = TObjectHelper.MethodName(Self,ACode);
            return Result;
        }
        
        public object FieldAddress([In()] string AName) {
            object Result = TObjectHelper.FieldAddress(this,AName);
            return Result;
        }
        
        public void Dispatch(ref object Message) {
            TObjectHelper.Dispatch(this,ref Message);
        } 
        
        /// <summary>
        /// This class declares all class methods available for this type.
        /// </summary>
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class MetaTXColumnTitle : TClass {
            /// <summary>
            /// Shared metaclass instance used wherever a class reference to TXColumnTitle is
            /// needed.
            /// </summary>
            public static MetaTXColumnTitle Instance = new MetaTXColumnTitle();
            
            public MetaTXColumnTitle() {
                FInstanceTypeHandle = typeof(TXColumnTitle).TypeHandle;
            }
            
            /// <summary>
            /// Constructor through the metaclass; it always builds a TXColumnTitle bound to Column.
            /// </summary>
            public virtual object Create(TXColumn Column) {
                object Result = new TXColumnTitle(Column);
                return Result;
            }
        }
    }
}
