/*
 * Reads a 4-byte element count, then lets MediaProxyFinder walk each element in turn. A count of
 * zero or less walks nothing beyond the count field.
 */
using System;
using Ixvera.Proglibs.Ipc2;
using System.Collections.Generic;

namespace Ixvera.IFace.Accountsettings
{
    public class MediaListProxyFinder
    {
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            int elemCount = BitConverter.ToInt32(buffer.Array, offset);
            offset += 4;
            for (int i = 0; i < elemCount; ++i) {
                MediaProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
        }
    }
}
