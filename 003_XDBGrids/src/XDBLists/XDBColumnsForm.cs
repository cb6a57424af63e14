/*
 * A dialog that lists a grid's columns in a check list box, lets the user tick which columns are
 * visible or printed, and can let the user reorder them. Execute lays out the buttons from
 * Options, calls LoadSettings to fill the list from DBGrid.Columns with each column object stored
 * on its item, and shows the form modally. Settings are written back through ApplySettings, which
 * calls SaveSettings and then OnApply. With coAutoUpdate set, every edit goes through
 * UpdateSettings and is applied at once. Moves carry a column's expanded block with it, stay among
 * rows that share a ParentColumn, and refuse fixed columns.
 */
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Configuration.Assemblies;
using System.Runtime;
using XDBLists.Units;
using XDBGrids;
using Borland.Delphi.Units;

namespace XDBLists
{
	[Borland.Delphi.TUnitName("XDBLists")]
	public class TXDBColumnsForm : TForm
	{
		internal XDBGrids.TXDBGrid FDBGrid = default(XDBGrids.TXDBGrid);
		/// <summary>
		/// FDefaultCount is the number of list rows the form is sized to show on load.
		/// FMinimumCount is the fewest rows a resize may leave visible.
		/// </summary>
		internal int FDefaultCount = default(int);
		/// <summary>
		/// FDefaultWidth only takes effect when positive. FMinimumWidth is a floor under the width
		/// the button row needs.
		/// </summary>
		internal int FDefaultWidth = default(int);
		internal int FMinimumCount = default(int);
		internal int FMinimumWidth = default(int);
		internal TXDBColumnsOptions FOptions = default(TXDBColumnsOptions);
		internal Borland.Vcl.TNotifyEvent FOnApply = default(Borland.Vcl.TNotifyEvent);
		public Borland.Vcl.TPanel FormPanel = null;
		public Borland.Vcl.TPanel ControlsPanel = null;
		public Borland.Vcl.TGroupBox ColumnsGroupBox = null;
		public Borland.Vcl.TCheckListBox ColumnsList = null;
		public Borland.Vcl.TPanel CustomPanel = null;
		public Borland.Vcl.TPanel ButtonsPanel = null;
		public Borland.Vcl.TButton OKButton = null;
		public Borland.Vcl.TButton CancelButton = null;
		public Borland.Vcl.TButton ApplyButton = null;
		public Borland.Vcl.TButton HelpButton = null;
		/// <summary>
		/// Sets the defaults to 20 rows shown and at least 4 rows visible. Both widths stay 0, so
		/// the designed width and the button-derived minimum are used.
		/// </summary>
		public void FormCreate(System.Object Sender)
		{
			this.BorderStyle = Borland.Vcl.TFormBorderStyle.bsSizeable;
			this.FDefaultCount = 20;
			this.FMinimumCount = 4;
		}

		public void FormClose(object Sender, ref Borland.Vcl.TCloseAction Action)
		{
			// With coAutoUpdate, every change has already been applied. Any close reports mrOk so
			// Execute returns true, and Execute does not apply a second time.
			if ((this.Options & TXDBColumnsOptions.coAutoUpdate) != 0)
				this.ModalResult = Borland.Vcl.TModalResult.mrOk;
		}

		public void FormConstrainedResize(System.Object Sender, ref int MinWidth, ref int MinHeight, ref int MaxWidth, ref int MaxHeight)
		{
			// The minimum width is the form's non-panel width plus the span from OKButton's left
			// edge to HelpButton's right edge, but never below MinimumWidth.
			MinWidth = XDBLists.Units.XDBLists.Max((this.Width - this.ButtonsPanel.ClientWidth + this.HelpButton.Left - this.OKButton.Left + this.HelpButton.Width), this.MinimumWidth);
			// Both heights are the form's non-list height plus a number of rows. Example: Height
			// 300, ClientHeight 200, ItemHeight 16, MinimumCount 4 and 10 items give MinHeight 164
			// and MaxHeight 260.
			MinHeight = this.Height - this.ColumnsList.ClientHeight + (this.ColumnsList.ItemHeight * this.MinimumCount);
			MaxHeight = this.Height - this.ColumnsList.ClientHeight + (this.ColumnsList.ItemHeight * XDBLists.Units.XDBLists.Max(this.MinimumCount, this.ColumnsList.Items.Count));
		}

