/*
 * Defines a value holding an optional submitter kind and an optional document id, compared by
 * field values, together with binary codecs for it, for the three enums and for a list of
 * associations. Each optional field is written as a presence boolean followed by the value only
 * when present. Enums travel as 32-bit integers, and lists as an Int32 count followed by the
 * elements. SizeOf follows the same byte layout as Encode, and Decode reads the fields in the
 * order Encode writes them.
 */
namespace Ixvera.IFace.Accountsettings
{
    using System;
    using System.Collections.Generic;
    using Ixvera.Proglibs.Ipc2;

    public class SubmitterInfo
    {
        public bool HasSubmitter
        {
            get { return Submitter != null; }
        }
        public SubmitterType? Submitter { get; set; }
        public bool HasSubmitterDocId
        {
            get { return SubmitterDocId != null; }
        }
        public string SubmitterDocId { get; set; }

        public SubmitterInfo()
        { }
        /// <summary>
        /// Copies both fields, and the string reference is shared because strings are immutable.
        /// </summary>
        public SubmitterInfo(SubmitterInfo orig)
        {
            this.Submitter = orig.Submitter;
            this.SubmitterDocId = orig.SubmitterDocId;
        }

        /// <summary>
        /// XORs the hashes of the fields that are present, starting from 0, so a null field adds
        /// nothing. An instance with both fields null hashes to 0, and equal instances get equal
        /// hashes, as Equals requires.
        /// </summary>
        public override int GetHashCode()
        {
            int myHash = 0;
            if (Submitter != null)
                myHash ^= Submitter.GetHashCode();
            if (SubmitterDocId != null)
                myHash ^= SubmitterDocId.GetHashCode();
            return myHash;
        }
        
        public override bool Equals(Object obj)
        {
            // After the type check this defers to the == operator, so equality goes by field
            // values rather than by reference.
            return obj is SubmitterInfo && this == (SubmitterInfo)obj;
        }

        public static bool operator == (SubmitterInfo lhs, SubmitterInfo rhs)
        {
            // This handles both the same instance and the case where both sides are null.
            if (ReferenceEquals(lhs, rhs))
                return true;

            // If one is null, but not both, return false.
            if (((object)lhs == null) || ((object)rhs == null))
                return false;

            // Lifted nullable enum comparison is true when both are null or both hold the same
            // value, and string == compares contents.
            return (lhs.Submitter == rhs.Submitter) && (lhs.SubmitterDocId == rhs.SubmitterDocId);
        }

        public static bool operator != (SubmitterInfo lhs, SubmitterInfo rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// For Submitter = Lui and no document id this yields "SubmitterInfo; submitter=Lui;
        /// submitter_doc_id='none'".
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("SubmitterInfo");

            if (Submitter != null)
            {
                sb.Append("; submitter=");
                sb.Append(Submitter.ToString());
            }
            else
                sb.Append("; submitter=\'none\'");

            if (SubmitterDocId != null)
            {
                sb.Append("; submitter_doc_id=");
                sb.Append(SubmitterDocId.ToString());
            }
            else
                sb.Append("; submitter_doc_id=\'none\'");

            return sb.ToString();
        }
    }

    public static class SubmitterInfoMarshaller
    {
        /// <summary>
        /// Counts one byte per presence flag plus the size of each present field. For example, a
        /// set submitter and no document id gives 1 + 4 + 1 = 6 bytes. The value itself must not be
        /// null.
        /// </summary>
        public static int SizeOf(SubmitterInfo value)
        {
            return 0
            + (1 + (!value.Submitter.HasValue ? 0 : SubmitterTypeMarshaller.SizeOf(value.Submitter.Value)))
            + (1 + (value.SubmitterDocId == null ? 0 : StringMarshaller.SizeOf(value.SubmitterDocId)));
        }


