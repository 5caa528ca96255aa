/*
 * Shows the rows of one tuple in a grid on a new tab page, with a toolbar to add, move and delete
 * rows and to finish editing. The constructor creates the tab and registers the close handler.
 * Load must then be called to build the grid: columns come from the node tree, rows from the data
 * manager under Key, and the grid events and toolbar actions are wired last. Cell edits go to the
 * data manager, and each shown atomic data item's ValueChanged event writes its value back into
 * the matching cells. Closing unhooks those item handlers, notifies the view and data manager,
 * removes the tab and raises the registered change handlers.
 */
using Jalvono.MAX.AXE.XBRLParser;

using RallaTec.Core.Data;

using System.Drawing;

using System.Windows.Forms;

using System.Linq;

using System;
using System.Collections.Generic;

/// <summary>
/// This class is used to define and manage grid controls for the tuples.
/// </summary>
public sealed class TupleEditorControl : UserControl
{
    #region Fields

    /// <summary>
    /// Created anew by Load and null until then, so every grid handler and ClosedTab depend on Load
    /// having run.
    /// </summary>
    private IndicatedDataGridView _dataGridView;
    /// <summary>
    /// Backing value of Key, set from the render link given to Load; it is the key passed to every
    /// data manager and view call.
    /// </summary>
    private string _elementName;
    /// <summary>
    /// Parent tuple row given to Load; OnAddRowMenuItem_Click passes it to the data manager as the
    /// owner of new rows.
    /// </summary>
    private TupleRow _tupleRow;
    /// <summary>
    /// Root node of the tuple; its descendants define the grid columns, and it is itself excluded.
    /// </summary>
    private Node _node;
    /// <summary>
    /// Tab page created by the constructor; this control fills it, and it is removed when editing
    /// completes.
    /// </summary>
    public EmptyTabPage Tab;
    private TabControl _tabControl;
    private DataManager _dataManager;
    /// <summary>
    /// Multicast delegate built by AddChangeHandler and RemoveChangeHandler and invoked by
    /// RaiseChanged when editing completes.
    /// </summary>
    private EventHandler<EventArgs> _tupleDeleted;
    /// <summary>
    /// Passed on to EditTuple for nested tuples and mirrored into the toolbar's IsModified.
    /// </summary>
    private bool _editable;
    private ElrWorkspace _workspace;
    private ReportView _view;
    private string _title;
    /// <summary>
    /// Set and read only through the public accessors; nothing in this class reads it itself.
    /// </summary>
    private TupleEditorControl _parent;
    private TupleEditorControl _child;