		public void ColumnsListDragDrop(System.Object Sender, System.Object Source, int X, int Y)
		{
			// Only drags that start in this list are handled. DragOver has already refused invalid
			// targets, so NewIndex is a real row here.
			if (object.Equals(Source, this.ColumnsList))
			{
				Borland.Vcl.TCheckListBox LB = this.ColumnsList;
				int NewIndex = LB.ItemAtPos(Borland.Vcl.Units.Types.Point(X, Y), true);
				NewIndex = this.MoveItem(LB.ItemIndex, NewIndex);
				this.SelectItem(NewIndex, true);
				this.UpdateSettings();
			}
		}

		public void ColumnsListDragOver(System.Object Sender, System.Object Source, int X, int Y, Borland.Vcl.TDragState State, ref bool Accept)
		{
			Accept = false;
			if ((this.Options & TXDBColumnsOptions.coAllowMoving) != 0 && object.Equals(Source, this.ColumnsList))
			{
				Borland.Vcl.TCheckListBox LB = this.ColumnsList;
				int NewIndex = LB.ItemAtPos(Borland.Vcl.Units.Types.Point(X, Y), true);
				// A drop is accepted only on an existing, unselected row. Both rows must be
				// non-fixed grid columns with the same ParentColumn, so a column can only move
				// among its siblings.
				Accept = (NewIndex >= 0 && !LB.get_Selected(NewIndex) && (LB.Items.get_Objects(NewIndex) as XDBGrids.TXColumn).Index >= this.DBGrid.FixedCols && (LB.Items.get_Objects(LB.ItemIndex) as XDBGrids.TXColumn).Index >= this.DBGrid.FixedCols && object.Equals((LB.Items.get_Objects(LB.ItemIndex) as XDBGrids.TXColumn).ParentColumn, (LB.Items.get_Objects(NewIndex) as XDBGrids.TXColumn).ParentColumn));
			}
		}

		public void ColumnsListKeyDown(System.Object Sender, ref ushort Key, Borland.Vcl.TShiftState Shift)
		{
			if ((this.Options & TXDBColumnsOptions.coAllowMoving) != 0 && (Shift & Borland.Vcl.TShiftState.ssShift) != 0)
			{
				if (Key == Borland.Vcl.Units.Windows.VK_UP || Key == Borland.Vcl.Units.Windows.VK_DOWN)
				{
					int NewIndex = default(int);
					Borland.Vcl.TCheckListBox LB = this.ColumnsList;
					if (Key == Borland.Vcl.Units.Windows.VK_DOWN)
						NewIndex = LB.ItemIndex + 1;
					else if (Key == Borland.Vcl.Units.Windows.VK_UP)
						NewIndex = LB.ItemIndex - 1;
					else
						NewIndex = -1;
					// Both arrow keys are swallowed even when no move happens, so Shift+arrow
					// never moves the list's focus.
					Key = 0;
					if (LB.ItemIndex >= 0 && NewIndex >= 0 && NewIndex < LB.Items.Count)
					{
						XDBGrids.TXColumn Parent = (LB.Items.get_Objects(LB.ItemIndex) as XDBGrids.TXColumn).ParentColumn;
						if (NewIndex > LB.ItemIndex)
						{
							// The scan skips rows with a different parent to reach the next
							// sibling. Example: the current row 2 has children at rows 3 and 4, so
							// moving down lands on row 5. If no sibling is found, NewIndex leaves
							// the range and nothing moves.
							while (NewIndex < LB.Items.Count && !object.Equals((LB.Items.get_Objects(NewIndex) as XDBGrids.TXColumn).ParentColumn, Parent))
								NewIndex++;
						}
						else
						{
							while (NewIndex >= 0 && !object.Equals((LB.Items.get_Objects(NewIndex) as XDBGrids.TXColumn).ParentColumn, Parent))
								NewIndex--;
						}
						if (NewIndex >= 0 && NewIndex < LB.Items.Count && (LB.Items.get_Objects(NewIndex) as XDBGrids.TXColumn).Index >= this.DBGrid.FixedCols && (LB.Items.get_Objects(LB.ItemIndex) as XDBGrids.TXColumn).Index >= this.DBGrid.FixedCols)
						{
							NewIndex = this.MoveItem(LB.ItemIndex, NewIndex);
							this.SelectItem(NewIndex, true);
							this.UpdateSettings();
						}
					}
				}
			}
		}

