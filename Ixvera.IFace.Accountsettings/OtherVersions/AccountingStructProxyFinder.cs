/*
 * Walks a reply structure field by field so that the offset ends just past it. Nearly every field
 * is preceded by a presence byte: 1 means a value follows and is skipped by the matching walker,
 * while any other value means the field is absent and only the flag byte is passed. None of the
 * walkers called here add entries, so the proxy map is left unchanged and only the offset moves.
 * With all flags 0 and an empty list, the walk covers 30 + 4 + 19 = 53 bytes.
 */
using System;
using Ixvera.Proglibs.Ipc2;
using System.Collections.Generic;

namespace Ixvera.IFace.Accountsettings
{
    public class AccountingStructProxyFinder
    {
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // The flag byte is consumed whether or not the field is present. For example, flag 1
            // followed by a string of length 3 moves the offset 1 + 4 + 3 = 8 bytes.
            if (buffer.Array[offset++] == (byte)1) {StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            // A present job-types value takes 4 bytes after its flag.
            if (buffer.Array[offset++] == (byte)1) {JobTypesProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            // A present date-time value takes 24 bytes after its flag, as six 4-byte integers.
            if (buffer.Array[offset++] == (byte)1) {DateTimeProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {DateTimeProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            // A present result-types value takes 4 bytes after its flag.
            if (buffer.Array[offset++] == (byte)1) {ResultTypesProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {DateTimeProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            // The list has no presence byte: its 4-byte element count always follows the previous
            // field.
            MediaListProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            // The 19 flagged fields after the list are laid out the same way as those before it.
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
            // The caller gets the offset just past this last field, where the next value of the
            // reply begins.
            if (buffer.Array[offset++] == (byte)1) {IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);}
        }
    }
}
