/*
 * Pairs an optional Media with an optional MediaPrintMode and gives the pair deep copying, value
 * equality, text output and a binary marshaller. Either part may be null, and every member treats
 * null as absent rather than as an error. On the wire, each part is a one-byte presence flag
 * followed by that part's own encoding only when the flag is true. SizeOf, Encode and Decode
 * handle Media first and MediaPrintMode second, and must keep that order in step.
 */
namespace Ixvera.IFace.Accountsettings
{
    public class MediaMediaPrintModeAssociation
    {
        public bool HasMedia { get { return Media != null; } }
        public Ixvera.IFace.Accountsettings.Media Media { get; set; }
        public bool HasMediaPrintMode { get { return MediaPrintMode != null; } }
        public Ixvera.IFace.Accountsettings.MediaPrintMode MediaPrintMode { get; set; }
        public MediaMediaPrintModeAssociation()
        {
        }
        public MediaMediaPrintModeAssociation(MediaMediaPrintModeAssociation orig)
        {
            // Builds new instances through each part's copy constructor, so the copy shares no
            // part with orig; null parts stay null.
            Media = (orig.Media == null ? null : new Ixvera.IFace.Accountsettings.Media(orig.Media));
            MediaPrintMode = (orig.MediaPrintMode == null ? null : new Ixvera.IFace.Accountsettings.MediaPrintMode(orig.MediaPrintMode));
        }
        /// <summary>
        /// A null part adds 0, so with both parts null the hash is 0.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 0;
            if (Media != null) hash ^= Media.GetHashCode();
            if (MediaPrintMode != null) hash ^= MediaPrintMode.GetHashCode();
            return hash;
        }
        public override bool Equals(object obj)
        {
            return (obj is MediaMediaPrintModeAssociation) && this == (MediaMediaPrintModeAssociation)obj;
        }
        /// <summary>
        /// Each part is compared with its own type's == operator; for MediaPrintMode, null matches
        /// only null, and otherwise the names are compared.
        /// </summary>
        public static bool operator ==(MediaMediaPrintModeAssociation lhs, MediaMediaPrintModeAssociation rhs)
        {
            if (object.ReferenceEquals(lhs, rhs))
                return true;
            if (object.ReferenceEquals(lhs, null) || object.ReferenceEquals(rhs, null))
                return false;
            return lhs.Media == rhs.Media
                && lhs.MediaPrintMode == rhs.MediaPrintMode;
        }
        public static bool operator !=(MediaMediaPrintModeAssociation lhs, MediaMediaPrintModeAssociation rhs)
        {
            return !(lhs == rhs);
        }
        /// <summary>
        /// An absent part prints as 'none' instead of being left out, so both keys always appear.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("MediaMediaPrintModeAssociation");
            if (Media != null) {
                sb.Append("; media=");
                sb.Append(Media.ToString());
            } else {
                sb.Append("; media='none'");
            }
            if (MediaPrintMode != null) {
                sb.Append("; media_print_mode=");
                sb.Append(MediaPrintMode.ToString());
            } else {
                sb.Append("; media_print_mode='none'");
            }
            return sb.ToString();
        }
    }
}

namespace Ixvera.IFace.Accountsettings
{
    using System.IO;
    public static class MediaMediaPrintModeAssociationMarshaller
    {
        /// <summary>
        /// Each part costs one flag byte plus its payload when present; with both parts null the
        /// size is 2.
        /// </summary>
        public static int SizeOf(MediaMediaPrintModeAssociation value)
        {
            int size = 0;
            size += (1 + (value.Media == null ? 0 : Ixvera.IFace.Accountsettings.MediaMarshaller.SizeOf(value.Media)));
            size += (1 + (value.MediaPrintMode == null ? 0 : Ixvera.IFace.Accountsettings.MediaPrintModeMarshaller.SizeOf(value.MediaPrintMode)));
            return size;
        }
        /// <summary>
        /// BinaryWriter.Write(bool) writes one byte per flag, which is the 1 counted in SizeOf.
        /// </summary>
        public static void Encode(BinaryWriter toSend, MediaMediaPrintModeAssociation item, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            {
                Ixvera.IFace.Accountsettings.Media subject = item.Media;
                toSend.Write(subject != null);
                if (subject != null) {
                    Ixvera.IFace.Accountsettings.MediaMarshaller.Encode(toSend, subject, ch, brokers);
                }
            }
            {
                Ixvera.IFace.Accountsettings.MediaPrintMode subject = item.MediaPrintMode;
                toSend.Write(subject != null);
                if (subject != null) {
                    Ixvera.IFace.Accountsettings.MediaPrintModeMarshaller.Encode(toSend, subject, ch, brokers);
                }
            }
        }
        /// <summary>
        /// Reads the flags in the order Encode wrote them; a false flag leaves the property null,
        /// so a pair encoded with both parts null decodes with HasMedia and HasMediaPrintMode both
        /// false.
        /// </summary>
        public static MediaMediaPrintModeAssociation Decode(BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            MediaMediaPrintModeAssociation value = new MediaMediaPrintModeAssociation();
            if (data.ReadBoolean())
                {
                    value.Media = Ixvera.IFace.Accountsettings.MediaMarshaller.Decode(data, ch, brokers);
                }
            if (data.ReadBoolean())
                {
                    value.MediaPrintMode = Ixvera.IFace.Accountsettings.MediaPrintModeMarshaller.Decode(data, ch, brokers);
                }
            return value;
        }
    }
}