		public void SettingsChanged(System.Object Sender)
		{
			this.UpdateSettings();
		}

		public void ApplyButtonClick(System.Object Sender)
		{
			this.ApplySettings();
		}

		public void HelpButtonClick(System.Object Sender)
		{
			if (this.HelpContext != 0)
				Borland.Vcl.Units.Forms.Application.HelpContext(this.HelpContext);
		}

		/// <summary>
		/// Moves the row at CurIndex together with the Source.ExpandIndex - Source.Index rows after
		/// it, and returns the block's new first index. When moving down, the target is first
		/// pushed to the last row of the destination's block, so the source lands after that whole
		/// group. Moving down, the block's first row always sits at CurIndex after each removal.
		/// Example: rows a,b,c,d,e,f with b owning c, moving from 1 to 4 gives a,d,e,b,c,f and
		/// returns 3.
		/// </summary>
		internal int MoveItem(int CurIndex, int NewIndex)
		{
			int Result = default(int);
			Borland.Vcl.TCheckListBox LB = this.ColumnsList;
			XDBGrids.TXColumn Dest = LB.Items.get_Objects(NewIndex) as XDBGrids.TXColumn;
			if (NewIndex > CurIndex)
				NewIndex = NewIndex + Dest.ExpandIndex - Dest.Index;
			XDBGrids.TXColumn Source = LB.Items.get_Objects(CurIndex) as XDBGrids.TXColumn;
			int Count = Source.ExpandIndex - Source.Index;
			for (int i = 0; i <= Count; i++)
			{
				if (NewIndex > CurIndex)
					LB.Items.Move(CurIndex, NewIndex);
				else
					LB.Items.Move(CurIndex + i, NewIndex + i);
			}
			if (NewIndex > CurIndex)
				NewIndex = NewIndex - Count;
			Result = NewIndex;
			return Result;
		}

