/*
 * Builds test data for the account-settings tests. Full fills a record and its media by
 * reflection. Encode and Reader turn a BinaryWriter callback into bytes and wrap bytes to be read
 * back.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Ixvera.IFace.Accountsettings;
using Xunit;

namespace Ixvera.IFace.Accountsettings.Tests
{
    /// <summary>
    /// The tests that use the bus, whose service names are shared, run one after another.
    /// </summary>
    [CollectionDefinition("Bus")]
    public class BusCollection
    {
    }

    internal static class Records
    {
        public static readonly IInterfaceBrokers Brokers = new InterfaceBrokers();

        /// <summary>
        /// Every optional field set to a value of its own, all three times included, and two
        /// associations, the second without a print mode.
        /// </summary>
        public static AccountingStruct Full()
        {
            var record = SetAll(new AccountingStruct());
            record.MediaMediaPrintModeAssociations.Add(new MediaMediaPrintModeAssociation { Media = SetAll(new Media()), MediaPrintMode = new MediaPrintMode { Name = "duplex" } });
            // The second association sets only two media fields.
            record.MediaMediaPrintModeAssociations.Add(new MediaMediaPrintModeAssociation { Media = new Media { Format = "A3", IsTab = false } });
            return record;
        }

        /// <summary>
        /// Sets each public property of the declared type T, not the runtime type, according to its
        /// type. n counts every property, matched or not, so values differ by position: a string
        /// third property gets "välue 3", an int? gets 3007, and bool? is false at odd positions.
        /// Properties of other types keep their values.
        /// </summary>
        public static T SetAll<T>(T target)
        {
            int n = 0;
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                n++;
                if (property.PropertyType == typeof(string)) property.SetValue(target, "välue " + n);
                else if (property.PropertyType == typeof(int?)) property.SetValue(target, n * 1000 + 7);
                else if (property.PropertyType == typeof(bool?)) property.SetValue(target, n % 2 == 0);
                else if (property.PropertyType == typeof(JobTypes?)) property.SetValue(target, JobTypes.Scan2mbx);
                else if (property.PropertyType == typeof(ResultTypes?)) property.SetValue(target, ResultTypes.Abort);
                else if (property.PropertyType == typeof(DateTime)) property.SetValue(target, new DateTime { Year = 2026, Month = 12, Day = n % 28, Hours = 23, Minutes = n % 60, Seconds = 59 });
            }
            return target;
        }

        public static byte[] Encode(System.Action<BinaryWriter> encode)
        {
            var stream = new MemoryStream();
            encode(new BinaryWriter(stream));
            // Returns just the bytes the callback wrote, in order.
            return stream.ToArray();
        }

        public static BinaryReader Reader(byte[] bytes)
        {
            // Reading starts at the first byte.
            return new BinaryReader(new MemoryStream(bytes));
        }
    }
}
