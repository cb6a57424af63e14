/*
 * Keeps a grid's column layout and a few grid settings as name=value lines in a string list, and
 * moves that list between the grid and an INI file or registry key. GetLayout builds the list from
 * the grid; SetLayout, reached through ApplyLayout, pushes it back. ReadLayout, SaveLayout,
 * LayoutExists and EraseLayout open the storage through CreateIniFile when no storage object is
 * passed in. AutoLoadLayout and AutoSaveLayout wrap reading plus applying, and saving, under the
 * Options flags. The single FLayout list is shared by all of these, so each call overwrites what
 * the previous one left there.
 */
using System;
using System.ComponentModel;
using Borland.Vcl;
using Borland.Delphi;
namespace XDBGrids
{
	 // Type definitions
	[TUnitNameAttribute("XDBGrids")]
	public class TXDBGridSettings : System.MarshalByRefObject, System.IDisposable, Borland.Vcl.TPersistent
	{
		[System.ComponentModel.Browsable(false)]
		public System.String DefaultFileName
		{
			get
			{
				return GetDefaultFileName();
			}
		}

		/// <summary>
		/// With FIniFile set, falls back to the program's executable path with an ".ini" extension
		/// when no default INI name is configured; for registry storage the default key is returned
		/// as it is, even if empty.
		/// </summary>
		internal System.String GetDefaultFileName()
		{
			System.String Result;

			if (FIniFile)
			{
				Result = XDBGrids.Units.XDBGrids.DefaultIniFileName;
			}
			else
			{
				Result = XDBGrids.Units.XDBGrids.DefaultRegistryKey;
			}
			if (FIniFile && System.String.IsNullOrEmpty(Result))
			{
				Result = Borland.Vcl.Units.SysUtils.ChangeFileExt(Borland.Vcl.Units.Forms.Application.ExeName, ".ini");
			}
			return Result;
		}

		[System.ComponentModel.Browsable(false)]
		public System.String DefaultSection
		{
			get
			{
				return GetDefaultSection();
			}
		}

		/// <summary>
		/// Builds the section name from the grid name, prefixed by its parent form's name, e.g.
		/// grid "Grid1" on form "MainForm" gives "MainForm.Grid1".
		/// </summary>
		internal System.String GetDefaultSection()
		{
			Borland.Vcl.TCustomForm ParentForm;
			System.String Result;

            Result = Grid.Name;
            ParentForm = Borland.Vcl.Units.Forms.GetParentForm(Grid, true);
			// The form name is cached in FFormName, so when no parent form is found the name from
			// an earlier call is still used as the prefix.
			if (ParentForm != null)
			{
                FFormName = ParentForm.Name;
			}
            if (!System.String.IsNullOrEmpty(FFormName))
			{
                Result = System.String.Concat(FFormName, ".", Result);
			}
			return Result;
		}

		[System.ComponentModel.DefaultValue((short)0)]
		[System.ComponentModel.Browsable(true)]
		public System.Boolean Active
		{
			get
			{
				return FActive;
			}
            set
            {
                FActive = value;
            }
		}

		[System.ComponentModel.Browsable(false)]
		public Borland.Vcl.TStrings Layout
		{
			get
			{
				return GetLayout();
			}
            set
            {
                SetLayout(value);
            }
		}