    /// <summary>
    /// Created by the field initializer so it exists before the constructor body runs, where
    /// SetDataManager already calls into it.
    /// </summary>
    private EditorToolbarControl _toolStrip = new EditorToolbarControl(ConceptInfo.Tuple);

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public TupleEditorControl(ReportView view, string title, TabControl tabControl, bool isEditable)
    {
        _view = view;
        // Workspace and data manager both come from the view's report, so the toolbar and this
        // grid share one data manager.
        _workspace = view.GetReport();
        SetDataManager(view.GetReport().DataManager);
        _editable = isEditable;
        _title = title;

        // The toolbar is the first child control, filling the control; the grid itself is handed
        // to it later by Load.
        this.Controls.Add(_toolStrip);

        _toolStrip.ActiveReport = _workspace;
        _toolStrip.Dock = DockStyle.Fill;
        _toolStrip.IsModified = isEditable;

        // A new tab page is added and selected at once, and this control is placed in it, docked
        // to fill it.
        _tabControl = tabControl;
        Tab = new EmptyTabPage();
        Tab.Text = title;
        _tabControl.TabPages.Add(Tab);
        _tabControl.SelectedTab = Tab;

        Tab.Controls.Add(this);
        this.Dock = DockStyle.Fill;

        // When the toolbar reports that editing is completed, OnEditingCompletedForm_TabPage
        // closes and removes the tab.
        _toolStrip.EditingCompleted(new EventHandler<EventArgs>(OnEditingCompletedForm_TabPage));
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Gets or sets the key of the tuple element shown in the grid.
    /// </summary>
    public string Key
    {
        get { return _elementName; }
        set
        {
            // The toolbar is kept in step with the element name on every assignment, including the
            // one made by Load.
            _elementName = value;
            if (_toolStrip != null)
            {
                _toolStrip.SetChildElementName(_elementName);
            }
        }
    }
    /// <summary>
    /// Returns the parent tuple row.
    /// </summary>
    public TupleRow GetParentTuple()
    {
        return _tupleRow;
    }
    /// <summary>
    /// Loads the tuple into the grid.
    /// </summary>
    public void Load(Node node, string tupleRenderLink, TupleRow tupleRow)
    {
        // Order matters: Key must be set before FormPopulateFinancialGrid, which reads rows by
        // Key, and the grid is filled before InitializeEventHandlers so the initial row and cell
        // assignments raise no RowsAdded or CellValueChanged handling.
        _tupleRow = tupleRow;
        Key = tupleRenderLink;
        _node = node;
        _dataGridView  = new IndicatedDataGridView(_workspace);
        FormPopulateFinancialGrid();
        InitializeDataGridView();
        InitializeEventHandlers();

        // The toolbar gets the grid only after it is filled, then InitializeControls wires the row
        // actions.
        _toolStrip.SetGrid(_dataGridView);

        InitializeControls();
    }
    /// <summary>
    /// Property for the _dataGridView for the tuple control instance.
    /// </summary>
    public IndicatedDataGridView GetGrid()
    {
        return _dataGridView;
    }
    /// <summary>
    /// Property for the _dataManger.
    /// </summary>
    public DataManager GetDataManager()
    {
        return _dataManager;
    }
    /// <summary>
    /// Sets _dataManager.
    /// </summary>
    public void SetDataManager(DataManager dataManager)
    {
        _dataManager = dataManager;
        // Sharing the manager with the toolbar keeps toolbar actions and grid edits working on the
        // same data.
        _toolStrip.SetDataManager(_dataManager);
    }
    /// <summary>
    /// Adds a handler that is called when the tuple control is closed.
    /// </summary>
    public void AddChangeHandler(EventHandler<EventArgs> value)
    {
        // Adding the same handler twice makes it run twice; each RemoveChangeHandler call takes
        // one instance away.
        _tupleDeleted = (EventHandler<EventArgs>)Delegate.Combine(_tupleDeleted, value);
    }
    /// <summary>
    /// Removes a handler added with AddChangeHandler.
    /// </summary>
    public void RemoveChangeHandler(EventHandler<EventArgs> value)
    {
        _tupleDeleted = (EventHandler<EventArgs>)Delegate.Remove(_tupleDeleted, value);
    }

    /// <summary>
    /// Called when the tuple control is closed
    /// </summary>
    protected void RaiseChanged(EventArgs e)
    {
        // Copied to a local so the null check and the call see the same delegate.
        EventHandler<EventArgs> tupleDeleted = _tupleDeleted;
        if (tupleDeleted != null)
        {
            tupleDeleted(this, e);
        }
    }

    public TupleEditorControl GetParent()
    {
        return _parent;
    }

    public void SetParent(TupleEditorControl value)
    {
        _parent = value;
    }

    public TupleEditorControl GetChild()
    {
        return _child;
    }

    public void SetChild(TupleEditorControl value)
    {
        _child = value;
    }

    /// <summary>
    /// Gets whether the tuple control is editable.
    /// </summary>
    public bool GetIsEditable()
    {
        return _editable;
    }

    /// <summary>
    /// Sets whether the tuple control is editable.
    /// </summary>
    public void SetIsEditable(bool value)
    {
        _editable = value;
        if (_toolStrip != null)
        {
            // IsModified on the toolbar follows the editable flag, both here and in the
            // constructor.
            _toolStrip.IsModified = _editable;
        }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Dataview to display values for element and set values
    /// to model for submission
    /// </summary>
    private void FormPopulateFinancialGrid()
    {
        _dataGridView.MultiSelect = false;

        // columns for the elements without children and the child tuples, never the tuple itself
        var tupleChildren = new NodeWalker(_node);
        // Column order follows the walk order of NodeWalker, and GridPopulateRow relies on it:
        // item i of a row goes into column i.
        IEnumerable<Node> hc = EnumerableExtensions.WhereMatching<Node>(tupleChildren, new Func<Node, bool>(IsColumnNode));
        // Except removes the root node and also yields each remaining node only once, since it
        // returns a distinct set.
        EnumerableExtensions.PeekEach<Node>(hc.Except(new Node[] { _node }.ToList()), new Action<Node>(AddTupleColumn));
        
        _dataGridView.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
        _dataGridView.DefaultCellStyle.BackColor = Color.White;
        // Padding is a struct, so it is copied, widened and assigned back; a padding of 0 becomes
        // 4 on the left and right.
        var defaultS = _dataGridView.DefaultCellStyle.Padding;
        defaultS.Right += 4;
        defaultS.Left += 4;
        _dataGridView.DefaultCellStyle.Padding = defaultS;

        _dataGridView.DataError += new DataGridViewDataErrorEventHandler(ControlForm_DataError);

        var grid_row_index = 0;
        
        // Rows.Add(count) creates that many empty rows first; row i of the grid is then filled
        // from item i of the list, so the two orders match.
        var existingDataItems = _dataManager.GetTupleRows(Key);
        if (existingDataItems.Count > 0)
        {
            _dataGridView.Rows.Add(existingDataItems.Count);
            while (grid_row_index < existingDataItems.Count)
            {
                GridPopulateRow(existingDataItems[grid_row_index], grid_row_index);
                grid_row_index++;
            }
        }
    }
    private bool IsColumnNode(Node c)
    {
        // Because && binds tighter than ||, this reads as a leaf node, or a tuple node other than
        // the root; a nested tuple gets its own column.
        return !c.HasChildren || c.IsTuple && !(c == _node);
    }
    private void AddTupleColumn(Node node)
    {
        // The new column is set through the index Add returns, so two child nodes with the same
        // label each get their own column's Tag, ReadOnly and SortMode.
        int column = _dataGridView.Columns.Add(node.Label, node.Label);
        _dataGridView.Columns[column].Tag = node;
        // Abstract elements get a read-only column, so none of their cells can be edited.
        if (node.IsAbstract)
        {
            _dataGridView.Columns[column].ReadOnly = true;
        }
        // No sorting, so only the move actions reorder rows, and they also reorder the data
        // manager's rows.
        _dataGridView.Columns[column].SortMode = DataGridViewColumnSortMode.NotSortable;
    }
    private void InitializeDataGridView()
    {
        // show tooltip if column header is today or last year
        _dataGridView.ShowCellToolTips = true;

        // disable modification of the grid, since records can only be added or updated via dialog
        _dataGridView.AllowUserToAddRows = false;
        // Rows change only through the toolbar actions, which keep the data manager and the grid
        // in step.
        _dataGridView.AllowUserToDeleteRows = false;
        _dataGridView.AllowUserToOrderColumns = false;
        _dataGridView.AllowDrop = false;
        _dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        _dataGridView.MultiSelect = false;

        _dataGridView.Dock = DockStyle.Fill;
        _dataGridView.ScrollBars = ScrollBars.Both;
        // Together with CellEnter calling BeginEdit, a cell opens for editing as soon as it is
        // entered.
        _dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
        _dataGridView.AutoSize = true;

        // change color of data grid to be consistent with other controls
        _dataGridView.DefaultCellStyle.SelectionBackColor = ControlPaint.LightLight(_dataGridView.DefaultCellStyle.SelectionBackColor);
        _dataGridView.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;

        // Shows the row numbers in the row headers.
        _dataGridView.ShowRowNumbers(true);
    }
    private void InitializeEventHandlers()
    {
        // Wired after population, so these fire only for later user and toolbar actions.
        _dataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(ControlForm_CellFormatting);
        _dataGridView.CellBeginEdit += new DataGridViewCellCancelEventHandler(ControlForm_CellBeginEdit);
        _dataGridView.CellValueChanged += new DataGridViewCellEventHandler(ControlForm_CellValueChanged);
        _dataGridView.CellEnter += new DataGridViewCellEventHandler(ControlForm_CellEnter);
        _dataGridView.CellPainting += new DataGridViewCellPaintingEventHandler(FormHtmlEditor_CellPainting);
        _dataGridView.Scroll += new ScrollEventHandler(dataGridView_Scroll);
        _dataGridView.CellContentClick += new DataGridViewCellEventHandler(dataGridView_CellContentClick);
        _dataGridView.CellDoubleClick += new DataGridViewCellEventHandler(_dataGridView_CellDoubleClick);
        _dataGridView.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(_dataGridView_CellToolTipTextNeeded);
        _dataGridView.CellMouseEnter += new DataGridViewCellEventHandler(_dataGridView_CellMouseEnter);

        _dataGridView.RowsAdded += new DataGridViewRowsAddedEventHandler(_dataGridView_RowsAdded);
        _dataGridView.RowsRemoved += new DataGridViewRowsRemovedEventHandler(_dataGridView_RowsRemoved);
    }
    private void _dataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
    {
        // The current column is kept so the cursor stays in the same column after the removal.
        var curCellindex = 0;
        if (_dataGridView.CurrentCell != null)
        {
            curCellindex = _dataGridView.CurrentCell.ColumnIndex;
        }

        // Only for removed rows after the first: removing row 3 scrolls to, selects and makes
        // current row 2 in the same column; removing row 0 leaves selection to the grid.
        if (e.RowIndex >= 0 && e.RowIndex != 0)
        {
            _dataGridView.FirstDisplayedScrollingRowIndex = e.RowIndex - 1;
            _dataGridView.Rows[e.RowIndex - 1].Selected = true;
            _dataGridView.CurrentCell = _dataGridView[curCellindex, e.RowIndex - 1];
        }
    }
    private void _dataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
    {
        // Also fires when a moved row is reinserted, so a moved row stays selected and current at
        // its new place.
        var curCellindex = 0;
        if (_dataGridView.CurrentCell != null)
        {
            curCellindex = _dataGridView.CurrentCell.ColumnIndex;
        }
        
        // With 4 rows, adding one gives e.RowIndex 4, which is scrolled to, selected and made
        // current.
        _dataGridView.FirstDisplayedScrollingRowIndex = e.RowIndex;
        _dataGridView.Rows[e.RowIndex].Selected = true;
        _dataGridView.CurrentCell = _dataGridView[curCellindex, e.RowIndex];
    }
    private void InitializeControls() 
    {
        // Each toolbar action is routed to the matching handler below.
        _toolStrip.AddRowEvent(new EventHandler<EventArgs>(OnAddRowMenuItem_Click));
        _toolStrip.MoveUpRowEvent(new EventHandler<EventArgs>(OnMoveUpMenuItem_Click));
        _toolStrip.MoveDownRowEvent(new EventHandler<EventArgs>(OnMoveDownRowMenuItem_Click));
        _toolStrip.DeleteRowEvent(new EventHandler<EventArgs>(OnDeleteMenuItem_Click));
    }
    void OnMoveDownRowMenuItem_Click(object sender, EventArgs e)
    {
        if (_dataGridView.SelectedRows.Count > 0)
        {
            // MultiSelect is off, so the first selected row is the only one.
            var rowNumber = _dataGridView.SelectedRows[0].Index;
            // With 3 rows, selecting index 2 makes 2 + 1 == 3, so the last row stays put.
            if (rowNumber + 1 == _dataGridView.Rows.Count)  // Where the User cannot move rows down any further. (Yes, rowCount IS 1 based)
            {
                return;
            }
            var tupleRow = (TupleRow)_dataGridView.Rows[rowNumber].Tag;
            var row = _dataGridView.Rows[rowNumber];
            // The same row object is removed and reinserted one place lower, so its Tag and cells
            // move with it; this raises RowsRemoved and then RowsAdded, and the data manager is
            // moved afterward.
            _dataGridView.Rows.RemoveAt(rowNumber);
            _dataGridView.Rows.Insert((rowNumber + 1), row);
            _dataManager.MoveDownTupleRow(tupleRow, Key);
        }
    }
    private void OnMoveUpMenuItem_Click(object sender, EventArgs e)
    {
        if (_dataGridView.SelectedRows.Count > 0)
        {
            var rowNumber = _dataGridView.SelectedRows[0].Index;
            // The first row cannot move further up.
            if (rowNumber == 0)
            {
                return;
            }
            var tupleRow = (TupleRow)_dataGridView.Rows[rowNumber].Tag;
            var row = _dataGridView.Rows[rowNumber];
            // Mirrors the move down: the row is reinserted one place higher, then the data manager
            // swaps the same tuple row under Key.
            _dataGridView.Rows.RemoveAt(rowNumber);
            _dataGridView.Rows.Insert((rowNumber - 1), row);
            _dataManager.MoveUpTupleRow(tupleRow, Key);
        }
    }
    private void OnDeleteMenuItem_Click(object sender, EventArgs e)
    {
        if (_dataGridView.SelectedRows.Count > 0)
        {
            // The row comes from the current cell, not the selected row; with full-row single
            // selection they are normally the same row.
            var rowNumber = _dataGridView.CurrentCell.RowIndex;
            DeleteRow(rowNumber);
        }
    }
    /// <summary>
    /// Closes the tuple control when its form is closing.
    /// </summary>
    void TabPage_FormClosing(object sender, FormClosingEventArgs e)
    {
        ClosedTab();
    }
    void OnEditingCompletedForm_TabPage(object sender, EventArgs e)
    {
        // The tab is closed and removed only while Tab is set; the change handlers are raised in
        // either case.
        if (Tab != null)
        {
            ClosedTab();
            _tabControl.TabPages.Remove(Tab);
        }
        RaiseChanged(e);
    }

    private void ClosedTab()
    {
        // Validate(false) commits a pending cell edit first, so its value reaches the data manager
        // before the view and the data manager are told the control is closing.
        this.Validate(false);
        _view.ClosingTupleControl(Key);
        _dataManager.ClosingTupleControl(Key);
        // The rows' data items stop updating this closed control.
        foreach (var adi in _dataGridView.Rows.Cast<DataGridViewRow>().Select(r => r.Tag).OfType<TupleRow>().SelectMany(r => r.AtomicDataItems))
        {
            adi.ValueChanged -= OnAtomicDataItemValueChanged;
        }
    }

    /// <summary>
    /// Initialize the windows form component.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // TupleControl
        // 
        this.Name = "TupleControl";
        this.ResumeLayout(false);
    }
    private void GridPopulateRow(TupleRow row, int grid_row_index)
    {
        // The row's Tag holds the TupleRow, which the move, delete and formatting handlers read
        // back.
        _dataGridView.Rows[grid_row_index].Tag = row;

        int atomicDataItemIndex = 0;
        DataGridViewCell cellTemp;
        foreach (var adi in row.AtomicDataItems)
        {
            // Each cell type is chosen by CellFactory from the column's node; item i is placed in
            // column i.
            cellTemp = CellFactory.CreateCell(_dataGridView.Columns[atomicDataItemIndex].Tag as Node, _workspace.GetReportService(), _workspace.DataManager);
            cellTemp.Tag = adi;
            // The cell shows the item's core value, and the item is kept in Tag so edits and value
            // changes can find it.
            cellTemp.Value = adi.Value.GetCoreValue();
            _dataGridView[atomicDataItemIndex, grid_row_index] = cellTemp;
            // Link cells are read-only; clicking them opens the nested tuple through
            // dataGridView_CellContentClick.
            if (cellTemp is DataGridViewLinkCell)
                cellTemp.ReadOnly = true;
            // Paired with the removals in DeleteRow and ClosedTab, so a deleted row or closed
            // control stops receiving item changes.
            adi.ValueChanged += OnAtomicDataItemValueChanged;
            atomicDataItemIndex++;
        }
    }
    private void OnAddRowMenuItem_Click(object sender, EventArgs e)
    {
        // The data manager creates the row under the parent tuple row and Key; Rows.Add(1) raises
        // RowsAdded, selecting the new row before its cells are filled at the last index.
        var row = _dataManager.AddNewTupleRow(_tupleRow, Key);
        _dataGridView.Rows.Add(1);
        GridPopulateRow(row, _dataGridView.Rows.Count - 1);
    }
    private void DeleteRow(int rowNumber)
    {
        // Handlers are removed first, then the tuple row and its child tuples leave the data
        // manager, and last the grid row, whose removal selects the row above.
        var tupleRow = (TupleRow)_dataGridView.Rows[rowNumber].Tag;
        // deregister from event, just in case item is deleted by some other means. infinite events
        foreach (var adi in tupleRow.AtomicDataItems)
        {
            adi.ValueChanged -= OnAtomicDataItemValueChanged;
        }

        _dataManager.RemoveTupleIncludingChildTuples(tupleRow, Key);
        _dataGridView.Rows.RemoveAt(rowNumber);
    }

    void OnAtomicDataItemValueChanged(object sender, EventArgs e)
    {
        var adi = sender as AtomicDataItem;
        if (adi == null)
        {
            return;
        }

        // the value out of the above datamanager event might have been sanitized, fix the grid cell
        var rowsCount = _dataGridView.Rows.Count;
        var columnsCount = _dataGridView.Columns.Count;
        for (int row_index = 0; row_index < rowsCount; row_index++)
        {
            for (int col_index = 0; col_index < columnsCount; col_index++)
            {
                DataGridViewCell cell = _dataGridView[col_index, row_index];
                if (cell.Tag != null)
                {
                    AtomicDataItem cellAdi = cell.Tag as AtomicDataItem;
                    if (cellAdi != null && cellAdi.UID == adi.UID)
                    {
                        cell.Value = adi.Value.GetCoreValue();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the cell style for text blocks and monetary values.
    /// </summary>
    void ControlForm_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        // Cells without a TupleRow on their row, a node on their column or an item in their Tag
        // keep the grid's default style.
        var row = _dataGridView.Rows[e.RowIndex].Tag as TupleRow;
        Node n = _dataGridView.Columns[e.ColumnIndex].Tag as Node;
        DataGridViewCell cell = _dataGridView[e.ColumnIndex, e.RowIndex];
        AtomicDataItem adi = cell.Tag as AtomicDataItem;
        if (adi == null || row == null || n == null)
        {
            return;
        }

        if (adi.itemType == CodeTables.McaValueTypeCode.TextBlock)
        {
            // overwrite the cellstyle handed to us, since important 
            // characers can disappear in text blocks, for example '<'
            e.CellStyle = CellFactory.BuildHeaderStyle(3, row.LastYear, false, e.CellStyle);
        }

        // Monetary values are cast to decimal; whether the value is below zero is passed to the
        // style builder.
        if (cell.Value != null && adi.itemType == CodeTables.McaValueTypeCode.Monetary)
        {
            e.CellStyle = CellFactory.BuildElementStyle(n, 3, row.LastYear, false, cell.IsInEditMode, ((decimal)cell.Value < 0), false, e.CellStyle);
        }
    }
    /// <summary>
    /// Sets the cell format.
    /// </summary>
    void ControlForm_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
        DataGridViewCell cell = _dataGridView[e.ColumnIndex, e.RowIndex];
        // Only summation cells with a value are restyled when editing starts, using the row's
        // LastYear and the cell's read-only and edit state.
        if (cell is SummationCell)
        {
            var htmlCell = cell as SummationCell;
            var row = cell.OwningRow.Tag as TupleRow;
            var node = cell.OwningColumn.Tag as Node;

            if (htmlCell != null && htmlCell.Value != null)
            {
                htmlCell.Style = CellFactory.BuildElementStyle(node, 3, row.LastYear, htmlCell.ReadOnly, _dataGridView[e.ColumnIndex, e.RowIndex].IsInEditMode, ((decimal)htmlCell.Value < 0), false, htmlCell.InheritedStyle);
            }
        }
    }
    /// <summary>
    /// Refresh when grid scrolls
    /// </summary>
    void dataGridView_Scroll(object sender, ScrollEventArgs e)
    {
        // The whole grid is repainted on every scroll.
        _dataGridView.Refresh();
    }
    void FormHtmlEditor_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
    }
    void ControlForm_CellEnter(object sender, DataGridViewCellEventArgs e)
    {
        // force into edit mode, just like excel
        _dataGridView.BeginEdit(true);
    }
    /// <summary>
    /// Respond to cell value change
    /// </summary>
    void ControlForm_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        // disregard events on row add, column add
        AtomicDataItem adi = _dataGridView[e.ColumnIndex, e.RowIndex].Tag as AtomicDataItem;
        if (adi == null)
        {
            return;
        }
        
        // The column's node is passed with the item and the new value to the data manager.
        Node n = _dataGridView.Columns[e.ColumnIndex].Tag as Node;
        if (n == null)
        {
            return;
        }
        var value = _dataGridView[e.ColumnIndex, e.RowIndex].Value;
        _dataManager.SetDataValueToTupleElement(adi, n, value);
    }
    /// <summary>
    /// Handle Exceptions
    /// </summary>
    private void ControlForm_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
    }
    /// <summary>
    /// Brings up dialog on cell click, dispatching as necessary
    /// </summary>
    void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
        // Clicks on row or column headers give negative indices and are ignored.
        if (e.ColumnIndex < 0 || e.RowIndex < 0)
            return;
        Node n = _dataGridView.Columns[e.ColumnIndex].Tag as Node;
        // Only cells whose Tag is a TupleIndicatorDataItem open a nested tuple, through the view,
        // with this control's editable flag.
        TupleIndicatorDataItem cell = _dataGridView[e.ColumnIndex, e.RowIndex].Tag as TupleIndicatorDataItem;
        if (cell == null)
        {
            return;
        }
        _view.EditTuple(cell, n, _editable);
    }

