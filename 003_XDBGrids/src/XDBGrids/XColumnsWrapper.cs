/*
 * A temporary component that carries a TXDBGridColumns collection and an order-field string, so
 * that TXDBGridColumns can write them with WriteComponent and read them back with ReadComponent.
 * Columns and OrderFields are plain field-backed properties. Almost everything else forwards to
 * TComponentHelper, TPersistentHelper or TObjectHelper. The explicit INameable and TPersistent
 * members call the protected virtual methods of the same name, so an override in a subclass also
 * runs when the framework calls through the interface. The nested metaclass keeps one shared
 * instance and builds wrappers with or without an owner.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Vcl;
using Borland.Delphi;

namespace XDBGrids
{
	internal partial class TXColumnsWrapper : Component, Borland.Vcl.INameable, Borland.Vcl.TPersistent
	{
		/// <summary>
		/// Nothing in this class frees this collection. LoadFromStream points it at a scratch
		/// collection from the grid and frees it itself, while SaveToStream points it at the live
		/// collection that is being saved.
		/// </summary>
		internal TXDBGridColumns FColumns;
		/// <summary>
		/// Copied from the grid's OrderFields before writing, and copied back into the grid after
		/// reading.
		/// </summary>
		internal string FOrderFields;

		/// <summary>
		/// Columns and OrderFields are the two values that the streaming code fills or reads around
		/// WriteComponent and ReadComponent.
		/// </summary>
		[BrowsableAttribute(true)]
		public TXDBGridColumns Columns
		{
			get
			{
				TXDBGridColumns Result = default(TXDBGridColumns);
				Result = FColumns;
				return Result;
			}
			set
			{
				FColumns = value;
			}
		}
		
		[BrowsableAttribute(true)]
		public string OrderFields
		{
			get
			{
				string Result = null;
				Result = FOrderFields;
				return Result;
			}
			set
			{
				FOrderFields = value;
			}
		}
		
		/// <summary>
		/// The name is kept by TComponentHelper, not in a field of this class, so the Name property
		/// reads and writes it through these helpers.
		/// </summary>
		[return: TComponentName]
		protected internal string GetName()
		{
			return TComponentHelper.GetName(this);
		}
		
		public string Name
		{
			[return: TComponentName]
			get
			{
				string Result = null;
				Result = GetName();
				return Result;
			}
			set
			{
				SetName(value);
			}
		}
		
		/// <summary>
		/// Virtual so a subclass can check or react to renames; the explicit INameable version
		/// below routes here so that override is honoured.
		/// </summary>
		protected internal virtual void SetName([In] [TComponentName] string NewName)
		{
			TComponentHelper.SetName(this, NewName);
		}
		void Borland.Vcl.INameable.SetName(string NewName)
		{
			this.SetName(NewName);
		}
		
		/// <summary>
		/// Asks TComponentHelper whether Name should be written out when the component is streamed.
		/// </summary>
		public bool stored_Name()
		{
			return TComponentHelper.stored_Name(this);
		}
		
		/// <summary>
		/// Tag is an untyped variant value that TComponentHelper stores on this component's behalf;
		/// the property below only forwards to these accessors.
		/// </summary>
		[return: Borland.Vcl.Variant]
		protected internal object GetTag()
		{
			return TComponentHelper.GetTag(this);
		}
		
		[BrowsableAttribute(true)]
		[Borland.Vcl.Variant]
		public object Tag
		{
			[return: Borland.Vcl.Variant]
			get
			{
				object Result = default(object);
				Result = GetTag();
				return Result;
			}
			[param: Borland.Vcl.Variant]
			set
			{
				SetTag(value);
			}
		}
		
		protected internal void SetTag([Borland.Vcl.Variant] object Value)
		{
			TComponentHelper.SetTag(this, Value);
		}
		
		/// <summary>
		/// Unlike SetName, this goes to TComponentHelper.ChangeName, and it is not reached through
		/// INameable.
		/// </summary>
		protected internal void ChangeName([In] [TComponentName] string NewName)
		{
			TComponentHelper.ChangeName(this, NewName);
		}
		
		/// <summary>
		/// Lets the filer register extra non-property data; the helper supplies the default
		/// component behaviour when nothing overrides this.
		/// </summary>
		protected internal virtual void DefineProperties(Borland.Vcl.TFiler Filer)
		{
			TComponentHelper.DefineProperties(this, Filer);
		}
		void Borland.Vcl.TPersistent.DefineProperties(Borland.Vcl.TFiler Filer)
		{
			this.DefineProperties(Filer);
		}
		
		/// <summary>
		/// Reports owned child components to Proc during streaming; with no override, the helper
		/// decides which children are enumerated.
		/// </summary>
		protected internal virtual void GetChildren(Borland.Vcl.TGetChildProc Proc, Component Root)
		{
			TComponentHelper.GetChildren(this, Proc, Root);
		}
		void Borland.Vcl.INameable.GetChildren(Borland.Vcl.TGetChildProc Proc, Component Root)
		{
			this.GetChildren(Proc, Root);
		}
		
		protected internal virtual Component GetChildOwner()
		{
			return TComponentHelper.GetChildOwner(this);
		}
		Component Borland.Vcl.INameable.GetChildOwner()
		{
			return this.GetChildOwner();
		}
		
		protected internal virtual Component GetChildParent()
		{
			return TComponentHelper.GetChildParent(this);
		}
		Component Borland.Vcl.INameable.GetChildParent()
		{
			return this.GetChildParent();
		}
		
		/// <summary>
		/// Returns a MarshalByRefObject rather than a component, as the TPersistent contract
		/// requires; the explicit interface version below routes here.
		/// </summary>
		protected internal virtual MarshalByRefObject GetOwner()
		{
			return TComponentHelper.GetOwner(this);
		}
		MarshalByRefObject Borland.Vcl.TPersistent.GetOwner()
		{
			return this.GetOwner();
		}
		
		protected internal Borland.Vcl.TComponentSite GetSiteObject()
		{
			return TComponentHelper.GetSiteObject(this);
		}
		
		protected internal void HandleDisposed(object Sender, EventArgs Args)
		{
			TComponentHelper.HandleDisposed(this, Sender, Args);
		}
		
		/// <summary>
		/// Called after streaming has filled the component; an override should call the base so the
		/// helper can finish its own loading work.
		/// </summary>
		protected internal virtual void Loaded()
		{
			TComponentHelper.Loaded(this);
		}
		void Borland.Vcl.INameable.Loaded()
		{
			this.Loaded();
		}
		
		protected internal virtual void Notification(Component AComponent, Borland.Vcl.TOperation Operation)
		{
			TComponentHelper.Notification(this, AComponent, Operation);
		}
		void Borland.Vcl.INameable.Notification(Component AComponent, Borland.Vcl.TOperation Operation)
		{
			this.Notification(AComponent, Operation);
		}
		
		protected internal virtual void PaletteCreated()
		{
			TComponentHelper.PaletteCreated(this);
		}
		void Borland.Vcl.INameable.PaletteCreated()
		{
			this.PaletteCreated();
		}
		
		/// <summary>
		/// ReadState and WriteState are the hooks that ReadComponent and WriteComponent reach when
		/// this wrapper is streamed; by default both defer entirely to TComponentHelper.
		/// </summary>
		protected internal virtual void ReadState(Borland.Vcl.TReader Reader)
		{
			TComponentHelper.ReadState(this, Reader);
		}
		void Borland.Vcl.INameable.ReadState(Borland.Vcl.TReader Reader)
		{
			this.ReadState(Reader);
		}
		
		protected internal void SetAncestor(bool Value)
		{
			TComponentHelper.SetAncestor(this, Value);
		}
		
		/// <summary>
		/// SetChildren defaults to true, so the design flag is passed to owned components unless
		/// the caller says otherwise.
		/// </summary>
		protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
		{
			TComponentHelper.SetDesigning(this, Value, SetChildren);
		}
		
		protected internal void SetInline(bool Value)
		{
			TComponentHelper.SetInline(this, Value);
		}
		
		protected internal void SetDesignInstance(bool Value)
		{
			TComponentHelper.SetDesignInstance(this, Value);
		}
		
		protected internal virtual void SetChildOrder(Component Child, int Order)
		{
			TComponentHelper.SetChildOrder(this, Child, Order);
		}
		void Borland.Vcl.INameable.SetChildOrder(Component Child, int Order)
		{
			this.SetChildOrder(Child, Order);
		}
		
		protected internal virtual void Updating()
		{
			TComponentHelper.Updating(this);
		}
		void Borland.Vcl.INameable.Updating()
		{
			this.Updating();
		}
		
		protected internal virtual void Updated()
		{
			TComponentHelper.Updated(this);
		}
		void Borland.Vcl.INameable.Updated()
		{
			this.Updated();
		}
		
		/// <summary>
		/// Validation hooks raise or pass through the helper; an override can add rules but should
		/// still call the base to keep the standard checks.
		/// </summary>
		protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName)
		{
			TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		}
		void Borland.Vcl.INameable.ValidateRename(Component AComponent, string CurName, string NewName)
		{
			this.ValidateRename(AComponent, CurName, NewName);
		}
		
		protected internal virtual void ValidateContainer(Component AComponent)
		{
			TComponentHelper.ValidateContainer(this, AComponent);
		}
		void Borland.Vcl.INameable.ValidateContainer(Component AComponent)
		{
			this.ValidateContainer(AComponent);
		}
		
		protected internal virtual void ValidateInsert(Component AComponent)
		{
			TComponentHelper.ValidateInsert(this, AComponent);
		}
		void Borland.Vcl.INameable.ValidateInsert(Component AComponent)
		{
			this.ValidateInsert(AComponent);
		}
		
		protected internal virtual void WriteState(Borland.Vcl.TWriter Writer)
		{
			TComponentHelper.WriteState(this, Writer);
		}
		void Borland.Vcl.INameable.WriteState(Borland.Vcl.TWriter Writer)
		{
			this.WriteState(Writer);
		}
		
		/// <summary>
		/// Registers the new component with AOwner through TComponentHelper. The streaming code
		/// passes null, so a wrapper made that way has no owner and must be freed explicitly with
		/// Free.
		/// </summary>
		public TXColumnsWrapper(Component AOwner) : base()
		{
			TComponentHelper.Create(this, AOwner);
		}
		
		/// <summary>
		/// Frees the components this wrapper owns; the wrappers made by the streaming code own
		/// none.
		/// </summary>
		public void DestroyComponents()
		{
			TComponentHelper.DestroyComponents(this);
		}
		
		public void Destroying()
		{
			TComponentHelper.Destroying(this);
		}
		
		public virtual bool ExecuteAction(Borland.Vcl.TBasicAction Action)
		{
			bool Result = false;
			Result = TComponentHelper.ExecuteAction(this, Action);
			return Result;
		}
		
		/// <summary>
		/// Looks AName up among the components this wrapper owns, as tracked by TComponentHelper.
		/// </summary>
		public Component FindComponent([In] string AName)
		{
			Component Result = default(Component);
			Result = TComponentHelper.FindComponent(this, AName);
			return Result;
		}
		
		/// <summary>
		/// Asks to be notified through Notification when AComponent is freed;
		/// RemoveFreeNotification undoes this.
		/// </summary>
		public void FreeNotification(Component AComponent)
		{
			TComponentHelper.FreeNotification(this, AComponent);
		}
		
		public void RemoveFreeNotification(Component AComponent)
		{
			TComponentHelper.RemoveFreeNotification(this, AComponent);
		}
		
		/// <summary>
		/// Enumerates the owned components, as kept by TComponentHelper.
		/// </summary>
		public TComponentEnumerator GetEnumerator()
		{
			TComponentEnumerator Result = default(TComponentEnumerator);
			Result = TComponentHelper.GetEnumerator(this);
			return Result;
		}
		
		public virtual Component GetParentComponent()
		{
			Component Result = default(Component);
			Result = TComponentHelper.GetParentComponent(this);
			return Result;
		}
		
		/// <summary>
		/// The name path that the helper builds from Name and the owner chain.
		/// </summary>
		public virtual string GetNamePath()
		{
			string Result = null;
			Result = TComponentHelper.GetNamePath(this);
			return Result;
		}
		
		public virtual bool HasParent()
		{
			bool Result = false;
			Result = TComponentHelper.HasParent(this);
			return Result;
		}
		
		public void InsertComponent(Component AComponent)
		{
			TComponentHelper.InsertComponent(this, AComponent);
		}
		
		public void RemoveComponent(Component AComponent)
		{
			TComponentHelper.RemoveComponent(this, AComponent);
		}
		
		public virtual void SetParentComponent(Component Value)
		{
			TComponentHelper.SetParentComponent(this, Value);
		}
		
		public void SetSubComponent(bool IsSubComponent)
		{
			TComponentHelper.SetSubComponent(this, IsSubComponent);
		}
		
		public virtual bool UpdateAction(Borland.Vcl.TBasicAction Action)
		{
			bool Result = false;
			Result = TComponentHelper.UpdateAction(this, Action);
			return Result;
		}
		
		/// <summary>
		/// IsImplementorOf and ReferenceInterface take the interface as a plain object marked with
		/// IInterface, and leave the check to TComponentHelper.
		/// </summary>
		public bool IsImplementorOf([In] [IInterface] object I)
		{
			bool Result = false;
			Result = TComponentHelper.IsImplementorOf(this, I);
			return Result;
		}
		
		public bool ReferenceInterface([In] [IInterface] object I, Borland.Vcl.TOperation Operation)
		{
			bool Result = false;
			Result = TComponentHelper.ReferenceInterface(this, I, Operation);
			return Result;
		}
		
		/// <summary>
		/// These two static helpers work on any component instance, not on this wrapper.
		/// </summary>
		public static void ChangeComponentName(Component Instance, [In] string NewName)
		{
			TComponentHelper.ChangeComponentName(Instance, NewName);
		}
		
		public static void SetComponentParent(Component Instance, Component Parent)
		{
			TComponentHelper.SetComponentParent(Instance, Parent);
		}
		
		/// <summary>
		/// AssignTo and Assign use TPersistentHelper, so copying goes by the persistent rules
		/// rather than the component ones.
		/// </summary>
		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}
		void Borland.Vcl.TPersistent.AssignTo(MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}
		
		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}
		
		public virtual Borland.Vcl.IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}
		
		/// <summary>
		/// Frees through TObjectHelper, which is how the streaming code releases its temporary
		/// wrapper.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		
		[return: TAliasTypeAttribute(typeof(TClass))]
		public TClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		/// <summary>
		/// The class-level methods take the metaclass as Self instead of an instance, and answer
		/// for the class that metaclass stands for.
		/// </summary>
		[TMethodAttribute(4u)]
		public static string ClassName(MetaTXColumnsWrapper Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		[TMethodAttribute(4u)]
		public static bool ClassNameIs(MetaTXColumnsWrapper Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		[TMethodAttribute(4u)]
		[return: TAliasTypeAttribute(typeof(TClass))]
		public static TClass ClassParent(MetaTXColumnsWrapper Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		[TMethodAttribute(4u)]
		public static Type ClassInfo(MetaTXColumnsWrapper Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		[TMethodAttribute(4u)]
		public static bool InheritsFrom(MetaTXColumnsWrapper Self, TClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		[TMethodAttribute(4u)]
		public static MemberInfo MethodAddress(MetaTXColumnsWrapper Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		[TMethodAttribute(4u)]
		public static string MethodName(MetaTXColumnsWrapper Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		
		/// <summary>
		/// Looks up a field by name through TObjectHelper.
		/// </summary>
		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		
		/// <summary>
		/// Forces the XDBGrids unit's class constructor to run before this type is used, so the
		/// unit has been set up before any wrapper exists.
		/// </summary>
		static TXColumnsWrapper()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(XDBGrids.Units.XDBGrids).TypeHandle);
		}
		
		/// <summary>
		/// Unlike the owner overload, this constructor skips TComponentHelper.Create;
		/// MetaTXColumnsWrapper.Create() builds wrappers with it.
		/// </summary>
		public TXColumnsWrapper() : base()
		{
		}
		
		[CLSCompliant(false)]
		[ComVisible(false)]
		protected internal partial class MetaTXColumnsWrapper : TClass
		{
			/// <summary>
			/// The single shared metaclass, set by the static constructor below; it serves as the
			/// class reference for TXColumnsWrapper.
			/// </summary>
			public static MetaTXColumnsWrapper Instance;

			public MetaTXColumnsWrapper() : base()
			{
				// Binds this metaclass to the type it creates and describes.
				FInstanceTypeHandle = typeof(TXColumnsWrapper).TypeHandle;
			}
			
			static MetaTXColumnsWrapper()
			{
				// Instance is assigned first, and only then is the TXColumnsWrapper static
				// constructor forced to run, so code that runs from there already sees a ready
				// metaclass.
				MetaTXColumnsWrapper.Instance = new MetaTXColumnsWrapper();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TXColumnsWrapper).TypeHandle);
			}
			
			/// <summary>
			/// Passes the registration flag and IDs straight to TComponentHelper.UpdateRegistry.
			/// </summary>
			protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
			{
				TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
			}
			
			/// <summary>
			/// Virtual factory, so code holding only the class reference gets an owned wrapper of
			/// the right type.
			/// </summary>
			public virtual object Create(Component AOwner)
			{
				object Result = default(object);
				Result = new TXColumnsWrapper(AOwner);
				return Result;
			}
			
			/// <summary>
			/// Builds a wrapper through the parameterless constructor, which does not register it
			/// with any owner.
			/// </summary>
			public virtual object Create()
			{
				object Result = default(object);
				Result = new TXColumnsWrapper();
				return Result;
			}
		}
	}
}
