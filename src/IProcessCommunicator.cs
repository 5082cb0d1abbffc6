using System.ServiceModel;

namespace Brimerel.MIP.UI.App.WpfUI
{
    /// <summary>
    /// WCF Interface for cross-process communication, one process (the one that may currently be running) will implement the ServiceContract
    /// the other will implement a client channel proxy
    /// </summary>
    [ServiceContract]
    public interface IProcessCommunicator
    {
        /// <summary>
        /// Declared operation contract that allows the client to send information of project/project already open or to be open
        /// </summary>
        /// <param name="args"> string array of files </param>
        [OperationContract]
        void PassArguments(string[] args);
    }
}
