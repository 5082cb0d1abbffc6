using System;
using System.Net.Sockets;
using System.ServiceModel;

namespace Brimerel.MIP.UI.App.WpfUI
{
    /// <summary>
    /// The single-instance channel: the running instance hosts InterProcessCommunicator on one
    /// local TCP address, and a later launch passes its arguments to it through a client channel.
    /// </summary>
    public static class ProcessCommunicatorChannel
    {
        /// <summary>
        /// The one local address (and port) of the channel.
        /// </summary>
        public const string Address = "net.tcp://localhost:47913/ProcessCommunicator";

        /// <summary>
        /// Hosts the communicator of the running instance; the caller closes the returned host.
        /// </summary>
        public static ServiceHost Host(Action<string[]> sendArgumentsAction)
        {
            var host = new ServiceHost(new InterProcessCommunicator(sendArgumentsAction));
            host.AddServiceEndpoint(typeof(IProcessCommunicator), new NetTcpBinding(SecurityMode.None), Address);
            host.Open();
            return host;
        }

        /// <summary>
        /// Hands the arguments to a running instance; false when no instance answers.
        /// </summary>
        public static bool TryPassArguments(string[] args)
        {
            var factory = new ChannelFactory<IProcessCommunicator>(new NetTcpBinding(SecurityMode.None), Address);
            try
            {
                factory.CreateChannel().PassArguments(args);
                factory.Close();
                return true;
            }
            // Mono reports a refused connection as a SocketException.
            catch (Exception ex) when (ex is EndpointNotFoundException || ex is SocketException)
            {
                factory.Abort();
                return false;
            }
        }
    }
}
