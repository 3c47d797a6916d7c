/*
 * Contracts for a status-driven workflow: pending analyse requests get confirmed, per-user request
 * rows are read by status and then offered to an expert or canceled, and a random expert is
 * picked.
 */
using System.Collections.Generic;

namespace DepremsizHayat.Business.IService;

public interface IAnalyseRequestService
{
    IEnumerable<ANALYSE_REQUEST> GetPendingRequests();
    void ConfirmPendingRequest(ANALYSE_REQUEST request);
}

public interface IUserAnalyseRequestService
{
    IEnumerable<USER_ANALYSE_REQUEST> GetWaitingRequests();
    IEnumerable<USER_ANALYSE_REQUEST> GetAcceptedRequests();
    IEnumerable<USER_ANALYSE_REQUEST> GetAtQueue();
    void CancelRequest(int id);
    void OfferAssignment(int analyseRequestId, USER expert, USER_ANALYSE_REQUEST request);
}

public interface IUserService
{
    USER GetRandomExpertForAnalyse();
}
