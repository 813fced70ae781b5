// Stand-in for the application's CTG_AuditTrail_EDC module (the audit trail). The application's audit store is not
// part of this library: the logs are kept in memory.
using System;
using System.Collections.Generic;
using CommonDefinition;
using CTG_AuditTrail_EDC.RecordInfo;

namespace CTG_AuditTrail_EDC.RecordInfo
{
    /// <summary>
    /// The record key of a sample carrier operation.
    /// </summary>
    public class RecordKeySampleCarrier
    {
        /// <summary>
        /// The kinds of sample carrier that the audit trail tells apart.
        /// </summary>
        public enum EnumCarrierType
        {
            CarrierType_Tube,
            CarrierType_Plate
        }

        public string CarrierName { get; set; }

        public EnumCarrierType CarrierType { get; set; }
    }
}

namespace CTG_AuditTrail_EDC
{
    /// <summary>
    /// A log of the audit trail.
    /// </summary>
    public interface IAuditTrailLog
    {
        EnumOperateID OperateID { get; }

        DateTime Time { get; }

        /// <summary>
        /// Gets the ids of the objects that the operation touched.
        /// </summary>
        List<string> Index { get; }

        /// <summary>
        /// Gets the record key of the operation.
        /// </summary>
        object RecordKey { get; }
    }

    internal class AuditTrailLog : IAuditTrailLog
    {
        public EnumOperateID OperateID { get; set; }

        public DateTime Time { get; set; }

        public List<string> Index { get; } = new List<string>();

        public object RecordKey { get; set; }
    }

    /// <summary>
    /// The manage of the audit trail logs.
    /// </summary>
    public class AuditTrailManage
    {
        private readonly List<IAuditTrailLog> m_auditTrailLogList = new List<IAuditTrailLog>();

        /// <summary>
        /// Gets the logs, in the order they were added.
        /// </summary>
        public List<IAuditTrailLog> AuditTrailLogList
        {
            get { return new List<IAuditTrailLog>(m_auditTrailLogList); }
        }

        public void AddAuditTrailLog(IAuditTrailLog auditTrailLog)
        {
            m_auditTrailLogList.Add(auditTrailLog);
        }
    }

    /// <summary>
    /// The factory of the audit trail objects.
    /// </summary>
    public class CTG_AuditTrail_EDC_Factory
    {
        /// <summary>
        /// Gets the manage of the application's audit trail.
        /// </summary>
        public static AuditTrailManage AuditTrailManage { get; } = new AuditTrailManage();

        /// <summary>
        /// Creates a log of the operation, with the record key that the operation needs.
        /// </summary>
        public static IAuditTrailLog CreateAuditTrailLog(EnumOperateID operateID)
        {
            AuditTrailLog auditTrailLog = new AuditTrailLog { OperateID = operateID, Time = DateTime.Now };
            if (operateID == EnumOperateID.SampleCarrierOpenTemplate)
            {
                auditTrailLog.RecordKey = new RecordKeySampleCarrier();
            }
            return auditTrailLog;
        }
    }
}
