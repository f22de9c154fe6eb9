/*
 * Job types, trace states, and the structs and event argument classes used to ask for job lists,
 * one job's status, deletions and trace reports. Lists come as cJobList, an array with its size
 * and a NextFlg, and both list results carry a second cJobList named ParaInf beside the data. The
 * EventArgs subclasses carry payloads for job trace, job ID, discovery and panel address events to
 * their handlers.
 */
using System;

namespace DRADEVIO.OpenApiSDKv3.Outer.Struct
{
    //----------------------------------------------------------------
    // <summary>ジョブ・レポートの構造体とイベント引数</summary>
    //----------------------------------------------------------------
    public enum eComJobType { Print, Copy, Scan, Fax }

    /// <summary>
    /// Declared order gives Accepted the value 0, so a new cGetJobStatusOPData or cJobTrace reads
    /// as Accepted until it is set.
    /// </summary>
    public enum eTraceStatus { Accepted, Processing, Finished, Deleted }

    /// <summary>
    /// Its one member has value 0, so a new cEventArgs_Event already has StatusType
    /// SattusType_TRACE.
    /// </summary>
    public enum eStatusType { SattusType_TRACE }

    public enum eDeleteFactor { eDeleteFactor_PrintSave, eDeleteFactor_Capture }

    public struct cKindOfJob
    {
        public eComJobType JobType;
    }

    public struct cJobStatusInf
    {
        public long JobID;
        public cKindOfJob KindOfJob;
    }

    public struct cJobList
    {
        public cJobStatusInf[] Job;
        /// <summary>
        /// ArraySize is a count kept beside Job; the struct does not tie it to Job.Length, and Job
        /// is null in a default instance.
        /// </summary>
        public int ArraySize;
        public bool NextFlg;
    }

    public struct cGetJobListIPData
    {
        public int Count;       // 0 = 全件
    }

    public struct cGetJobListOPData
    {
        public cJobList JobList;
        public cJobList JobParaInf;
    }

    public struct cGetJobhistoryListIPData
    {
        public int Count;       // 0 = 全件
    }

    public struct cGetJobhistoryListOPData
    {
        public cJobList JobhistoryList;
        public cJobList JobhistoryParaInf;
    }

    public struct cGetJobStatusIPData
    {
        public long JobID;
    }

    public struct cGetJobStatusOPData
    {
        public cJobStatusInf JobStatus;
        public eTraceStatus TraceStatus;
    }

    public struct cTargetStatus
    {
        /// <summary>
        /// One flag for each eTraceStatus value, under the same names.
        /// </summary>
        public bool Accepted;
        public bool Processing;
        public bool Finished;
        public bool Deleted;
    }

    public struct cComDeleteFlg
    {
        public long JobID;      // 0 = その種類の全ジョブ
    }

    public struct cJobTrace
    {
        public long JobID;
        public string DriverJobID;
        public eTraceStatus TraceStatus;
    }

    public class cEventArgs_Event : EventArgs
    {
        public eStatusType StatusType;
        public cJobTrace EventStatus;
    }

    public class cEventArgs_JobID : EventArgs
    {
        public cJobStatusInf JobIDStatus;
    }

    public class cEventArgs_Discovery : EventArgs
    {
        public string Inf;
        public int Num;
    }

    public class cEventArgs_DevPanel_RequestConnect : EventArgs
    {
        public string Host;
        public long PortNo;
    }

    public class cEventArgs_DevPanel_RequestDisconnect : EventArgs
    {
        public int Num;
    }

    public class cEventArgs_DevPanel_RequestAddrList : EventArgs
    {
    }

    public class cEventArgs_DevPanel_AddrIndexList : EventArgs
    {
        public long Index;
    }

    public class cEventArgs_DevPanel_AddrSetupScrn : EventArgs
    {
        public int Idx;
        public bool Choice;
    }
}