		/// <summary>
		/// Rebuilds the list and skips fixed columns unless coShowFixedCols is set. Columns without
		/// a Field are skipped unless coShowEmptyCols is set. When coMarkPrintedCols and
		/// coMarkVisibleCols are both set, hidden grid columns are left out.
		/// </summary>
		protected internal virtual void LoadSettings()
		{
			this.ColumnsList.Clear();
			if (this.DBGrid != null)
			{
				XDBGrids.TXColumn Column = default(XDBGrids.TXColumn);
				XDBGrids.TXColumnTitle Title = default(XDBGrids.TXColumnTitle);
				int I = default(int);
				int J = default(int);
				int Start = (this.Options & TXDBColumnsOptions.coShowFixedCols) != 0 ? 0 : this.DBGrid.FixedCols;
				int LastIndex = this.DBGrid.Columns.Count - 1;
				string TitleText = default(string);
				for (I = Start; I <= LastIndex; I++)
				{
					Column = this.DBGrid.Columns[I];
					Title = Column.Title;
					if ((this.Options & TXDBColumnsOptions.coShowEmptyCols) != 0 || Column.Field != null)
					{
						if ((this.Options & TXDBColumnsOptions.coMarkPrintedCols) == 0 || (this.Options & TXDBColumnsOptions.coMarkVisibleCols) == 0 || Column.Visible)
						{
							if ((this.Options & TXDBColumnsOptions.coMarkPrintedCols) != 0)
							{
								// Without coAllowMoving, a column whose DialogOptions lack
								// doShowColumn is not listed. The Report's options are used in
								// printed mode.
								if ((this.Options & TXDBColumnsOptions.coAllowMoving) == 0 && (Column.Report.DialogOptions & XDBGrids.TDialogOptions.doShowColumn) == 0)
									continue;
							}
							else if ((this.Options & TXDBColumnsOptions.coAllowMoving) == 0 && (Column.DialogOptions & XDBGrids.TDialogOptions.doShowColumn) == 0)
							{
								continue;
							}
							TitleText = Title.Caption;
							// The header and caption are joined with "|", then every "|" becomes
							// HeaderBreak.
							if ((this.Options & TXDBColumnsOptions.coShowHeaders) != 0 && !string.IsNullOrEmpty(Title.Header))
								TitleText = Borland.Vcl.Units.SysUtils.StringReplace(Title.Header + "|" + TitleText, "|", XDBLists.Units.XDBLists.HeaderBreak, Borland.Vcl.TReplaceFlags.rfReplaceAll);
							// Carriage returns become LineBreak. The text is prefixed with
							// IndentChars repeated Depth() times, so a column at depth 2 gets two
							// copies.
							TitleText = Borland.Vcl.Units.StrUtils.DupeString(XDBLists.Units.XDBLists.IndentChars, Column.Depth()) + Borland.Vcl.Units.SysUtils.StringReplace(TitleText, "\r", XDBLists.Units.XDBLists.LineBreak, Borland.Vcl.TReplaceFlags.rfReplaceAll);
							J = this.ColumnsList.Items.AddObject(TitleText, this.DBGrid.Columns[I]);
							// Printed mode takes priority over visible mode. With neither flag
							// set, the check and enabled states are left unchanged.
							if ((this.Options & TXDBColumnsOptions.coMarkPrintedCols) != 0)
								this.ColumnsList.set_Checked(J, Column.Report.Visible);
							else if ((this.Options & TXDBColumnsOptions.coMarkVisibleCols) != 0)
								this.ColumnsList.set_Checked(J, Column.Visibility);
							if ((this.Options & TXDBColumnsOptions.coMarkPrintedCols) != 0)
								this.ColumnsList.set_ItemEnabled(J, (Column.Report.DialogOptions & XDBGrids.TDialogOptions.doItemEnabled) != 0);
							else if ((this.Options & TXDBColumnsOptions.coMarkVisibleCols) != 0)
								this.ColumnsList.set_ItemEnabled(J, (Column.DialogOptions & XDBGrids.TDialogOptions.doItemEnabled) != 0);
						}
					}
				}
			}
			this.SelectItem(0, true);
			// The list is sized to min(DefaultCount, item count) rows. Example: 30 items,
			// DefaultCount 20 and ItemHeight 16 give a 320-pixel list area. An empty list gets 0.
			this.Height = this.Height - this.ColumnsList.ClientHeight + (XDBLists.Units.XDBLists.Min(this.DefaultCount, this.ColumnsList.Items.Count) * this.ColumnsList.ItemHeight);
			if (this.CustomPanel.ControlCount == 0)
			{
				this.CustomPanel.Visible = false;
				this.Height = this.Height - this.CustomPanel.Height;
			}
		}

		protected internal virtual void SaveSettings()
		{
			if (this.DBGrid != null)
			{
				int I = default(int);
				XDBGrids.TXColumn Column = default(XDBGrids.TXColumn);
				int LastIndex = this.ColumnsList.Items.Count - 1;
				int FixOut = 0;
				for (I = 0; I <= LastIndex; I++)
				{
					Column = this.ColumnsList.Items.get_Objects(I) as XDBGrids.TXColumn;
					if ((this.Options & TXDBColumnsOptions.coMarkPrintedCols) != 0)
						Column.Report.Visible = this.ColumnsList.get_Checked(I);
					else if ((this.Options & TXDBColumnsOptions.coMarkVisibleCols) != 0)
						Column.Visible = this.ColumnsList.get_Checked(I);
					if ((this.Options & TXDBColumnsOptions.coAllowMoving) != 0)
					{
						if (Column.Index < this.DBGrid.FixedCols)
						{
							Column.MoveTo(I);
							FixOut++;
						}
						else
						{
							Column.MoveTo(this.DBGrid.FixedCols + I - FixOut);
						}
					}
				}
				this.DBGrid.UpdateDesigner();
			}
		}

		protected internal void ApplySettings()
		{
			// Saving comes first so OnApply handlers see the updated grid.
			this.SaveSettings();
			if (this.FOnApply != null)
				this.FOnApply.Invoke(this);
		}

		protected internal void UpdateSettings()
		{
			if ((this.Options & TXDBColumnsOptions.coAutoUpdate) != 0)
				this.ApplySettings();
		}

