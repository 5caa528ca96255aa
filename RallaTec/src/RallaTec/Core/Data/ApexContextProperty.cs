/*
 * Keeps a context's ID, period type and display name, start and end dates, and entity value and
 * schema as public data-contract fields so they can be saved and read back. Clone copies every
 * field into a new instance, and GetAsContextProperty copies the same fields into the parser's own
 * ContextProperty. The two share no state, and the fields can be set in any order before either
 * call.
 */
using System;
using System.Runtime.Serialization;

namespace RallaTec.Core.Data
{
    /// <summary>
    /// Serializable copy of a reporting period and entity, convertible to the parser's
    /// ContextProperty.
    /// </summary>
    [DataContract(Namespace = "http://www.WelriRa.com")]
    public class ApexContextProperty : ICloneable
    {
        #region 字段
        [DataMember]
        public string ContextID;
        [DataMember]
        public Jalvono.MAX.AXE.XBRLParser.Element.PeriodType PeriodType;
        [DataMember]
        public string PeriodDisplayName;
        [DataMember]
        public DateTime PeriodStartDate;
        [DataMember]
        public DateTime PeriodEndDate;
        [DataMember]
        public string EntityValue;
        [DataMember]
        public string EntitySchema;
        #endregion

        #region 构造函数
        /// <summary>
        /// Only ContextID is set here; the other fields stay at their defaults, null for strings
        /// and DateTime.MinValue for dates, until assigned.
        /// </summary>
        public ApexContextProperty(string id)
        {
            ContextID = id;
        }
        #endregion

        #region 公共方法
        public object Clone()
        {
            ApexContextProperty clone = new ApexContextProperty(this.ContextID);

            // The constructor already sets ContextID; setting it again changes nothing.
            clone.ContextID = this.ContextID;
            // The string and date fields are either immutable or copied by value, so changing them
            // on the clone leaves this object as it was.
            clone.PeriodType = this.PeriodType;
            clone.PeriodDisplayName = this.PeriodDisplayName;
            clone.PeriodStartDate = this.PeriodStartDate;
            clone.PeriodEndDate = this.PeriodEndDate;
            clone.EntityValue = this.EntityValue;
            clone.EntitySchema = this.EntitySchema;

            return clone;

        }

        /// <summary>
        /// Builds a new parser object each call; later changes here do not reach it.
        /// </summary>
        public Jalvono.MAX.AXE.XBRLParser.ContextProperty GetAsContextProperty()
        {
            Jalvono.MAX.AXE.XBRLParser.ContextProperty clone = new Jalvono.MAX.AXE.XBRLParser.ContextProperty(this.ContextID);

            clone.EntitySchema = this.EntitySchema;
            clone.EntityValue = this.EntityValue;
            clone.PeriodType = this.PeriodType;
            clone.PeriodStartDate = PeriodStartDate;
            clone.PeriodEndDate = this.PeriodEndDate;
            clone.PeriodDisplayName = this.PeriodDisplayName;

            return clone;
        }
        #endregion
    }
}
