/*
 * Skips a date-time as six consecutive 4-byte integers, 24 bytes in all, through IntProxyFinder.
 * The bytes themselves are never read and no proxy is recorded.
 */
using System;
using Ixvera.Proglibs.Ipc2;
using System.Collections.Generic;

namespace Ixvera.IFace.Accountsettings
{
    public class DateTimeProxyFinder
    {
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
        }
    }
}
