/*
 * Starts the background job host: it wires the services to a PostgreSQL connection built from the
 * first command-line argument, obtains a Quartz scheduler, starts both job schedulers on it, and
 * then blocks.
 */
using DepremsizHayat.Business.IService;
using DepremsizHayat.Business.Service;
using DepremsizHayat.Job.Scheduler;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Quartz;
using System.Data;

namespace DepremsizHayat.Job;

public class Program
{
    public static void Main(string[] args)
    {
        // Registrations are transient, so each resolved service gets its own new connection, and
        // args[0] is only read when one is resolved.
        var provider = new ServiceCollection()
            .AddTransient<IDbConnection>(s => new NpgsqlConnection(args[0]))
            .AddTransient<IAnalyseRequestService, AnalyseRequestService>()
            .AddTransient<IUserAnalyseRequestService, UserAnalyseRequestService>()
            .AddTransient<IUserService, UserService>()
            .AddLogging()
            .AddQuartz()
            .BuildServiceProvider();
        var scheduler = provider.GetRequiredService<ISchedulerFactory>().GetScheduler().Result;
        new AnalyseRequestJobScheduler(scheduler).Start();
        new UserAnalyseRequestJobScheduler(scheduler).Start();
        // An infinite sleep keeps the process alive while scheduled jobs run.
        System.Threading.Thread.Sleep(-1);
    }
}
