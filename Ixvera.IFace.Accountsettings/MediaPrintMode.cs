/*
 * Holds a media print mode identified only by an optional Name string. It supports copying,
 * equality on that name, text output, and a marshaller that sends the name behind a one-byte
 * presence flag.
 */
namespace Ixvera.IFace.Accountsettings
{
    public class MediaPrintMode
    {
        public bool HasName { get { return Name != null; } }
        public string Name { get; set; }
        public MediaPrintMode()
        {
        }
        public MediaPrintMode(MediaPrintMode orig)
        {
            // Strings are immutable, so sharing the reference still gives an independent copy.
            Name = orig.Name;
        }
        public override int GetHashCode()
        {
            int hash = 0;
            // A null Name leaves the hash at 0; string hashing is by content, so equal names give
            // equal hashes.
            if (Name != null) hash ^= Name.GetHashCode();
            return hash;
        }
        public override bool Equals(object obj)
        {
            return (obj is MediaPrintMode) && this == (MediaPrintMode)obj;
        }
        public static bool operator ==(MediaPrintMode lhs, MediaPrintMode rhs)
        {
            if (object.ReferenceEquals(lhs, rhs))
                return true;
            if (object.ReferenceEquals(lhs, null) || object.ReferenceEquals(rhs, null))
                return false;
            // String == compares contents ordinally, so names that differ only in case are
            // unequal, and two null names are equal.
            return lhs.Name == rhs.Name;
        }
        public static bool operator !=(MediaPrintMode lhs, MediaPrintMode rhs)
        {
            return !(lhs == rhs);
        }
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("MediaPrintMode");
            if (Name != null) {
                sb.Append("; name=");
                sb.Append(Name.ToString());
            } else {
                sb.Append("; name='none'");
            }
            return sb.ToString();
        }
    }
}

namespace Ixvera.IFace.Accountsettings
{
    using System.IO;
    public static class MediaPrintModeMarshaller
    {
        public static int SizeOf(MediaPrintMode value)
        {
            int size = 0;
            // A null Name costs only the 1 flag byte; otherwise the size is the flag plus
            // StringMarshaller's size.
            size += (1 + (value.Name == null ? 0 : StringMarshaller.SizeOf(value.Name)));
            return size;
        }
        public static void Encode(BinaryWriter toSend, MediaPrintMode item, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            {
                string subject = item.Name;
                toSend.Write(subject != null);
                if (subject != null) {
                    StringMarshaller.Encode(toSend, subject, ch);
                }
            }
        }
        public static MediaPrintMode Decode(BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            MediaPrintMode value = new MediaPrintMode();
            // A false flag leaves Name null, matching an encoded null Name; a true flag reads the
            // string that StringMarshaller wrote.
            if (data.ReadBoolean())
                {
                    value.Name = StringMarshaller.Decode(data, ch);
                }
            return value;
        }
    }
}
