/*
 * Builds and caches the styles, icons and editing cells for grid rows that show taxonomy facts.
 * The three style builders turn their inputs into a string key and keep one DataGridViewCellStyle
 * per key in the shared CellStyleCache. Equal inputs return the same instance, and FindStyle can
 * look it up later by key. CreateCell picks a cell for an element: country and currency fields get
 * their own cell types. Every other value type clones a template that GetCellTemplate builds once
 * per type code into CellTemplates. GetIcon maps the first fact of a row to an item-type name and
 * an icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;

using RallaTec.Core.Data;
using Jalvono.MAX.AXE.XBRLParser;
using RallaTec;

public static class CellFactory
{
    /// <summary>
    /// Keyed by the strings the style builders compose. Callers share the cached instance, so
    /// editing a returned style changes it for every cell that got the same key.
    /// </summary>
    public static Dictionary<String, DataGridViewCellStyle> CellStyleCache = new Dictionary<string, DataGridViewCellStyle>();
    /// <summary>
    /// Near-black foreground colours that BuildElementStyle gives to elements by balance type; the
    /// debit colour leans to blue and the credit colour to red.
    /// </summary>
    public static Color DebitColor = Color.FromArgb(10, 10, 20);
    public static Color CreditColor = Color.FromArgb(20, 10, 10);
    /// <summary>
    /// Display and value pair bound to the Boolean combo box; a null Value stands for no answer.
    /// </summary>
    public class BoolComboItem
    {
        public BoolComboItem(String name, bool? value)
        {
            Name = name;
            Value = value;
        }
        public String Name { get; set; }
        public bool? Value { get; set; }
    }
    /// <summary>
    /// One template cell per value type, filled lazily by GetCellTemplate; CreateCell clones from
    /// it rather than placing the template itself in a grid.
    /// </summary>
    public static Dictionary<CodeTables.McaValueTypeCode, DataGridViewCell> CellTemplates = new Dictionary<CodeTables.McaValueTypeCode, DataGridViewCell>();

    /// <summary>
    /// Style for label and hierarchy cells; on a cache hit the earlier instance is returned and the
    /// fresh copy made below is not used.
    /// </summary>
    public static DataGridViewCellStyle BuildStyle(int dataGridViewRowHieLevel, bool labelCell, bool requiredNode, bool childRequiredNode, bool ypAxisNode, bool expandNode, bool requiredCellThatHasData
                                        , DataGridViewCellStyle defaultStyle)
    {
        DataGridViewCellStyle ret = new DataGridViewCellStyle(defaultStyle);
        ret.BackColor = Color.White;

        // defaultStyle is not part of the key, so the first caller's default decides the cached
        // result for all later callers with the same flags.
        String styleKey = "CellStyle" + dataGridViewRowHieLevel.ToString() + StringDecoder.ResolveString(-135896262) + labelCell.ToString() + requiredNode.ToString() + childRequiredNode.ToString() + ypAxisNode.ToString() + expandNode.ToString()
                          + requiredCellThatHasData.ToString();
        if (CellStyleCache.ContainsKey(styleKey))
        {
            return CellStyleCache[styleKey];
        }
        
        Padding padding = ret.Padding;
        // Indent per hierarchy level: levels 0 and 1 keep the default padding, and level 3 adds (3
        // - 1) * 16 = 32 pixels on the left.
        if (dataGridViewRowHieLevel >= 2)
        {
            padding.Left += (dataGridViewRowHieLevel - 1) * 16;
            ret.Padding = padding;
        }

        ret.WrapMode = DataGridViewTriState.True;
        // Labels and expandable nodes are bold; everything else is explicitly reset to regular
        // even if defaultStyle was bold.
        if (labelCell || expandNode)
        {
            ret.Font = new Font(ret.Font, FontStyle.Bold);
        }
        else
        {
            ret.Font = new Font(ret.Font, FontStyle.Regular);
        }

        // Top-level rows get white text.
        if (dataGridViewRowHieLevel == 0)
        {
            ret.ForeColor = Color.White;
        }

        // The label background starts from a lightened blue, or dark green for required nodes, and
        // is lightened once more per level, so deeper rows are paler.
        if (labelCell)
        {
            Color color = Color.FromArgb(64, 128, 192);
            color = ControlPaint.Light(color);
            if (requiredNode)
            {
                color = Color.DarkGreen;
            }

            // i-- > 0 tests and then decrements, so the body runs exactly dataGridViewRowHieLevel
            // times; level 2 lightens twice and level 0 not at all.
            for (int i = dataGridViewRowHieLevel; i-- > 0; )
            {
                color = ControlPaint.Light(color);
            }
            ret.BackColor = color;
        }

        CellStyleCache.Add(styleKey, ret);
        return CellStyleCache[styleKey];
    }

    /// <summary>
    /// Style for value cells of an element; the key also holds the node's period and balance types,
    /// so elements of different kinds don't share a style.
    /// </summary>
    public static DataGridViewCellStyle BuildElementStyle(Node elt, int dataGridViewRowHieLevel, bool lastYear, bool readOnly, bool editMode, bool negative, bool summation, DataGridViewCellStyle defaultStyle)
    {
        DataGridViewCellStyle ret = new DataGridViewCellStyle(defaultStyle);
        ret.BackColor = Color.White;

        String styleKey = "CellStyle" + dataGridViewRowHieLevel.ToString() + StringDecoder.ResolveString(-135896266) + lastYear.ToString() + readOnly.ToString() + editMode.ToString()
                                        + negative.ToString() + summation.ToString() + elt.PeriodType + elt.BalanceType;
        if (CellStyleCache.ContainsKey(styleKey))
        {
            return CellStyleCache[styleKey];
        }
        if (elt.MyElement.PerType != Element.PeriodType.duration)
        {
            ret.ForeColor = ControlPaint.Light(ret.ForeColor);
        }

        // Values are right aligned so digits line up.
        ret.Alignment = DataGridViewContentAlignment.MiddleRight;

        // The font is always Tahoma at the default style's size, bold only for summation rows.
        if (summation)
        {
            ret.Font = new Font("Tahoma", defaultStyle.Font.Size, FontStyle.Bold);
        }
        else
        {
            ret.Font = new Font("Tahoma", defaultStyle.Font.Size);
        }
        {
            // Credit elements get CreditColor and any other balance type gets DebitColor.
            if (elt.MyElement.BalType == Element.BalanceType.credit)
            {
                ret.ForeColor = CreditColor;
            }
            else
            {
                ret.ForeColor = DebitColor;
            }
        }
        // Outside edit mode, currency formatting with the symbol removed shows negatives in
        // parentheses. For example, -1234.5 shows as (1,234.50), while a cell in edit mode
        // shows -1,234.50.
        if (!editMode)
        {
            // A new NumberFormatInfo is built whenever the style isn't cached; the true argument
            // lets user overrides of the culture apply.
            var provider = new CultureInfo("En-Us", true).NumberFormat;
            provider.CurrencyNegativePattern = 0; //(-$ becomes ($
            provider.CurrencyPositivePattern = 0; // $-  becomes $
            provider.CurrencySymbol = String.Empty;
            ret.FormatProvider = provider;
            ret.Format = "c2";
        }
        else
        {
            // Edit mode uses a plain pattern with a leading minus and no parentheses, so the user
            // edits a number that parses back directly.
            ret.Format = "#,0.00";
        }

        CellStyleCache.Add(styleKey, ret);
        return CellStyleCache[styleKey];
    }

    /// <summary>
    /// Header style keyed by row number and flags; it is an unchanged copy of defaultStyle, cached
    /// so later calls with the same inputs share it.
    /// </summary>
    public static DataGridViewCellStyle BuildHeaderStyle(int rowNo, bool selected, bool colReqFlag, DataGridViewCellStyle defaultStyle)
    {
        DataGridViewCellStyle ret = new DataGridViewCellStyle(defaultStyle);

        String styleKey = "CellStyle" + rowNo.ToString() + StringDecoder.ResolveString(-135896252) + selected.ToString() + colReqFlag.ToString();
        if (CellStyleCache.ContainsKey(styleKey))
        {
            return CellStyleCache[styleKey];
        }
        CellStyleCache.Add(styleKey, ret);
        return CellStyleCache[styleKey];
    }

    /// <summary>
    /// Returns null when no builder has stored the key yet.
    /// </summary>
    public static DataGridViewCellStyle FindStyle(String styleKey)
    {
        if (CellStyleCache.ContainsKey(styleKey))
        {
            return CellStyleCache[styleKey];
        }
        return null;
    }

    /// <summary>
    /// Only the first fact of the row decides the type; an empty row, or a first fact that isn't an
    /// AtomicDataItem, gives null with itemType left empty.
    /// </summary>
    public static Icon GetIcon(FactCollection row, out String itemType, Graphics graphics)
    {
        itemType = string.Empty;
        if (row.Facts.Count == 0)
        {
            return null;
        }
        AtomicDataItem adi = row.Facts.First() as AtomicDataItem;
        if (adi == null)
        {
            return null;
        }

        var itemTypeCode = adi.itemType;
        switch (itemTypeCode)
        {
            // Boolean facts share the token name.
            case CodeTables.McaValueTypeCode.Boolean:
            case CodeTables.McaValueTypeCode.Token:
                itemType = "token";
                break;
            case CodeTables.McaValueTypeCode.Date:
                itemType = "date";
                break;
            case CodeTables.McaValueTypeCode.Decimal:
            case CodeTables.McaValueTypeCode.Pure:
                itemType = "decimal";
                break;
            case CodeTables.McaValueTypeCode.Shares:
                itemType = "shares";
                break;
            case CodeTables.McaValueTypeCode.PerShare:
                itemType = "perShare";
                break;
            case CodeTables.McaValueTypeCode.Percent:
                itemType = "percent";
                break;
            // Monetary names follow the node's balance type; any other balance leaves itemType
            // empty but still reaches the icon lookup below.
            case CodeTables.McaValueTypeCode.Monetary:
                if (row.GetNode().BalanceType == "debit")
                {
                    itemType = "debit";
                }
                else if (row.GetNode().BalanceType == "credit")
                {
                    itemType = "credit";
                }
                break;
            case CodeTables.McaValueTypeCode.TextBlock:
                itemType = "textBlock";
                break;
            case CodeTables.McaValueTypeCode.String:
                itemType = "string";
                break;
            case CodeTables.McaValueTypeCode.Tuple:
                itemType = "tuple";
                break;
            // Unlisted type codes return null with itemType still empty.
            default:
                return null;
        }


        // Only monetary facts pass a balance type to the icon lookup; whether the row is
        // calculated is passed for every type.
        String balType = String.Empty;
        if (itemTypeCode == CodeTables.McaValueTypeCode.Monetary)
        {
            balType = row.GetNode().BalanceType;
        }
        return IconConverter.ForItemType(itemTypeCode, balType, row.IsCalculated());
    }

    /// <summary>
    /// Returns null for a node without an element. The country and currency checks run before the
    /// template lookup, so those fields never use a per-type template.
    /// </summary>
    public static DataGridViewCell CreateCell(Node elt, ApexTaxonomy taxonomy, DataManager dm)
    {
        if (elt.ElementIsNull)
        {
            return null;
        }

        var typeCode = CodeTables.GetMcaValueTypeCode(elt.MyElement);
        // special processing needed if data item is a country name field
        if (taxonomy.IsCountryNameField(elt))
        {
            return new CountryNameCell(taxonomy);
        }
        // special processing needed if data item is a currency field
        if (taxonomy.IsCurrencyField(elt))
        {
            return new CurrencyComboBoxCell(taxonomy);
        }
        // Cloning gives each grid cell its own object; GetCellTemplate throws
        // InvalidOperationException for a type code it doesn't handle.
        DataGridViewCell retCell = (DataGridViewCell)GetCellTemplate(typeCode).Clone();

        retCell.Value = CellTemplates[typeCode].Value;
        if (typeCode == CodeTables.McaValueTypeCode.Token)
        {
            // Token options come from the element's enumeration with an empty option first so a
            // value can be cleared; for options a and b the list is empty, a, b.
            DataGridViewComboBoxCell dgcb = retCell as DataGridViewComboBoxCell;
            var options = elt.EnumData.Cast<String>().ToList();
            List<OptionValue<String>> items = options.Select(x => new OptionValue<String>(x)).ToList();
            items.Insert(0, new OptionValue<string>(String.Empty));
            dgcb.DataSource = new BindingSource(items, null);
            dgcb.DisplayMember = "Item";
            dgcb.ValueMember = "Item";
            dgcb.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            dgcb.ValueType = typeof(String);
        }
        else if (typeCode == CodeTables.McaValueTypeCode.Monetary)
        {
            SummationCell monetaryCell = retCell as SummationCell;
            // Monetary cells are initialized with the element, taxonomy and data manager only when
            // a taxonomy is given.
            if (taxonomy != null)
            {
                monetaryCell.Initialize(elt, taxonomy, dm);
            }
            
        }
        return retCell;
    }

    /// <summary>
    /// Builds the template on the first request for a type code and returns the stored one on every
    /// later request.
    /// </summary>
    public static DataGridViewCell GetCellTemplate(CodeTables.McaValueTypeCode typeCode)
    {
        if (CellTemplates.ContainsKey(typeCode))
        {
            return CellTemplates[typeCode];
        }
        switch (typeCode)
        {
            // Boolean cells show Name and store the nullable bool Value, so the None entry writes
            // null back to the data source.
            case CodeTables.McaValueTypeCode.Boolean:
                ComboCell comboCell = new ComboCell();
                var boolItems = CreateBoolItems();
                comboCell.DataSource = new BindingSource(boolItems, null);
                comboCell.DisplayMember = "Name";
                comboCell.ValueMember = "Value";
                comboCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                comboCell.ValueType = typeof(bool?);
                comboCell.Style.DataSourceNullValue = null;
                comboCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                CellTemplates.Add(typeCode, comboCell);
                break;
            case CodeTables.McaValueTypeCode.Date:
                CalendarDataGridViewCell datetimeCell = new CalendarDataGridViewCell();
                datetimeCell.ValueType = typeof(DateTime?);
                datetimeCell.Style.DataSourceNullValue = null;
                datetimeCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                CellTemplates.Add(typeCode, datetimeCell);
                break;
            // The numeric types share one cell kind showing up to four decimals; for example,
            // 1234.5 shows as 1,234.5.
            case CodeTables.McaValueTypeCode.Decimal:
            case CodeTables.McaValueTypeCode.PerShare:
            case CodeTables.McaValueTypeCode.Pure:
            case CodeTables.McaValueTypeCode.Shares:
                BaseCalendarCell decimalCell = new BaseCalendarCell();
                decimalCell.ValueType = typeof(decimal?);
                decimalCell.Style.DataSourceNullValue = null;
                decimalCell.Style.Format = "#,0.####";
                CellTemplates.Add(typeCode, decimalCell);
                break;
            case CodeTables.McaValueTypeCode.Monetary:
                SummationCell monetaryCell = new SummationCell();
                CellTemplates.Add(typeCode, monetaryCell);
                break;
            case CodeTables.McaValueTypeCode.Percent:
                BaseCalendarCell percentCell = new BaseCalendarCell();
                percentCell.ValueType = typeof(decimal?);
                percentCell.Style.DataSourceNullValue = null;
                percentCell.Style.Format = "#,0.##.#  %";
                CellTemplates.Add(typeCode, percentCell);
                break;
            case CodeTables.McaValueTypeCode.TextBlock:
                AtomicValueCell textboxCell = new AtomicValueCell();
                CellTemplates.Add(typeCode, textboxCell);
                break;
            // Strings map a missing value to an empty string rather than null.
            case CodeTables.McaValueTypeCode.String:
                BaseCalendarCell stringCell = new BaseCalendarCell();
                stringCell.ValueType = typeof(String);
                stringCell.Style.DataSourceNullValue = String.Empty;
                CellTemplates.Add(typeCode, stringCell);
                break;
            case CodeTables.McaValueTypeCode.Tuple:
                // Tuples show as a link centred in the cell that never turns to the visited
                // colour.
                LinkCell linkCell = new LinkCell();
                linkCell.LinkBehavior = System.Windows.Forms.LinkBehavior.SystemDefault;
                linkCell.TrackVisitedState = false;
                linkCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                linkCell.Value = null;
                CellTemplates.Add(typeCode, linkCell);
                break;
            case CodeTables.McaValueTypeCode.Token:
                ComboCell tokenCell = new ComboCell();
                tokenCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                tokenCell.ValueType = typeof(String);
                CellTemplates.Add(typeCode, tokenCell);
                break;
            default:
                throw new InvalidOperationException("Bad ItemManufactrer");
        }
        return CellTemplates[typeCode];
    }

    /// <summary>
    /// Returns a new list on each call, with the None entry first so it is the top choice.
    /// </summary>
    public static List<BoolComboItem> CreateBoolItems()
    {
        return new List<BoolComboItem>
        {
            new BoolComboItem("<-- (None)-->",null),
            new BoolComboItem("TRUE",true),
            new BoolComboItem("FALSE",false)
        };
    }
}
