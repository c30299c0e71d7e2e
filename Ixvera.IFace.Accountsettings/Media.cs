/*
 * Holds a print-media description of fifteen optional attributes, each a nullable int, nullable
 * bool or string whose Has property only reports whether it is non-null. Copying, equality,
 * hashing and text output all walk the fields in declaration order and treat null as its own
 * value. MediaMarshaller turns a Media into bytes and back: SizeOf predicts the byte count, Encode
 * writes a presence flag per field followed by the value when set, and Decode rebuilds the object
 * by reading that same sequence. The three marshaller methods share no state; they agree only on
 * field order and on which primitive marshaller handles each field type, so a change to one must
 * be made in all three.
 */
namespace Ixvera.IFace.Accountsettings
{
    /// <summary>
    /// Print media description where every field is optional; null means not set and is distinct
    /// from zero, false or an empty string, both in equality and on the wire.
    /// </summary>
    public class Media
    {
        /// <summary>
        /// Each Has property is computed from its field on every read, so it cannot drift from the
        /// value; assigning null to Width makes HasWidth false at once, and there is no separate
        /// way to mark a field absent.
        /// </summary>
        public bool HasWidth { get { return Width != null; } }
        public int? Width { get; set; }
        public bool HasHeight { get { return Height != null; } }
        public int? Height { get; set; }
        public bool HasNofSimplex { get { return NofSimplex != null; } }
        public int? NofSimplex { get; set; }
        public bool HasNofDuplex { get { return NofDuplex != null; } }
        public int? NofDuplex { get; set; }
        public bool HasFormat { get { return Format != null; } }
        public string Format { get; set; }
        public bool HasType { get { return Type != null; } }
        public string Type { get; set; }
        public bool HasWeight { get { return Weight != null; } }
        public int? Weight { get; set; }
        public bool HasColor { get { return Color != null; } }
        public string Color { get; set; }
        public bool HasName { get { return Name != null; } }
        public string Name { get; set; }
        public bool HasCycleLength { get { return CycleLength != null; } }
        public int? CycleLength { get; set; }
        public bool HasIsInsert { get { return IsInsert != null; } }
        public bool? IsInsert { get; set; }
        public bool HasIsTab { get { return IsTab != null; } }
        public bool? IsTab { get; set; }
        public bool HasPunchCount { get { return PunchCount != null; } }
        public int? PunchCount { get; set; }
        public bool HasTypeId { get { return TypeId != null; } }
        public string TypeId { get; set; }
        public bool HasNofSheetsPulled { get { return NofSheetsPulled != null; } }
        public int? NofSheetsPulled { get; set; }
        /// <summary>
        /// Leaves every field null, so a fresh Media reports false from every Has property and
        /// encodes as fifteen false flags and nothing else.
        /// </summary>
        public Media()
        {
        }
        /// <summary>
        /// Dereferences orig for every field, so a null argument throws NullReferenceException
        /// before anything is copied.
        /// </summary>
        public Media(Media orig)
        {
            // All members are nullable value types or strings, so this shallow copy shares nothing
            // mutable with orig.
            Width = orig.Width;
            Height = orig.Height;
            NofSimplex = orig.NofSimplex;
            NofDuplex = orig.NofDuplex;
            Format = orig.Format;
            Type = orig.Type;
            Weight = orig.Weight;
            Color = orig.Color;
            Name = orig.Name;
            CycleLength = orig.CycleLength;
            IsInsert = orig.IsInsert;
            IsTab = orig.IsTab;
            PunchCount = orig.PunchCount;
            TypeId = orig.TypeId;
            NofSheetsPulled = orig.NofSheetsPulled;
        }
        public override int GetHashCode()
        {
            // XOR over set fields only; two media whose only difference is which of two
            // equal-valued fields is set, such as Width 210 versus Height 210, share a hash.
            int hash = 0;
            // Int32 hashes to its own value, so Width 210 contributes 210. A field set to 0
            // contributes nothing and hashes like an unset field, although == tells them apart.
            // Two set fields with equal values cancel out: Width 210 with Height 210 adds 210 ^
            // 210 = 0.
            if (Width != null) hash ^= Width.GetHashCode();
            if (Height != null) hash ^= Height.GetHashCode();
            if (NofSimplex != null) hash ^= NofSimplex.GetHashCode();
            if (NofDuplex != null) hash ^= NofDuplex.GetHashCode();
            if (Format != null) hash ^= Format.GetHashCode();
            if (Type != null) hash ^= Type.GetHashCode();
            if (Weight != null) hash ^= Weight.GetHashCode();
            if (Color != null) hash ^= Color.GetHashCode();
            if (Name != null) hash ^= Name.GetHashCode();
            if (CycleLength != null) hash ^= CycleLength.GetHashCode();
            // Boolean hashes to 1 for true and 0 for false, so IsInsert false hashes the same as
            // IsInsert unset.
            if (IsInsert != null) hash ^= IsInsert.GetHashCode();
            if (IsTab != null) hash ^= IsTab.GetHashCode();
            if (PunchCount != null) hash ^= PunchCount.GetHashCode();
            if (TypeId != null) hash ^= TypeId.GetHashCode();
            if (NofSheetsPulled != null) hash ^= NofSheetsPulled.GetHashCode();
            return hash;
        }
        /// <summary>
        /// The is test is false for null and for other types, so Equals(null) returns false without
        /// reaching the operator.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj is Media) && this == (Media)obj;
        }
        /// <summary>
        /// String fields are compared with string ==, which is ordinal and case-sensitive, so
        /// Format "A4" and "a4" are unequal, and an empty string is unequal to null.
        /// </summary>
        public static bool operator ==(Media lhs, Media rhs)
        {
            if (object.ReferenceEquals(lhs, rhs))
                return true;
            if (object.ReferenceEquals(lhs, null) || object.ReferenceEquals(rhs, null))
                return false;
            // Lifted nullable comparison: null equals only null, and null never equals 0 or false.
            return (true
                && lhs.Width == rhs.Width
                && lhs.Height == rhs.Height
                && lhs.NofSimplex == rhs.NofSimplex
                && lhs.NofDuplex == rhs.NofDuplex
                && lhs.Format == rhs.Format
                && lhs.Type == rhs.Type
                && lhs.Weight == rhs.Weight
                && lhs.Color == rhs.Color
                && lhs.Name == rhs.Name
                && lhs.CycleLength == rhs.CycleLength
                && lhs.IsInsert == rhs.IsInsert
                && lhs.IsTab == rhs.IsTab
                && lhs.PunchCount == rhs.PunchCount
                && lhs.TypeId == rhs.TypeId
                && lhs.NofSheetsPulled == rhs.NofSheetsPulled
            );
        }
        /// <summary>
        /// Defined as the exact negation of ==, so the reference and null shortcuts give matching
        /// answers here: two nulls are not unequal, and one null is unequal to anything else.
        /// </summary>
        public static bool operator !=(Media lhs, Media rhs)
        {
            return !(lhs == rhs);
        }
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("Media");
            // Missing fields print as 'none' rather than being dropped, so every field always
            // appears in the output in a fixed order.
            if (Width != null) {
                sb.Append("; width=");
                // Nullable ToString on a set value prints the underlying int, so Width 210 appears
                // as "; width=210".
                sb.Append(Width.ToString());
            } else {
                sb.Append("; width='none'");
            }
            if (Height != null) {
                sb.Append("; height=");
                sb.Append(Height.ToString());
            } else {
                sb.Append("; height='none'");
            }
            if (NofSimplex != null) {
                sb.Append("; nof_simplex=");
                sb.Append(NofSimplex.ToString());
            } else {
                sb.Append("; nof_simplex='none'");
            }
            if (NofDuplex != null) {
                sb.Append("; nof_duplex=");
                sb.Append(NofDuplex.ToString());
            } else {
                sb.Append("; nof_duplex='none'");
            }
            if (Format != null) {
                sb.Append("; format=");
                // An empty Format is non-null and prints as "; format=" with nothing after it,
                // which stays distinguishable from the 'none' marker.
                sb.Append(Format.ToString());
            } else {
                sb.Append("; format='none'");
            }
            if (Type != null) {
                sb.Append("; type=");
                sb.Append(Type.ToString());
            } else {
                sb.Append("; type='none'");
            }
            if (Weight != null) {
                sb.Append("; weight=");
                sb.Append(Weight.ToString());
            } else {
                sb.Append("; weight='none'");
            }
            if (Color != null) {
                sb.Append("; color=");
                sb.Append(Color.ToString());
            } else {
                sb.Append("; color='none'");
            }
            if (Name != null) {
                sb.Append("; name=");
                sb.Append(Name.ToString());
            } else {
                sb.Append("; name='none'");
            }
            if (CycleLength != null) {
                sb.Append("; cycle_length=");
                sb.Append(CycleLength.ToString());
            } else {
                sb.Append("; cycle_length='none'");
            }
            // A set bool prints as True or False via Nullable ToString.
            if (IsInsert != null) {
                sb.Append("; is_insert=");
                sb.Append(IsInsert.ToString());
            } else {
                sb.Append("; is_insert='none'");
            }
            if (IsTab != null) {
                sb.Append("; is_tab=");
                sb.Append(IsTab.ToString());
            } else {
                sb.Append("; is_tab='none'");
            }
            if (PunchCount != null) {
                sb.Append("; punch_count=");
                sb.Append(PunchCount.ToString());
            } else {
                sb.Append("; punch_count='none'");
            }
            if (TypeId != null) {
                sb.Append("; type_id=");
                sb.Append(TypeId.ToString());
            } else {
                sb.Append("; type_id='none'");
            }
            if (NofSheetsPulled != null) {
                sb.Append("; nof_sheets_pulled=");
                sb.Append(NofSheetsPulled.ToString());
            } else {
                sb.Append("; nof_sheets_pulled='none'");
            }
            return sb.ToString();
        }
    }
}

