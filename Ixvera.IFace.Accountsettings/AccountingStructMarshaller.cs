/*
 * Serializes an AccountingStruct record into a BinaryWriter, rebuilds it from a BinaryReader, and
 * computes in advance how many bytes the encoding takes. The layout is thirty optional fields,
 * then a mandatory list of MediaMediaPrintModeAssociation entries, then twenty-three more optional
 * fields. Each optional field is a one-byte presence flag followed by its payload only when
 * present. Payload bytes come from the per-type marshallers for strings, ints, the two enums,
 * times and the list. The three methods share no state and agree only through the order of their
 * statements, so any field added, removed or moved must change the same way in SizeOf, Encode and
 * Decode.
 */
namespace Ixvera.IFace.Accountsettings
{
    /// <summary>
    /// Converts an AccountingStruct to and from the binary message. SizeOf, Encode and Decode must
    /// visit the fields in the same order and apply the same presence rules, or a reader will
    /// mis-frame every field that follows.
    /// </summary>
    public static class AccountingStructMarshaller
    {
        /// <summary>
        /// Returns the number of bytes Encode writes for this value. Each optional field costs one
        /// flag byte whether or not it is set, plus its payload only when set. There are 53 flags,
        /// so a record with every optional field absent comes to 53 bytes plus whatever the
        /// association list costs.
        /// </summary>
        public static int SizeOf(AccountingStruct value)
        {
            // The total starts at zero and each field adds to it in wire order. Nothing is cached,
            // so every call walks all 53 flags and the list again. A null value throws
            // NullReferenceException at the first property access below.
            int ret = 0;
            // This is the presence flag for DocumentId, and it matches the bool that
            // BinaryWriter.Write writes as a single byte.
            ret += 1;
            // Presence is a null test, not an emptiness test. An empty string is non-null, so it
            // still costs the flag plus whatever StringMarshaller.SizeOf returns for it.
            if (value.DocumentId != null) ret += StringMarshaller.SizeOf(value.DocumentId);
            ret += 1;
            if (value.JobId != null) ret += StringMarshaller.SizeOf(value.JobId);
            ret += 1;
            // JobType is a nullable enum, and only HasValue decides presence. An enum member equal
            // to the type's default still counts its payload, and only a missing value costs the
            // flag byte alone.
            if (value.JobType.HasValue) ret += JobTypesMarshaller.SizeOf(value.JobType.Value);
            ret += 1;
            if (value.PrintMode != null) ret += StringMarshaller.SizeOf(value.PrintMode);
            ret += 1;
            // StartTime, ReadyTime and ReceptionTime use the same flag-then-payload pattern as the
            // other optional fields. The payload size comes from DateTimeMarshaller.
            if (value.StartTime != null) ret += DateTimeMarshaller.SizeOf(value.StartTime);
            ret += 1;
            // Presence is judged by HasValue, not by the number. For example, ActiveTimeSeconds =
            // 0 costs 1 + IntMarshaller.SizeOf(0), while ActiveTimeSeconds = null costs only the 1
            // counted just above.
            if (value.ActiveTimeSeconds.HasValue) ret += IntMarshaller.SizeOf(value.ActiveTimeSeconds.Value);
            ret += 1;
            if (value.IdleTimeSeconds.HasValue) ret += IntMarshaller.SizeOf(value.IdleTimeSeconds.Value);
            ret += 1;
            if (value.ReadyTime != null) ret += DateTimeMarshaller.SizeOf(value.ReadyTime);
            ret += 1;
            // Result follows the same rule as JobType, with its payload size taken from
            // ResultTypesMarshaller.
            if (value.Result.HasValue) ret += ResultTypesMarshaller.SizeOf(value.Result.Value);
            ret += 1;
            if (value.ReceptionTime != null) ret += DateTimeMarshaller.SizeOf(value.ReceptionTime);
            ret += 1;
            if (value.OperatorNote != null) ret += StringMarshaller.SizeOf(value.OperatorNote);
            ret += 1;
            // NofCopiesRequested is the one int inside the run of strings from OperatorNote to
            // JobAddressee. Its position here has to match its position in Encode and Decode,
            // because the pairs are unrolled one field at a time with no loop.
            if (value.NofCopiesRequested.HasValue) ret += IntMarshaller.SizeOf(value.NofCopiesRequested.Value);
            ret += 1;
            if (value.UserName != null) ret += StringMarshaller.SizeOf(value.UserName);
            ret += 1;
            if (value.JobName != null) ret += StringMarshaller.SizeOf(value.JobName);
            ret += 1;
            if (value.CostCentre != null) ret += StringMarshaller.SizeOf(value.CostCentre);
            ret += 1;
            if (value.Custom != null) ret += StringMarshaller.SizeOf(value.Custom);
            ret += 1;
            if (value.AccountId != null) ret += StringMarshaller.SizeOf(value.AccountId);
            ret += 1;
            if (value.JobAddressee != null) ret += StringMarshaller.SizeOf(value.JobAddressee);
            ret += 1;
            // The scan, staple and finished-set counters are counted in the order NofScanA4,
            // NofScanA3, NofSingleStaples, NofDoubleStaples, NofFinishedSets, the same order the
            // other two methods use.
            if (value.NofScanA4.HasValue) ret += IntMarshaller.SizeOf(value.NofScanA4.Value);
            ret += 1;
            if (value.NofScanA3.HasValue) ret += IntMarshaller.SizeOf(value.NofScanA3.Value);
            ret += 1;
            if (value.NofSingleStaples.HasValue) ret += IntMarshaller.SizeOf(value.NofSingleStaples.Value);
            ret += 1;
            if (value.NofDoubleStaples.HasValue) ret += IntMarshaller.SizeOf(value.NofDoubleStaples.Value);
            ret += 1;
            if (value.NofFinishedSets.HasValue) ret += IntMarshaller.SizeOf(value.NofFinishedSets.Value);
            ret += 1;
            // OutputDestination is a string placed between two runs of int counters. Its payload
            // size comes from StringMarshaller rather than IntMarshaller.
            if (value.OutputDestination != null) ret += StringMarshaller.SizeOf(value.OutputDestination);
            ret += 1;
            // The four printed-page counters come in the order A4 Bw, A4 C, A3 Bw, A3 C. Swapping
            // two of them here would not change the total, but swapping them in Encode or Decode
            // alone would exchange their values on the far side.
            if (value.NofPrintedA4Bw.HasValue) ret += IntMarshaller.SizeOf(value.NofPrintedA4Bw.Value);
            ret += 1;
            if (value.NofPrintedA4C.HasValue) ret += IntMarshaller.SizeOf(value.NofPrintedA4C.Value);
            ret += 1;
            if (value.NofPrintedA3Bw.HasValue) ret += IntMarshaller.SizeOf(value.NofPrintedA3Bw.Value);
            ret += 1;
            if (value.NofPrintedA3C.HasValue) ret += IntMarshaller.SizeOf(value.NofPrintedA3C.Value);
            ret += 1;
            // TonerBlackMg and TonerColorMg are the last optional fields before the list. With
            // both set, this pair adds 2 + IntMarshaller.SizeOf(TonerBlackMg) +
            // IntMarshaller.SizeOf(TonerColorMg).
            if (value.TonerBlackMg.HasValue) ret += IntMarshaller.SizeOf(value.TonerBlackMg.Value);
            ret += 1;
            if (value.TonerColorMg.HasValue) ret += IntMarshaller.SizeOf(value.TonerColorMg.Value);
            // The association list is not optional, so no flag byte is counted before it. Adding
            // one here without adding it in Encode and Decode would throw off the size by one
            // byte.
            ret += MediaMediaPrintModeAssociationListMarshaller.SizeOf(value.MediaMediaPrintModeAssociations);
            // After the list, counting resumes with the flag for NofPunches, in the same order
            // Encode writes them.
            ret += 1;
            // Worked example: NofPunches = 5 adds 1 + IntMarshaller.SizeOf(5) to the total, while
            // NofPunches = null adds only the 1 counted above. The same holds for each counter
            // through InkMicr.
            if (value.NofPunches.HasValue) ret += IntMarshaller.SizeOf(value.NofPunches.Value);
            ret += 1;
            if (value.NofCreases.HasValue) ret += IntMarshaller.SizeOf(value.NofCreases.Value);
            ret += 1;
            if (value.NofFolds.HasValue) ret += IntMarshaller.SizeOf(value.NofFolds.Value);
            ret += 1;
            if (value.NofBooklets.HasValue) ret += IntMarshaller.SizeOf(value.NofBooklets.Value);
            ret += 1;
            if (value.NofBinds.HasValue) ret += IntMarshaller.SizeOf(value.NofBinds.Value);
            ret += 1;
            // OperatorName is the only string after the list. Every other field from NofPunches to
            // InkMicr is an int sized by IntMarshaller.
            if (value.OperatorName != null) ret += StringMarshaller.SizeOf(value.OperatorName);
            ret += 1;
            if (value.NofPrintedXlBw.HasValue) ret += IntMarshaller.SizeOf(value.NofPrintedXlBw.Value);
            ret += 1;
            if (value.NofPrintedXlC.HasValue) ret += IntMarshaller.SizeOf(value.NofPrintedXlC.Value);
            ret += 1;
            if (value.PrintedArea.HasValue) ret += IntMarshaller.SizeOf(value.PrintedArea.Value);
            ret += 1;
            if (value.SurfaceAreaBlack.HasValue) ret += IntMarshaller.SizeOf(value.SurfaceAreaBlack.Value);
            ret += 1;
            if (value.SurfaceAreaColor.HasValue) ret += IntMarshaller.SizeOf(value.SurfaceAreaColor.Value);
            ret += 1;
            // The page-length, ink and colour fields below keep the order Encode writes them in.
            // That order is the contract, because none of these fields carries a name or tag on
            // the wire.
            if (value.PageLengthBlack.HasValue) ret += IntMarshaller.SizeOf(value.PageLengthBlack.Value);
            ret += 1;
            if (value.PageLengthColor.HasValue) ret += IntMarshaller.SizeOf(value.PageLengthColor.Value);
            ret += 1;
            if (value.InkBlack.HasValue) ret += IntMarshaller.SizeOf(value.InkBlack.Value);
            ret += 1;
            if (value.InkColorCyan.HasValue) ret += IntMarshaller.SizeOf(value.InkColorCyan.Value);
            ret += 1;
            if (value.InkColorMagenta.HasValue) ret += IntMarshaller.SizeOf(value.InkColorMagenta.Value);
            ret += 1;
            if (value.InkColorYellow.HasValue) ret += IntMarshaller.SizeOf(value.InkColorYellow.Value);
            ret += 1;
            if (value.InkColorBlack.HasValue) ret += IntMarshaller.SizeOf(value.InkColorBlack.Value);
            ret += 1;
            // ColorGrip sits between the ink fields and the three MICR page counters, matching its
            // place in Encode and Decode.
            if (value.ColorGrip.HasValue) ret += IntMarshaller.SizeOf(value.ColorGrip.Value);
            ret += 1;
            if (value.NofPrintedA4Micr.HasValue) ret += IntMarshaller.SizeOf(value.NofPrintedA4Micr.Value);
            ret += 1;
            if (value.NofPrintedA3Micr.HasValue) ret += IntMarshaller.SizeOf(value.NofPrintedA3Micr.Value);
            ret += 1;
            if (value.NofPrintedXlMicr.HasValue) ret += IntMarshaller.SizeOf(value.NofPrintedXlMicr.Value);
            ret += 1;
            // InkMicr is the last field counted. The value returned is only meaningful while it
            // equals the number of bytes Encode writes for the same value, and this method never
            // checks that itself.
            if (value.InkMicr.HasValue) ret += IntMarshaller.SizeOf(value.InkMicr.Value);
            return ret;
        }