		/// <summary>
		/// Rebuilds FLayout from the current grid state and returns that same list object, not a
		/// copy, so later reads or loads change what the caller holds.
		/// </summary>
		internal Borland.Vcl.TStrings GetLayout()
		{
			TXColumn Column;
			System.Int32 I, Limit;
            System.String ColumnFormat;

			ColumnFormat = XDBGrids.Units.XDBGrids.DefaultDelimiter;
			// Produces one pattern with the delimiter between fields: column number, then field
			// name, width, visible, expanded and report-visible flags, each flag written as 0 or
			// 1.
			ColumnFormat = System.String.Concat(new System.String[]{"Column%d=%s", ColumnFormat, "%d", ColumnFormat, "%d", ColumnFormat, "%d", ColumnFormat, "%d"});
			FLayout.Clear();
			// The AutoLoadLayout and AutoSaveLayout lines are written only with soUserSettings, so
			// the stored file can carry these two flags; AutoLoadLayout reads them back.
			if ((Options & TXSettingsOptions.soUserSettings) != 0)
			{
				FLayout.Add(Borland.Vcl.Units.SysUtils.Format("AutoLoadLayout=%d", new System.Object[]{((Options & TXSettingsOptions.soLoadLayout) != 0?1:0)}));
				FLayout.Add(Borland.Vcl.Units.SysUtils.Format("AutoSaveLayout=%d", new System.Object[]{((Options & TXSettingsOptions.soSaveLayout) != 0?1:0)}));
			}
			// SetLayout compares this count with the grid's column count and skips all column
			// lines when the two differ.
			FLayout.Add(Borland.Vcl.Units.SysUtils.Format("Columns=%d", new System.Object[]{Grid.Columns.Count}));
			I = 0;
			Limit = Grid.Columns.Count - 1;
			if (Limit >= I)
			{
				Limit = Limit + 1;
				do
				{
					Column = Grid.Columns[I];
					FLayout.Add(Borland.Vcl.Units.SysUtils.Format(ColumnFormat, new System.Object[]{I + 1, Column.FieldName, Column.WidthBase, (Column.Visible?1:0), (Column.Expanded?1:0), (Column.Report.Visible?1:0)}));
					I = I + 1;
				}
				while (!(I == Limit));
			}
			if ((Options & TXSettingsOptions.soOrderFields) != 0)
			{
				FLayout.Add(Borland.Vcl.Units.SysUtils.Format("OrderFields=%s", new System.Object[]{Grid.OrderFields}));
			}
			if ((Options & TXSettingsOptions.soLinesCount) != 0)
			{
				FLayout.Add(Borland.Vcl.Units.SysUtils.Format("LinesCount=%d", new System.Object[]{Grid.LinesCount}));
			}
			if ((Options & TXSettingsOptions.soStretchMode) != 0)
			{
				FLayout.Add(Borland.Vcl.Units.SysUtils.Format("StretchMode=%d", new System.Object[]{(Grid.StretchMode?1:0)}));
			}
			// The handler runs before the list is returned, so any lines it adds or changes are
			// part of what SaveLayout writes.
			DoLayout(FLayout, false);
			return FLayout;
		}

		protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
		{
			Borland.Vcl.TPersistentHelper.AssignTo(this, Dest);
		}

		void Borland.Vcl.TPersistent.AssignTo(System.MarshalByRefObject Dest)
		{
			AssignTo(Dest);
		}

		/// <summary>
		/// Reads the stored section into FLayout and then, if a stored AutoLoadLayout line exists
		/// under soUserSettings, replaces both auto flags with the stored ones before deciding
		/// whether to apply. Example: stored AutoLoadLayout=0 and AutoSaveLayout=1 clear
		/// soLoadLayout and set soSaveLayout, so nothing is applied now but the layout is saved
		/// later.
		/// </summary>
		protected internal virtual void AutoLoadLayout()
		{
			ReadLayout(null);
			if ((Options & TXSettingsOptions.soUserSettings) != 0 && FLayout.IndexOfName("AutoLoadLayout") >= 0)
			{
				// Both flags are cleared first so that a stored value other than 1 turns the
				// option off.
				FOptions = FOptions & ~(TXSettingsOptions.soLoadLayout | TXSettingsOptions.soSaveLayout);
				if (Borland.Vcl.Units.SysUtils.StrToIntDef(FLayout.get_Values("AutoLoadLayout"), 0) == 1) FOptions = FOptions | TXSettingsOptions.soLoadLayout;
				if (Borland.Vcl.Units.SysUtils.StrToIntDef(FLayout.get_Values("AutoSaveLayout"), 0) == 1) FOptions = FOptions | TXSettingsOptions.soSaveLayout;
			}
		    if ((Options & TXSettingsOptions.soLoadLayout) != 0)
			{
				ApplyLayout();
			}
		}

		protected internal virtual void AutoSaveLayout()
		{
		    if ((Options & TXSettingsOptions.soSaveLayout) != 0)
			{
				SaveLayout(null);
			}
		}

		/// <summary>
		/// Returns true only when it created the storage object itself; callers free the object
		/// only in that case, so a caller-supplied object stays owned by the caller.
		/// </summary>
		protected internal virtual bool CreateIniFile(ref Borland.Vcl.TCustomIniFile IniFile)
		{
			bool Result;
			System.String Path;

			Result = IniFile == null;
			if (Result)
			{
				// An explicit FileName wins over DefaultFileName; for registry storage the same
				// path string is used as the key.
				Path = FileName;
				if (System.String.IsNullOrEmpty(Path))
				{
					Path = DefaultFileName;
				}
				if (FIniFile)
				{
					IniFile = new Borland.Vcl.TIniFile(Path);
				}
				else
				{
					IniFile = new Borland.Vcl.TRegistryIniFile(Path);
				}
			}
			return Result;
		}

