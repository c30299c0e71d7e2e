/*
 * Skips a 4-byte integer without reading it; no proxy is recorded and the offset moves by four.
 */
using System;
using Ixvera.Proglibs.Ipc2;
using System.Collections.Generic;

namespace Ixvera.IFace.Accountsettings
{
    public class IntProxyFinder
    {
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            offset += 4;
        }
    }
}
