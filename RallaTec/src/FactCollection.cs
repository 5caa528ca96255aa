using System;
using System.Collections.Generic;
using System.Linq;
using Jalvono.MAX.AXE.XBRLParser;
using RallaTec.Core.Data;

/// <summary>
/// One row of a statement grid: a presentation node with its facts for this year and last year.
/// The row follows its facts: a changed value is shown in the grid at once.
/// </summary>
public class FactCollection
{
    private readonly ReportView view;
    private readonly Node node;

    public FactCollection(ReportView view, Node node)
    {
        this.view = view;
        this.node = node;
        DataManager dm = view.GetReport().DataManager;
        CurrentItem = dm.GetDataItemForPresentationNode(node, false);
        PriorItem = dm.GetDataItemForPresentationNode(node, true);
        Order = node.ElementIsNull ? 0 : view.GetReport().GetReportService().CountApplicableVariants(node, dm);
        Facts = new List<DataItem>(new[] { CurrentItem, PriorItem }.Where(i => i != null));
        Facts.ForEach(i => i.ValueChanged += ItemValueChanged);
    }

    /// <summary>The row's facts, this year's first.</summary>
    public List<DataItem> Facts { get; private set; }
    public AtomicDataItem CurrentItem { get; private set; }
    public AtomicDataItem PriorItem { get; private set; }
    /// <summary>How many of the year columns the row fills: 2 when it has a prior value.</summary>
    public int Order { get; private set; }

    public Node GetNode()
    {
        return node;
    }

    public AtomicDataItem GetValueItem()
    {
        return CurrentItem ?? PriorItem;
    }

    public bool IsCalculated()
    {
        return view.GetReport().DataManager.IsElementCalculationTarget(node.Name);
    }

    public bool IsMandatory()
    {
        return view.GetReport().GetReportService().IsElementMandatoryBasic(node.Name);
    }

    public void Release()
    {
        Facts.ForEach(i => i.ValueChanged -= ItemValueChanged);
    }

    private void ItemValueChanged(object sender, EventArgs e)
    {
        view.RefreshFact(this, (AtomicDataItem)sender);
    }
}
