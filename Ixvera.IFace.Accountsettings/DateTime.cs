/*
 * Defines a six-field timestamp (year, month, day, hours, minutes, seconds) with copying, value
 * equality and text output, plus a marshaller that sends it as six integers through IntMarshaller.
 * SizeOf, Encode and Decode walk the fields in the same fixed order, so Decode reads back field
 * for field what Encode wrote. No field is range-checked: any int, such as a month of 13, is
 * stored, compared and sent as is.
 */
namespace Ixvera.IFace.Accountsettings
{
    public class DateTime
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public int Day { get; set; }
        public int Hours { get; set; }
        public int Minutes { get; set; }
        public int Seconds { get; set; }
        public DateTime()
        {
        }
        /// <summary>
        /// Copies all six fields from orig, which must not be null or the first read throws a
        /// NullReferenceException.
        /// </summary>
        public DateTime(DateTime orig)
        {
            Year = orig.Year;
            Month = orig.Month;
            Day = orig.Day;
            Hours = orig.Hours;
            Minutes = orig.Minutes;
            Seconds = orig.Seconds;
        }
        /// <summary>
        /// XOR of the six field hashes, so objects that == treats as equal always get the same
        /// hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (0
                ^Year.GetHashCode()
                ^Month.GetHashCode()
                ^Day.GetHashCode()
                ^Hours.GetHashCode()
                ^Minutes.GetHashCode()
                ^Seconds.GetHashCode()
            );
        }
        /// <summary>
        /// Delegates to the == operator; a null obj, or one of another type, fails the is test and
        /// gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj is DateTime) && this == (DateTime)obj;
        }
        public static bool operator ==(DateTime lhs, DateTime rhs)
        {
            // The same reference, including both null, is equal; after that, exactly one null is
            // unequal, which keeps the field reads below from touching null.
            if (object.ReferenceEquals(lhs, rhs))
                return true;
            if (object.ReferenceEquals(lhs, null) || object.ReferenceEquals(rhs, null))
                return false;
            return (true
                && lhs.Year == rhs.Year
                && lhs.Month == rhs.Month
                && lhs.Day == rhs.Day
                && lhs.Hours == rhs.Hours
                && lhs.Minutes == rhs.Minutes
                && lhs.Seconds == rhs.Seconds
            );
        }
        public static bool operator !=(DateTime lhs, DateTime rhs)
        {
            return !(lhs == rhs);
        }
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("DateTime");
            sb.Append("; year=");
            sb.Append(Year.ToString());
            sb.Append("; month=");
            sb.Append(Month.ToString());
            sb.Append("; day=");
            sb.Append(Day.ToString());
            sb.Append("; hours=");
            sb.Append(Hours.ToString());
            sb.Append("; minutes=");
            sb.Append(Minutes.ToString());
            sb.Append("; seconds=");
            sb.Append(Seconds.ToString());
            return sb.ToString();
        }
    }
}

namespace Ixvera.IFace.Accountsettings
{
    using System;
    using System.IO;
    public static class DateTimeMarshaller
    {
        /// <summary>
        /// Sum of the six integer sizes, with no presence flag, because int fields can never be
        /// null.
        /// </summary>
        public static int SizeOf(DateTime value)
        {
            int size = 0;
            size += IntMarshaller.SizeOf(value.Year);
            size += IntMarshaller.SizeOf(value.Month);
            size += IntMarshaller.SizeOf(value.Day);
            size += IntMarshaller.SizeOf(value.Hours);
            size += IntMarshaller.SizeOf(value.Minutes);
            size += IntMarshaller.SizeOf(value.Seconds);
            return size;
        }
        /// <summary>
        /// Writes Year, Month, Day, Hours, Minutes, Seconds in that order; Decode must read in
        /// exactly this order, or every later field is misread.
        /// </summary>
        public static void Encode(BinaryWriter toSend, DateTime item, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IntMarshaller.Encode(toSend, item.Year, ch);
            IntMarshaller.Encode(toSend, item.Month, ch);
            IntMarshaller.Encode(toSend, item.Day, ch);
            IntMarshaller.Encode(toSend, item.Hours, ch);
            IntMarshaller.Encode(toSend, item.Minutes, ch);
            IntMarshaller.Encode(toSend, item.Seconds, ch);
        }
        public static DateTime Decode(BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Object initializer assignments run in written order, so each Decode call takes the
            // next integer in the order Encode wrote them.
            return new DateTime {
                    Year = IntMarshaller.Decode(data, ch),
                    Month = IntMarshaller.Decode(data, ch),
                    Day = IntMarshaller.Decode(data, ch),
                    Hours = IntMarshaller.Decode(data, ch),
                    Minutes = IntMarshaller.Decode(data, ch),
                    Seconds = IntMarshaller.Decode(data, ch),
                };
        }
    }
}
