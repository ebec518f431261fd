// Stand-in for BS.Utilities, the third-party ping library that TrackResolver uses and that no
// package registry serves. Only the members TrackResolver calls are here; the pinging itself is
// handed on to System.Net.NetworkInformation.Ping.
using System;
using System.Net.NetworkInformation;

namespace BS.Utilities
{
	/// <summary>
	/// The results a ping can give
	/// </summary>
	public enum PingResponseType
	{
        Success,
        TimedOut,
        HostUnreachable,
        Error,
        Started
	}

	/// <summary>
	/// Holds the result of pinging a host
	/// </summary>
	public class PingResponse
	{
        /// <summary>
        /// The result of the last ping sent
        /// </summary>
        public PingResponseType PingResult = PingResponseType.Started;
	}

	/// <summary>
	/// Pings a host a number of times
	/// </summary>
	public class Ping
	{
        /// <summary>
        /// Pings the host up to count times and stops at the first reply.
        /// A host that cannot be resolved gives an Error result rather than
        /// an exception
        /// </summary>
        /// <param name="hostname"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public PingResponse PingHost(string hostname, int count)
        {
            PingResponse response = new PingResponse();
            System.Net.NetworkInformation.Ping sender = new System.Net.NetworkInformation.Ping();

            try
            {
                for (int i = 0; i < count && response.PingResult != PingResponseType.Success; i++)
                {
                    switch (sender.Send(hostname, 1000).Status)
                    {
                        case IPStatus.Success:
                            response.PingResult = PingResponseType.Success;
                            break;
                        case IPStatus.TimedOut:
                            response.PingResult = PingResponseType.TimedOut;
                            break;
                        case IPStatus.DestinationHostUnreachable:
                            response.PingResult = PingResponseType.HostUnreachable;
                            break;
                        default:
                            response.PingResult = PingResponseType.Error;
                            break;
                    }
                }
            }
            catch (Exception)
            {
                response.PingResult = PingResponseType.Error;
            }
            finally
            {
                sender.Dispose();
            }
            return response;
        }
	}
}
