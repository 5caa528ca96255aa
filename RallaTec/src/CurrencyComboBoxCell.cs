/*
 * Builds a grid combo-box cell that lists the taxonomy's currencies as code plus name, with a
 * blank first entry. Clone carries the binding settings over to each copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public sealed class CurrencyComboBoxCell : ComboCell
{
    public CurrencyComboBoxCell(RallaTec.ApexTaxonomy taxonomy)
        : base()
    {
        Dictionary<string, string> currencyCodesAndNames = 
            taxonomy.GetCurrencyCodesAndNames();

        // Each pair becomes a code and a label joined with " - ", so key USD with value US Dollar
        // shows as "USD - US Dollar".
        var dateComboBoxDataSource = 
            (from c in currencyCodesAndNames
             select new { CurrencyCode = c.Key,
                          CurrencyName = c.Key + " - " + c.Value }).ToList();

        //Add a blank selection at the start of the list.
        dateComboBoxDataSource.Insert(0, new { CurrencyCode = string.Empty, CurrencyName = string.Empty });

        this.DataSource = new BindingSource(dateComboBoxDataSource, null);

        // These strings name the anonymous type's properties, so renaming those properties breaks
        // the binding.
        this.DisplayMember = "CurrencyName";
        this.ValueMember = "CurrencyCode";
        this.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
        // A null cell value is written back as an empty string, matching the blank entry's code.
        this.Style.DataSourceNullValue = string.Empty;
        this.ValueType = typeof(string);
    }

    public override object Clone()
    {
        DataGridViewComboBoxCell comboBoxCell =
            (DataGridViewComboBoxCell)base.Clone();
        comboBoxCell.DisplayStyle = this.DisplayStyle;
        // The copy shares this cell's BindingSource rather than rebuilding the list from the
        // taxonomy.
        comboBoxCell.DataSource = this.DataSource;
        comboBoxCell.DisplayMember = this.DisplayMember;
        comboBoxCell.ValueMember = this.ValueMember;
        comboBoxCell.ValueType = this.ValueType;

        return comboBoxCell;
    }
}