        public static void Encode(System.IO.BinaryWriter toSend, SubmitterInfo item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var submitter = item.Submitter;
            // BinaryWriter stores a bool as one byte, which matches the 1 counted in SizeOf.
            toSend.Write(submitter != null);
            if (submitter != null)
            {
                SubmitterTypeMarshaller.Encode(toSend, submitter.Value, ch);
            };
            var submitterDocId = item.SubmitterDocId;
            toSend.Write(submitterDocId != null);
            if (submitterDocId != null)
            {
                StringMarshaller.Encode(toSend, submitterDocId, ch);
            };
        }

        public static SubmitterInfo Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var ret = new SubmitterInfo();
            // The flags are read in the same order Encode writes them, and a field whose flag is
            // false stays null.
            if (data.ReadBoolean())
            {
                ret.Submitter = SubmitterTypeMarshaller.Decode(data, ch);
            };
            if (data.ReadBoolean())
            {
                ret.SubmitterDocId = StringMarshaller.Decode(data, ch);
            };
            return ret;
        }
    }


    public static class JobTypesMarshaller
    {
        /// <summary>
        /// The enum is sent as an Int32, so it takes 4 bytes whatever its value.
        /// </summary>
        public static int SizeOf(JobTypes value)
        {
            return 4;
        }

        public static void Encode(System.IO.BinaryWriter toSend, JobTypes value, ConnectionHandler ch)
        {
            toSend.Write((Int32)value);
        }

        public static JobTypes Decode(System.IO.BinaryReader data, ConnectionHandler ch)
        {
            // The cast does no range check, so an integer outside the declared members becomes an
            // unnamed enum value.
            return (JobTypes) data.ReadInt32();
        }
    }
    public static class ResultTypesMarshaller
    {
        public static int SizeOf(ResultTypes value)
        {
            return 4;
        }

        public static void Encode(System.IO.BinaryWriter toSend, ResultTypes value, ConnectionHandler ch)
        {
            toSend.Write((Int32)value);
        }

        public static ResultTypes Decode(System.IO.BinaryReader data, ConnectionHandler ch)
        {
            return (ResultTypes) data.ReadInt32();
        }
    }
    public static class SubmitterTypeMarshaller
    {
        public static int SizeOf(SubmitterType value)
        {
            return 4;
        }

        public static void Encode(System.IO.BinaryWriter toSend, SubmitterType value, ConnectionHandler ch)
        {
            toSend.Write((Int32)value);
        }

        public static SubmitterType Decode(System.IO.BinaryReader data, ConnectionHandler ch)
        {
            return (SubmitterType) data.ReadInt32();
        }
    }
    public static class MediaMediaPrintModeAssociationListMarshaller
    {
        /// <summary>
        /// Counts 4 bytes for the count plus each element's size, so an empty list gives 4.
        /// </summary>
        public static int SizeOf(List<MediaMediaPrintModeAssociation> value)
        {
            int ret = 4;
            foreach(var association in value)
            ret += MediaMediaPrintModeAssociationMarshaller.SizeOf(association);
            return ret;
        }

        public static void Encode(System.IO.BinaryWriter toSend, List<MediaMediaPrintModeAssociation> mediaMediaPrintModeAssociationList, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Encode works on a shallow copy of the input list and writes its count before the
            // elements, in list order.
            List<MediaMediaPrintModeAssociation> list = new List<MediaMediaPrintModeAssociation>(mediaMediaPrintModeAssociationList);
            int length = list.Count;
            toSend.Write(length);
            foreach(var association in list)
            Ixvera.IFace.Accountsettings.MediaMediaPrintModeAssociationMarshaller.Encode(toSend, association, ch, brokers);
        }

        public static List<MediaMediaPrintModeAssociation> Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var length = data.ReadInt32();
            // Without this check a negative count would skip the loop and quietly return an empty
            // list.
            if (length < 0)
                throw new System.IO.InvalidDataException("Negative list length: " + length);
            var ret = new List<MediaMediaPrintModeAssociation>();
            // Elements are appended in the order Encode wrote them.
            for(var i = 0; i < length; i++)
            ret.Add(MediaMediaPrintModeAssociationMarshaller.Decode(data, ch, brokers));
            return ret;
        }
    }
}
