/*
 * Dapper implementations of the workflow against PostgreSQL, each running every call on the
 * connection it was given. Confirming a pending ANALYSE_REQUEST marks it CONFIRMED and queues a
 * USER_ANALYSE_REQUEST row with status QUEUE. Offering assigns an expert to a row and moves it to
 * WAITING, and canceling sets CANCELED.
 */
using Dapper;
using DepremsizHayat.Business.IService;
using System.Collections.Generic;
using System.Data;

namespace DepremsizHayat.Business.Service;

public class AnalyseRequestService : IAnalyseRequestService
{
    IDbConnection _connection;

    public AnalyseRequestService(IDbConnection connection)
    {
        _connection = connection;
    }

    public IEnumerable<ANALYSE_REQUEST> GetPendingRequests()
    {
        return _connection.Query<ANALYSE_REQUEST>("SELECT * FROM ANALYSE_REQUEST WHERE STATUS = 'PENDING'");
    }

    public void ConfirmPendingRequest(ANALYSE_REQUEST request)
    {
        // Both statements run in one command, and Dapper binds @ANALYSE_REQUEST_ID from the
        // request's property of the same name, so the update and the insert use the same id.
        _connection.Execute("UPDATE ANALYSE_REQUEST SET STATUS = 'CONFIRMED' WHERE ANALYSE_REQUEST_ID = @ANALYSE_REQUEST_ID; INSERT INTO USER_ANALYSE_REQUEST (ANALYSE_REQUEST_ID, STATUS) VALUES (@ANALYSE_REQUEST_ID, 'QUEUE')", request);
    }
}

public class UserAnalyseRequestService : IUserAnalyseRequestService
{
    IDbConnection _connection;

    public UserAnalyseRequestService(IDbConnection connection)
    {
        _connection = connection;
    }

    /// <summary>
    /// Shared by the three status getters; the status is sent as a parameter rather than spliced
    /// into the SQL.
    /// </summary>
    IEnumerable<USER_ANALYSE_REQUEST> GetByStatus(string status)
    {
        return _connection.Query<USER_ANALYSE_REQUEST>("SELECT * FROM USER_ANALYSE_REQUEST WHERE STATUS = @status", new { status });
    }

    public IEnumerable<USER_ANALYSE_REQUEST> GetWaitingRequests()
    {
        return GetByStatus("WAITING");
    }

    public IEnumerable<USER_ANALYSE_REQUEST> GetAcceptedRequests()
    {
        return GetByStatus("ACCEPTED");
    }

    public IEnumerable<USER_ANALYSE_REQUEST> GetAtQueue()
    {
        return GetByStatus("QUEUE");
    }

    public void CancelRequest(int id)
    {
        _connection.Execute("UPDATE USER_ANALYSE_REQUEST SET STATUS = 'CANCELED' WHERE USER_ANALYSE_REQUEST_ID = @id", new { id });
    }

    public void OfferAssignment(int analyseRequestId, USER expert, USER_ANALYSE_REQUEST request)
    {
        // Dapper binds @USER_ID and @USER_ANALYSE_REQUEST_ID from the anonymous object's inferred
        // member names, and now() stamps CREATED_DATE with the database server's time.
        _connection.Execute("UPDATE USER_ANALYSE_REQUEST SET USER_ID = @USER_ID, STATUS = 'WAITING', CREATED_DATE = now() WHERE USER_ANALYSE_REQUEST_ID = @USER_ANALYSE_REQUEST_ID", new { expert.USER_ID, request.USER_ANALYSE_REQUEST_ID });
    }
}

public class UserService : IUserService
{
    IDbConnection _connection;

    public UserService(IDbConnection connection)
    {
        _connection = connection;
    }

    public USER GetRandomExpertForAnalyse()
    {
        // USER is quoted because it is a reserved word in PostgreSQL; the result is null when no
        // user has IS_EXPERT set, so callers must check.
        return _connection.QueryFirstOrDefault<USER>(@"SELECT * FROM ""USER"" WHERE IS_EXPERT ORDER BY random() LIMIT 1");
    }
}
