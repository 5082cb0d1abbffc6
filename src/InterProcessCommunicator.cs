/*
 * WCF service that hands a string array received from another process to the callback given at
 * construction. InstanceContextMode.Single routes every call to that one instance.
 */
using System;
using System.ServiceModel;

namespace Brimerel.MIP.UI.App.WpfUI
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class InterProcessCommunicator : IProcessCommunicator
    {
        private readonly Action<string[]> _sendArguments;

        public InterProcessCommunicator(Action<string[]> sendArgumentsAction)
        {
            _sendArguments = sendArgumentsAction;
        }

        public void PassArguments(string[] args)
        {
            _sendArguments.Invoke(args);
        }
    }

}