        /// <summary>
        /// Writes every field in the fixed wire order. Each optional field is written as a bool
        /// flag and, only when the flag is true, its payload. The association list is written with
        /// no flag and must not be null. The ch and brokers arguments are passed through to the
        /// nested marshallers unchanged.
        /// </summary>
        public static void Encode(System.IO.BinaryWriter toSend, AccountingStruct item, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Each property is read once into a local, so the flag and the payload below come from
            // the same read. A null item throws NullReferenceException here, before any byte is
            // written.
            string e_DocumentId = item.DocumentId;
            // The flag is written before the payload because Decode reads the bool first to decide
            // whether a payload follows.
            toSend.Write(e_DocumentId != null);
            // The same null test guards both the flag and the payload. A true flag is therefore
            // always followed by exactly one StringMarshaller payload, and a false flag by
            // nothing.
            if (e_DocumentId != null)
            {
                // This method only passes ch on to every nested encoder and does not use it
                // itself.
                StringMarshaller.Encode(toSend, e_DocumentId, ch);
            }
            string e_JobId = item.JobId;
            toSend.Write(e_JobId != null);
            if (e_JobId != null)
            {
                StringMarshaller.Encode(toSend, e_JobId, ch);
            }
            // Enum-typed optional fields go through their own marshaller, so their payload size is
            // whatever that marshaller defines.
            System.Nullable<JobTypes> e_JobType = item.JobType;
            // HasValue supplies the flag, and the unwrapped Value is what gets encoded, so
            // JobTypesMarshaller is never handed a missing value.
            toSend.Write(e_JobType.HasValue);
            if (e_JobType.HasValue)
            {
                JobTypesMarshaller.Encode(toSend, e_JobType.Value, ch);
            }
            string e_PrintMode = item.PrintMode;
            toSend.Write(e_PrintMode != null);
            if (e_PrintMode != null)
            {
                StringMarshaller.Encode(toSend, e_PrintMode, ch);
            }
            DateTime e_StartTime = item.StartTime;
            toSend.Write(e_StartTime != null);
            if (e_StartTime != null)
            {
                // Only the DateTime encoders take brokers. The string and int encoders take only
                // ch.
                DateTimeMarshaller.Encode(toSend, e_StartTime, ch, brokers);
            }
            // ActiveTimeSeconds and IdleTimeSeconds are written back to back. If IdleTimeSeconds
            // is absent, the single false byte for it comes right after ActiveTimeSeconds'
            // payload, and the ReadyTime flag follows that byte.
            System.Nullable<int> e_ActiveTimeSeconds = item.ActiveTimeSeconds;
            toSend.Write(e_ActiveTimeSeconds.HasValue);
            if (e_ActiveTimeSeconds.HasValue)
            {
                IntMarshaller.Encode(toSend, e_ActiveTimeSeconds.Value, ch);
            }
            System.Nullable<int> e_IdleTimeSeconds = item.IdleTimeSeconds;
            toSend.Write(e_IdleTimeSeconds.HasValue);
            if (e_IdleTimeSeconds.HasValue)
            {
                IntMarshaller.Encode(toSend, e_IdleTimeSeconds.Value, ch);
            }
            DateTime e_ReadyTime = item.ReadyTime;
            toSend.Write(e_ReadyTime != null);
            if (e_ReadyTime != null)
            {
                DateTimeMarshaller.Encode(toSend, e_ReadyTime, ch, brokers);
            }
            // Result uses ResultTypesMarshaller with the same HasValue-then-Value pattern as
            // JobType.
            System.Nullable<ResultTypes> e_Result = item.Result;
            toSend.Write(e_Result.HasValue);
            if (e_Result.HasValue)
            {
                ResultTypesMarshaller.Encode(toSend, e_Result.Value, ch);
            }
            DateTime e_ReceptionTime = item.ReceptionTime;
            toSend.Write(e_ReceptionTime != null);
            if (e_ReceptionTime != null)
            {
                DateTimeMarshaller.Encode(toSend, e_ReceptionTime, ch, brokers);
            }
            string e_OperatorNote = item.OperatorNote;
            toSend.Write(e_OperatorNote != null);
            if (e_OperatorNote != null)
            {
                StringMarshaller.Encode(toSend, e_OperatorNote, ch);
            }
            // Worked example: NofCopiesRequested = 3 writes a true byte and then IntMarshaller's
            // encoding of 3. A null value writes a single false byte and nothing else.
            System.Nullable<int> e_NofCopiesRequested = item.NofCopiesRequested;
            toSend.Write(e_NofCopiesRequested.HasValue);
            if (e_NofCopiesRequested.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofCopiesRequested.Value, ch);
            }
            // UserName through JobAddressee are six consecutive strings. They differ only in which
            // property they read, so a mix-up between two of them keeps the byte count the same
            // but swaps the values for the reader.
            string e_UserName = item.UserName;
            toSend.Write(e_UserName != null);
            if (e_UserName != null)
            {
                StringMarshaller.Encode(toSend, e_UserName, ch);
            }
            string e_JobName = item.JobName;
            toSend.Write(e_JobName != null);
            if (e_JobName != null)
            {
                StringMarshaller.Encode(toSend, e_JobName, ch);
            }
            string e_CostCentre = item.CostCentre;
            toSend.Write(e_CostCentre != null);
            if (e_CostCentre != null)
            {
                StringMarshaller.Encode(toSend, e_CostCentre, ch);
            }
            string e_Custom = item.Custom;
            toSend.Write(e_Custom != null);
            if (e_Custom != null)
            {
                StringMarshaller.Encode(toSend, e_Custom, ch);
            }
            string e_AccountId = item.AccountId;
            toSend.Write(e_AccountId != null);
            if (e_AccountId != null)
            {
                StringMarshaller.Encode(toSend, e_AccountId, ch);
            }
            string e_JobAddressee = item.JobAddressee;
            toSend.Write(e_JobAddressee != null);
            if (e_JobAddressee != null)
            {
                StringMarshaller.Encode(toSend, e_JobAddressee, ch);
            }
            // The scan, staple and finished-set counters follow in the same order SizeOf counts
            // them.
            System.Nullable<int> e_NofScanA4 = item.NofScanA4;
            toSend.Write(e_NofScanA4.HasValue);
            if (e_NofScanA4.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofScanA4.Value, ch);
            }
            System.Nullable<int> e_NofScanA3 = item.NofScanA3;
            toSend.Write(e_NofScanA3.HasValue);
            if (e_NofScanA3.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofScanA3.Value, ch);
            }
            System.Nullable<int> e_NofSingleStaples = item.NofSingleStaples;
            toSend.Write(e_NofSingleStaples.HasValue);
            if (e_NofSingleStaples.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofSingleStaples.Value, ch);
            }
            System.Nullable<int> e_NofDoubleStaples = item.NofDoubleStaples;
            toSend.Write(e_NofDoubleStaples.HasValue);
            if (e_NofDoubleStaples.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofDoubleStaples.Value, ch);
            }
            System.Nullable<int> e_NofFinishedSets = item.NofFinishedSets;
            toSend.Write(e_NofFinishedSets.HasValue);
            if (e_NofFinishedSets.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofFinishedSets.Value, ch);
            }
            // OutputDestination is the one string between the two int runs and takes the string
            // encoder.
            string e_OutputDestination = item.OutputDestination;
            toSend.Write(e_OutputDestination != null);
            if (e_OutputDestination != null)
            {
                StringMarshaller.Encode(toSend, e_OutputDestination, ch);
            }
            // The printed-page counters are written in the order A4 Bw, A4 C, A3 Bw, A3 C. Decode
            // assigns them in exactly this order.
            System.Nullable<int> e_NofPrintedA4Bw = item.NofPrintedA4Bw;
            toSend.Write(e_NofPrintedA4Bw.HasValue);
            if (e_NofPrintedA4Bw.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofPrintedA4Bw.Value, ch);
            }
            System.Nullable<int> e_NofPrintedA4C = item.NofPrintedA4C;
            toSend.Write(e_NofPrintedA4C.HasValue);
            if (e_NofPrintedA4C.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofPrintedA4C.Value, ch);
            }
            System.Nullable<int> e_NofPrintedA3Bw = item.NofPrintedA3Bw;
            toSend.Write(e_NofPrintedA3Bw.HasValue);
            if (e_NofPrintedA3Bw.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofPrintedA3Bw.Value, ch);
            }
            System.Nullable<int> e_NofPrintedA3C = item.NofPrintedA3C;
            toSend.Write(e_NofPrintedA3C.HasValue);
            if (e_NofPrintedA3C.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofPrintedA3C.Value, ch);
            }
            // The two toner counters are the last flagged fields before the list.
            System.Nullable<int> e_TonerBlackMg = item.TonerBlackMg;
            toSend.Write(e_TonerBlackMg.HasValue);
            if (e_TonerBlackMg.HasValue)
            {
                IntMarshaller.Encode(toSend, e_TonerBlackMg.Value, ch);
            }
            System.Nullable<int> e_TonerColorMg = item.TonerColorMg;
            toSend.Write(e_TonerColorMg.HasValue);
            if (e_TonerColorMg.HasValue)
            {
                IntMarshaller.Encode(toSend, e_TonerColorMg.Value, ch);
            }
            // This field alone has no presence flag on the wire. A null list is reported through
            // the assertion before encoding is attempted.
            System.Collections.Generic.List<MediaMediaPrintModeAssociation> e_MediaMediaPrintModeAssociations = item.MediaMediaPrintModeAssociations;
            // The check on the list runs before the list marshaller is called. Execution reaches
            // the list encoder only if Assert returns, and what Assert does on a false condition
            // is decided there, not here.
            Ixvera.Proglibs.Dus.Dus.Assert(e_MediaMediaPrintModeAssociations != null, "Marshalling error: Non-optional element 'item.MediaMediaPrintModeAssociations' in struct 'AccountingStruct' is null!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_x64\\interfaces\\InterMediates\\accountsettings.ifcodegen\\generated\\cs2\\accountsettings\\csharp2\\src\\AccountingStructMarshaller.cs", 265, "Encode");
            // The list marshaller writes its own framing, so the next byte after it is the
            // NofPunches flag.
            MediaMediaPrintModeAssociationListMarshaller.Encode(toSend, e_MediaMediaPrintModeAssociations, ch, brokers);
            // The fields from here on follow the list. Their relative order must stay identical in
            // SizeOf and Decode.
            System.Nullable<int> e_NofPunches = item.NofPunches;
            // Flag-then-payload writing resumes with NofPunches. The finishing counters follow in
            // the order punches, creases, folds, booklets, binds.
            toSend.Write(e_NofPunches.HasValue);
            if (e_NofPunches.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofPunches.Value, ch);
            }
            System.Nullable<int> e_NofCreases = item.NofCreases;
            toSend.Write(e_NofCreases.HasValue);
            if (e_NofCreases.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofCreases.Value, ch);
            }
            System.Nullable<int> e_NofFolds = item.NofFolds;
            toSend.Write(e_NofFolds.HasValue);
            if (e_NofFolds.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofFolds.Value, ch);
            }
            System.Nullable<int> e_NofBooklets = item.NofBooklets;
            toSend.Write(e_NofBooklets.HasValue);
            if (e_NofBooklets.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofBooklets.Value, ch);
            }
            System.Nullable<int> e_NofBinds = item.NofBinds;
            toSend.Write(e_NofBinds.HasValue);
            if (e_NofBinds.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofBinds.Value, ch);
            }
            // OperatorName is the only string after the list, so it is the only field in this
            // block that goes through StringMarshaller.
            string e_OperatorName = item.OperatorName;
            toSend.Write(e_OperatorName != null);
            if (e_OperatorName != null)
            {
                StringMarshaller.Encode(toSend, e_OperatorName, ch);
            }
            // The XL printed-page counters come in the order Bw then C, mirroring the A4 and A3
            // pairs earlier.
            System.Nullable<int> e_NofPrintedXlBw = item.NofPrintedXlBw;
            toSend.Write(e_NofPrintedXlBw.HasValue);
            if (e_NofPrintedXlBw.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofPrintedXlBw.Value, ch);
            }
            System.Nullable<int> e_NofPrintedXlC = item.NofPrintedXlC;
            toSend.Write(e_NofPrintedXlC.HasValue);
            if (e_NofPrintedXlC.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofPrintedXlC.Value, ch);
            }
            // PrintedArea and the two surface-area fields are int payloads, so a present value
            // adds IntMarshaller's encoding after its true flag.
            System.Nullable<int> e_PrintedArea = item.PrintedArea;
            toSend.Write(e_PrintedArea.HasValue);
            if (e_PrintedArea.HasValue)
            {
                IntMarshaller.Encode(toSend, e_PrintedArea.Value, ch);
            }
            System.Nullable<int> e_SurfaceAreaBlack = item.SurfaceAreaBlack;
            toSend.Write(e_SurfaceAreaBlack.HasValue);
            if (e_SurfaceAreaBlack.HasValue)
            {
                IntMarshaller.Encode(toSend, e_SurfaceAreaBlack.Value, ch);
            }
            System.Nullable<int> e_SurfaceAreaColor = item.SurfaceAreaColor;
            toSend.Write(e_SurfaceAreaColor.HasValue);
            if (e_SurfaceAreaColor.HasValue)
            {
                IntMarshaller.Encode(toSend, e_SurfaceAreaColor.Value, ch);
            }
            // The page-length pair keeps the order black then colour, matching SizeOf and Decode.
            System.Nullable<int> e_PageLengthBlack = item.PageLengthBlack;
            toSend.Write(e_PageLengthBlack.HasValue);
            if (e_PageLengthBlack.HasValue)
            {
                IntMarshaller.Encode(toSend, e_PageLengthBlack.Value, ch);
            }
            System.Nullable<int> e_PageLengthColor = item.PageLengthColor;
            toSend.Write(e_PageLengthColor.HasValue);
            if (e_PageLengthColor.HasValue)
            {
                IntMarshaller.Encode(toSend, e_PageLengthColor.Value, ch);
            }
            // The ink fields are written in the order black, cyan, magenta, yellow, then
            // InkColorBlack. InkBlack and InkColorBlack are two distinct fields and must not be
            // merged.
            System.Nullable<int> e_InkBlack = item.InkBlack;
            toSend.Write(e_InkBlack.HasValue);
            if (e_InkBlack.HasValue)
            {
                IntMarshaller.Encode(toSend, e_InkBlack.Value, ch);
            }
            System.Nullable<int> e_InkColorCyan = item.InkColorCyan;
            toSend.Write(e_InkColorCyan.HasValue);
            if (e_InkColorCyan.HasValue)
            {
                IntMarshaller.Encode(toSend, e_InkColorCyan.Value, ch);
            }
            System.Nullable<int> e_InkColorMagenta = item.InkColorMagenta;
            toSend.Write(e_InkColorMagenta.HasValue);
            if (e_InkColorMagenta.HasValue)
            {
                IntMarshaller.Encode(toSend, e_InkColorMagenta.Value, ch);
            }
            System.Nullable<int> e_InkColorYellow = item.InkColorYellow;
            toSend.Write(e_InkColorYellow.HasValue);
            if (e_InkColorYellow.HasValue)
            {
                IntMarshaller.Encode(toSend, e_InkColorYellow.Value, ch);
            }
            System.Nullable<int> e_InkColorBlack = item.InkColorBlack;
            toSend.Write(e_InkColorBlack.HasValue);
            if (e_InkColorBlack.HasValue)
            {
                IntMarshaller.Encode(toSend, e_InkColorBlack.Value, ch);
            }
            // ColorGrip comes before the MICR counters.
            System.Nullable<int> e_ColorGrip = item.ColorGrip;
            toSend.Write(e_ColorGrip.HasValue);
            if (e_ColorGrip.HasValue)
            {
                IntMarshaller.Encode(toSend, e_ColorGrip.Value, ch);
            }
            // The MICR page counters come in the order A4, A3, XL, followed by InkMicr.
            System.Nullable<int> e_NofPrintedA4Micr = item.NofPrintedA4Micr;
            toSend.Write(e_NofPrintedA4Micr.HasValue);
            if (e_NofPrintedA4Micr.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofPrintedA4Micr.Value, ch);
            }
            System.Nullable<int> e_NofPrintedA3Micr = item.NofPrintedA3Micr;
            toSend.Write(e_NofPrintedA3Micr.HasValue);
            if (e_NofPrintedA3Micr.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofPrintedA3Micr.Value, ch);
            }
            System.Nullable<int> e_NofPrintedXlMicr = item.NofPrintedXlMicr;
            toSend.Write(e_NofPrintedXlMicr.HasValue);
            if (e_NofPrintedXlMicr.HasValue)
            {
                IntMarshaller.Encode(toSend, e_NofPrintedXlMicr.Value, ch);
            }
            System.Nullable<int> e_InkMicr = item.InkMicr;
            toSend.Write(e_InkMicr.HasValue);
            if (e_InkMicr.HasValue)
            {
                // This is the last field. Nothing after InkMicr is written, so any new field has
                // to be appended in all three methods at the same position.
                IntMarshaller.Encode(toSend, e_InkMicr.Value, ch);
            }
        }

        /// <summary>
        /// Reads the fields in the same order Encode wrote them. An optional field whose flag is
        /// false is left as the default of a fresh AccountingStruct, so absent strings stay null
        /// and absent numbers stay without a value. A stream that ends early makes BinaryReader
        /// throw EndOfStreamException, and the partly built record is discarded.
        /// </summary>
        public static AccountingStruct Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // A fresh record is created and filled in place. A field whose flag is false is simply
            // not assigned, so Decode never writes null or an empty value itself.
            AccountingStruct ret = new AccountingStruct();
            // ReadBoolean consumes the flag byte. When the flag is false, no payload bytes are
            // consumed for this field.
            if (data.ReadBoolean())
            {
                // This call consumes the payload that follows a true flag. Reading too few or too
                // many bytes would make every later ReadBoolean land on the wrong byte.
                ret.DocumentId = StringMarshaller.Decode(data, ch);
            }
            // ReadBoolean treats any nonzero byte as true. A nonzero byte in a flag position is
            // therefore taken as present, and the bytes after it are read as that field's payload.
            if (data.ReadBoolean())
            {
                ret.JobId = StringMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                // The decoded enum is assigned to the nullable JobType property, which from then
                // on has HasValue true.
                ret.JobType = JobTypesMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.PrintMode = StringMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                // The time fields are assigned only when their flag was set. Otherwise they keep
                // the value that the AccountingStruct constructor gave them.
                ret.StartTime = DateTimeMarshaller.Decode(data, ch, brokers);
            }
            if (data.ReadBoolean())
            {
                // Worked example: if the bytes here are 01, an int payload, then 00,
                // ActiveTimeSeconds is set, IdleTimeSeconds is left without a value, and the next
                // ReadBoolean reads the ReadyTime flag.
                ret.ActiveTimeSeconds = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.IdleTimeSeconds = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.ReadyTime = DateTimeMarshaller.Decode(data, ch, brokers);
            }
            if (data.ReadBoolean())
            {
                // Result is decoded only behind its flag, the same way JobType is.
                ret.Result = ResultTypesMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.ReceptionTime = DateTimeMarshaller.Decode(data, ch, brokers);
            }
            if (data.ReadBoolean())
            {
                ret.OperatorNote = StringMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                // NofCopiesRequested is the one int read in the middle of the string run, at the
                // same position Encode wrote it.
                ret.NofCopiesRequested = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.UserName = StringMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.JobName = StringMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.CostCentre = StringMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.Custom = StringMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.AccountId = StringMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.JobAddressee = StringMarshaller.Decode(data, ch);
            }
            // The scan, staple and finished-set counters are read back in the order SizeOf counts
            // them and Encode writes them.
            if (data.ReadBoolean())
            {
                ret.NofScanA4 = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofScanA3 = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofSingleStaples = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofDoubleStaples = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofFinishedSets = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                // OutputDestination is read with the string decoder, between the two int runs.
                ret.OutputDestination = StringMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                // The printed-page counters are assigned in the order A4 Bw, A4 C, A3 Bw, A3 C, so
                // each value lands in the property it was written from.
                ret.NofPrintedA4Bw = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofPrintedA4C = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofPrintedA3Bw = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofPrintedA3C = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                // The toner pair is the last flagged input before the unconditional list read.
                ret.TonerBlackMg = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.TonerColorMg = IntMarshaller.Decode(data, ch);
            }
            // The list is read unconditionally, with no flag byte before it, mirroring Encode.
            ret.MediaMediaPrintModeAssociations = MediaMediaPrintModeAssociationListMarshaller.Decode(data, ch, brokers);
            // Flagged optional fields resume here with NofPunches.
            if (data.ReadBoolean())
            {
                // Worked example: bytes 01, an int payload for 5, then 00 set NofPunches to 5 and
                // leave NofCreases without a value. The next ReadBoolean reads the NofFolds flag.
                ret.NofPunches = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofCreases = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofFolds = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofBooklets = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofBinds = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                // OperatorName is the only string read after the list.
                ret.OperatorName = StringMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofPrintedXlBw = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofPrintedXlC = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                // PrintedArea and the surface-area fields are read as ints whenever their flag is
                // true.
                ret.PrintedArea = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.SurfaceAreaBlack = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.SurfaceAreaColor = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                // The page-length pair is read in the order black then colour.
                ret.PageLengthBlack = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.PageLengthColor = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                // The ink fields are read in the order black, cyan, magenta, yellow, then
                // InkColorBlack, matching Encode one for one.
                ret.InkBlack = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.InkColorCyan = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.InkColorMagenta = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.InkColorYellow = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.InkColorBlack = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                // ColorGrip precedes the MICR counters, which are read in the order A4, A3, XL.
                ret.ColorGrip = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofPrintedA4Micr = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofPrintedA3Micr = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                ret.NofPrintedXlMicr = IntMarshaller.Decode(data, ch);
            }
            if (data.ReadBoolean())
            {
                // InkMicr is the last field read. A record whose flags say nothing more is present
                // still consumes exactly one flag byte for each of the 53 optional fields.
                ret.InkMicr = IntMarshaller.Decode(data, ch);
            }
            // The reader is left positioned just past InkMicr, so a caller can continue reading
            // any data that follows the record.
            return ret;
        }
    }
}
