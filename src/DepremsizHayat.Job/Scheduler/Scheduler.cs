/*
 * Two starter classes wrap an injected Quartz scheduler, one per job. Each Start call starts the
 * scheduler and registers its job with a trigger that fires at once and then every five seconds
 * without end.
 */
using Quartz;

namespace DepremsizHayat.Job.Scheduler
{
    using DepremsizHayat.Job.Job;

    public class AnalyseRequestJobScheduler
    {
        private readonly IScheduler _scheduler;

        public AnalyseRequestJobScheduler(IScheduler scheduler)
        {
            _scheduler = scheduler;
        }

        public void Start()
        {
            _scheduler.Start();
            // The job detail gets no explicit key, so every Start call schedules another
            // independent copy.
            IJobDetail job = JobBuilder.Create<AnalyseRequestJob>().Build();
            ITrigger trigger = TriggerBuilder.Create()
                .WithSimpleSchedule(s => s.WithIntervalInSeconds(5).RepeatForever())
                .StartNow()
                .Build();
            _scheduler.ScheduleJob(job, trigger);
        }
    }

    public class UserAnalyseRequestJobScheduler
    {
        private readonly IScheduler _scheduler;

        public UserAnalyseRequestJobScheduler(IScheduler scheduler)
        {
            _scheduler = scheduler;
        }

        public void Start()
        {
            _scheduler.Start();
            // Quartz builds UserAnalyseRequestJob through the scheduler's job factory, which must
            // supply both service arguments.
            IJobDetail job = JobBuilder.Create<UserAnalyseRequestJob>().Build();
            ITrigger trigger = TriggerBuilder.Create()
                .WithSimpleSchedule(s => s.WithIntervalInSeconds(5).RepeatForever())
                .StartNow()
                .Build();
            _scheduler.ScheduleJob(job, trigger);
        }
    }
}
