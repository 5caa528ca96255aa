using System;
using System.Windows.Forms;
using Jalvono.MAX.AXE.XBRLParser;
using RallaTec.Core.Data;

/// <summary>
/// A grid under its toolbar. For a statement the toolbar names the statement; for a tuple it adds,
/// moves and deletes rows and ends the editing.
/// </summary>
public class EditorToolbarControl : UserControl
{
    private readonly ToolStrip toolStrip = new ToolStrip();
    private readonly ToolStripLabel nameLabel = new ToolStripLabel();
    private readonly ToolStripButton addRow = new ToolStripButton("Add row");
    private readonly ToolStripButton moveUp = new ToolStripButton("Move up");
    private readonly ToolStripButton moveDown = new ToolStripButton("Move down");
    private readonly ToolStripButton deleteRow = new ToolStripButton("Delete row");
    private readonly ToolStripButton done = new ToolStripButton("Done");
    private IndicatedDataGridView grid;
    private DataManager dataManager;

    public EditorToolbarControl(ConceptInfo kind)
    {
        toolStrip.Dock = DockStyle.Top;
        toolStrip.Items.Add(nameLabel);
        if (kind == ConceptInfo.Tuple)
        {
            toolStrip.Items.AddRange(new ToolStripItem[] { new ToolStripSeparator(), addRow, moveUp, moveDown, deleteRow, new ToolStripSeparator(), done });
        }
        Controls.Add(toolStrip);
    }

    public ElrWorkspace ActiveReport { get; set; }

    /// <summary>Whether the rows may be changed: the row buttons follow it.</summary>
    public bool IsModified
    {
        set
        {
            addRow.Enabled = moveUp.Enabled = moveDown.Enabled = deleteRow.Enabled = value;
        }
    }

    public void SetRoleName(string name)
    {
        nameLabel.Text = name;
    }

    public void SetChildElementName(string name)
    {
        nameLabel.Text = name;
    }

    public void SetDataManager(DataManager manager)
    {
        dataManager = manager;
    }

    /// <summary>Shows the grid below the toolbar, in place of the one shown before.</summary>
    public void SetGrid(IndicatedDataGridView view)
    {
        if (grid != null)
        {
            Controls.Remove(grid);
        }
        grid = view;
        if (grid != null)
        {
            grid.Dock = DockStyle.Fill;
            Controls.Add(grid);
            grid.BringToFront();
        }
    }

    /// <summary>Runs a row handler once the grid's current cell is sound (see RepairCurrentCell).</summary>
    private EventHandler Wrap(EventHandler<EventArgs> handler)
    {
        return (s, e) =>
        {
            if (grid != null)
            {
                grid.RepairCurrentCell();
            }
            handler(s, e);
        };
    }

    public void EditingCompleted(EventHandler<EventArgs> handler)
    {
        done.Click += Wrap((s, e) =>
        {
            // Mono fails when the selected last tab is removed, so the first tab is selected first.
            Control tabs = Parent;
            while (tabs != null && !(tabs is TabControl))
            {
                tabs = tabs.Parent;
            }
            if (tabs != null)
            {
                ((TabControl)tabs).SelectedIndex = 0;
            }
            handler(s, e);
        });
    }

    public void AddRowEvent(EventHandler<EventArgs> handler)
    {
        addRow.Click += Wrap(handler);
    }

    public void MoveUpRowEvent(EventHandler<EventArgs> handler)
    {
        moveUp.Click += Wrap(handler);
    }

    public void MoveDownRowEvent(EventHandler<EventArgs> handler)
    {
        moveDown.Click += Wrap(handler);
    }

    public void DeleteRowEvent(EventHandler<EventArgs> handler)
    {
        deleteRow.Click += Wrap(handler);
    }
}