		protected internal virtual void DefineProperties(Borland.Vcl.TFiler Filer)
		{
            Borland.Vcl.TPersistentHelper.DefineProperties(this, Filer);
		}

		void Borland.Vcl.TPersistent.DefineProperties(Borland.Vcl.TFiler Filer)
		{
			DefineProperties(Filer);
		}

		/// <summary>
		/// Calls the grid's OnLayout handler with Apply false after the list is built and true
		/// after it is applied.
		/// </summary>
		protected internal virtual void DoLayout(Borland.Vcl.TStrings ALayout, bool Apply)
		{
			if (Grid.get_OnLayout() != null)
			{
				Grid.get_OnLayout()(Grid, ALayout, Apply);
			}
		}

		protected internal virtual System.MarshalByRefObject GetOwner()
		{
			return Borland.Vcl.TPersistentHelper.GetOwner(this);
		}

		System.MarshalByRefObject Borland.Vcl.TPersistent.GetOwner()
		{
			return GetOwner();
		}

		public TXDBGridSettings(TXCustomDBGrid AGrid)
		{
            // The layout list is owned by this object and released in Dispose; the constructor's
            // default options enable both automatic load and automatic save.
            Borland.Vcl.TPersistentHelper.Create(this);
			FGrid = AGrid;
			FLayout = new Borland.Vcl.TStringList();
            FOptions = TXSettingsOptions.soLoadLayout | TXSettingsOptions.soSaveLayout;
		}

		public virtual void Assign(System.MarshalByRefObject Source)
		{
			Borland.Vcl.TPersistentHelper.Assign(this, Source);
		}

		public void ApplyLayout()
		{
			SetLayout(null);
		}

		public virtual void Dispose()
		{
			System.Object LayoutObject;

			// Disposed_ makes repeated calls do nothing; FreeAndNil leaves FLayout null
			// afterwards.
			if (!Disposed_)
			{
				LayoutObject = FLayout;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref LayoutObject);
				FLayout = LayoutObject as Borland.Vcl.TStrings;
                Disposed_ = true;
			}
		}

		public void EraseLayout([System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(null)] Borland.Vcl.TCustomIniFile IniFile)
		{
			bool Created;

			Created = CreateIniFile(ref IniFile);
			try
			{
				// Checks the section before erasing, so a missing section is not an error.
				if (IniFile.SectionExists(Section))
				{
					IniFile.EraseSection(Section);
				}
			}
			finally
			{
				if (Created)
				{
					IniFile.Free();
				}
			}
		}

		public void Free()
		{
            Borland.Delphi.TObjectHelper.Free(this);
		}

		[return : TAliasTypeAttribute(typeof(Borland.Delphi.TClass))]
		public Borland.Delphi.TClass ClassType()
		{
			return Borland.Delphi.TObjectHelper.ClassType(this);
		}

		public virtual System.String GetNamePath()
		{
			return Borland.Vcl.TPersistentHelper.GetNamePath(this);
		}

		public virtual Borland.Vcl.IDesignerNotify GetRootDesigner()
		{
			return Borland.Vcl.TPersistentHelper.GetRootDesigner(this);
		}

		public bool LayoutExists([System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(null)] Borland.Vcl.TCustomIniFile IniFile)
		{
			bool Created;

			Created = CreateIniFile(ref IniFile);
			try
			{
				return IniFile.SectionExists(Section);
			}
			finally
			{
				if (Created)
				{
					IniFile.Free();
				}
			}
		}

		public void LoadLayout([System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(null)] Borland.Vcl.TCustomIniFile IniFile)
		{
			// Replaces FLayout with the stored section and then applies it; an absent section
			// yields an empty list, which changes no columns.
			ReadLayout(IniFile);
			ApplyLayout();
		}

		public Borland.Vcl.TStrings ReadLayout([System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(null)] Borland.Vcl.TCustomIniFile IniFile)
		{
			bool Created;

			Created = CreateIniFile(ref IniFile);
			try
			{
				// The list is cleared even when the section does not exist, so an earlier layout
				// never remains in it.
				FLayout.Clear();
				if (IniFile.SectionExists(Section))
				{
					IniFile.ReadSectionValues(Section, FLayout);
				}
			}
			finally
			{
				if (Created)
				{
					IniFile.Free();
				}
			}
			return FLayout;
		}

