using System;
using System.Linq;
using System.Windows.Forms;
using Jalvono.MAX.AXE.XBRLParser;
using RallaTec;
using RallaTec.Core.Data;

/// <summary>A plain text cell: the template for decimal, percent and string values.</summary>
public class BaseCalendarCell : DataGridViewTextBoxCell
{
}

/// <summary>A drop-down cell: the template for yes/no and token values.</summary>
public class ComboCell : DataGridViewComboBoxCell
{
}

/// <summary>A tuple's cell: a link that opens the tuple's rows and shows how many there are.</summary>
public class LinkCell : DataGridViewLinkCell
{
    protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
        System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
    {
        IndicatedDataGridView grid = DataGridView as IndicatedDataGridView;
        if (grid == null)
        {
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }
        int rows = grid.Workspace.run.GetNumTupleRows(value as string ?? string.Empty);
        return rows + (rows == 1 ? " row" : " rows");
    }
}

/// <summary>
/// A monetary value; read-only when the element is a total that is calculated.
/// </summary>
public class SummationCell : DataGridViewTextBoxCell
{
    public SummationCell()
    {
        ValueType = typeof(decimal?);
        Style.DataSourceNullValue = null;
        Style.Format = "#,0.00";
        Style.Alignment = DataGridViewContentAlignment.MiddleRight;
    }

    public void Initialize(Node node, ApexTaxonomy taxonomy, DataManager dm)
    {
        ReadOnly = !dm.IsElementEditable(node.Name);
    }
}

/// <summary>A drop-down of the taxonomy's country names.</summary>
public class CountryNameCell : ComboCell
{
    public CountryNameCell(ApexTaxonomy taxonomy)
    {
        DataSource = new[] { string.Empty }.Concat(taxonomy.GetCountryNames().OrderBy(c => c)).ToList();
        DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
        ValueType = typeof(string);
        Style.DataSourceNullValue = string.Empty;
    }
}

/// <summary>One choice of a drop-down, bound through its Item.</summary>
public class OptionValue<T>
{
    public OptionValue(T item)
    {
        Item = item;
    }

    public T Item { get; private set; }
}
