using System.ServiceModel;

namespace update.Lib.Contracts.WebServices {
    /// <summary>
    /// Starts and ends server sessions.
    /// </summary>
    [ServiceContract]
    public interface ISessionsWebService {
        [OperationContract]
        string StartSession();
        [OperationContract]
        void EndSession(string sessionId);
    }
}
