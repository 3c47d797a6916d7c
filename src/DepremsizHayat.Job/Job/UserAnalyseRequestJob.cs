/*
 * Quartz job that makes three passes through the injected request service on each run. It cancels
 * waiting requests older than one day, then cancels accepted requests older than two days. Finally
 * it offers each queued request to a randomly picked expert.
 */
namespace DepremsizHayat.Job.Job
{
    using DepremsizHayat.Business.IService;
    using Quartz;
    using System;
    using System.Threading.Tasks;

    public class UserAnalyseRequestJob : IJob
    {

        IUserAnalyseRequestService _userAnalyseRequestService;
        IUserService _userService;
        public UserAnalyseRequestJob(IUserAnalyseRequestService userAnalyseRequestService, IUserService userService)
        {
            _userAnalyseRequestService = userAnalyseRequestService;
            _userService = userService;
        }

        public Task Execute(IJobExecutionContext context)
        {
            var waitingRequests = _userAnalyseRequestService.GetWaitingRequests();
            foreach (var item in waitingRequests)
            {
                // CREATED_DATE is nullable here, and .Value throws if a waiting request has no
                // creation date.
                if (DateTime.Now > item.CREATED_DATE.Value.AddDays(1))
                {
                    _userAnalyseRequestService.CancelRequest(item.USER_ANALYSE_REQUEST_ID);
                }
            }

            var acceptedRequests = _userAnalyseRequestService.GetAcceptedRequests();
            foreach (var item in acceptedRequests)
            {
                // Accepted requests get twice the window. One created Monday 10:00 is cancelled on
                // the first run after Wednesday 10:00.
                if (DateTime.Now > item.CREATED_DATE.Value.AddDays(2))
                {
                    _userAnalyseRequestService.CancelRequest(item.USER_ANALYSE_REQUEST_ID);
                }
            }

            var newAnalysis = _userAnalyseRequestService.GetAtQueue();
            foreach (var item in newAnalysis)
            {
                // A new expert is drawn for each queued item. When none is returned, that item
                // gets no offer this run.
                var random_expert = _userService.GetRandomExpertForAnalyse();

                if(random_expert != null)
                    _userAnalyseRequestService.OfferAssignment(item.ANALYSE_REQUEST_ID.Value, random_expert, item);
            }
            return Task.CompletedTask;
        }
    }
}