    void _dataGridView_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
    {
        // The tooltip is the business rules the report service gives for the column element's
        // name, or empty when the column has no named node.
        DataGridViewColumn columnHeader = _dataGridView[e.ColumnIndex, e.RowIndex].OwningColumn;
        Node n = columnHeader.Tag as Node;
        if (n == null || String.IsNullOrEmpty(n.Name))
        {
            e.ToolTipText = String.Empty;
            return;
        }

        e.ToolTipText = _workspace.GetReportService().GetSpecificBusinessRulesForElement(n.Name);
    }

    void _dataGridView_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
    {
        // Header cells give negative indices and get no tooltip.
        if ((e.ColumnIndex < 0) || (e.RowIndex < 0))
        {
            return;
        }

        var tooltip = String.Empty;
        DataGridViewColumn columnHeader = _dataGridView.Columns[e.ColumnIndex];
        
        Node n = columnHeader.Tag as Node;
        if (n == null || String.IsNullOrEmpty(n.Name))
        {
            tooltip = String.Empty;
        }
        else
        {
            // The tooltip has three lines: the element label, its name, then its business rules
            // from the report service.
            tooltip = n.Label + "\n" + n.Name + "\n" + _workspace.GetReportService().GetSpecificBusinessRulesForElement(n.Name);
        }
        
        _dataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = tooltip;
    }

    void _dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
        try
        {
            var cell = _dataGridView[e.ColumnIndex, e.RowIndex];
        }
        catch (Exception ex)
        {
            var y = ex.Message;
        }
    }
    #endregion Methods
}