		public virtual bool Execute()
		{
			// Each hiding step shifts the remaining buttons one slot to the right, reading
			// positions left by the previous step. The width then shrinks by one slot spacing
			// (Cancel.Left - OK.Left after the shift), so the order of these blocks matters.
			if ((this.Options & TXDBColumnsOptions.coHelpButton) == 0)
			{
				this.HelpButton.Visible = false;
				this.OKButton.Left = this.CancelButton.Left;
				this.CancelButton.Left = this.ApplyButton.Left;
				this.ApplyButton.Left = this.HelpButton.Left;
				this.Width = this.Width - this.CancelButton.Left + this.OKButton.Left;
			}
			if ((this.Options & TXDBColumnsOptions.coApplyButton) == 0)
			{
				this.ApplyButton.Visible = false;
				this.OKButton.Left = this.CancelButton.Left;
				this.CancelButton.Left = this.ApplyButton.Left;
				this.Width = this.Width - this.CancelButton.Left + this.OKButton.Left;
			}
			if ((this.Options & TXDBColumnsOptions.coCancelButton) == 0)
			{
				// Without Cancel, OK takes Cancel's slot and also answers Escape. The width is not
				// reduced in this case.
				this.CancelButton.Visible = false;
				this.OKButton.Left = this.CancelButton.Left;
				this.OKButton.Cancel = true;
			}
			this.ColumnsList.DragMode = (this.Options & TXDBColumnsOptions.coAllowMoving) != 0 ? Borland.Vcl.TDragMode.dmAutomatic : Borland.Vcl.TDragMode.dmManual;
			if (this.DefaultWidth > 0)
				this.Width = this.DefaultWidth;
			// The width is set before loading, and LoadSettings then adjusts the height.
			this.LoadSettings();
			bool Result = this.ShowModal() == Borland.Vcl.TModalResult.mrOk;
			if (Result && (this.Options & TXDBColumnsOptions.coAutoUpdate) == 0)
				this.ApplySettings();
			return Result;
		}

		public void SelectItem(int Index, bool Value)
		{
			// Out-of-range indexes are ignored, so selecting row 0 on an empty list does nothing.
			if (Index >= 0 && Index < this.ColumnsList.Items.Count)
				this.ColumnsList.set_Selected(Index, Value);
		}

		[System.ComponentModel.Browsable(false)]
		public XDBGrids.TXDBGrid DBGrid
		{
			get
			{
				return this.FDBGrid;
			}
			set
			{
				this.FDBGrid = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public int DefaultCount
		{
			get
			{
				return this.FDefaultCount;
			}
			set
			{
				this.FDefaultCount = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public int DefaultWidth
		{
			get
			{
				return this.FDefaultWidth;
			}
			set
			{
				this.FDefaultWidth = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public int MinimumCount
		{
			get
			{
				return this.FMinimumCount;
			}
			set
			{
				this.FMinimumCount = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public int MinimumWidth
		{
			get
			{
				return this.FMinimumWidth;
			}
			set
			{
				this.FMinimumWidth = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public TXDBColumnsOptions Options
		{
			get
			{
				return this.FOptions;
			}
			set
			{
				this.FOptions = value;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Borland.Vcl.TNotifyEvent get_OnApply()
		{
			return this.FOnApply;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnApply(Borland.Vcl.TNotifyEvent Value)
		{
			this.FOnApply = Value;
		}

		/// <summary>
		/// OnApply holds a single handler. Adding replaces any previous handler, and removing
		/// clears it only when the same delegate is passed. The Synchronized attribute serializes
		/// these accessors on the instance.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public event Borland.Vcl.TNotifyEvent OnApply
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnApply(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)this.get_OnApply() == (object)value)
					this.set_OnApply(null);
			}
		}

		/// <summary>
		/// Prepares the XDBLists unit before any form is used, since LoadSettings and the resize
		/// handler read its members.
		/// </summary>
		static TXDBColumnsForm()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(XDBLists.Units.XDBLists).TypeHandle);
		}
		#region Constructors
		public TXDBColumnsForm(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		[Borland.Delphi.TIdentifier("CreateNew")]
		public TXDBColumnsForm(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue(0)]  int Dummy, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.DefaultParameterValue(default(Borland.Vcl.TCreateNewReserved))]  Borland.Vcl.TCreateNewReserved Reserved) : base(AOwner, Dummy, Reserved)
		{
		}
		#endregion
	}
}
