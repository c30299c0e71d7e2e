/*
 * Encodes records with their marshallers and then walks the bytes with the matching proxy finder.
 * Each finder must move the offset exactly to the end of the encoded value, so a scan of a message
 * stays lined up for whatever follows.
 */
using System;
using System.Collections.Generic;
using Ixvera.IFace.Accountsettings;
using Xunit;
using static Ixvera.IFace.Accountsettings.Tests.Records;

namespace Ixvera.IFace.Accountsettings.Tests
{
    public class ProxyFinderTests
    {
        private readonly Dictionary<int, List<int>> mProxies = new Dictionary<int, List<int>>();

        [Fact]
        public void AccountingStructFinderEndsWhereTheMarshallerStopped()
        {
            byte[] bytes = Encode(w => AccountingStructMarshaller.Encode(w, Full(), null, Brokers));
            int offset = 0;
            AccountingStructProxyFinder.FindProxies(new ArraySegment<byte>(bytes), ref offset, mProxies, null);
            Assert.Equal(bytes.Length, offset);
        }

        [Fact]
        public void MediaListAndSubmitterInfoFindersEndWhereTheMarshallersStopped()
        {
            // Holds one Media with every field set and one default Media, so the finder walks both
            // set and unset fields.
            var list = new List<Media> { SetAll(new Media()), new Media() };
            byte[] bytes = Encode(w => MediaListMarshaller.Encode(w, list, null, Brokers));
            int offset = 0;
            MediaListProxyFinder.FindProxies(new ArraySegment<byte>(bytes), ref offset, mProxies, null);
            Assert.Equal(bytes.Length, offset);

            // The non-ASCII character makes the string's UTF-8 byte length differ from its
            // character count.
            var info = new SubmitterInfo { Submitter = SubmitterType.Wsdprint, SubmitterDocId = "döc" };
            bytes = Encode(w => SubmitterInfoMarshaller.Encode(w, info, null, Brokers));
            offset = 0;
            SubmitterInfoProxyFinder.FindProxies(new ArraySegment<byte>(bytes), ref offset, mProxies, null);
            Assert.Equal(bytes.Length, offset);
        }
    }
}
