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

/// <summary>
/// A drop-down cell: the template for yes/no and token values. Where its choices have a value and
/// a label, the chosen label is stored as its value, a value is shown as its label, and the
/// drop-down opens on the cell's choice, which Mono's cell does not do itself.
/// </summary>
public class ComboCell : DataGridViewComboBoxCell
{
    public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
    {
        base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        var comboBox = (ComboBox)DataGridView.EditingControl;
        comboBox.SelectedIndex = comboBox.FindStringExact(initialFormattedValue as string);
    }

    public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
        System.ComponentModel.TypeConverter formattedValueTypeConverter, System.ComponentModel.TypeConverter valueTypeConverter)
    {
        object choice = FindChoice(DisplayMember, formattedValue);
        return choice != null ? Member(choice, ValueMember) : base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
    }

    protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
        System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
    {
        object choice = FindChoice(ValueMember, value);
        return choice != null ? Member(choice, DisplayMember) : base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
    }

    private object FindChoice(string member, object value)
    {
        var choices = DataSource as System.Collections.IList;
        if (choices == null || string.IsNullOrEmpty(DisplayMember) || string.IsNullOrEmpty(ValueMember))
        {
            return null;
        }
        return choices.Cast<object>().FirstOrDefault(c => Equals(Member(c, member), value));
    }

    private static object Member(object choice, string member)
    {
        return System.ComponentModel.TypeDescriptor.GetProperties(choice)[member].GetValue(choice);
    }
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
        int rows = grid.Workspace.DataManager.GetNumTupleRows(value as string ?? string.Empty);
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
