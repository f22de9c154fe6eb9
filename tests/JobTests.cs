/*
 * Checks job ID and job trace reports together with the job list, status and delete calls. The
 * constructor routes JobIDCallback and EventCallback into two lists, so tests count raised events
 * by list length. The tests expect a report to arrive only when both the device-side setting and
 * the SDK-side receiver are in place. The device-side setting is Set_JobID_Report or
 * Reserve_EventReport, and the receiver on ReportPort is DevRptNotifyJobId or
 * DevRptNotifyJobTrace. The asserts right after each Device.Command expect the callback to have
 * run by then.
 */
using System.Collections.Generic;
using DRADEVIO.OpenApiSDKv3.Outer;
using DRADEVIO.OpenApiSDKv3.Outer.Struct;
using Xunit;

public class JobTests : DeviceTest
{
    /// <summary>
    /// This is a second free port, separate from the device's, on which the SDK receives the
    /// device's reports.
    /// </summary>
    private readonly int ReportPort = FreePort();
    private readonly List<cJobStatusInf> JobIds = new List<cJobStatusInf>();
    private readonly List<cEventArgs_Event> Traces = new List<cEventArgs_Event>();

    public JobTests()
    {
        // Handlers are attached before any receiver starts, since an SDK without them refuses to
        // start one, as the first test shows.
        Sdk.JobIDCallback += (sender, e) => JobIds.Add(e.JobIDStatus);
        Sdk.EventCallback += (sender, e) => Traces.Add(e);
    }

    [Fact]
    public void ReportsNeedASubscriber()
    {
        // This SDK has no handler on either callback, so starting either receiver is expected to
        // return false.
        OpenApiSDKv3 bare = new OpenApiSDKv3();
        Assert.False(bare.DevRptNotifyJobId(ReportPort, false, 5, false));
        Assert.False(bare.DevRptNotifyJobTrace(ReportPort, false, 5, false));
    }

    [Fact]
    public void NewJob_RaisesJobIDCallback_UntilDeleted()
    {
        Assert.True(Sdk.Set_JobID_Report(true, false, "localhost", ReportPort, ref errcode));
        Assert.True(Sdk.DevRptNotifyJobId(ReportPort, false, 5, false));
        Device.Command("job 7 Copy");
        Assert.Single(JobIds);
        Assert.Equal(7, JobIds[0].JobID);
        Assert.Equal(eComJobType.Copy, JobIds[0].KindOfJob.JobType);

        // Enabling the job ID report again while it is already enabled is an invalid operation.
        Assert.False(Sdk.Set_JobID_Report(true, false, "localhost", ReportPort, ref errcode));
        Assert.Equal((int)eComErrorCode.ERR_INVAILD_OPERATION, errcode);

        // Once the receiver is removed, job 8 raises nothing. The receiver is then restarted, but
        // the device report is disabled with an empty host and port 0, so job 9 raises nothing
        // either and only job 7 stays in the list.
        Assert.True(Sdk.DeleteDevReptNotifyJobId(ReportPort));
        Device.Command("job 8 Print");
        Assert.True(Sdk.DevRptNotifyJobId(ReportPort, false, 5, false));
        Assert.True(Sdk.Set_JobID_Report(false, false, "", 0, ref errcode));
        Device.Command("job 9 Print");
        Assert.Single(JobIds);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void JobTrace_RaisesEventCallback_ForReservedStates(bool ssl)
    {
        // Only the Finished and Deleted states are reserved, so starting job 21 raises no event
        // and only its end does.
        cTargetStatus target = new cTargetStatus { Finished = true, Deleted = true };
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Reserve_EventReport(target, "localhost", ReportPort, ref errcode));
        // The theory runs the receiver once without ssl and once with it, and expects the same
        // events either way.
        Assert.True(Sdk.DevRptNotifyJobTrace(ReportPort, ssl, 5, false));
        Device.Command("job 21 Print drv-21");
        Assert.Empty(Traces);
        Device.Command("end 21");
        Assert.Single(Traces);
        Assert.Equal(eStatusType.SattusType_TRACE, Traces[0].StatusType);
        Assert.Equal(21, Traces[0].EventStatus.JobID);
        Assert.Equal("drv-21", Traces[0].EventStatus.DriverJobID);
        Assert.Equal(eTraceStatus.Finished, Traces[0].EventStatus.TraceStatus);

        // With the receiver removed, job 22's end raises no second event, even though the
        // reservation is still held on the device.
        Assert.True(Sdk.DeleteDevReptNotifyJobTrace(ReportPort));
        Device.Command("job 22 Print");
        Device.Command("end 22");
        Assert.Single(Traces);
    }

