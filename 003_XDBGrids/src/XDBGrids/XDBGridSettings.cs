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
				System.String @as;

				@as = GetDefaultFileName();
				return @as;
			}
		}

		internal System.String GetDefaultFileName()
		{
			System.String @as;

			if (FIniFile)
			{
				@as = XDBGrids.Units.XDBGrids.DefaultIniFileName;
			}
			else
			{
				@as = XDBGrids.Units.XDBGrids.DefaultRegistryKey;
			}
			if (FIniFile && System.String.IsNullOrEmpty(@as))
			{
				@as = Borland.Vcl.Units.SysUtils.ChangeFileExt(Borland.Vcl.Units.Forms.Application.ExeName, ".ini");
			}
			return @as;
		}

		[System.ComponentModel.Browsable(false)]
		public System.String DefaultSection
		{
			get
			{
				System.String @as;

				@as = GetDefaultSection();
				return @as;
			}
		}

		internal System.String GetDefaultSection()
		{
			Borland.Vcl.TCustomForm @as;
			System.String by;

            by = ((Borland.Vcl.TControl)(Grid)).Name;
            @as = Borland.Vcl.Units.Forms.GetParentForm((Borland.Vcl.TControl)(Grid), true);
			if (@as != null)
			{
                FFormName = ((Borland.Vcl.TControl)(@as)).Name;
			}
            if (!System.String.IsNullOrEmpty(FFormName))
			{
                by = System.String.Concat(FFormName, ".", by);
			}
			return by;
		}

		[System.ComponentModel.DefaultValue((short)0)]
		[System.ComponentModel.Browsable(true)]
		public System.Boolean Active
		{
			get
			{
				System.Boolean @as;

				@as = FActive;
				return @as;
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

		internal Borland.Vcl.TStrings GetLayout()
		{
			TXColumn @as;
			System.Int32 by, cx;
            TXCustomDBGrid dy;
            System.String dx;
            Borland.Vcl.TStrings cy, @do;

			dx = XDBGrids.Units.XDBGrids.DefaultDelimiter;
			dx = System.String.Concat(new System.String[]{"Column%d=%s", dx, "%d", dx, "%d", dx, "%d", dx, "%d"});
            dy = Grid;
			cy = FLayout;
			cy.Clear();
			if ((Options & TXSettingsOptions.soUserSettings) != 0)
			{
				cy.Add(Borland.Vcl.Units.SysUtils.Format("AutoLoadLayout=%d", new System.Object[]{(System.Int32)(((Options & TXSettingsOptions.soLoadLayout) != 0?1:0))}));
				cy.Add(Borland.Vcl.Units.SysUtils.Format("AutoSaveLayout=%d", new System.Object[]{(System.Int32)(((Options & TXSettingsOptions.soSaveLayout) != 0?1:0))}));
			}
			cy.Add(Borland.Vcl.Units.SysUtils.Format("Columns=%d", new System.Object[]{dy.Columns.Count}));
			by = 0;
			cx = dy.Columns.Count - 1;
			if (cx >= by)
			{
				cx = cx + 1;
				do
				{
					@as = dy.Columns[by];
					cy.Add(Borland.Vcl.Units.SysUtils.Format(dx, new System.Object[]{by + 1, @as.FieldName, @as.WidthBase, (System.Int32)((@as.Visible?1:0)), (System.Int32)((@as.Expanded?1:0)), (System.Int32)((@as.Report.Visible?1:0))}));
					by = by + 1;
				}
				while (!(by == cx));
			}
			if ((Options & TXSettingsOptions.soOrderFields) != 0)
			{
				cy.Add(Borland.Vcl.Units.SysUtils.Format("OrderFields=%s", new System.Object[]{dy.OrderFields}));
			}
			if ((Options & TXSettingsOptions.soLinesCount) != 0)
			{
				cy.Add(Borland.Vcl.Units.SysUtils.Format("LinesCount=%d", new System.Object[]{dy.LinesCount}));
			}
			if ((Options & TXSettingsOptions.soStretchMode) != 0)
			{
				cy.Add(Borland.Vcl.Units.SysUtils.Format("StretchMode=%d", new System.Object[]{(System.Int32)((dy.StretchMode?1:0))}));
			}
			DoLayout(FLayout, false);
			@do = FLayout;
			return @do;
		}

		protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
		{
			Borland.Vcl.TPersistentHelper.AssignTo(this, Dest);
		}

		void Borland.Vcl.TPersistent.AssignTo(System.MarshalByRefObject Dest)
		{
			AssignTo(Dest);
		}

		protected internal virtual void AutoLoadLayout()
		{
			ReadLayout(null);
			if ((Options & TXSettingsOptions.soUserSettings) != 0 && FLayout.IndexOfName("AutoLoadLayout") >= 0)
			{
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

		protected internal virtual bool CreateIniFile(ref Borland.Vcl.TCustomIniFile IniFile)
		{
			bool @as;
			System.String ay;

			@as = IniFile == null;
			if (@as)
			{
				ay = FileName;
				if (System.String.IsNullOrEmpty(ay))
				{
					ay = DefaultFileName;
				}
				if (FIniFile)
				{
					IniFile = new Borland.Vcl.TIniFile(ay);
				}
				else
				{
					IniFile = new Borland.Vcl.TRegistryIniFile(ay);
				}
			}
			return @as;
		}

		protected internal virtual void DefineProperties(Borland.Vcl.TFiler Filer)
		{
            Borland.Vcl.TPersistentHelper.DefineProperties(this, Filer);
		}

		void Borland.Vcl.TPersistent.DefineProperties(Borland.Vcl.TFiler Filer)
		{
			DefineProperties(Filer);
		}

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
			System.Object @as;

			if (!Disposed_)
			{
				@as = FLayout;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref @as);
				FLayout = @as as Borland.Vcl.TStrings;
                Disposed_ = true;
			}
		}

		public void EraseLayout([System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(null)] Borland.Vcl.TCustomIniFile IniFile)
		{
			bool @as;

			@as = CreateIniFile(ref IniFile);
			try
			{
				if (IniFile.SectionExists(Section))
				{
					IniFile.EraseSection(Section);
				}
			}
			finally
			{
				if (@as)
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
			Borland.Delphi.TClass @as;

			@as = Borland.Delphi.TObjectHelper.ClassType(this);
			return @as;
		}

		public virtual System.String GetNamePath()
		{
			System.String @as;

            @as = Borland.Vcl.TPersistentHelper.GetNamePath(this);
			return @as;
		}

		public virtual Borland.Vcl.IDesignerNotify GetRootDesigner()
		{
			Borland.Vcl.IDesignerNotify @as;

            @as = Borland.Vcl.TPersistentHelper.GetRootDesigner(this);
			return @as;
		}

		public bool LayoutExists([System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(null)] Borland.Vcl.TCustomIniFile IniFile)
		{
			bool @as;

			@as = CreateIniFile(ref IniFile);
			try
			{
				return IniFile.SectionExists(Section);
			}
			finally
			{
				if (@as)
				{
					IniFile.Free();
				}
			}
		}

		public void LoadLayout([System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(null)] Borland.Vcl.TCustomIniFile IniFile)
		{
			ReadLayout(IniFile);
			ApplyLayout();
		}

		public Borland.Vcl.TStrings ReadLayout([System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(null)] Borland.Vcl.TCustomIniFile IniFile)
		{
			bool @as;
			Borland.Vcl.TStrings by;

			@as = CreateIniFile(ref IniFile);
			try
			{
				FLayout.Clear();
				if (IniFile.SectionExists(Section))
				{
					IniFile.ReadSectionValues(Section, FLayout);
				}
			}
			finally
			{
				if (@as)
				{
					IniFile.Free();
				}
			}
			by = FLayout;
			return by;
		}

		public void SaveLayout([System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(null)] Borland.Vcl.TCustomIniFile IniFile)
		{
			int @as;
			Borland.Vcl.TStrings by;
			int cx;
			bool cy;

			cy = CreateIniFile(ref IniFile);
			try
			{
				GetLayout();
				if (IniFile.SectionExists(Section))
				{
					IniFile.EraseSection(Section);
				}
				by = FLayout;
				@as = 0;
				cx = by.Count - 1;
				if (cx >= @as)
				{
					cx = cx + 1;
					do
					{
						IniFile.WriteString(Section, by.get_Names(@as), by.get_ValueFromIndex(@as));
						@as = @as + 1;
					}
					while (!(@as == cx));
				}
			}
			finally
			{
				if (cy)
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
				System.String @as;

				@as = FFileName;
				return @as;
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
				System.Boolean @as;

				@as = FIniFile;
				return @as;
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
				System.Object @as;

				@as = new TXDBGridSettings(AGrid);
				return @as;
			}
		}

		[TMethodAttribute(4u)]
		public static System.String ClassName(TXDBGridSettings.MetaClass Self)
		{
			System.String @as;

			@as = Borland.Delphi.TObjectHelper.ClassName(Self);
			return @as;
		}

		[TMethodAttribute(4u)]
		public static bool ClassNameIs(TXDBGridSettings.MetaClass Self, [System.Runtime.InteropServices.In] System.String Name)
		{
			bool @as;

			@as = Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
			return @as;
		}

		[TMethodAttribute(4u)]
        [return : TAliasTypeAttribute(typeof(Borland.Delphi.TClass))]
        public static Borland.Delphi.TClass ClassParent(TXDBGridSettings.MetaClass Self)
		{
            Borland.Delphi.TClass @as;

			@as = Borland.Delphi.TObjectHelper.ClassParent(Self);
			return @as;
		}

		[TMethodAttribute(4u)]
		public static System.Type ClassInfo(TXDBGridSettings.MetaClass Self)
		{
			System.Type @as;

			@as = Borland.Delphi.TObjectHelper.ClassInfo(Self);
			return @as;
		}

		[TMethodAttribute(4u)]
        public static bool InheritsFrom(TXDBGridSettings.MetaClass Self, Borland.Delphi.TClass AClass)
		{
			bool @as;

			@as = Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
			return @as;
		}

		[TMethodAttribute(4u)]
		public static System.Reflection.MemberInfo MethodAddress(TXDBGridSettings.MetaClass Self, [System.Runtime.InteropServices.In] System.String AName)
		{
			System.Reflection.MemberInfo @as;

			@as = Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
			return @as;
		}

		[TMethodAttribute(4u)]
		public static System.String MethodName(TXDBGridSettings.MetaClass Self, System.Reflection.MemberInfo ACode)
		{
			System.String @as;

			@as = Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
			return @as;
		}
        
        public System.Object FieldAddress([System.Runtime.InteropServices.In] System.String AName)
		{
			System.Object @as;

			@as = Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
			return @as;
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
				TXCustomDBGrid @as;

				@as = FGrid;
				return @as;
			}
		}

        public bool stored_Layout()
		{
			bool @as = false;
			return @as;
		}

		[System.ComponentModel.DefaultValue((short)3)]
		[System.ComponentModel.Browsable(true)]
        public TXSettingsOptions Options
		{
			get
			{
				TXSettingsOptions @as;

				@as = FOptions;
				return @as;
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
				string @as;

				@as = GetSection();
				return @as;
			}
			set
			{
				SetSection(value);
			}
		}

		public bool stored_Section()
		{
			bool @as;

			@as = IsSectionStored();
			return @as;
		}

        internal string GetSection()
		{
			string @as;

			@as = FSection;
            if (System.String.IsNullOrEmpty(@as))
			{
				@as = DefaultSection;
			}
			return @as;
		}

		internal bool IsSectionStored()
		{
			bool @as;

            @as = !System.String.IsNullOrEmpty(FSection);
			return @as;
		}

        internal void SetLayout(Borland.Vcl.TStrings Value)
		{
			TXColumn @as;
			System.Int32 by;

			if (Value != null)
			{
				FLayout.Assign(Value);
			}
            TXCustomDBGrid cx = Grid; 
            Borland.Vcl.TStrings cy = FLayout;
			if (Borland.Vcl.Units.SysUtils.StrToIntDef(cy.get_Values("Columns"), 0) == cx.Columns.Count)
			{
				by = 0;
                String @do;
                int dx = cx.Columns.Count - 1;
                int iMax = dx;
                if (dx >= by)
                {
                    iMax ++;
                    do
                    {
                        @do = cy.get_Values(System.String.Concat("Column", Borland.Vcl.Units.SysUtils.IntToStr(by + 1)));
                        @as = cx.FindColumn(XDBGrids.Units.XDBGrids.ScanStr(ref @do, ""), by);
                        if (@as != null)
                        {
                            @as.MoveTo(by);
                            @as.WidthBase = XDBGrids.Units.XDBGrids.ScanInt(ref @do, @as.WidthBase, "");
                            @as.Visible = XDBGrids.Units.XDBGrids.ScanInt(ref @do, (System.Int32)((@as.Visible?1:0)), "") == 1;
                            @as.Expanded = XDBGrids.Units.XDBGrids.ScanInt(ref @do, (System.Int32)((@as.Expanded?1:0)), "") == 1;
                            @as.Report.Visible = XDBGrids.Units.XDBGrids.ScanInt(ref @do, (System.Int32)((@as.Report.Visible?1:0)), "") == 1;
                        }
                        by ++;
                    }
                    while (by != iMax);
                }
			}
			if ((Options & TXSettingsOptions.soOrderFields) != 0 && (cy.IndexOfName("OrderFields") >= 0))
			{
				cx.OrderFields = cy.get_Values("OrderFields");
			}
			if ((Options & TXSettingsOptions.soLinesCount) != 0)
			{
                cx.LinesCount = Borland.Vcl.Units.SysUtils.StrToIntDef(cy.get_Values("LinesCount"), cx.LinesCount);
			}
			if ((Options & TXSettingsOptions.soStretchMode) != 0)
			{
                cx.StretchMode = Borland.Vcl.Units.SysUtils.StrToIntDef(cy.get_Values("StretchMode"), (System.Int32)((cx.StretchMode?1:0))) == 1;
			}
			DoLayout(FLayout, true);
		}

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
