/*
 * Keeps one static pool of gRPC clients that every caller shares. IniQAgRPCClient must run first:
 * it builds the pool and fills it with one client per slot, all on the same address. ReadWrite and
 * WriteData then borrow a client from the pool, send the request through it, and return the client
 * once the call finishes.
 */
using System;

namespace Solrerex.gRPCClient.OpenIDToken
{
    /// <summary>
    /// This class keeps a pool of gRPC connections and sends requests through it
    /// </summary>
    public class QAgRPCClient
    {
        /// <summary>
        /// This property is responsible for keeping open connections to gRPC.
        /// </summary>
        private static ObjectPool.ConnectionObjectPool<Solrerex.Protocol.gRPC.gRPC.gRPCClient> ConnectionObjectPool1;

        /// <param name="gRPCURL">gRPC service address</param>
        /// <param name="PoolOjbectCount">how many gRPC connections will be opened</param>
        public static void IniQAgRPCClient(string gRPCURL, int PoolOjbectCount)
        {
            // The pool's capacity equals the count, and the loop fills every slot, so the pool
            // starts full; calling this again replaces the shared static pool.
            ConnectionObjectPool1 = new ObjectPool.ConnectionObjectPool<Solrerex.Protocol.gRPC.gRPC.gRPCClient>(PoolOjbectCount);
            Solrerex.Protocol.gRPC.gRPC.gRPCClient newConnection;
            for (int connection = 0; connection < PoolOjbectCount; connection++)
            {

                // Each client gets its own channel to the given address, and that channel uses no
                // transport security.
                newConnection = new Solrerex.Protocol.gRPC.gRPC.gRPCClient(new Grpc.Core.Channel(gRPCURL, Grpc.Core.ChannelCredentials.Insecure));
                ConnectionObjectPool1.Create(newConnection);
            }
        }

        public static Solrerex.Protocol.gRPC.ApiData_gRPC ReadWrite(Protocol.gRPC.ApiData_gRPC request)
        {
            Solrerex.Protocol.gRPC.ApiData_gRPC result = new Protocol.gRPC.ApiData_gRPC();
            Solrerex.Protocol.gRPC.gRPC.gRPCClient CurrentConnection = null;
            // If IniQAgRPCClient has not run, the static pool is null and this line throws. A null
            // from Get becomes a TimeoutException, so no request is sent without a client.
            CurrentConnection = ConnectionObjectPool1.Get();
            if (CurrentConnection == null)
                throw new TimeoutException("No gRPC connection became available in the pool.");

            if (CurrentConnection != null)
            {
                try
                {
                    result = CurrentConnection.ReadWrite(request);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // The client goes back in finally, so a call that throws does not drain the
                    // pool.
                    ConnectionObjectPool1.Return(CurrentConnection);
                }
            }
            return result;
        }

        public static Solrerex.Protocol.gRPC.ApiData_gRPC WriteData(Protocol.gRPC.ApiData_gRPC request)
        {
            // Uses the same borrow, call and return steps as ReadWrite, and sends the request
            // through the client's same ReadWrite call.
            Solrerex.Protocol.gRPC.ApiData_gRPC result = new Protocol.gRPC.ApiData_gRPC();
            Solrerex.Protocol.gRPC.gRPC.gRPCClient CurrentConnection = null;
            CurrentConnection = ConnectionObjectPool1.Get();
            if (CurrentConnection == null)
                throw new TimeoutException("No gRPC connection became available in the pool.");

            if (CurrentConnection != null)
            {
                try
                {
                    result = CurrentConnection.ReadWrite(request);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    ConnectionObjectPool1.Return(CurrentConnection);
                }
            }
            return result;
        }

    }
}
