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
        public ApexContextProperty(string id)
        {
            ContextID = id;
        }
        #endregion

        #region 公共方法
        public object Clone()
        {
            ApexContextProperty mec = new ApexContextProperty(this.ContextID);

            // The constructor already sets ContextID; setting it again changes nothing.
            mec.ContextID = this.ContextID;
            mec.PeriodType = this.PeriodType;
            mec.PeriodDisplayName = this.PeriodDisplayName;
            mec.PeriodStartDate = this.PeriodStartDate;
            mec.PeriodEndDate = this.PeriodEndDate;
            mec.EntityValue = this.EntityValue;
            mec.EntitySchema = this.EntitySchema;

            return mec;

        }

        /// <summary>
        /// Builds a new parser object each call; later changes here do not reach it.
        /// </summary>
        public Jalvono.MAX.AXE.XBRLParser.ContextProperty GetAsContextProperty()
        {
            Jalvono.MAX.AXE.XBRLParser.ContextProperty mec = new Jalvono.MAX.AXE.XBRLParser.ContextProperty(this.ContextID);

            mec.EntitySchema = this.EntitySchema;
            mec.EntityValue = this.EntityValue;
            mec.PeriodType = this.PeriodType;
            mec.PeriodStartDate = PeriodStartDate;
            mec.PeriodEndDate = this.PeriodEndDate;
            mec.PeriodDisplayName = this.PeriodDisplayName;

            return mec;
        }
        #endregion
    }
}
