using System;

namespace Jalvono.MAX.AXE.XBRLParser
{
    /// <summary>
    /// One instance unit: a single measure, or a numerator divided by a denominator.
    /// </summary>
    public class UnitProperty
    {
        public enum UnitTypeCode
        {
            Standard,
            Divide
        }

        public UnitProperty()
        {
            StandardMeasure = new Measure();
            NumeratorMeasure = new Measure();
            DenominatorMeasure = new Measure();
        }

        public UnitProperty(string id, UnitTypeCode type)
            : this()
        {
            UnitID = id;
            UnitType = type;
        }

        public string UnitID { get; set; }
        public UnitTypeCode UnitType { get; set; }
        public Measure StandardMeasure { get; private set; }
        public Measure NumeratorMeasure { get; private set; }
        public Measure DenominatorMeasure { get; private set; }
    }

    /// <summary>
    /// A measure: its namespace, the schema prefix bound to it, and its value.
    /// </summary>
    public class Measure
    {
        public string MeasureNamespace { get; set; }
        public string MeasureSchema { get; set; }
        public string MeasureValue { get; set; }
    }
}
