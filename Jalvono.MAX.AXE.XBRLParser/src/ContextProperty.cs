/*
 * Holds one context's id, entity schema and value, period type, start and end dates and display
 * name; the constructor sets only the id, and everything else is assigned through the setters.
 */
using System;

namespace Jalvono.MAX.AXE.XBRLParser
{
    /// <summary>
    /// The entity and period of one instance context.
    /// </summary>
    public class ContextProperty
    {
        public ContextProperty(string id)
        {
            ContextID = id;
        }

        public string ContextID { get; set; }
        public string EntitySchema { get; set; }
        public string EntityValue { get; set; }
        public Element.PeriodType PeriodType { get; set; }
        public DateTime PeriodStartDate { get; set; }
        public DateTime PeriodEndDate { get; set; }
        public string PeriodDisplayName { get; set; }
    }
}
