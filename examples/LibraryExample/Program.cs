// The library example: an AccountingStruct with media associations through its wire format, then
// one DummyDontUse call over the IPC2 bus to a server registered in this process.
using System;
using System.IO;
using Ixvera.IFace.Accountsettings;

namespace LibraryExample
{
    /// <summary>
    /// Serves the bus side of the example call. Its one method prints a line, so the output shows
    /// that the proxy call below reached this object.
    /// </summary>
    class PrintingDummyDontUse : IDummyDontUse
    {
        public void DummyDontUse()
        {
            Console.WriteLine("server: DummyDontUse() called");
        }
    }

    static class Program
    {
        static void Main()
        {
            var record = new AccountingStruct
            {
                DocumentId = "doc-17",
                JobType = JobTypes.Copy,
                UserName = "alice",
                StartTime = new Ixvera.IFace.Accountsettings.DateTime { Year = 2026, Month = 12, Day = 14, Hours = 9, Minutes = 30 },
                Result = ResultTypes.Done,
                NofPrintedA4Bw = 12,
                InkMicr = 3,
            };
            record.MediaMediaPrintModeAssociations.Add(new MediaMediaPrintModeAssociation { Media = new Media { Format = "A4", Weight = 80, NofDuplex = 6 }, MediaPrintMode = new MediaPrintMode { Name = "duplex" } });
            record.MediaMediaPrintModeAssociations.Add(new MediaMediaPrintModeAssociation { Media = new Media { Format = "A3", IsTab = true } });

            var stream = new MemoryStream();
            AccountingStructMarshaller.Encode(new BinaryWriter(stream), record, null, new InterfaceBrokers());
            // Prints the bytes actually written beside SizeOf's count, so any disagreement between
            // the two shows up in the output.
            Console.WriteLine("encoded " + stream.Length + " bytes, SizeOf says " + AccountingStructMarshaller.SizeOf(record));
            // The writer leaves the position at the end of the data, so the reader has to start
            // again from 0 or it would find nothing to decode.
            stream.Position = 0;
            AccountingStruct decoded = AccountingStructMarshaller.Decode(new BinaryReader(stream), null, new InterfaceBrokers());
            Print("original", record);
            Print("decoded", decoded);
            // Uses AccountingStruct's == operator. The wire-format tests expect a decoded record
            // to compare equal to the record that was encoded.
            Console.WriteLine("equal: " + (record == decoded));

            // The server is registered before Connect so the proxy has something to reach. The
            // proxy is disconnected before the server is unregistered.
            DummyDontUseConnector.RegisterServer(new PrintingDummyDontUse());
            IDummyDontUse proxy = DummyDontUseConnector.Connect();
            Console.WriteLine("client: connected, calling DummyDontUse()");
            proxy.DummyDontUse();
            DummyDontUseConnector.Disconnect(proxy);
            DummyDontUseConnector.UnregisterServer();
            Console.WriteLine("client: disconnected, server unregistered");
        }

        static void Print(string name, AccountingStruct record)
        {
            Console.WriteLine(name + ": " + record);
            foreach (MediaMediaPrintModeAssociation association in record.MediaMediaPrintModeAssociations)
            {
                Console.WriteLine("  " + association);
            }
        }
    }
}
