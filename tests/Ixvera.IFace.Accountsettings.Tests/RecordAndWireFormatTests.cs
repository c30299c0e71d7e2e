/*
 * Checks the record types and their marshallers. A full record must round-trip, match SizeOf, and
 * have Decode stop exactly where Encode stopped. A copy must own its association list. A field
 * left null must stay distinct from one set to zero in ==, Equals, GetHashCode and ToString.
 * Negative counts and lengths, strings running past the data, and input cut short must all be
 * rejected. Encoding a null association list must fail with an exception that names the field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixvera.IFace.Accountsettings;
using Xunit;
using static Ixvera.IFace.Accountsettings.Tests.Records;

namespace Ixvera.IFace.Accountsettings.Tests
{
    public class RecordAndWireFormatTests
    {
        [Fact]
        public void FullRecordRoundTripsAndEndsWhereEncodeStopped()
        {
            AccountingStruct record = Full();
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            AccountingStructMarshaller.Encode(writer, record, null, Brokers);
            long length = stream.Length;
            Assert.Equal(AccountingStructMarshaller.SizeOf(record), length);
            writer.Write(-1); // the next value on the wire
            stream.Position = 0;

            AccountingStruct decoded = AccountingStructMarshaller.Decode(new BinaryReader(stream), null, Brokers);

            Assert.Equal(length, stream.Position);
            Assert.True(decoded == record);
            Assert.Equal(record.GetHashCode(), decoded.GetHashCode());
            Assert.Equal(record.ToString(), decoded.ToString());
            Assert.Equal(record.MediaMediaPrintModeAssociations, decoded.MediaMediaPrintModeAssociations);
        }

        [Fact]
        public void CopyKeepsItsOwnAssociationList()
        {
            AccountingStruct record = Full();
            var copy = new AccountingStruct(record);
            Assert.True(copy == record);
            Assert.Equal(record.GetHashCode(), copy.GetHashCode());

            // Changes a nested Media and adds an association on the copy only. The original must
            // still equal a fresh Full(), so neither change may reach it.
            copy.MediaMediaPrintModeAssociations[0].Media.Weight = 1;
            copy.MediaMediaPrintModeAssociations.Add(new MediaMediaPrintModeAssociation());

            Assert.True(record == Full());
            Assert.True(copy != record);
        }

        [Fact]
        public void NullFieldIsUnequalToZero()
        {
            // Here NofScanA4 stays unassigned, while in zero it is set to 0. The two records must
            // differ.
            var unset = new AccountingStruct { JobId = "7" };
            var zero = new AccountingStruct { JobId = "7", NofScanA4 = 0 };
            Assert.False(unset == zero);
            Assert.False(unset.Equals(zero));
            // A record with nothing set must hash to 0.
            Assert.Equal(0, new AccountingStruct().GetHashCode());
            // In the expected text unset strings appear as 'none' and JobId as 7 without quotes.
            Assert.StartsWith("AccountingStruct; document_id='none'; job_id=7; job_type='none'", unset.ToString());
            // The same null-versus-set rule must hold for Media's bool and SubmitterInfo's enum.
            Assert.NotEqual(new Media(), new Media { IsInsert = false });
            Assert.NotEqual(new SubmitterInfo(), new SubmitterInfo { Submitter = SubmitterType.Jmf });
        }

        [Fact]
        public void MediaListAndSubmitterInfoRoundTrip()
        {
            var list = new List<Media> { SetAll(new Media()), new Media() };
            byte[] bytes = Encode(w => MediaListMarshaller.Encode(w, list, null, Brokers));
            Assert.Equal(MediaListMarshaller.SizeOf(list), bytes.Length);
            Assert.Equal(list, MediaListMarshaller.Decode(Reader(bytes), null, Brokers));

            foreach (var info in new[] { new SubmitterInfo { Submitter = SubmitterType.Jmf, SubmitterDocId = "doc" }, new SubmitterInfo() })
            {
                bytes = Encode(w => SubmitterInfoMarshaller.Encode(w, info, null, Brokers));
                Assert.Equal(SubmitterInfoMarshaller.SizeOf(info), bytes.Length);
                Assert.Equal(info, SubmitterInfoMarshaller.Decode(Reader(bytes), null, Brokers));
            }
        }

        [Fact]
        public void NegativeListCountsAreRejected()
        {
            // An int32 count of -1 at the start of the list must raise InvalidDataException in
            // both list marshallers.
            byte[] bytes = BitConverter.GetBytes(-1);
            Assert.Throws<InvalidDataException>(() => MediaListMarshaller.Decode(Reader(bytes), null, Brokers));
            Assert.Throws<InvalidDataException>(() => MediaMediaPrintModeAssociationListMarshaller.Decode(Reader(bytes), null, Brokers));
        }

        [Fact]
        public void BadStringLengthsAreRejected()
        {
            // The bytes are a true flag followed by an int32 string length. A length of -1 must
            // give InvalidDataException. A length of 5 with only one byte present must give
            // EndOfStreamException.
            byte[] negative = Encode(w => { w.Write(true); w.Write(-1); });
            byte[] beyondTheData = Encode(w => { w.Write(true); w.Write(5); w.Write((byte)'a'); });
            Assert.Throws<InvalidDataException>(() => MediaPrintModeMarshaller.Decode(Reader(negative), null, Brokers));
            Assert.Throws<EndOfStreamException>(() => MediaPrintModeMarshaller.Decode(Reader(beyondTheData), null, Brokers));
        }

        [Fact]
        public void RecordCutShortEndsTheStream()
        {
            byte[] bytes = Encode(w => AccountingStructMarshaller.Encode(w, Full(), null, Brokers));
            // Dropping the last byte of a full record must end the stream during Decode.
            byte[] cut = bytes.Take(bytes.Length - 1).ToArray();
            Assert.Throws<EndOfStreamException>(() => AccountingStructMarshaller.Decode(Reader(cut), null, Brokers));
        }

        [Fact]
        public void NullAssociationListFailsTheAssert()
        {
            // Dus.Assert, as shown, fails through Fatal, which throws InvalidOperationException.
            // The test expects that type, with the field's name in the message.
            var record = new AccountingStruct { MediaMediaPrintModeAssociations = null };
            var e = Assert.Throws<InvalidOperationException>(() => Encode(w => AccountingStructMarshaller.Encode(w, record, null, Brokers)));
            Assert.Contains("MediaMediaPrintModeAssociations", e.Message);
        }
    }
}
