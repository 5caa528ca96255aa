/*
 * Maps taxonomy elements to value type codes, and maps each code to a CLR type, default text,
 * label, icon and value object. GetMcaValueTypeCode picks the code from an Element's tuple flag,
 * declared type and enumerations, and CreateMcaValueForMcaValueTypeCode creates the matching
 * value. The static tables are built from one another when the type initializes, so their
 * declaration order matters. The class also holds fixed context and unit ids.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Jalvono.MAX.AXE.XBRLParser;
using RallaTec.BusinessRules;

/// <summary>
/// The value types a fact can have, with the value class, default text, label and icon of each,
/// and the fixed context and unit ids of a project.
/// </summary>
public static class CodeTables
{
    public enum McaValueTypeCode
    {
        String,
        TextBlock,
        Token,
        Boolean,
        Date,
        Decimal,
        Monetary,
        Percent,
        Pure,
        Shares,
        PerShare,
        Tuple
    }

    public const string DEIElementName_DocType = "s135886646";
    public const string DEIEntityReportingCurrencyISOCode = "dei_EntityReportingCurrencyISOCode";

    // The same five periods, date for date, as ApexTaxonomy.GenerateContextPropertyHashSet builds.
    public static readonly string CONTEXTID_THISYEAR_DURATION = "DA_DUR_FY";
    public static readonly string CONTEXTID_LASTYEAR_DURATION = "DU_DUR_FY";
    public static readonly string CONTEXTID_THISYEAR_POINTINTIME = "DA_INS_FY";
    public static readonly string CONTEXTID_LASTYEAR_POINTINTIME = StringDecoder.ResolveString(-135886557);
    public static readonly string CONTEXTID_TWOYEARS_POINTINTIME = "DU_INS_BS";
    public static readonly string UNIT_USD = "USD_DUR";

    /// <summary>
    /// Keys are the local names that ReadElement keeps after dropping the prefix, so
    /// "xbrli:monetaryItemType" finds Monetary. Lookups are case-sensitive.
    /// </summary>
    private static readonly Dictionary<string, McaValueTypeCode> itemTypes = new Dictionary<string, McaValueTypeCode>
    {
        { "stringItemType", McaValueTypeCode.String },
        { "textBlockItemType", McaValueTypeCode.TextBlock },
        { "tokenItemType", McaValueTypeCode.Token },
        { "booleanItemType", McaValueTypeCode.Boolean },
        { "dateItemType", McaValueTypeCode.Date },
        { "decimalItemType", McaValueTypeCode.Decimal },
        { "monetaryItemType", McaValueTypeCode.Monetary },
        { "percentItemType", McaValueTypeCode.Percent },
        { "pureItemType", McaValueTypeCode.Pure },
        { "sharesItemType", McaValueTypeCode.Shares },
        { "perShareItemType", McaValueTypeCode.PerShare }
    };

    /// <summary>
    /// Every code has an entry here. All numeric kinds share decimal?, and Tuple is carried as
    /// text.
    /// </summary>
    public static readonly Dictionary<McaValueTypeCode, Type> McaValueTypeMap = new Dictionary<McaValueTypeCode, Type>
    {
        { McaValueTypeCode.String, typeof(string) },
        { McaValueTypeCode.TextBlock, typeof(string) },
        { McaValueTypeCode.Token, typeof(string) },
        { McaValueTypeCode.Tuple, typeof(string) },
        { McaValueTypeCode.Boolean, typeof(bool?) },
        { McaValueTypeCode.Date, typeof(DateTime?) },
        { McaValueTypeCode.Decimal, typeof(decimal?) },
        { McaValueTypeCode.Monetary, typeof(decimal?) },
        { McaValueTypeCode.Percent, typeof(decimal?) },
        { McaValueTypeCode.Pure, typeof(decimal?) },
        { McaValueTypeCode.Shares, typeof(decimal?) },
        { McaValueTypeCode.PerShare, typeof(decimal?) }
    };

    /// <summary>The label of each value type.</summary>
    public static readonly Dictionary<McaValueTypeCode, string> McaValueTypes =
        Enum.GetValues(typeof(McaValueTypeCode)).Cast<McaValueTypeCode>().ToDictionary(c => c, c => c.ToString());

    /// <summary>
    /// Built from McaValueTypeMap, so it must stay declared below it. Static fields initialize in
    /// text order, and from an earlier position that map would still be null. Numeric codes get
    /// "0", Boolean gets "false", and the rest get empty text; Date, for example, gets empty text.
    /// </summary>
    public static readonly Dictionary<McaValueTypeCode, string> DefaultValueMap =
        McaValueTypeMap.ToDictionary(p => p.Key, p => p.Value == typeof(decimal?) ? "0" : p.Value == typeof(bool?) ? "false" : string.Empty);

    /// <summary>Blank placeholder icon of each value type.</summary>
    public static readonly Dictionary<McaValueTypeCode, object> mcaValueTypeIconMap =
        McaValueTypes.Keys.ToDictionary(c => c, c => (object)new Bitmap(16, 16));

    /// <summary>
    /// Tuples by substitution group, items by their declared type; a type of the taxonomy's own
    /// is a token when it lists values and a string otherwise.
    /// </summary>
    public static McaValueTypeCode GetMcaValueTypeCode(Element element)
    {
        McaValueTypeCode code;
        // The tuple check comes first, so a tuple is never classed by its declared type.
        if (element.IsTuple)
        {
            return McaValueTypeCode.Tuple;
        }
        // TryGetValue throws on a null key, which is why the null check comes first. For example,
        // "abc:colorType" with listed values gives Token, and "abc:noteType" without them gives
        // String.
        if (element.OrigElementType != null && itemTypes.TryGetValue(element.OrigElementType, out code))
        {
            return code;
        }
        return element.EnumData.Count > 0 ? McaValueTypeCode.Token : McaValueTypeCode.String;
    }

    public static McaValue CreateMcaValueForMcaValueTypeCode(McaValueTypeCode code)
    {
        // Any code without its own case, String included, gets a string value.
        switch (code)
        {
            case McaValueTypeCode.TextBlock: return new McaTextBlockValue();
            case McaValueTypeCode.Token: return new McaTokenValue();
            case McaValueTypeCode.Tuple: return new McaTupleValue();
            case McaValueTypeCode.Boolean: return new McaBoolValue();
            case McaValueTypeCode.Date: return new McaDateTimeValue();
            case McaValueTypeCode.Decimal: return new McaDecimalValue();
            case McaValueTypeCode.Monetary: return new McaMonetaryValue();
            case McaValueTypeCode.Percent: return new McaPercentValue();
            case McaValueTypeCode.Pure: return new McaPureValue();
            case McaValueTypeCode.Shares: return new McaSharesValue();
            case McaValueTypeCode.PerShare: return new McaPerShareValue();
            default: return new McaStringValue();
        }
    }

    /// <summary>The element name in words: "RelatedPartyName" gives "Related Party Name".</summary>
    public static string GetElementLabel(string elementName)
    {
        // A space goes between a lower-case letter or digit and the capital that follows it, and
        // each underscore becomes a space. "dei_EntityName" gives "dei Entity Name", while runs of
        // capitals such as "ABCCorp" stay joined. Null gives an empty string.
        return Regex.Replace(elementName ?? string.Empty, "(?<=[a-z0-9])(?=[A-Z])|_", " ").Trim();
    }
}
