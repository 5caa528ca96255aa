using System;
using System.Collections.Generic;

namespace Jalvono.MAX.AXE.XBRLParser
{
    /// <summary>
    /// One element declaration of a taxonomy schema, with its labels from the label linkbase.
    /// </summary>
    public class Element
    {
        public enum PeriodType
        {
            none,
            instant,
            duration
        }

        public enum BalanceType
        {
            none,
            debit,
            credit
        }

        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>The local name of the declared type, without its prefix.</summary>
        public string OrigElementType { get; set; }
        public bool IsAbstract { get; set; }
        public bool IsTuple { get; set; }
        public PeriodType PerType { get; set; }
        public BalanceType BalType { get; set; }
        /// <summary>The enumeration values of the element's type; empty when it has none.</summary>
        public List<string> EnumData { get; private set; }
        public LabelInfo LabelInfo { get; private set; }

        public Element()
        {
            EnumData = new List<string>();
            LabelInfo = new LabelInfo();
        }
    }

    /// <summary>
    /// The label texts of one element, by label role.
    /// </summary>
    public class LabelInfo
    {
        public const string StandardLabelRole = "http://www.xbrl.org/2003/role/label";

        private readonly Dictionary<string, string> labels = new Dictionary<string, string>();

        internal void Add(string role, string text)
        {
            labels[string.IsNullOrEmpty(role) ? StandardLabelRole : role] = text;
        }

        /// <summary>
        /// Gives the label of the wanted role, else the one of the fallback role.
        /// </summary>
        public bool TryGetInfo(string fallbackRole, string role, out string text)
        {
            return labels.TryGetValue(role ?? fallbackRole, out text) || labels.TryGetValue(fallbackRole, out text);
        }
    }
}
