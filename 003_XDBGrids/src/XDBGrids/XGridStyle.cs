/*
 * Holds the grid's spacing values and a visual-style preset. Setting any spacing to a new value
 * marks the style vsCustom and makes the grid relayout. Setting a preset overwrites all four
 * spacings at once. The spacings are stored only while the style is custom, while VisualStyle is
 * always stored, so a preset is rebuilt from its name when loaded.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Vcl;
using Borland.Delphi;

namespace XDBGrids
{
	[TUnitName("XDBGrids")]
	public partial class TXGridStyle : MarshalByRefObject, Borland.Vcl.TPersistent
	{
		internal TXCustomDBGrid FGrid;
		internal int FDataRowSpace;
		internal int FHeaderRowSpace;
		internal int FTitleColMargin;
		internal int FTitleRowSpace;
		/// <summary>
		/// vsCustom once any spacing has been set by hand; otherwise the preset last chosen, which
		/// may be vsDefault.
		/// </summary>
		internal TVisualStyle FVisualStyle;

		/// <summary>
		/// Shared by the four spacing properties: their values are worth storing only when they
		/// differ from a named preset.
		/// </summary>
		internal bool IsStyleStored()
		{
			bool Result = false;
			Result = FVisualStyle == TVisualStyle.vsCustom;
			return Result;
		}
		
		/// <summary>
		/// Setting the same value does nothing. A new value switches the style to custom, relays
		/// out the grid and invalidates its editor.
		/// </summary>
		internal void SetDataRowSpace(int Value)
		{
			if (Value != FDataRowSpace)
			{
				FDataRowSpace = Value;
				FVisualStyle = TVisualStyle.vsCustom;
				Grid.LayoutChanged();
				Grid.InvalidateEditor();
			};
		}
		
		internal void SetHeaderRowSpace(int Value)
		{
			if (Value != FHeaderRowSpace)
			{
				FHeaderRowSpace = Value;
				FVisualStyle = TVisualStyle.vsCustom;
				Grid.LayoutChanged();
				Grid.InvalidateEditor();
			};
		}
		
		/// <summary>
		/// Unlike the row spacings, this does not invalidate the editor; it only relays out.
		/// </summary>
		internal void SetTitleColMargin(int Value)
		{
			if (Value != FTitleColMargin)
			{
				FTitleColMargin = Value;
				FVisualStyle = TVisualStyle.vsCustom;
				Grid.LayoutChanged();
			};
		}
		
		internal void SetTitleRowSpace(int Value)
		{
			if (Value != FTitleRowSpace)
			{
				FTitleRowSpace = Value;
				FVisualStyle = TVisualStyle.vsCustom;
				Grid.LayoutChanged();
				Grid.InvalidateEditor();
			};
		}
		
		/// <summary>
		/// vsDefault is applied again even when it is already set. It keeps the name vsDefault but
		/// uses the XP numbers on a themed grid and the Standard numbers otherwise; Standard gives
		/// data 3, header 4, margin 0, title 4. vsCustom matches neither preset, so only the name
		/// changes and the spacings stay as they were.
		/// </summary>
		internal void SetVisualStyle(TVisualStyle Value)
		{
			if ((Value == TVisualStyle.vsDefault) || (Value != FVisualStyle))
			{
				FVisualStyle = Value;
				if (Value == TVisualStyle.vsDefault)
				{
					if (Grid.IsGridThemed())
					{
						Value = TVisualStyle.vsXPStyle;
					}
					else
					{
						Value = TVisualStyle.vsStandard;
					};
				};
				if (Value == TVisualStyle.vsStandard)
				{
					FDataRowSpace = 3;
					FHeaderRowSpace = 4;
					FTitleColMargin = 0;
					FTitleRowSpace = 4;
					Grid.LayoutChanged();
					Grid.InvalidateEditor();
				};
				if (Value == TVisualStyle.vsXPStyle)
				{
					FDataRowSpace = 4;
					FHeaderRowSpace = 8;
					FTitleColMargin = 1;
					FTitleRowSpace = 8;
					Grid.LayoutChanged();
					Grid.InvalidateEditor();
				};
			};
		}
		
		/// <summary>
		/// Starts with the XP preset numbers without calling the grid, so no layout is requested
		/// during construction.
		/// </summary>
		public TXGridStyle(TXCustomDBGrid AGrid) : base()
		{
			TPersistentHelper.Create(this);
			FGrid = AGrid;
			FDataRowSpace = 4;
			FHeaderRowSpace = 8;
			FTitleColMargin = 1;
			FTitleRowSpace = 8;
			FVisualStyle = TVisualStyle.vsXPStyle;
		}
		
		static TXGridStyle()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(XDBGrids.Units.XDBGrids).TypeHandle);
		}
		
		[BrowsableAttribute(false)]
		public TXCustomDBGrid Grid
		{
			get
			{
				TXCustomDBGrid Result = default(TXCustomDBGrid);
				Result = FGrid;
				return Result;
			}
		}
		
		public int DataRowSpace
		{
			get
			{
				int Result = 0;
				Result = FDataRowSpace;
				return Result;
			}
			set
			{
				SetDataRowSpace(value);
			}
		}
		/// <summary>
		/// This and the other spacing stored_ methods go through IsStyleStored.
		/// </summary>
		public bool stored_DataRowSpace()
		{
			bool Result = false;
			Result = IsStyleStored();
			return Result;
		}
		
		public int HeaderRowSpace
		{
			get
			{
				int Result = 0;
				Result = FHeaderRowSpace;
				return Result;
			}
			set
			{
				SetHeaderRowSpace(value);
			}
		}
		public bool stored_HeaderRowSpace()
		{
			bool Result = false;
			Result = IsStyleStored();
			return Result;
		}
		
		public int TitleColMargin
		{
			get
			{
				int Result = 0;
				Result = FTitleColMargin;
				return Result;
			}
			set
			{
				SetTitleColMargin(value);
			}
		}
		public bool stored_TitleColMargin()
		{
			bool Result = false;
			Result = IsStyleStored();
			return Result;
		}
		
		public int TitleRowSpace
		{
			get
			{
				int Result = 0;
				Result = FTitleRowSpace;
				return Result;
			}
			set
			{
				SetTitleRowSpace(value);
			}
		}
		public bool stored_TitleRowSpace()
		{
			bool Result = false;
			Result = IsStyleStored();
			return Result;
		}
		
		public TVisualStyle VisualStyle
		{
			get
			{
				TVisualStyle Result = default(TVisualStyle);
				Result = FVisualStyle;
				return Result;
			}
			set
			{
				SetVisualStyle(value);
			}
		}
		/// <summary>
		/// Always true: the style name is written even for presets, because loading the name
		/// rebuilds the spacings.
		/// </summary>
		public bool stored_VisualStyle()
		{
			bool Result = false;
			Result = true;
			return Result;
		}
		
		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}
		void Borland.Vcl.TPersistent.AssignTo(MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}
		
		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TPersistentHelper.DefineProperties(this, Filer);
		}
		void Borland.Vcl.TPersistent.DefineProperties(TFiler Filer)
		{
			this.DefineProperties(Filer);
		}
		
		protected internal virtual MarshalByRefObject GetOwner()
		{
			return TPersistentHelper.GetOwner(this);
		}
		MarshalByRefObject Borland.Vcl.TPersistent.GetOwner()
		{
			return this.GetOwner();
		}
		
		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}
		
		public virtual string GetNamePath()
		{
			return TPersistentHelper.GetNamePath(this);
		}
		
		public virtual Borland.Vcl.IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}
		
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		
		[return: TAliasTypeAttribute(typeof(TClass))]
		public TClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		[TMethodAttribute(4u)]
		public static string ClassName(MetaTXGridStyle Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		[TMethodAttribute(4u)]
		public static bool ClassNameIs(MetaTXGridStyle Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		[TMethodAttribute(4u)]
		[return: TAliasTypeAttribute(typeof(TClass))]
		public static TClass ClassParent(MetaTXGridStyle Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		[TMethodAttribute(4u)]
		public static Type ClassInfo(MetaTXGridStyle Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		[TMethodAttribute(4u)]
		public static bool InheritsFrom(MetaTXGridStyle Self, TClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		[TMethodAttribute(4u)]
		public static MemberInfo MethodAddress(MetaTXGridStyle Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		[TMethodAttribute(4u)]
		public static string MethodName(MetaTXGridStyle Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		
		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		
		[CLSCompliant(false)]
		[ComVisible(false)]
		public partial class MetaTXGridStyle : TClass
		{
			/// <summary>
			/// Shared metaclass; the static constructor sets it before forcing TXGridStyle's static
			/// constructor.
			/// </summary>
			public static MetaTXGridStyle Instance;

			public MetaTXGridStyle() : base()
			{
				FInstanceTypeHandle = typeof(TXGridStyle).TypeHandle;
			}
			
			static MetaTXGridStyle()
			{
				MetaTXGridStyle.Instance = new MetaTXGridStyle();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TXGridStyle).TypeHandle);
			}
			
			/// <summary>
			/// Virtual factory for a style bound to the given grid.
			/// </summary>
			public virtual object Create(TXCustomDBGrid AGrid)
			{
				object Result = default(object);
				Result = new TXGridStyle(AGrid);
				return Result;
			}
		}
	}
}
