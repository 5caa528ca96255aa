/*
 * Keeps a unit's ID with a measure namespace and schema, whose defaults come from
 * StringDecoder.ResolveString, as serializable fields. GetAsUnitProperty turns them into the
 * parser's UnitProperty, and Clone copies all three into a new instance.
 */
using System;
using System.Runtime.Serialization;

namespace RallaTec.Core.Data
{
    [DataContract(Namespace = "http://www.WelriRa.com")]
    public class ApexUnitProperty : ICloneable
    {
        #region 字段
        [DataMember]
        public string ID;
        /// <summary>
        /// Serialized under the name "ns"; renaming it would break files already saved.
        /// </summary>
        [DataMember(Name = "ns")]
        public string MeasureNamespace = StringDecoder.ResolveString(-135884951);
        [DataMember]
        public string schema = StringDecoder.ResolveString(-135884953);
        #endregion

        #region 构造函数
        /// <summary>
        /// Only ID comes from the argument; MeasureNamespace and schema keep their initializer
        /// values until assigned.
        /// </summary>
        public ApexUnitProperty(string unitId)
        {
            ID = unitId;
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// Always a standard unit whose measure value is the unit ID itself.
        /// </summary>
        public Jalvono.MAX.AXE.XBRLParser.UnitProperty GetAsUnitProperty()
        {
            Jalvono.MAX.AXE.XBRLParser.UnitProperty mec = new Jalvono.MAX.AXE.XBRLParser.UnitProperty(this.ID, Jalvono.MAX.AXE.XBRLParser.UnitProperty.UnitTypeCode.Standard);
            mec.StandardMeasure.MeasureNamespace = MeasureNamespace;
            mec.StandardMeasure.MeasureSchema = schema;
            mec.StandardMeasure.MeasureValue = ID;
            return mec;
        }

        public object Clone()
        {
            ApexUnitProperty mec = new ApexUnitProperty(this.ID);

            // Setting ID again repeats what the constructor did; the three strings are immutable,
            // so the copy can be changed without touching this object.
            mec.ID = this.ID;
            mec.MeasureNamespace = this.MeasureNamespace;
            mec.schema = this.schema;

            return mec;
        }
        #endregion
    }
}
