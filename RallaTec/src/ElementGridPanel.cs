/*
 * Builds and runs a one-tab editing grid over the host view's fact rows. BuildView loads the
 * host's items and creates the toolbar and tab; SetUpGrid then adds the columns and one row per
 * item, fills each cell by its column position, and only after that wires the grid events. Column
 * positions are fixed: 0 is the icon/info column, 1 the label link, 2 the current value, and 3 the
 * prior value, which exists only in mode 2. The grid lives on the host, and the rows list must
 * stay index-aligned with the host's items. Edits pass from grid events to the data manager
 * between valueEditing and valueEdited notifications, and ReleaseView undoes all of this.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jalvono.MAX.AXE.XBRLParser;
using RallaTec.Core.Data;

internal sealed class ElementGridPanel
{
	/// <summary>
	/// Compared with the host's GetMode to decide whether the fourth column is added, and with a
	/// row's Order in FillCellValue to decide whether that column gets a value.
	/// </summary>
	private const int CompareMode = 2;
	
	/// <summary>
	/// Holds the FactCollection items of the host, taken by LoadRows. Cell fill code indexes it
	/// with the grid row index, so the fill assumes it lines up one-to-one with the host's item
	/// list.
	/// </summary>
	private List<FactCollection> rows;
	
	/// <summary>
	/// Read once in the constructor from the host's report; a later SetHost call does not refresh
	/// it.
	/// </summary>
	private DataManager dataManager;
	
	/// <summary>
	/// Raised before a cell edit is written to the data manager; valueEdited is raised after the
	/// write.
	/// </summary>
	private EventHandler<EventArgs> valueEditing;
	
	private EventHandler<EventArgs> valueEdited;
	
	/// <summary>
	/// Created in BuildView. ReleaseView dereferences it, so ReleaseView only works after BuildView
	/// has run.
	/// </summary>
	private EditorToolbarControl toolbar;
	
	private ReportView host;
	
	public ElementGridPanel(ReportView host)
	{
		this.SetHost(host);
		// SetHost must run first because GetHost is read on the next step; a null host makes this
		// line throw.
		dataManager = this.GetHost().GetReport().DataManager;
	}
	
	public ReportView GetHost()
	{
		return host;
	}
	
	public void SetHost(ReportView value)
	{
		host = value;
	}
	
	private RallaTec.ApexTaxonomy GetTaxonomy()
	{
		return this.GetHost().GetReport().GetReportService();
	}
	
	/// <summary>
	/// Adds the handler without a lock: it combines the handler with a snapshot of the field and
	/// retries with CompareExchange until no other thread changed the field in between.
	/// </summary>
	public void AddValueEditingHandler(EventHandler<EventArgs> value)
	{
		EventHandler<EventArgs> handler2;
		EventHandler<EventArgs> handler = this.valueEditing;
		do
		{
			handler2 = handler;
			EventHandler<EventArgs> value2 = (EventHandler<EventArgs>)Delegate.Combine(handler2, value);
			handler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.valueEditing, value2, handler2);
		}
		while ((object)handler != (object)handler2);
	}
	
	/// <summary>
	/// Same retry loop as the add method, but with Delegate.Remove. Removing a handler that was
	/// never added leaves the invocation list as it was.
	/// </summary>
	public void RemoveValueEditingHandler(EventHandler<EventArgs> value)
	{
		EventHandler<EventArgs> handler2;
		EventHandler<EventArgs> handler = this.valueEditing;
		do
		{
			handler2 = handler;
			EventHandler<EventArgs> value2 = (EventHandler<EventArgs>)Delegate.Remove(handler2, value);
			handler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.valueEditing, value2, handler2);
		}
		while ((object)handler != (object)handler2);
	}

	public void AddValueEditedHandler(EventHandler<EventArgs> value)
	{
		EventHandler<EventArgs> handler2;
		EventHandler<EventArgs> handler = this.valueEdited;
		do
		{
			handler2 = handler;
			EventHandler<EventArgs> value2 = (EventHandler<EventArgs>)Delegate.Combine(handler2, value);
			handler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.valueEdited, value2, handler2);
		}
		while ((object)handler != (object)handler2);
	}
	
	public void RemoveValueEditedHandler(EventHandler<EventArgs> value)
	{
		EventHandler<EventArgs> handler2;
		EventHandler<EventArgs> handler = this.valueEdited;
		do
		{
			handler2 = handler;
			EventHandler<EventArgs> value2 = (EventHandler<EventArgs>)Delegate.Remove(handler2, value);
			handler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.valueEdited, value2, handler2);
		}
		while ((object)handler != (object)handler2);
	}
	
	/// <summary>
	/// Copies the field to a local first, so a concurrent removal between the null check and the
	/// call cannot leave a null delegate to invoke.
	/// </summary>
	protected void RaiseValueEditing(EventArgs e)
	{
		EventHandler<EventArgs> handler = this.valueEditing;
		if (handler != null) handler(this, e);
	}
	
	protected void RaiseValueEdited(EventArgs e)
	{
		EventHandler<EventArgs> handler = this.valueEdited;
		if (handler != null) handler(this, e);
	}
	
	/// <summary>
	/// The grid is stored on the host, so replacing it through SetGrid is visible to the host as
	/// well.
	/// </summary>
	public IndicatedDataGridView GetGrid()
	{
		return this.GetHost().taxonomyElementsGridView;
	}
	
	public void SetGrid(IndicatedDataGridView value)
	{
		this.GetHost().taxonomyElementsGridView = value;
	}
	
	public void LoadRows()
	{
		rows = this.GetHost().GetItems().OfType<FactCollection>().ToList();
	}
	
	/// <summary>
	/// LoadRows must run before SetUpGrid, because the fill loop indexes rows. A new grid replaces
	/// the host's grid before setup, and the toolbar receives that grid only after it is filled.
	/// The finished tab control is then handed to the host.
	/// </summary>
	public void BuildView()
	{
		this.LoadRows();
		
		TabControl roleTabControl = new TabControl();
		roleTabControl.Visible = false;
		
		this.toolbar = new EditorToolbarControl(ConceptInfo.ContextProvider);
		this.toolbar.SetRoleName(this.GetHost().GetRoleNode().Name);
		this.toolbar.ActiveReport = this.GetHost().GetReport();
		
		EmptyTabPage roleTabPage = new EmptyTabPage();
		roleTabPage.Text = this.GetHost().GetRoleNode().Label;
		roleTabControl.TabPages.Add(roleTabPage);
		roleTabControl.SelectedIndex = 0;
		roleTabControl.Dock = DockStyle.Fill;
		
		// Each BuildView call creates a fresh grid bound to the report; any earlier grid is no
		// longer referenced from the host.
		this.SetGrid(new IndicatedDataGridView(this.GetHost().GetReport()));
		
		this.SetUpGrid();
		this.toolbar.SetDataManager(this.dataManager);
		this.toolbar.SetGrid(this.GetGrid());
		this.toolbar.Dock = DockStyle.Fill;
		
		roleTabPage.Controls.Add(toolbar);
		
		this.GetHost().SetRoleTabControl(roleTabControl);
	}

	/// <summary>
	/// Adds the columns in a fixed order so that their indexes are 0 to 3. Both the fill loop below
	/// and every event handler choose their behaviour by column index rather than by name.
	/// </summary>
	private void SetUpGrid()
	{
		this.GetGrid().MultiSelect = false;

		DataGridViewImageColumn userInformationIconColumn = new DataGridViewImageColumn();
		userInformationIconColumn.CellTemplate = new TaggedImageCell();
		userInformationIconColumn.Name = StringDecoder.ResolveString(-135909983);
		userInformationIconColumn.HeaderText = string.Empty;
		this.GetGrid().Columns.Add(userInformationIconColumn);
		// A null NullValue makes empty cells show nothing instead of the image column's default
		// placeholder image.
		this.GetGrid().Columns[StringDecoder.ResolveString(-135909983)].DefaultCellStyle.NullValue = null;
		this.GetGrid().Columns[StringDecoder.ResolveString(-135909983)].ReadOnly = true;
		this.GetGrid().Columns[StringDecoder.ResolveString(-135909983)].Frozen = true;
		this.GetGrid().Columns[StringDecoder.ResolveString(-135909983)].SortMode = DataGridViewColumnSortMode.NotSortable;
		
		DataGridViewTextBoxColumn elementLabelColumn = new DataGridViewTextBoxColumn();
		elementLabelColumn.Name = StringDecoder.ResolveString(-135896262);
		this.GetGrid().Columns.Add(elementLabelColumn);
		elementLabelColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
		
		// Columns.Add(name, headerText) adds a text box column; here it is the value column at
		// index 2.
		this.GetGrid().Columns.Add(StringDecoder.ResolveString(-135894277), StringDecoder.ResolveString(-135911794));
		this.GetGrid().Columns[StringDecoder.ResolveString(-135894277)].SortMode = DataGridViewColumnSortMode.NotSortable;
		
		// Only in mode 2 does a fourth column (index 3) exist. PaintInfoColumn and ConfigureGrid
		// both handle its absence.
		if (this.GetHost().GetMode() == CompareMode)
		{
			this.GetGrid().Columns.Add(StringDecoder.ResolveString(-135894295), StringDecoder.ResolveString(-135911748));
			this.GetGrid().Columns[StringDecoder.ResolveString(-135894295)].SortMode = DataGridViewColumnSortMode.NotSortable;
		}
		
		// One grid row is added per host item before any cell is filled, so the fill loop below
		// can index Rows[i] directly; a statement with no items leaves the grid with no rows.
		if (this.GetHost().GetItems().Count > 0)
		{
			this.GetGrid().Rows.Add(this.GetHost().GetItems().Count);
		}
		
		this.GetGrid().DefaultCellStyle.WrapMode = DataGridViewTriState.True;
		this.GetGrid().DefaultCellStyle.BackColor = Color.White;
		
		// Padding is a struct, so it is copied, widened by 4 pixels on each side, and assigned
		// back. Changing the copy alone would not reach the grid.
		Padding padding = this.GetGrid().DefaultCellStyle.Padding;
		padding.Right += 4;
		padding.Left += 4;
		this.GetGrid().DefaultCellStyle.Padding = padding;
		
		// DataError is hooked here, apart from Attach, so it is already active while cells are
		// filled; Detach removes it along with the rest.
		this.GetGrid().DataError += this.taxonomyElementsGridView_DataError;
		
		//set up data grid view
		for (int i = 0; i < this.GetHost().GetItems().Count; i++)
		{
			// The row Tag carries the FactCollection. Every event handler later reads the row's
			// data from Tag rather than from the rows list.
			this.GetGrid().Rows[i].Tag = this.rows[i];
			
			for (int j = 0; j < this.GetGrid().Columns.Count; j++)
			{
				// Each fill call is wrapped in one of the report's timers: Info for column 0,
				// Label for column 1, Value for the others. Time is measured per column kind.
				if (j == 0)
				{
					this.GetHost().GetReport().InfoColumnTimer.Start();
					
					this.ApplyCellState(i, j);
					
					this.GetHost().GetReport().InfoColumnTimer.Stop();
				}
				else if (j == 1)
				{
					this.GetHost().GetReport().LabelColumnTimer.Start();
					
					this.FillLinkCell(i, j);
					
					this.GetHost().GetReport().LabelColumnTimer.Stop();
				}
				else
				{
					this.GetHost().GetReport().ValueColumnTimer.Start();
					
					this.FillCellValue(i, j);
					
					this.GetHost().GetReport().ValueColumnTimer.Stop();
				}
				
			}
		}
		
		this.GetHost().GetReport().LayoutTimer.Start();
		
		// Layout settings and event wiring are timed together under LayoutTimer.
		this.ConfigureGrid();
		
		// Handlers are attached only after every cell is filled, so setting the initial values
		// does not trigger GridCellValueChanged or write back to the data manager.
		Attach();
		
		this.GetHost().GetReport().LayoutTimer.Stop();
	}
	
	private void ConfigureGrid()
	{
		// The icon column sizes to its content, the label column is read-only with a 300-pixel
		// minimum width, and each value column is fixed at 175 pixels.
		this.GetGrid().Columns[StringDecoder.ResolveString(-135909983)].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
		this.GetGrid().Columns[StringDecoder.ResolveString(-135896262)].ReadOnly = true;
		this.GetGrid().Columns[StringDecoder.ResolveString(-135896262)].MinimumWidth = 300;
		
		this.GetGrid().Columns[StringDecoder.ResolveString(-135894277)].Width = 175;
		if (this.GetHost().GetMode() == CompareMode)
		{
			this.GetGrid().Columns[StringDecoder.ResolveString(-135894295)].Width = 175;
		}
		
		this.GetGrid().ShowCellToolTips = true;
		this.GetGrid().AllowUserToAddRows = false;
		this.GetGrid().AllowUserToDeleteRows = false;
		this.GetGrid().AllowUserToOrderColumns = false;
		this.GetGrid().AllowDrop = false;
		this.GetGrid().AllowUserToResizeColumns = false;
		this.GetGrid().AllowUserToResizeRows = false;
		this.GetGrid().ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
		this.GetGrid().RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
		this.GetGrid().Dock = DockStyle.Fill;
		this.GetGrid().ScrollBars = ScrollBars.Both;
		this.GetGrid().EditMode = DataGridViewEditMode.EditOnEnter;
		// With AutoSizeRowsMode set to AllCells and WrapMode set to True, long labels wrap and
		// rows grow in height instead of cutting off the text.
		this.GetGrid().AutoSize = true;
		this.GetGrid().AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
		
		this.GetGrid().Columns[StringDecoder.ResolveString(-135896262)].Resizable = DataGridViewTriState.True;
		// The column keeps using the font, so it is not disposed here.
		System.Drawing.Font boldFont = new System.Drawing.Font(this.GetGrid().DefaultCellStyle.Font, System.Drawing.FontStyle.Bold);
		{
			this.GetGrid().Columns[StringDecoder.ResolveString(-135896262)].DefaultCellStyle.Font = boldFont;
		}
	}
	
	/// <summary>
	/// Subscribes every interactive handler. DataError is not in this list because SetUpGrid
	/// subscribes it earlier.
	/// </summary>
	private void Attach()
	{
		this.GetGrid().CellFormatting += this.GridCellFormatting;
		this.GetGrid().CellStyleChanged += this.GridCellStyleChanged;
		this.GetGrid().CellClick += this.GridCellClick;
		this.GetGrid().CellBeginEdit += this.GridCellBeginEdit;
		this.GetGrid().CellValueChanged += this.GridCellValueChanged;
		this.GetGrid().CellEnter += this.AfterCellEnter;
		this.GetGrid().CellPainting += this.PaintInfoColumn;
		this.GetGrid().RowPostPaint += this.taxonomyElementsGridView_RowPostPaint;
		this.GetGrid().Scroll += this.taxonomyElementsGridView_Scroll;
		this.GetGrid().CellContentClick += this.GridCellContentClick;
		this.GetGrid().CellToolTipTextNeeded += this.taxonomyElementsGridView_CellToolTipTextNeeded;
		this.GetGrid().CellMouseEnter += this.GridCellMouseEnter;
		this.GetGrid().CellMouseLeave += this.GridCellMouseLeave;
		this.GetGrid().CellDoubleClick += this.GridCellDoubleClick;
		this.GetGrid().RowPrePaint += this.taxonomyElementsGridView_RowPrePaint;
	}

	/// <summary>
	/// Detach reaches the grid through GetGrid, so it must run while the host still holds the grid.
	/// </summary>
	private void Detach()
	{
		this.GetGrid().CellFormatting -= this.GridCellFormatting;
		this.GetGrid().CellStyleChanged -= this.GridCellStyleChanged;
		this.GetGrid().CellClick -= this.GridCellClick;
		this.GetGrid().CellBeginEdit -= this.GridCellBeginEdit;
		this.GetGrid().CellValueChanged -= this.GridCellValueChanged;
		this.GetGrid().CellEnter -= this.AfterCellEnter;
		this.GetGrid().CellPainting -= this.PaintInfoColumn;
		this.GetGrid().RowPostPaint -= this.taxonomyElementsGridView_RowPostPaint;
		this.GetGrid().Scroll -= this.taxonomyElementsGridView_Scroll;
		this.GetGrid().CellContentClick -= this.GridCellContentClick;
		this.GetGrid().CellToolTipTextNeeded -= this.taxonomyElementsGridView_CellToolTipTextNeeded;
		this.GetGrid().DataError -= this.taxonomyElementsGridView_DataError;
		this.GetGrid().CellMouseEnter -= this.GridCellMouseEnter;
		this.GetGrid().CellMouseLeave -= this.GridCellMouseLeave;
		this.GetGrid().CellDoubleClick -= this.GridCellDoubleClick;
		this.GetGrid().RowPrePaint -= this.taxonomyElementsGridView_RowPrePaint;
	}

	/// <summary>
	/// Chooses at most one icon for column 0, and the first test that matches wins: settings item,
	/// then availed exemption, then multi-calculated, then exempted child, then calculation target.
	/// A null element leaves the cell untouched. The element's business-rule text is then stored in
	/// the cell Tag and appended to the tooltip. For example, when no icon matched, the tooltip
	/// starts with a line break and the heading text.
	/// </summary>
	internal void ApplyCellState(int rowIndex, int columnIndex)
	{
		Node taxonomyElement = this.rows[rowIndex].GetNode();
		
		if (!taxonomyElement.ElementIsNull)
		{
			//Always show the info icon if element is in the ElementSettingItems list
			//ElementSettingItems = those that must show Exemption options
			if (this.dataManager.IsElementSettingsItem(taxonomyElement.Name))
			{
				this.GetGrid()[columnIndex, rowIndex].Value = Icons.Settings;
				this.GetGrid()[columnIndex, rowIndex].ToolTipText = StringDecoder.ResolveString(-135894297);
			}
			//if element has been excempted -- then use the lockout image with the special tool tip
			else if (this.dataManager.AvailedExemptions.Contains(taxonomyElement.Name))
			{
				this.GetGrid()[columnIndex, rowIndex].Value = Icons.Unlock;
				this.GetGrid()[columnIndex, rowIndex].ToolTipText = StringDecoder.ResolveString(-135894415);
			}
			// calc item part of multiple calculations - show multi calc icon
			else if (this.GetTaxonomy().IsElementMultiCalculated(taxonomyElement.Name))
			{
				this.GetGrid()[columnIndex, rowIndex].Value = Icons.MultiCalc;
				this.GetGrid()[columnIndex, rowIndex].ToolTipText = StringDecoder.ResolveString(-135894715);
			}
			else if (this.GetTaxonomy().IsExemptedChild(taxonomyElement.Name))
			{
				this.GetGrid()[columnIndex, rowIndex].Value = Icons.ExemptedChild;
				this.GetGrid()[columnIndex, rowIndex].ToolTipText = StringDecoder.ResolveString(-135894949);
			}
			//if it is a calculation item -  use the lockout image
			else if (this.dataManager.IsElementCalculationTarget(taxonomyElement.Name))
			{
				this.GetGrid()[columnIndex, rowIndex].Value = Icons.Lock;
				this.GetGrid()[columnIndex, rowIndex].ToolTipText = StringDecoder.ResolveString(-135893164);
			}
			
			//check for specific tool tip info for elements.
			string specificElementInfo = this.GetTaxonomy().GetSpecificBusinessRulesForElement(taxonomyElement.Name);
			// The Tag set here is a string, so code that later reads a column 0 Tag as an
			// AtomicDataItem gets null.
			if (!string.IsNullOrEmpty(specificElementInfo))
			{
				this.GetGrid()[columnIndex, rowIndex].Tag = specificElementInfo;
				this.GetGrid()[columnIndex, rowIndex].ToolTipText += System.Environment.NewLine + StringDecoder.ResolveString(-135893392) + System.Environment.NewLine;
				this.GetGrid()[columnIndex, rowIndex].ToolTipText += specificElementInfo;
			}
		}
	}
	
	/// <summary>
	/// Replaces the label column's text box cell with a link cell for this row. The mouse enter and
	/// leave handlers cast column 1 cells to DataGridViewLinkCell, and that cast works because
	/// every row is filled here.
	/// </summary>
	internal void FillLinkCell(int rowIndex, int columnIndex)
	{
		Node taxonomyElement = this.rows[rowIndex].GetNode();
		
		DataGridViewLinkCell linkCell = new DataGridViewLinkCell();
		linkCell.LinkBehavior = LinkBehavior.NeverUnderline;
		linkCell.LinkColor = Color.Black;
		linkCell.TrackVisitedState = false;
		this.GetGrid()[columnIndex, rowIndex] = linkCell;
		this.GetGrid()[columnIndex, rowIndex].Value = taxonomyElement.Label;
		this.GetGrid()[columnIndex, rowIndex].ReadOnly = true;
	}

	
	/// <summary>
	/// Shows a greyed empty cell when the row has no value item or its node is abstract. Otherwise
	/// column 2 takes the current item, and column 3 takes the prior item only when the row's Order
	/// equals 2. Any other case also ends greyed and empty. A filled cell comes from CellFactory
	/// with the AtomicDataItem in its Tag, and the edit, format and click handlers read that Tag
	/// back.
	/// </summary>
	internal void FillCellValue(int rowIndex, int columnIndex)
	{
		FactCollection label = this.rows[rowIndex];
		AtomicDataItem atomicItem = null;
		
		if (label.GetValueItem() == null || label.GetNode().IsAbstract)
		{
			DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
			this.GetGrid()[columnIndex, rowIndex] = cell;
			this.GetGrid()[columnIndex, rowIndex].Style.BackColor = SystemColors.InactiveCaption;
			return;
		}
		
		// Any column index other than 2 or 3 leaves atomicItem null, which leads to the greyed
		// cell below.
		if (columnIndex == 2)
		{
			atomicItem = label.CurrentItem;
		}
		else if (columnIndex == 3 && label.Order == CompareMode)
		{
			atomicItem = label.PriorItem;
		}
		
		if (atomicItem == null)
		{
			DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
			this.GetGrid()[columnIndex, rowIndex] = cell;
			this.GetGrid()[columnIndex, rowIndex].Style.BackColor = SystemColors.InactiveCaption;
			return;
		}

		//Column has an abailable unit or period - return the appropriately styled cell
		DataGridViewCell valueCell = CellFactory.CreateCell(label.GetNode(), GetTaxonomy(), dataManager);
		valueCell.Tag = atomicItem;
		valueCell.Value = atomicItem.Value.GetCoreValue();
		this.GetGrid()[columnIndex, rowIndex] = valueCell;
		
		this.GetGrid()[columnIndex, rowIndex].Style.WrapMode = DataGridViewTriState.True;
	}
	
	/// <summary>
	/// Eliminates a flickering/blanking issue when scrolling horizontally. 
	/// It will not auto-repaint the skipped columns (less flickering).
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void taxonomyElementsGridView_Scroll(object sender, ScrollEventArgs e)
	{
		// Refresh repaints the whole grid synchronously on every scroll event.
		this.GetGrid().Refresh();
	}
	
	private void taxonomyElementsGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
	{
		// Runs before each row is painted and fits the row to its wrapped content, so the resize
		// cost is paid on every repaint.
		this.GetGrid().AutoResizeRow(e.RowIndex, DataGridViewAutoSizeRowMode.AllCells);
	}
	
	private void taxonomyElementsGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
	{
		//paint the image on the row header
		// current row

		FactCollection label = (FactCollection) this.GetGrid().Rows[e.RowIndex].Tag;

		string filerGuidance;
		// GetIcon gives null for rows that have no header icon; filerGuidance is its out text for
		// the header tooltip.
		System.Drawing.Icon inUseImage = CellFactory.GetIcon(label, out filerGuidance, e.Graphics);
		if (inUseImage == null)
		{
			return;
		}
		
		// center horizontally.
		int x = ((e.RowBounds.X + (this.GetGrid().RowHeadersWidth / 2)) - 1);
		
		// center vertically
		int y = e.RowBounds.Y + (this.GetGrid().Rows[e.RowIndex].Height - inUseImage.Height) / 2;
		
		Rectangle destRect = new Rectangle(x, y, inUseImage.Width, inUseImage.Height);
		e.Graphics.DrawIcon(inUseImage, destRect);
		
		if (!string.IsNullOrEmpty(filerGuidance))
		{
			this.GetGrid().Rows[e.RowIndex].HeaderCell.ToolTipText = filerGuidance;
		}
		
		if (label.IsMandatory())
		{
			Image modifiedImage = Icons.MandatoryField;
			// The mandatory marker is placed against the header's right edge, one pixel in from
			// the right and one pixel down from the top.
			e.Graphics.DrawImage(modifiedImage, e.RowBounds.X + this.GetGrid().RowHeadersWidth - modifiedImage.Width - 1, e.RowBounds.Top + 1);
		}
	}
	
	/// <summary>
	/// Acts only on the column header row (index -1). It centres and bolds the headers of the two
	/// value columns, looked up by name. The name indexer returns null for a column that does not
	/// exist, so the fourth column is skipped outside mode 2.
	/// </summary>
	private void PaintInfoColumn(object sender, DataGridViewCellPaintingEventArgs e)
	{
		if (e.RowIndex == -1)
		{
			//headers are at row -1
			DataGridViewBand unitRefColumn = this.GetGrid().Columns[StringDecoder.ResolveString(-135894277)];
			if (unitRefColumn != null)
			{
				this.GetGrid().Columns[StringDecoder.ResolveString(-135894277)].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
				// The bold header font is made once per column and kept, not made anew on every paint.
				if (this.GetGrid().Columns[StringDecoder.ResolveString(-135894277)].HeaderCell.Style.Font == null)
				{
					this.GetGrid().Columns[StringDecoder.ResolveString(-135894277)].HeaderCell.Style.Font = new System.Drawing.Font(this.GetGrid().Font, System.Drawing.FontStyle.Bold);
				}
			}
			
			unitRefColumn = this.GetGrid().Columns[StringDecoder.ResolveString(-135894295)];
			if (unitRefColumn != null)
			{
				this.GetGrid().Columns[StringDecoder.ResolveString(-135894295)].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
				if (this.GetGrid().Columns[StringDecoder.ResolveString(-135894295)].HeaderCell.Style.Font == null)
				{
					this.GetGrid().Columns[StringDecoder.ResolveString(-135894295)].HeaderCell.Style.Font = new System.Drawing.Font(this.GetGrid().Font, System.Drawing.FontStyle.Bold);
				}
			}
		}
	}
	
	private void AfterCellEnter(object sender, DataGridViewCellEventArgs e)
	{
		// Every entered cell goes straight into edit mode with its text selected;
		// GridCellBeginEdit then decides whether that edit is cancelled.
		this.GetGrid().BeginEdit(true);
	}

	/// <summary>
	/// Column 0 reads the cell value as an exemption state, sets a tooltip for two of the states,
	/// and stores the state in the data manager through a cast to the tree-view checked state.
	/// Columns 2 and 3 write the new cell value to the AtomicDataItem held in the cell Tag. Both
	/// paths raise valueEditing before the write and valueEdited after it.
	/// </summary>
	private void GridCellValueChanged(object sender, DataGridViewCellEventArgs e)
	{
		//set data value of atomic data item, set cache and mark as dirty
		FactCollection factRow = this.GetGrid().Rows[e.RowIndex].Tag as FactCollection;
		
		if (e.ColumnIndex == 0) //update the info cell -- this is the exemption
		{
			this.RaiseValueEditing(e);
			
			Node taxonomyElement = factRow.GetNode();
			Exemptions.ExemptionState type = (Exemptions.ExemptionState)this.GetGrid()[e.ColumnIndex, e.RowIndex].Value;
			
			if (type == Exemptions.ExemptionState.DissentedChanged)
			{
				this.GetGrid()[e.ColumnIndex, e.RowIndex].ToolTipText = Exemptions.ToolTips[Exemptions.ExemptionState.DissentedChanged];
			}
			else if (type == Exemptions.ExemptionState.RequirementChanged)
			{
				this.GetGrid()[e.ColumnIndex, e.RowIndex].ToolTipText = Exemptions.ToolTips[Exemptions.ExemptionState.RequirementChanged];
			}

			//Here is where we save an exemption for the element. This element is the root item, not the calc list item
			this.dataManager.SetNewExemptionValue(taxonomyElement, (RallaTec.Core.Utility.TriStateTreeView.CheckedState)type);
			
			this.RaiseValueEdited(e);
			return;
		}

		//update the period and the unit column
		if (e.ColumnIndex != 2 && e.ColumnIndex != 3)
		{
			return;
		}
		
		this.RaiseValueEditing(e);
		
		AtomicDataItem atomicItem = this.GetGrid()[e.ColumnIndex, e.RowIndex].Tag as AtomicDataItem;
		
		object value = this.GetGrid()[e.ColumnIndex, e.RowIndex].Value;
		
		// Nullable decimal cells pass the typed decimal? value, while other cells pass the raw
		// object unchanged.
		if (this.GetGrid()[e.ColumnIndex, e.RowIndex].ValueType == typeof(decimal?))
		{
			
			decimal? cachedValue = (decimal?)atomicItem.Value.GetCoreValue();
			decimal? cellValue = (decimal?)this.GetGrid()[e.ColumnIndex, e.RowIndex].Value;
			
			this.dataManager.SetDataValueToAtomicDataItem(atomicItem, factRow.GetNode(), cellValue);
		}
		else
		{
			this.dataManager.SetDataValueToAtomicDataItem(atomicItem, factRow.GetNode(), value);
		}
			
		this.RaiseValueEdited(e);
	}

	/// <summary>
	/// The label column is always cancelled and column 0 is always allowed. Value columns are
	/// cancelled when the cell has no AtomicDataItem or the data manager reports its element as not
	/// editable. Cancelling does not return, so a summation cell holding a value is restyled even
	/// when its edit is cancelled, and its value is cast to decimal for the negative check.
	/// </summary>
	private void GridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
	{
		//the label column is never edited
		if (e.ColumnIndex == 1)
		{
			e.Cancel = true;
			return;
		}
		else if (e.ColumnIndex == 0)
		{
			return;
		}

		var cell = this.GetGrid()[e.ColumnIndex, e.RowIndex];

		// Determine if this is editable, based on what type of data is in this cell
		AtomicDataItem atomicItem = this.GetGrid()[e.ColumnIndex, e.RowIndex].Tag as AtomicDataItem;

		if (atomicItem == null ||
			!this.dataManager.IsElementEditable(atomicItem.ElementName))
		{
			e.Cancel = true;
		}
		if (cell is SummationCell)
		{
			var x = cell as SummationCell;
			if (x != null && x.Value != null)
			{
				FactCollection factRow = this.GetGrid().Rows[e.RowIndex].Tag as FactCollection;
				x.Style = CellFactory.BuildElementStyle(factRow.GetNode(),
					NodeExtensions.GetDisplayDepth(factRow.GetNode(), GetTaxonomy()),
					e.ColumnIndex == 3,
					factRow.IsCalculated(),
					this.GetGrid()[e.ColumnIndex, e.RowIndex].IsInEditMode,
					(decimal)x.Value < 0M,
					NodeExtensions.IsSummationItem(factRow.GetNode(), GetTaxonomy()),
					x.InheritedStyle);
			}
		}
	}

	/// <summary>
	/// Header row clicks are ignored. A row header click (column -1) opens the element details. A
	/// click on column 0 shows that cell's tooltip in a message box titled with the main form's
	/// product name.
	/// </summary>
	private void GridCellClick(object sender, DataGridViewCellEventArgs e)
	{
		if (e.RowIndex == -1)
		{
			//row level events are not handled.
			return;
		}
		if (e.ColumnIndex == -1)
		{
			this.ShowElementDetails(e.ColumnIndex, e.RowIndex);
		}
		
		if (e.ColumnIndex == 0 && e.RowIndex >= 0)
		{
			string toolTipInfo = this.GetGrid()[e.ColumnIndex, e.RowIndex].ToolTipText;
			
			string applicationName = this.GetHost().GetReport().GetMainForm().ProductName;
			
			if (!string.IsNullOrEmpty(toolTipInfo))
			{
				// Trim removes the leading line break that ApplyCellState adds when no icon text
				// comes before the business-rule text.
				MessageBox.Show(toolTipInfo.Trim(), applicationName);
			}
		}
	}
	
	/// <summary>
	/// Cell styles, per cell, not per column.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void GridCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
	{
		// Runs for each cell each time it is formatted. Column 1 gets a style built from display
		// depth, abstract, tuple, child, summation and multi-calc flags. Columns 2 and 3 are
		// restyled only for text block and monetary items, and other item types keep the incoming
		// style.
		FactCollection factRow = this.GetGrid().Rows[e.RowIndex].Tag as FactCollection;
		Node taxonomyElement = factRow.GetNode();
		DataGridViewCell curCell = this.GetGrid()[e.ColumnIndex, e.RowIndex];
		
		// Cells with no value keep the default style; the greyed cells from FillCellValue fall
		// here.
		if (factRow == null || curCell.Value == null)
		{
			return;
		}
		if (e.ColumnIndex == 0)
		{
			//exemption info column
			return;
		}
		else if (e.ColumnIndex == 1)
		{
			bool isMultiCalcItem = !taxonomyElement.ElementIsNull && GetTaxonomy().IsElementMultiCalculated(taxonomyElement.Name);
			e.CellStyle = CellFactory.BuildStyle(NodeExtensions.GetDisplayDepth(taxonomyElement, GetTaxonomy()), taxonomyElement.IsAbstract, taxonomyElement.IsTuple, taxonomyElement.HasChildren, true, NodeExtensions.IsSummationItem(taxonomyElement, GetTaxonomy()), isMultiCalcItem, e.CellStyle);
			return;
		}
		else if (e.ColumnIndex == 2 || e.ColumnIndex == 3)
		{
			AtomicDataItem atomicItem = (AtomicDataItem)curCell.Tag;
			if (atomicItem != null)
			{
				if (atomicItem.itemType == CodeTables.McaValueTypeCode.TextBlock)
				{
					e.CellStyle = CellFactory.BuildHeaderStyle(NodeExtensions.GetDisplayDepth(taxonomyElement, GetTaxonomy()), e.ColumnIndex == 3, false, e.CellStyle);
				}
				else if (atomicItem.itemType == CodeTables.McaValueTypeCode.Monetary)
				{
					e.CellStyle = CellFactory.BuildElementStyle(
						taxonomyElement,
						NodeExtensions.GetDisplayDepth(taxonomyElement, GetTaxonomy()),
						e.ColumnIndex == 3,
						factRow.IsCalculated(),
						curCell.IsInEditMode,
						(decimal)curCell.Value < 0M,
						NodeExtensions.IsSummationItem(taxonomyElement, GetTaxonomy()),
						e.CellStyle);
				}
			}
		}
	}

	private void GridCellStyleChanged(object sender, DataGridViewCellEventArgs e)
	{
	}

	/// <summary>
	/// Having any DataError handler stops the grid from showing its default error dialog, so with
	/// this empty body bad values are dropped without a message.
	/// </summary>
	private void taxonomyElementsGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
	{
	}

	private void taxonomyElementsGridView_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
	{
		DataGridViewRow row = this.GetGrid()[e.ColumnIndex, e.RowIndex].OwningRow;
		Node node = row.Tag is FactCollection ? ((FactCollection)row.Tag).GetNode() : null;
		// The tooltip is cleared unless the row's node has a name.
		if (node == null || string.IsNullOrEmpty(node.Name))
		{
			e.ToolTipText = string.Empty;
			return;
		}
		
		// The tooltip is replaced with the element's business-rule text, which overrides the
		// tooltip text set on the cell.
		e.ToolTipText = this.GetTaxonomy().GetSpecificBusinessRulesForElement(node.Name);
	}

	/// <summary>
	/// Turns the hovered label and every label in its linked calculation group back to black,
	/// undoing GridCellMouseEnter.
	/// </summary>
	private void GridCellMouseLeave(object sender, DataGridViewCellEventArgs e)
	{
		if (e.ColumnIndex == 1 && e.RowIndex >= 0)
		{
			DataGridViewLinkCell cell = ((DataGridViewLinkCell) this.GetGrid()[e.ColumnIndex, e.RowIndex]);
			cell.LinkColor = Color.Black;

			FactCollection factRow = cell.OwningRow.Tag as FactCollection;
			Node labelElementNode = factRow.GetNode();

			//get the list of indexes that should also revert
			List<int> linkedElementIndexes = this.GetLinkedRowIndexes(labelElementNode);

			foreach (int rowIndex in linkedElementIndexes)
			{
				DataGridViewLinkCell linkCell = ((DataGridViewLinkCell) this.GetGrid()[e.ColumnIndex, rowIndex]);
				linkCell.LinkColor = Color.Black;
			}
		}
	}

	/// <summary>
	/// Colours the hovered label and every label in its linked calculation group blue. It also
	/// builds the hovered cell's tooltip from the element name and its business-rule text.
	/// </summary>
	private void GridCellMouseEnter(object sender, DataGridViewCellEventArgs e)
	{
		if (e.ColumnIndex == 1 && e.RowIndex >= 0)
		{
			DataGridViewLinkCell cell = ((DataGridViewLinkCell) this.GetGrid()[e.ColumnIndex, e.RowIndex]);
			cell.LinkColor = Color.Blue;

			FactCollection factRow = cell.OwningRow.Tag as FactCollection;
			Node labelElementNode = factRow.GetNode();

			if (factRow != null)
			{
				string toolTipOutput = string.Empty;
				List<int> linkedElementIndexes = this.GetLinkedRowIndexes(labelElementNode);
				foreach (int linkedRowIndex in linkedElementIndexes)
				{
					DataGridViewLinkCell linkCell = ((DataGridViewLinkCell) this.GetGrid()[e.ColumnIndex, linkedRowIndex]);
					linkCell.LinkColor = Color.Blue;
				}
				
				toolTipOutput += StringDecoder.ResolveString(-135893602) + labelElementNode.Name + StringDecoder.ResolveString(-135874878) + GetTaxonomy().GetSpecificBusinessRulesForElement(labelElementNode.Name);
				
				this.GetGrid()[e.ColumnIndex, e.RowIndex].ToolTipText = toolTipOutput;
			}
		}
	}

	/// <summary>
	/// Finds the label rows that belong to the same calculation group. For an abstract node the
	/// group is named by its summation item, and for a summation item by its abstract element name;
	/// with no name the list is empty. The result holds the parent abstract row, each child row,
	/// and the summation item row of any abstract child. The parent row is added again after each
	/// child, so indexes can repeat, and callers only set a colour per index.
	/// </summary>
	private List<int> GetLinkedRowIndexes(Jalvono.MAX.AXE.XBRLParser.Node taxonomyElement)
	{
		List<int> rowIndexes = new List<int>();
		//find the abstract which will show the calc parts for this element
		FactCollection label = null;
		string parentAbstractName = string.Empty;
		
		if (taxonomyElement.IsAbstract)
		{
			parentAbstractName = this.GetTaxonomy().GetSummationItem(taxonomyElement);
		}
		else if (this.GetTaxonomy().IsSummationItem(taxonomyElement))
		{
			parentAbstractName = this.GetTaxonomy().GetAbstractElementNameForSummationItem(taxonomyElement);
		}
		if (string.IsNullOrEmpty(parentAbstractName))
		{
			return rowIndexes;
		}
		
		label = this.GetHost().GetItems().Where(l => (l as FactCollection).GetNode().Name == parentAbstractName).FirstOrDefault() as FactCollection;
		
		if (label != null)
		{
			// The parent is the found row's node if that node is abstract, or else the hovered
			// node if it is abstract. For example, hovering a summation item whose abstract row
			// exists makes that abstract row's node the parent.
			Node parentAbstractElement = label.GetNode().IsAbstract ? label.GetNode() : (taxonomyElement.IsAbstract ? taxonomyElement : null);
			if (parentAbstractElement == null || !parentAbstractElement.HasChildren)
			{
				return rowIndexes;
			}
			
			label = this.GetHost().GetItems().Where(item => (item as FactCollection).GetNode() == parentAbstractElement).FirstOrDefault() as FactCollection;
			int parentAbstractRowIndex = this.GetHost().GetItems().IndexOf(label);
			//parent 'abstract' row is also linked if the location element is clicked
			rowIndexes.Add(parentAbstractRowIndex);

			var childNodes = parentAbstractElement.Children.Cast<Node>();

			foreach (Node childNode in childNodes)
			{
				//the calc tree child item is always in the link group
				rowIndexes.Add(this.GetRowIndex(childNode));
				
				//is it a child abstract ?
				if (childNode.IsAbstract)
				{
					string childAbstractParentElementName = this.GetTaxonomy().GetSummationItem(childNode);
					if (!string.IsNullOrEmpty(childAbstractParentElementName) && childNode.HasChildren)
					{
						Node calcItem = childNode.Children.Cast<Node>().Where(c => c.Name == childAbstractParentElementName).FirstOrDefault();
						if (calcItem != null)
						{
							//add it to the rows that need to be painted blue
							rowIndexes.Add(this.GetRowIndex(calcItem));
						}
					}
				}
				
				//parent 'abstract' row is also linked if the location element is clicked
				rowIndexes.Add(parentAbstractRowIndex);
			}//each calc item
		}//have summation item
		
		return rowIndexes;
	}
	
	/// <summary>
	/// Gives the position in the host's items, which equals the grid row index because SetUpGrid
	/// adds one row per item in the same order.
	/// </summary>
	private int GetRowIndex(Node taxonomyElement)
	{
		//get reference to the label in the binding at the row

		FactCollection label = this.GetHost().GetItems().Where(l => (l as FactCollection).GetNode() == taxonomyElement).FirstOrDefault() as FactCollection;
		return this.GetHost().GetItems().IndexOf(label);
	}
	
	/// <summary>
	/// Only tuple indicator items react to a content click; they open the host's tuple editor. The
	/// last argument is true when the click is in column 3.
	/// </summary>
	private void GridCellContentClick(object sender, DataGridViewCellEventArgs e)
	{
		if (e.ColumnIndex < 0 || e.RowIndex < 0)
		{
			return;
		}

		//get reference to the label in the binding at the row
		FactCollection label = this.GetGrid().Rows[e.RowIndex].Tag as FactCollection;
		
		AtomicDataItem atomicItem = this.GetGrid()[e.ColumnIndex, e.RowIndex].Tag as AtomicDataItem;
		
		if (atomicItem == null)
		{
			return;
		}

		if (atomicItem.itemType == CodeTables.McaValueTypeCode.Tuple)
		{
			TupleIndicatorDataItem tupleIndicator = atomicItem as TupleIndicatorDataItem;
			bool isRequiredItem = e.ColumnIndex == 3;
			
			if (tupleIndicator == null)
			{
				return;
			}
			this.GetHost().EditTuple(tupleIndicator, label.GetNode(), isRequiredItem);
		}
	}

	private void GridCellDoubleClick(object sender, DataGridViewCellEventArgs e)
	{
		if (e.ColumnIndex < 0 || e.RowIndex < 0)
		{
			return;
		}
		this.ShowElementDetails(e.ColumnIndex, e.RowIndex);
	}

	/// <summary>
	/// A row header click arrives as column -1 and is mapped to column 0, so the row's info cell is
	/// read. Column 0 and 1 cells do not hold an AtomicDataItem in their Tag, so details are then
	/// shown with a null item.
	/// </summary>
	private void ShowElementDetails(int columnIndex, int rowIndex)
	{
		if (rowIndex < 0 || columnIndex < -1)
		{
			return;
		}
		
		if (columnIndex < 0)
		{
			columnIndex = 0; //bad row headers
		}
		
		DataGridViewCell currentCell = this.GetGrid()[columnIndex, rowIndex];
	
		FactCollection label = currentCell.OwningRow.Tag as FactCollection;
		AtomicDataItem atomicDataItem = currentCell.Tag as AtomicDataItem;

		if (label.GetNode() != null)
		{
			this.GetHost().GetReport().GetClassifier().GetEditorPanel().ShowDetails(atomicDataItem, label.GetNode(), this.GetHost().GetReport(), this.dataManager, this.GetTaxonomy());
		}
	}

	/// <summary>
	/// Setting Value raises CellValueChanged when it is attached. Callers can wrap this in
	/// DetachCellValueChanged and AttachCellValueChanged so the refreshed value is not written back
	/// to the data manager.
	/// </summary>
	internal void RefreshCellValue(AtomicDataItem atomicItem, int rowIndex, int columnIndex)
	{
		DataGridViewCell currentCell = this.GetGrid()[columnIndex, rowIndex];
		
		currentCell.Value = atomicItem.Value.GetCoreValue();
	}
	
	internal void DetachCellValueChanged()
	{
		GetGrid().CellValueChanged -= GridCellValueChanged;
	}
	
	internal void AttachCellValueChanged()
	{
		GetGrid().CellValueChanged += GridCellValueChanged;
	}

	/// <summary>
	/// The order matters. Detach runs first while the host still holds the grid, then the toolbar
	/// is unbound and each row is released, and only then are the grid, the tab control and the
	/// host's items cleared. BuildView must have run, because toolbar and rows are set there.
	/// </summary>
	internal void ReleaseView()
	{
		this.Detach();
		
		this.toolbar.SetGrid(null);
		
		this.rows.ForEach(d => d.Release());
		
		this.SetGrid(null);
		
		this.GetHost().SetRoleTabControl(null);
		
		this.GetHost().GetItems().Clear();
	}
}
