/*
 * Records the proxy id at the offset of a connect reply. A new id gets count 1, the
 * accountsettings module id and the remove-ref method id; a known id has its count raised by one.
 * The offset then moves 4 bytes.
 */
using System;
using Ixvera.Proglibs.Ipc2;
using System.Collections.Generic;

namespace Ixvera.IFace.Accountsettings
{
    public class DummyDontUseProxyFinder
    {
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            int proxyId = BitConverter.ToInt32(buffer.Array, offset);
            if (!proxies.ContainsKey(proxyId)) 
            {
                proxies.Add(proxyId, new List<int>{1, endpoint.GetModuleId("accountsettings"),(int)MethodId.DUMMYDONTUSE__REMOVE_REF});
            }
            else
            {
                proxies[proxyId][0] += 1;
            }
            offset += 4;
        }
    }
}