    [Fact]
    public void JobReads_ListTheJobsAndHistory()
    {
        cGetJobListOPData list = new cGetJobListOPData();
        // With Count 0 the list holds three jobs, the second with ID 102, and NextFlg is set. With
        // Count 1 it holds a single job.
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_Job_List(new cGetJobListIPData { Count = 0 }, ref list, ref errcode));
        Assert.Equal(3, list.JobList.ArraySize);
        Assert.Equal(102, list.JobList.Job[1].JobID);
        Assert.True(list.JobList.NextFlg);
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_Job_List(new cGetJobListIPData { Count = 1 }, ref list, ref errcode));
        Assert.Single(list.JobList.Job);

        cGetJobhistoryListOPData history = new cGetJobhistoryListOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_Job_historyList(new cGetJobhistoryListIPData(), ref history, ref errcode));
        Assert.Equal(2, history.JobhistoryList.ArraySize);
        Assert.True(history.JobhistoryParaInf.NextFlg);

        cGetJobStatusOPData status = new cGetJobStatusOPData();
        // Job 101 is a print job still processing, while an unknown ID such as 555 gives
        // ERR_NONEXISTENT.
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_Job_Status(new cGetJobStatusIPData { JobID = 101 }, ref status, ref errcode));
        Assert.Equal(eTraceStatus.Processing, status.TraceStatus);
        Assert.Equal(eComJobType.Print, status.JobStatus.KindOfJob.JobType);
        Assert.Equal(OpenApiSDKv3.Return_NG, Sdk.Get_Job_Status(new cGetJobStatusIPData { JobID = 555 }, ref status, ref errcode));
        Assert.Equal((int)eComErrorCode.ERR_NONEXISTENT, errcode);
    }

    [Fact]
    public void DeleteJob_ByIdOrByKind()
    {
        // Deleting by ID leaves job 101 readable through Get_Job_Status, now with the Deleted
        // state.
        Assert.True(Sdk.Delete_Job(eDeleteFactor.eDeleteFactor_PrintSave, new cComDeleteFlg { JobID = 101 }, ref errcode));
        cGetJobStatusOPData status = new cGetJobStatusOPData();
        Sdk.Get_Job_Status(new cGetJobStatusIPData { JobID = 101 }, ref status, ref errcode);
        Assert.Equal(eTraceStatus.Deleted, status.TraceStatus);

        // JobID 0 with the Capture factor deletes by kind, after which the list holds only job
        // 103. Repeating it finds nothing left to delete and fails with ERR_NONEXISTENT.
        Assert.True(Sdk.Delete_Job(eDeleteFactor.eDeleteFactor_Capture, new cComDeleteFlg { JobID = 0 }, ref errcode));
        cGetJobListOPData list = new cGetJobListOPData();
        Sdk.Get_Job_List(new cGetJobListIPData(), ref list, ref errcode);
        Assert.Equal(103, Assert.Single(list.JobList.Job).JobID);

        Assert.False(Sdk.Delete_Job(eDeleteFactor.eDeleteFactor_Capture, new cComDeleteFlg { JobID = 0 }, ref errcode));
        Assert.Equal((int)eComErrorCode.ERR_NONEXISTENT, errcode);
    }
}