namespace Ixvera.IFace.Accountsettings
{
    using System;
    using System.IO;
    /// <summary>
    /// Wire format is fifteen flag-prefixed optional fields in declaration order; adding, removing
    /// or reordering a field changes the format for both ends and must be done in SizeOf, Encode
    /// and Decode together.
    /// </summary>
    public static class MediaMarshaller
    {
        /// <summary>
        /// Sum of one flag byte per field plus each present value's size; a Media with no fields
        /// set is exactly 15 bytes.
        /// </summary>
        public static int SizeOf(Media value)
        {
            // Must reach the same total as the bytes Encode writes. For example, a Media with only
            // Width and Name set costs 15 flag bytes plus IntMarshaller.SizeOf of the width plus
            // StringMarshaller.SizeOf of the name. A null value argument throws on the first field
            // access.
            int size = 0;
            // The conditional operator evaluates only the chosen branch, so Width.Value is read
            // only when Width is set and cannot throw InvalidOperationException here.
            size += (1 + (value.Width == null ? 0 : IntMarshaller.SizeOf(value.Width.Value)));
            size += (1 + (value.Height == null ? 0 : IntMarshaller.SizeOf(value.Height.Value)));
            size += (1 + (value.NofSimplex == null ? 0 : IntMarshaller.SizeOf(value.NofSimplex.Value)));
            size += (1 + (value.NofDuplex == null ? 0 : IntMarshaller.SizeOf(value.NofDuplex.Value)));
            // An empty string counts as present and adds StringMarshaller's size for it on top of
            // the flag byte, because only null is treated as absent.
            size += (1 + (value.Format == null ? 0 : StringMarshaller.SizeOf(value.Format)));
            size += (1 + (value.Type == null ? 0 : StringMarshaller.SizeOf(value.Type)));
            size += (1 + (value.Weight == null ? 0 : IntMarshaller.SizeOf(value.Weight.Value)));
            size += (1 + (value.Color == null ? 0 : StringMarshaller.SizeOf(value.Color)));
            size += (1 + (value.Name == null ? 0 : StringMarshaller.SizeOf(value.Name)));
            size += (1 + (value.CycleLength == null ? 0 : IntMarshaller.SizeOf(value.CycleLength.Value)));
            // Bool payloads are measured by BoolMarshaller, while the presence flag itself is a
            // raw BinaryWriter bool.
            size += (1 + (value.IsInsert == null ? 0 : BoolMarshaller.SizeOf(value.IsInsert.Value)));
            size += (1 + (value.IsTab == null ? 0 : BoolMarshaller.SizeOf(value.IsTab.Value)));
            size += (1 + (value.PunchCount == null ? 0 : IntMarshaller.SizeOf(value.PunchCount.Value)));
            size += (1 + (value.TypeId == null ? 0 : StringMarshaller.SizeOf(value.TypeId)));
            size += (1 + (value.NofSheetsPulled == null ? 0 : IntMarshaller.SizeOf(value.NofSheetsPulled.Value)));
            return size;
        }
        /// <summary>
        /// Each block writes the presence flag and then, only when set, the value; the flag is a
        /// plain BinaryWriter bool, not a value marshaller.
        /// </summary>
        public static void Encode(BinaryWriter toSend, Media item, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            {
                // The property is read once into a local, so the flag and the value written after
                // it come from the same read.
                int? subject = item.Width;
                // BinaryWriter writes a bool as a single byte, 1 or 0, which is what the 1 added
                // per field in SizeOf accounts for.
                toSend.Write(subject != null);
                if (subject != null) {
                    // The guard above makes Value safe. The value goes through IntMarshaller with
                    // the connection handler, so its width on the wire is IntMarshaller's choice,
                    // not BinaryWriter's.
                    IntMarshaller.Encode(toSend, subject.Value, ch);
                }
            }
            {
                int? subject = item.Height;
                toSend.Write(subject != null);
                if (subject != null) {
                    IntMarshaller.Encode(toSend, subject.Value, ch);
                }
            }
            {
                int? subject = item.NofSimplex;
                toSend.Write(subject != null);
                if (subject != null) {
                    IntMarshaller.Encode(toSend, subject.Value, ch);
                }
            }
            {
                int? subject = item.NofDuplex;
                toSend.Write(subject != null);
                if (subject != null) {
                    IntMarshaller.Encode(toSend, subject.Value, ch);
                }
            }
            {
                // A set string, even an empty one, is written as flag true plus StringMarshaller's
                // encoding, so the receiver gets an empty string rather than null.
                string subject = item.Format;
                toSend.Write(subject != null);
                if (subject != null) {
                    StringMarshaller.Encode(toSend, subject, ch);
                }
            }
            {
                string subject = item.Type;
                toSend.Write(subject != null);
                if (subject != null) {
                    StringMarshaller.Encode(toSend, subject, ch);
                }
            }
            {
                int? subject = item.Weight;
                toSend.Write(subject != null);
                if (subject != null) {
                    IntMarshaller.Encode(toSend, subject.Value, ch);
                }
            }
            {
                string subject = item.Color;
                toSend.Write(subject != null);
                if (subject != null) {
                    StringMarshaller.Encode(toSend, subject, ch);
                }
            }
            {
                string subject = item.Name;
                toSend.Write(subject != null);
                if (subject != null) {
                    StringMarshaller.Encode(toSend, subject, ch);
                }
            }
            {
                int? subject = item.CycleLength;
                toSend.Write(subject != null);
                if (subject != null) {
                    IntMarshaller.Encode(toSend, subject.Value, ch);
                }
            }
            {
                // A set bool costs two marks on the wire: the presence flag and then
                // BoolMarshaller's payload. IsInsert false is therefore flag true followed by
                // false, while unset is a lone false flag.
                bool? subject = item.IsInsert;
                toSend.Write(subject != null);
                if (subject != null) {
                    BoolMarshaller.Encode(toSend, subject.Value, ch);
                }
            }
            {
                bool? subject = item.IsTab;
                toSend.Write(subject != null);
                if (subject != null) {
                    BoolMarshaller.Encode(toSend, subject.Value, ch);
                }
            }
            {
                int? subject = item.PunchCount;
                toSend.Write(subject != null);
                if (subject != null) {
                    IntMarshaller.Encode(toSend, subject.Value, ch);
                }
            }
            {
                string subject = item.TypeId;
                toSend.Write(subject != null);
                if (subject != null) {
                    StringMarshaller.Encode(toSend, subject, ch);
                }
            }
            {
                // NofSheetsPulled is the last field, so the encoded Media ends right after its
                // flag or value, and whatever the caller writes next follows at once with no
                // terminator.
                int? subject = item.NofSheetsPulled;
                toSend.Write(subject != null);
                if (subject != null) {
                    IntMarshaller.Encode(toSend, subject.Value, ch);
                }
            }
        }
        /// <summary>
        /// Reads flags and values in the same fifteen-field order Encode writes; a false flag
        /// leaves that property null.
        /// </summary>
        public static Media Decode(BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Starts from an all-null Media, so a field whose flag is false needs no assignment to
            // end up absent.
            Media value = new Media();
            // ReadBoolean consumes one byte and treats any nonzero byte as true. If the stream
            // ends early it throws EndOfStreamException and the partly filled value is discarded.
            // A misread flag shifts every later read, so this order must match Encode exactly.
            if (data.ReadBoolean())
                {
                    value.Width = IntMarshaller.Decode(data, ch);
                }
            if (data.ReadBoolean())
                {
                    value.Height = IntMarshaller.Decode(data, ch);
                }
            if (data.ReadBoolean())
                {
                    value.NofSimplex = IntMarshaller.Decode(data, ch);
                }
            if (data.ReadBoolean())
                {
                    value.NofDuplex = IntMarshaller.Decode(data, ch);
                }
            if (data.ReadBoolean())
                {
                    value.Format = StringMarshaller.Decode(data, ch);
                }
            if (data.ReadBoolean())
                {
                    value.Type = StringMarshaller.Decode(data, ch);
                }
            if (data.ReadBoolean())
                {
                    value.Weight = IntMarshaller.Decode(data, ch);
                }
            if (data.ReadBoolean())
                {
                    value.Color = StringMarshaller.Decode(data, ch);
                }
            if (data.ReadBoolean())
                {
                    value.Name = StringMarshaller.Decode(data, ch);
                }
            if (data.ReadBoolean())
                {
                    value.CycleLength = IntMarshaller.Decode(data, ch);
                }
            if (data.ReadBoolean())
                {
                    // The decoded bool is lifted into bool? on assignment, so a received false
                    // becomes a set IsInsert of false, not null.
                    value.IsInsert = BoolMarshaller.Decode(data, ch);
                }
            if (data.ReadBoolean())
                {
                    value.IsTab = BoolMarshaller.Decode(data, ch);
                }
            if (data.ReadBoolean())
                {
                    value.PunchCount = IntMarshaller.Decode(data, ch);
                }
            if (data.ReadBoolean())
                {
                    value.TypeId = StringMarshaller.Decode(data, ch);
                }
            if (data.ReadBoolean())
                {
                    value.NofSheetsPulled = IntMarshaller.Decode(data, ch);
                }
            // The reader is left just past the last field, which lets a caller such as
            // MediaMediaPrintModeAssociationMarshaller go straight on to read the next flag from
            // the same stream.
            return value;
        }
    }
}
