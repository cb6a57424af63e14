/*
 * Runs a designer window that lists a TXDBGrid's columns in a list view and keeps that list, the
 * grid's Columns collection and the designer's selection in step. Toolbar and menu actions (add,
 * delete, add all fields, restore defaults, synchronize, stretch) change the grid, rebuild the
 * list through UpdateListView and then call Designer.Modified. Selection flows both ways:
 * UpdateSelection pushes list selection into the designer, and SelectionChanged pulls designer
 * selection back into the list. FLockSelection is the shared guard that keeps these two from
 * echoing into each other during bulk changes. Window size and the toolbar options are read from
 * the registry when the window is built and written back in Destroy.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Borland.Vcl.Design;
using Borland.Vcl.Design.Units;

namespace IDEGridsDlg
{
	internal class TXDBGridColumnsEditor : TDesignWindow
	{
	    public TToolBar FormToolBar;
	    public TToolButton AddNewToolButton;
	    public TToolButton DeleteToolButton;
	    public TToolButton Break1ToolButton;
	    public TToolButton AddAllToolButton;
	    public TToolButton RestoreToolButton;
	    public TToolButton SynchroToolButton;
	    public TToolButton Break2ToolButton;
	    public TToolButton StretchToolButton;
	    public TPopupActionBar ToolPopupMenu;
	    public TMenuItem LabelsMenuItem;
	    public TSplitter FormSplitter;
	    public TListView FormListView;
	    public TPopupActionBar ListPopupMenu;
	    public TMenuItem AddNewMenuItem;
	    public TMenuItem DeleteMenuItem;
	    public TMenuItem SelectMenuItem;
	    public TMenuItem Break1MenuItem;
	    public TMenuItem AddAllMenuItem;
	    public TMenuItem RestoreMenuItem;
	    public TMenuItem SynchroMenuItem;
	    public TMenuItem Break2MenuItem;
	    public TMenuItem StretchMenuItem;
	    public TMenuItem ToolbarMenuItem;
	    public TActionList FormActionList;
	    public TAction Labels;
	    public TAction AddNew;
	    public TAction Delete;
	    public TAction Select;
	    public TAction AddAll;
	    public TAction Restore;
	    public TAction Synchro;
	    public TAction Stretch;
	    public TAction Toolbar;
	    public TImageList FormImageList;

		/// <summary>
		/// The edited grid; set to null when the designer closes or the grid is deleted, and every
		/// update method then does nothing.
		/// </summary>
		internal XDBGrids.TXDBGrid FDBGrid;
		/// <summary>
		/// While true, UpdateSelection and SelectionChanged return at once, so list selection
		/// changes made in code are not sent to the designer one item at a time.
		/// </summary>
		internal bool FLockSelection;
		/// <summary>
		/// Makes Destroy run its body only once.
		/// </summary>
		internal bool Disposed_;

		/// <summary>
		/// Any close that is not cancelled frees the window instead of hiding it.
		/// </summary>
		public void FormClose(System.Object Sender, ref TCloseAction Action)
		{
			if (Action != TCloseAction.caNone)
				Action = TCloseAction.caFree;
		}

		public void FormResize(System.Object Sender)
		{
		}  

		public void FormKeyPress(System.Object Sender, ref Char Key)
		{
			// Enter opens the environment's modal edit with no starting character.
			if (Key == '\r')
				this.ComponentDesigner.GetEnvironment().ModalEdit('\0', this);
		}

		public void FormListViewKeyPress(System.Object Sender, ref Char Key)
		{
			// Printable ASCII from '!' to '~' starts the modal edit with that character, and the
			// key is cleared so the list view does not also act on it.
			if (Key >= '!' && Key <= '~')
			{
				this.ComponentDesigner.GetEnvironment().ModalEdit(Key, this);
				Key = '\0';
			}
		}

		/// <summary>
		/// Moves the selected list items to the drop point, then renumbers every column's Index to
		/// match its list position. The moved items are inserted as new list items and the
		/// originals deleted, one by one.
		/// </summary>
		public void FormListViewDragDrop(System.Object Sender, System.Object Source, int X, int Y)
		{
			TListItem Item, VEnd, VTarget, VMoved;
			int I;
			TListItem VListItem;
			bool VDown;

			Item = FormListView.Selected;
			VEnd = FormListView.GetItemAt(X, Y);
			// When dropping downward onto an expandable column, the target moves to its last
			// sub-column so the moved items land after the whole group. For example, a target at
			// position 5 with Index 5 and ExpandIndex 7 becomes item 7.
			if (VEnd.Index > Item.Index)
			{
				if (((XDBGrids.TXColumn)VEnd.Data).Expandable)
				{
					VEnd = FormListView.Items[VEnd.Index + (((XDBGrids.TXColumn)VEnd.Data).ExpandIndex - ((XDBGrids.TXColumn)VEnd.Data).Index)];
				}
			}
			VTarget = VEnd;
			VDown = (VEnd.Index > Item.Index);
			FormListView.Items.BeginUpdate();
			this.FLockSelection = true;
			try
			{
				// Selects the sub-columns of each selected expandable column, so they travel with
				// their parent.
				ColumnsEditor_SelectSubColumns(this, true);
				do
				{
					// Moving down inserts after the target, moving up inserts before it, so the
					// moved items keep their order.
					VListItem = FormListView.Items.Insert(VEnd.Index + (VDown ? 1 : 0));
					VListItem.Selected = true;
					VListItem.Data = Item.Data;
					FormListView.ItemFocused = VListItem;
					VMoved = Item;
					Item = FormListView.GetNextItem(Item, TSearchDirection.sdAll, TItemStates.isSelected);
					if (VDown)
					{
						// The target advances to the copy just placed, so the next item goes after
						// it. A selected item found between the original target and this copy is
						// an inserted copy, so the search restarts past it.
						VEnd = VListItem;
						if ((Item != null) &&(Item.Index > VTarget.Index) &&(Item.Index <= VEnd.Index))
							Item = FormListView.GetNextItem(VEnd, TSearchDirection.sdAll, TItemStates.isSelected);
					}
					FormListView.Items.Delete(VMoved.Index);
				}
				while (Item != null);
				DBGrid.Columns.BeginUpdate();
				// List order is now the wanted order, so each column's Index is set to its
				// position and the "%d - %s" caption renumbered.
				for (I = 0; I <= FormListView.Items.Count - 1; I++)
				{
					VListItem = FormListView.Items[I];
					((XDBGrids.TXColumn)VListItem.Data).Index = I;
					VListItem.Caption = SysUtils.Format("%d - %s", new System.Object[]{I, ((XDBGrids.TXColumn)VListItem.Data).DisplayName});
				}
				DBGrid.Columns.EndUpdate();
				ColumnsEditor_SelectSubColumns(this, false);
			}
			finally
			{
				this.FLockSelection = false;
				FormListView.Items.EndUpdate();
			}
			this.UpdateSelection();
			this.Designer.Modified();
		}

		/// <summary>
		/// Allows a drop only from this list view, onto an unselected item whose ParentColumn
		/// matches that of the selected item, and only when every selected item has that same
		/// parent. Columns can thus be reordered only among siblings.
		/// </summary>
		public void FormListViewDragOver(System.Object Sender, System.Object Source, int X, int Y, TDragState State, ref Boolean Accept)
		{
			int I;
			TListItem VListItem;
			XDBGrids.TXColumn VColumn;
			
			VColumn = ((XDBGrids.TXColumn)FormListView.Selected.Data).ParentColumn;
			Accept = object.Equals(Source, FormListView) && FormListView.GetItemAt(X, Y) != null && FormListView.GetItemAt(X, Y).Selected == false && object.Equals(((XDBGrids.TXColumn)(FormListView.GetItemAt(X, Y).Data)).ParentColumn, VColumn);
			if (Accept)
			{
				for (I = 0; I <= FormListView.Items.Count - 1; I++)
				{
					VListItem = FormListView.Items[I];
					if (VListItem.Selected && !object.Equals(((XDBGrids.TXColumn)VListItem.Data).ParentColumn, VColumn))
					{
						Accept = false;
						break;
					}
				}
			}
		}

		public void FormListViewSelectItem(System.Object Sender, TListItem Item, Boolean Selected)
		{
			// Ignored while the window is inactive and for deselection events.
			if ((Active && Selected))
				this.UpdateSelection();
		}

		public void FormListViewClick(System.Object Sender)
		{
			// Clicking with nothing selected still pushes a selection, which becomes the Columns
			// collection.
			if (FormListView.SelCount == 0)
				this.UpdateSelection();
		}

		/// <summary>
		/// Splitter sizes from 31 to 43 are refused. Dragging to 30 or below turns large buttons
		/// off, and to 44 or above turns them on, matching the toolbar heights set in
		/// LabelsExecute.
		/// </summary>
		public void FormSplitterCanResize(System.Object Sender, ref Int32 NewSize, ref Boolean Accept)
		{
			if (NewSize <= 30 && Labels.Checked || NewSize >= 44 && !(Labels.Checked))
				this.LabelsExecute(Labels);
			Accept = !(NewSize > 30 && NewSize < 44);
		}

		public void CheckedExecute(System.Object Sender)
		{
			TAction VAction;

			VAction = (TAction)Sender;
			VAction.Checked = !(VAction.Checked);
			// Checked gives image 0, unchecked gives -1.
			VAction.ImageIndex = (VAction.Checked ? 1 : 0) - 1;
		}

		/// <summary>
		/// Toggles Labels, then shows captions at height 44 or hides them with 23x22 buttons at
		/// height 30.
		/// </summary>
		public void LabelsExecute(System.Object Sender)
		{
			TToolBar VToolBar;

			this.CheckedExecute(Sender);
			VToolBar = FormToolBar;
			if (Labels.Checked)
			{
				VToolBar.Height = 44;
				VToolBar.ShowCaptions = true;
			}
			else
			{
				VToolBar.ShowCaptions = false;
				VToolBar.ButtonHeight = 22;
				VToolBar.ButtonWidth = 23;
				VToolBar.Height = 30;
			}
			this.FormResize(null);
		}

		public void AddNewExecute(System.Object Sender)
		{
			// As in Delete, AddAll and Restore, StretchMode is turned off around the column change
			// and turned back on when Stretch is checked.
			if (Stretch.Checked)
				DBGrid.StretchMode = false;
			DBGrid.Columns.Add();
			if (Stretch.Checked)
				DBGrid.StretchMode = true;
			this.UpdateListView();
			// The list has just been rebuilt, so its last item is the newly added column.
			FormListView.Selected = FormListView.Items[FormListView.Items.Count - 1];
			this.Designer.Modified();
		}

		public void DeleteExecute(System.Object Sender)
		{
			TListView VListView;
			TListItem VListItem;
			int I, VIndex;

			// Remembers the first selected position so a nearby item can be reselected after the
			// list is rebuilt.
			VListView = FormListView;
			if (VListView.SelCount == 0)
				VIndex = -1;
			else
				VIndex = VListView.Items.IndexOf(VListView.Selected);
			if (Stretch.Checked)
				DBGrid.StretchMode = false;
			DBGrid.Columns.BeginUpdate();
			for (I = 0; I <= FormListView.Items.Count - 1; I++)
			{
				VListItem = FormListView.Items[I];
				// Each selected column gets FieldName " " and is freed, and its list item loses
				// its Data.
				if (VListItem.Selected)
				{
					((XDBGrids.TXColumn)VListItem.Data).FieldName = " ";
					((XDBGrids.TXColumn)VListItem.Data).Free();
					VListItem.Data = null;
				}
			}
			DBGrid.Columns.UpdateMarkers();
			DBGrid.Columns.EndUpdate();
			if (Stretch.Checked)
				DBGrid.StretchMode = true;
			this.UpdateListView();
			VListView = FormListView;
			// Clamps to the new last item. For example, deleting the last of 5 items leaves 4, so
			// position 4 becomes 3.
			if (VIndex > VListView.Items.Count - 1)
				VIndex = VListView.Items.Count - 1;
			VListView = FormListView;
			if (VIndex >= 0)
				VListView.Selected = VListView.Items[VIndex];
			else
				this.UpdateSelection();
			this.Designer.Modified();
		}

		/// <summary>
		/// Selects every item under the lock, then sends the whole selection to the designer once.
		/// </summary>
		public void SelectExecute(System.Object Sender)
		{
			int I;

			this.FLockSelection = true;
			try
			{
				for (I = 0; I <= FormListView.Items.Count - 1; I++)
					FormListView.Items[I].Selected = true;
			}
			finally
			{
				this.FLockSelection = false;
				this.UpdateSelection();
			}
		}

		public void AddAllExecute(System.Object Sender)
		{
			TListView VListView;
			TDataSet VDataSet;
			int I, VIndex, VButton;

			VListView = FormListView;
			if (VListView.SelCount == 0)
				VIndex = -1;
			else
				VIndex = VListView.Items.IndexOf(VListView.Selected);
			this.FLockSelection = true;
			try
			{
				// Only customized columns prompt. Yes clears the existing columns, No keeps them
				// and appends one column per dataset field, and Cancel changes nothing.
				if (DBGrid.Columns.State == XDBGrids.TDBGridColumnsState.csCustomized)
				{
					VButton = Dialogs.MessageDlg("Delete existing columns?", TMsgDlgType.mtConfirmation, Dialogs.mbYesNoCancel, 0);
				}
				else
					VButton = Controls.mrYes;
				if (VButton != Controls.mrCancel)
				{
					if (Stretch.Checked)
						DBGrid.StretchMode = false;
					DBGrid.Columns.BeginUpdate();
					// Default columns are switched to customized and no fields are added here.
					if (DBGrid.Columns.State == XDBGrids.TDBGridColumnsState.csDefault)
						DBGrid.Columns.State = XDBGrids.TDBGridColumnsState.csCustomized;
					else
					{
						if (VButton == Controls.mrYes)
							DBGrid.Columns.Clear();
						if ((DBGrid.DataSource != null) &&(DBGrid.DataSource.DataSet != null))
						{
							VDataSet = DBGrid.DataSource.DataSet;
							for (I = 0; I <= VDataSet.FieldCount - 1; I++)
								DBGrid.Columns.Add().FieldName = VDataSet.Fields.get_Fields(I).FieldName;
						}
					}
					DBGrid.Columns.EndUpdate();
					if (Stretch.Checked)
						DBGrid.StretchMode = true;
					this.UpdateListView();
				}
			}
			finally
			{
				this.FLockSelection = false;
			}
			VListView = FormListView;
			if (VIndex > VListView.Items.Count - 1)
				VIndex = VListView.Items.Count - 1;
			VListView = FormListView;
			if (VIndex >= 0)
				VListView.Selected = VListView.Items[VIndex];
			else
				this.UpdateSelection();
			this.Designer.Modified();
		}

		/// <summary>
		/// Resets each selected column to its defaults. The list is not rebuilt, only the actions
		/// are refreshed.
		/// </summary>
		public void RestoreExecute(System.Object Sender)
		{
			int I;
			TListItem VListItem;

			if (Stretch.Checked)
				DBGrid.StretchMode = false;
			DBGrid.Columns.BeginUpdate();
			for (I = 0; I <= FormListView.Items.Count - 1; I++)
			{
				VListItem = FormListView.Items[I];
				if (VListItem.Selected)
					((XDBGrids.TXColumn)VListItem.Data).RestoreDefaults();
			}
			DBGrid.Columns.EndUpdate();
			if (Stretch.Checked)
				DBGrid.StretchMode = true;
			this.UpdateActionList();
			this.Designer.Modified();
		}

		public void SynchroExecute(System.Object Sender)
		{
			DBGrid.Synchronize();
			this.Designer.Modified();
		}

		public void StretchExecute(System.Object Sender)
		{
			this.CheckedExecute(Sender);
			// Offsets the toolbar button image by 7 from the action's image, giving 7 when checked
			// and 6 when not.
			StretchToolButton.ImageIndex = Stretch.ImageIndex + 7;
			DBGrid.StretchMode = Stretch.Checked;
			this.Designer.Modified();
		}

		public void ToolbarExecute(System.Object Sender)
		{
			this.CheckedExecute(Sender);
			// The splitter and toolbar are shown or hidden together.
			FormSplitter.Visible = Toolbar.Checked;
			FormToolBar.Visible = Toolbar.Checked;
			this.FormResize(null);
		}

		#region DesignerWindow Handlers

		/// <summary>
		/// Stores the grid, rebuilds the list and sets the caption to "Editing &lt;grid
		/// name&gt;.Columns".
		/// </summary>
		internal void SetDBGrid(XDBGrids.TXDBGrid Value)
		{
			this.FDBGrid = Value;
			this.UpdateListView();
			Caption = SysUtils.Format("Editing %s.Columns", new System.Object[]{DBGrid.Name});
		}

		protected override void Activated()
		{
			this.UpdateSelection();
		}

		/// <summary>
		/// Asks the designer for a unique name based on the component's current name.
		/// </summary>
		protected override String UniqueName(System.ComponentModel.Component Component)
		{
			String Result;

			Result = this.Designer.UniqueName(TComponentHelper.get_Name(Component));
			return Result;
		}

		#endregion

		public TXDBGridColumnsEditor(IDesigner ADesigner, XDBGrids.TXDBGrid ADBGrid)
			: base(Forms.Application)
		{
			this.Designer = ADesigner;
			this.DBGrid = ADBGrid;
			// These defaults apply only when FormRestore finds no stored size.
			Height = 232;
			Width = 272;
			FormListView.Columns.get_Items(0).Width = unchecked((TWidth)(-1));
			this.FormRestore();
		}

		/// <summary>
		/// Saves the layout and, while the grid still exists, selects it in the designer again.
		/// </summary>
		public override void Destroy()
		{
			if (!Disposed_)
			{
				this.FormStorage();
				if (DBGrid != null)
					this.Designer.SelectComponent(DBGrid);
				base.Destroy();
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Reads the TDBGridColumns section under the environment's base key. LabelsExecute and
		/// ToolbarExecute toggle their actions, so each is called only when the stored value
		/// differs from the default of no large buttons and a visible toolbar.
		/// </summary>
		public void FormRestore()
		{
			TRegIniFile VReg;

			VReg = new TRegIniFile(this.ComponentDesigner.GetEnvironment().GetBaseRegKey() + "\\Property Editors\\Collection Editor");
			try
			{
				Height = VReg.ReadInteger("TDBGridColumns", "Height", Height);
				Width = VReg.ReadInteger("TDBGridColumns", "Width", Width);
				if (VReg.ReadBool("TDBGridColumns", "LargeButtons", false))
					this.LabelsExecute(Labels);
				if (!(VReg.ReadBool("TDBGridColumns", "Toolbar", true)))
					this.ToolbarExecute(Toolbar);
			}
			finally
			{
				VReg.Free();
			}
		}

		public void FormStorage()
		{
			TRegIniFile Reg;

			Reg = new TRegIniFile(this.ComponentDesigner.GetEnvironment().GetBaseRegKey() + "\\Property Editors\\Collection Editor");
			try
			{
				Reg.WriteInteger("TDBGridColumns", "Height", Height);
				Reg.WriteInteger("TDBGridColumns", "Width", Width);
				Reg.WriteInteger("TDBGridColumns", "Column0", (int)(FormListView.Columns.get_Items(0).WidthType));
				Reg.WriteBool("TDBGridColumns", "LargeButtons", Labels.Checked);
				Reg.WriteBool("TDBGridColumns", "Toolbar", Toolbar.Checked);
			}
			finally
			{
				Reg.Free();
			}
		}

		#region Overrided Methods

		public override void DesignerClosed([In] IDesigner ADesigner, Boolean AGoingDormant)
		{
			// Only the designer this window belongs to closes it.
			if (ADesigner == Designer)
			{
				this.FDBGrid = null;
				this.Close();
			}
		}

		/// <summary>
		/// Rebuilds the list, then reapplies the designer's current selection so the rebuilt items
		/// are selected again.
		/// </summary>
		public override void ItemsModified([In] IDesigner ADesigner)
		{
			IDesignerSelections VSelections;

			this.UpdateListView();
			VSelections = Borland.Vcl.Design.Units.DesignIntf.CreateSelectionList();
			this.Designer.GetSelections(VSelections);
			this.SelectionChanged(this.Designer, VSelections);
			this.UpdateActionList();
		}

		public override void ItemDeleted([In] IDesigner ADesigner, MarshalByRefObject AItem)
		{
			// Deleting the grid itself closes the window.
			if (object.Equals(AItem, DBGrid))
			{
				this.FDBGrid = null;
				this.Close();
			}
		}

		public override TEditState GetEditState()
		{
			TEditState Result;

			Result = 0;
			// Copy, cut and delete are offered only while items are selected, and paste only when
			// the clipboard holds components.
			if (FormListView.SelCount > 0)
				Result = TEditState.esCanCopy | TEditState.esCanCut | TEditState.esCanDelete;
			if (this.ClipboardComponents())
				Result |= TEditState.esCanPaste;
			return Result;
		}

		/// <summary>
		/// Forwards the four clipboard actions to the designer and reports true for them. Any other
		/// action returns false.
		/// </summary>
		public override Boolean EditAction(TEditAction Action)
		{
			Boolean Result = false;

			switch (Action)
			{
				case TEditAction.eaCut:
					this.Designer.CutSelection();
					Result = true;
					break;

				case TEditAction.eaCopy:
					this.Designer.CopySelection();
					Result = true;
					break;

				case TEditAction.eaPaste:
					this.Designer.PasteSelection();
					Result = true;
					break;

				case TEditAction.eaDelete:
					this.Designer.DeleteSelection(false);
					Result = true;
					break;
			}
			return Result;
		}

		public override void SelectionChanged([In] IDesigner ADesigner, [In] IDesignerSelections ASelection)
		{
			int I, J;
			TListItem VListItem;
			bool VSelected;

			// Skipped while FLockSelection is set, which also stops the Selected changes below
			// from being sent back through UpdateSelection.
			if (ADesigner == Designer && !this.FLockSelection && DBGrid != null)
			{
				this.FLockSelection = true;
				try
				{
					for (I = 0; I <= FormListView.Items.Count - 1; I++)
					{
						VListItem = FormListView.Items[I];
						VSelected = false;
						// An item is selected when its column appears anywhere in the designer
						// selection; items not in the selection are deselected.
						for (J = 0; J <= ASelection.GetCount() - 1; J++)
							if (object.Equals(ASelection.Get(J), VListItem.Data))
								VSelected = true;
						VListItem.Selected = VSelected;
					}
				}
				finally
				{
					this.FLockSelection = false;
				}
				this.UpdateActionList();
			}
		}

		#endregion

		#region Field Property

		[System.ComponentModel.Browsable(false)]
		public XDBGrids.TXDBGrid DBGrid
		{
			get
			{
				XDBGrids.TXDBGrid Result;

				Result = this.FDBGrid;
				return Result;
			}
			set
			{
				this.SetDBGrid(value);
			}
		}

		#endregion

		public void UpdateSelection()
		{
			TListItem VListItem;
			IDesignerSelections VSelections;
			int I;

			if (!this.FLockSelection && DBGrid != null)
			{
				VSelections = Borland.Vcl.Design.Units.DesignIntf.CreateSelectionList();
				for (I = 0; I <= FormListView.Items.Count - 1; I++)
				{
					VListItem = FormListView.Items[I];
					if (VListItem.Selected && VListItem.Data != null)
						VSelections.Add((XDBGrids.TXColumn)VListItem.Data);
				}
				// With no column selected, the Columns collection itself becomes the designer
				// selection.
				if (VSelections.GetCount() == 0)
					VSelections.Add(DBGrid.Columns);
				this.Designer.SetSelections(VSelections);
				this.UpdateActionList();
			}
		}

		public void UpdateActionList()
		{
			if (DBGrid != null)
			{
				Caption = SysUtils.Format("Editing %s.Columns", new System.Object[]{DBGrid.Name});
				Delete.Enabled = FormListView.SelCount > 0;
				Select.Enabled = FormListView.Items.Count > 0;
				// Add all needs a data source with a dataset that has at least one field.
				// Synchronize needs a ManageGrid, and stretching is allowed only without a
				// MasterGrid.
				AddAll.Enabled = (DBGrid.DataSource != null) &&(DBGrid.DataSource.DataSet != null) && (DBGrid.DataSource.DataSet.FieldCount > 0);
				Restore.Enabled = FormListView.SelCount > 0;
				Synchro.Enabled = DBGrid.ManageGrid != null;
				Stretch.Enabled = DBGrid.MasterGrid == null;
				// Brings the Stretch action in line with the grid's StretchMode. This toggles
				// through StretchExecute, which also marks the designer modified.
				if (Stretch.Checked != DBGrid.StretchMode)
					this.StretchExecute(Stretch);
			}
		}

		/// <summary>
		/// Renames the existing items without rebuilding them.
		/// </summary>
		public void UpdateListText()
		{
			TListItem VListItem;
			int I;

			if (DBGrid != null)
			{
				FormListView.Items.BeginUpdate();
				for (I = 0; I <= FormListView.Items.Count - 1; I++)
				{
					VListItem = FormListView.Items[I];
					VListItem.Caption = SysUtils.Format("%d - %s", new System.Object[]{I, ((XDBGrids.TXColumn)VListItem.Data).DisplayName});
				}
				FormListView.Items.EndUpdate();
			}
		}

		public void UpdateListView()
		{
			TListItem VListItem;
			int I;

			if (DBGrid != null)
			{
				FormListView.Items.BeginUpdate();
				FormListView.Items.Clear();
				// Only customized columns are listed; otherwise the list stays empty.
				if (DBGrid.Columns.State == XDBGrids.TDBGridColumnsState.csCustomized)
				{
					for (I = 0; I <= DBGrid.Columns.Count - 1; I++)
					{
						VListItem = FormListView.Items.Add();
						VListItem.Caption = SysUtils.Format("%d - %s", new System.Object[]{I, DBGrid.Columns[I].DisplayName});
						VListItem.Data = DBGrid.Columns[I];
					}
				}
				FormListView.Items.EndUpdate();
			}
		}

		/// <summary>
		/// Sets Selected on each selected expandable column's sub-columns. These are the next
		/// ExpandIndex minus Index items, so Index 2 with ExpandIndex 4 covers the two following
		/// items. Focus is put back on the parent.
		/// </summary>
		private static void ColumnsEditor_SelectSubColumns([In] TXDBGridColumnsEditor Self, Boolean Select)
		{
			TListItem VListItem;
			int J, I;

			for (I = 0; I <= Self.FormListView.Items.Count - 1; I++)
			{
				VListItem = Self.FormListView.Items[I];
				if (VListItem.Selected && ((XDBGrids.TXColumn)VListItem.Data).Expandable)
				{
					for (J = I + 1; J <= I + ((XDBGrids.TXColumn)VListItem.Data).ExpandIndex - ((XDBGrids.TXColumn)VListItem.Data).Index; J++)
						Self.FormListView.Items[J].Selected = Select;
					Self.FormListView.ItemFocused = Self.FormListView.Items[I];
				}
			}
		}
	}
}
