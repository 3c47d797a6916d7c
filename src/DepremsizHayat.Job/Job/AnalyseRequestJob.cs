/*
 * Quartz job that loads pending analyse requests on each run and confirms every one created over a
 * day earlier. Newer ones wait for a later run.
 */
using DepremsizHayat.Business.IService;
using Quartz;
using System;
using System.Threading.Tasks;

namespace DepremsizHayat.Job.Job
{
    public class AnalyseRequestJob : IJob
    {

        IAnalyseRequestService _analyseRequestService;
        
        public AnalyseRequestJob(IAnalyseRequestService analyseRequestService)
        {
            _analyseRequestService = analyseRequestService;
        }

        public Task Execute(IJobExecutionContext context)
        {
            var pendingRequests = _analyseRequestService.GetPendingRequests();
            foreach (var item in pendingRequests)
            {
                // This compares against local time. A request created Monday 10:00 qualifies on
                // the first run after Tuesday 10:00.
                if (DateTime.Now > item.CREATED_DATE.AddDays(1))
                {
                    _analyseRequestService.ConfirmPendingRequest(item);
                }
            }

            return Task.CompletedTask;
        }
    }
}