		public void SaveLayout([System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(null)] Borland.Vcl.TCustomIniFile IniFile)
		{
			int I;
			int Limit;
			bool Created;

			Created = CreateIniFile(ref IniFile);
			try
			{
				// The list is rebuilt from the grid first so that the saved values reflect the
				// current state.
				GetLayout();
				// The section is erased before writing so keys from an earlier save that are no
				// longer produced, such as lines for removed columns, do not remain.
				if (IniFile.SectionExists(Section))
				{
					IniFile.EraseSection(Section);
				}
				I = 0;
				Limit = FLayout.Count - 1;
				if (Limit >= I)
				{
					Limit = Limit + 1;
					do
					{
						// Each line is split at its first "=" into key and value, so a value that
						// contains "=" is written whole.
						IniFile.WriteString(Section, FLayout.get_Names(I), FLayout.get_ValueFromIndex(I));
						I = I + 1;
					}
					while (!(I == Limit));
				}
			}
			finally
			{
				if (Created)
				{
					IniFile.Free();
				}
			}
		}

		[System.ComponentModel.Browsable(true)]
		public System.String FileName
		{
			get
			{
				return FFileName;
			}
			set
			{
				FFileName = value;
			}
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)0)]
		public System.Boolean IniFile
		{
			get
			{
				return FIniFile;
			}
            set
            {
                FIniFile = value;
            }
		}

		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class MetaClass : Borland.Delphi.TClass
		{
			public MetaClass()
			{
				FInstanceTypeHandle = typeof(TXDBGridSettings).TypeHandle;
			}

			public virtual System.Object Create(TXCustomDBGrid AGrid)
			{
				return new TXDBGridSettings(AGrid);
			}
		}

		/// <summary>
		/// These class-level methods take the class reference as Self and pass it straight to the
		/// shared object helper.
		/// </summary>
		[TMethodAttribute(4u)]
		public static System.String ClassName(TXDBGridSettings.MetaClass Self)
		{
			return Borland.Delphi.TObjectHelper.ClassName(Self);
		}

		[TMethodAttribute(4u)]
		public static bool ClassNameIs(TXDBGridSettings.MetaClass Self, [System.Runtime.InteropServices.In] System.String Name)
		{
			return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethodAttribute(4u)]
        [return : TAliasTypeAttribute(typeof(Borland.Delphi.TClass))]
        public static Borland.Delphi.TClass ClassParent(TXDBGridSettings.MetaClass Self)
		{
            return Borland.Delphi.TObjectHelper.ClassParent(Self);
		}

		[TMethodAttribute(4u)]
		public static System.Type ClassInfo(TXDBGridSettings.MetaClass Self)
		{
			return Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}

		[TMethodAttribute(4u)]
        public static bool InheritsFrom(TXDBGridSettings.MetaClass Self, Borland.Delphi.TClass AClass)
		{
			return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethodAttribute(4u)]
		public static System.Reflection.MemberInfo MethodAddress(TXDBGridSettings.MetaClass Self, [System.Runtime.InteropServices.In] System.String AName)
		{
			return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethodAttribute(4u)]
		public static System.String MethodName(TXDBGridSettings.MetaClass Self, System.Reflection.MemberInfo ACode)
		{
			return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}
        
        public System.Object FieldAddress([System.Runtime.InteropServices.In] System.String AName)
		{
			return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref System.Object Message)
		{
			Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}
		internal TXCustomDBGrid FGrid;
        internal string FFormName;
		internal System.Boolean FActive;
        internal string FFileName;
		internal System.Boolean FIniFile;
		internal Borland.Vcl.TStrings FLayout;
        internal TXSettingsOptions FOptions;
        internal string FSection;
        internal System.Boolean Disposed_;
        internal System.Boolean FLoaded;

		[System.ComponentModel.Browsable(false)]
		public TXCustomDBGrid Grid
		{
			get
			{
				return FGrid;
			}
		}

        /// <summary>
        /// Returns false so the Layout property is never written when the component is streamed;
        /// layouts are persisted only through SaveLayout.
        /// </summary>
        public bool stored_Layout()
		{
			return false;
		}

		[System.ComponentModel.DefaultValue((short)3)]
		[System.ComponentModel.Browsable(true)]
        public TXSettingsOptions Options
		{
			get
			{
				return FOptions;
			}
            set
            {
                FOptions = value;
            }
		}

        public string Section
		{
			get
			{
				return GetSection();
			}
			set
			{
				SetSection(value);
			}
		}

		/// <summary>
		/// The section is streamed only when an explicit name is held; otherwise it is recomputed
		/// from the grid and form names.
		/// </summary>
		public bool stored_Section()
		{
			return IsSectionStored();
		}

        internal string GetSection()
		{
			string Result;

			Result = FSection;
            if (System.String.IsNullOrEmpty(Result))
			{
				Result = DefaultSection;
			}
			return Result;
		}

		internal bool IsSectionStored()
		{
			return !System.String.IsNullOrEmpty(FSection);
		}

        /// <summary>
        /// A non-null Value is copied into FLayout first; a null Value, as ApplyLayout passes,
        /// applies whatever FLayout already holds. Column lines are applied only when the stored
        /// Columns count equals the grid's column count; e.g. a layout saved with 5 columns is
        /// ignored for column settings on a grid with 6.
        /// </summary>
        internal void SetLayout(Borland.Vcl.TStrings Value)
		{
			TXColumn Column;
			System.Int32 I;

			if (Value != null)
			{
				FLayout.Assign(Value);
			}
			if (Borland.Vcl.Units.SysUtils.StrToIntDef(FLayout.get_Values("Columns"), 0) == Grid.Columns.Count)
			{
				I = 0;
                String S;
                int Limit = Grid.Columns.Count - 1;
                if (Limit >= I)
                {
                    Limit ++;
                    do
                    {
                        S = FLayout.get_Values(System.String.Concat("Column", Borland.Vcl.Units.SysUtils.IntToStr(I + 1)));
                        // The first value on the line is the field name; the found column is moved
                        // to position I, so applying lines in ascending order rebuilds the saved
                        // column order.
                        Column = Grid.FindColumn(XDBGrids.Units.XDBGrids.ScanStr(ref S, ""), I);
                        if (Column != null)
                        {
                            Column.MoveTo(I);
                            // The remaining values are read in the same order GetLayout writes
                            // them, with each column's current value passed as the second
                            // argument.
                            Column.WidthBase = XDBGrids.Units.XDBGrids.ScanInt(ref S, Column.WidthBase, "");
                            Column.Visible = XDBGrids.Units.XDBGrids.ScanInt(ref S, (Column.Visible?1:0), "") == 1;
                            Column.Expanded = XDBGrids.Units.XDBGrids.ScanInt(ref S, (Column.Expanded?1:0), "") == 1;
                            Column.Report.Visible = XDBGrids.Units.XDBGrids.ScanInt(ref S, (Column.Report.Visible?1:0), "") == 1;
                        }
                        I ++;
                    }
                    while (I != Limit);
                }
			}
			// OrderFields is set only when the key is present, so a layout without it leaves the
			// grid's ordering unchanged.
			if ((Options & TXSettingsOptions.soOrderFields) != 0 && (FLayout.IndexOfName("OrderFields") >= 0))
			{
				Grid.OrderFields = FLayout.get_Values("OrderFields");
			}
			if ((Options & TXSettingsOptions.soLinesCount) != 0)
			{
                // A missing or non-numeric LinesCount or StretchMode value keeps the grid's
                // current setting.
                Grid.LinesCount = Borland.Vcl.Units.SysUtils.StrToIntDef(FLayout.get_Values("LinesCount"), Grid.LinesCount);
			}
			if ((Options & TXSettingsOptions.soStretchMode) != 0)
			{
                Grid.StretchMode = Borland.Vcl.Units.SysUtils.StrToIntDef(FLayout.get_Values("StretchMode"), (Grid.StretchMode?1:0)) == 1;
			}
			DoLayout(FLayout, true);
		}

		/// <summary>
		/// A value equal to the computed default is stored as an empty string, so the section keeps
		/// following the grid and form names if they change and is not streamed.
		/// </summary>
		internal void SetSection(System.String Value)
		{
            if (System.String.CompareOrdinal(Value ?? "", DefaultSection ?? "") == 0)
			{
				FSection = "";
			}
			else
			{
				FSection = Value;
			}
		}
	}
}
