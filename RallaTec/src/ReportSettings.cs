using System.Linq;
using RallaTec.Core.Data;

/// <summary>
/// The settings of a report: its type and, by type, its subtype and scope or its period, the
/// currency and automatic calculation. A project keeps them in its settings items.
/// </summary>
public class ReportSettings
{
    private string currency;
    private string autoCalculate;
    private string reportType;
    private string reportSubtype;
    private string reportScope;
    private string reportPeriod;

    public ReportSettings()
    {
    }

    /// <summary>Reads the settings back from the project's settings items.</summary>
    public ReportSettings(DataManager dm)
    {
        reportType = SettingsValue(dm, "aicpa_cpaLicenseNo");
        reportSubtype = SettingsValue(dm, "aicpa_cpaLicenseState");
        reportScope = SettingsValue(dm, "aicpa_practitionerFinancialReportApproval");
        reportPeriod = SettingsValue(dm, "aicpa_cpaSig");
        currency = SettingsValue(dm, "aicpa_preparationCompletedBy");
        autoCalculate = dm.autoCalculate ? "true" : "false";
    }

    private static string SettingsValue(DataManager dm, string elementName)
    {
        AtomicDataItem item = dm.GetDataItemsByElementName(elementName).FirstOrDefault();
        return item == null || item.Value.IsNull() ? null : item.Value.GetAsString();
    }

    public void ResetDefaults()
    {
        currency = autoCalculate = reportType = reportSubtype = reportScope = reportPeriod = null;
    }

    public bool IsTypeOne()
    {
        return reportType == StringDecoder.ResolveString(-135880948);
    }

    public bool IsTypeTwo()
    {
        return reportType == StringDecoder.ResolveString(-135880832);
    }

    public bool Validate()
    {
        return ValidationMessage() == null;
    }

    /// <summary>Why the settings are incomplete, or null when they are complete.</summary>
    public string ValidationMessage()
    {
        if (string.IsNullOrEmpty(currency))
        {
            return "Choose the currency.";
        }
        if (string.IsNullOrEmpty(autoCalculate))
        {
            return "Choose whether totals are calculated.";
        }
        if (IsTypeOne())
        {
            return string.IsNullOrEmpty(reportSubtype) || string.IsNullOrEmpty(reportScope) ? "Choose the report's subtype and scope." : null;
        }
        if (IsTypeTwo())
        {
            return string.IsNullOrEmpty(reportPeriod) ? "Choose the report's period." : null;
        }
        return "Choose the report type.";
    }

    public string Currency() { return currency; }
    public void Currency(string value) { currency = value; }
    public string AutoCalculate() { return autoCalculate; }
    public void AutoCalculate(string value) { autoCalculate = value; }
    public string ReportType() { return reportType; }
    public void ReportType(string value) { reportType = value; }
    public string ReportSubtype() { return reportSubtype; }
    public void ReportSubtype(string value) { reportSubtype = value; }
    public string ReportScope() { return reportScope; }
    public void ReportScope(string value) { reportScope = value; }
    public string ReportPeriod() { return reportPeriod; }
    public void ReportPeriod(string value) { reportPeriod = value; }

    /// <summary>The choice made under the report type: the subtype, or the period.</summary>
    public string ReportCategory()
    {
        return IsTypeOne() ? reportSubtype : reportPeriod;
    }
}
