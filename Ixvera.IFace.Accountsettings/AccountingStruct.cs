/*
 * Holds one accounting record of optional values and gives it value semantics: mostly strings and
 * nullable integers, plus three DateTime members and a list of MediaMediaPrintModeAssociation
 * items. A null member means the value is absent, and each Has property reports that test. The
 * copy constructor duplicates a record and builds new copies of the list items. GetHashCode, ==,
 * != and ToString each walk the same members in declaration order. No member is validated, so any
 * value, including a negative count, is stored as given.
 */
using System;

namespace Ixvera.IFace.Accountsettings
{
	/// <summary>
	/// Every string and nullable member starts out null, which the class treats as not reported.
	/// The list starts empty but may be set to null, and each method below handles that case
	/// separately.
	/// </summary>
	public class AccountingStruct
	{
		/// <summary>
		/// Each Has property is a pure null test on its backing property and stores nothing, so its
		/// result changes as soon as the value is set or cleared. An empty string still counts as
		/// present.
		/// </summary>
		public bool HasDocumentId
		{
			// For string members this is a reference null test; for the Nullable members declared
			// below, != null compiles to a HasValue check.
			get { return DocumentId != null; }
		}

		public string DocumentId { get; set; }

		public bool HasJobId
		{
			get { return JobId != null; }
		}

		public string JobId { get; set; }

		public bool HasJobType
		{
			get { return JobType != null; }
		}

		/// <summary>
		/// Because this is nullable, == treats two nulls as equal and treats null as unequal to any
		/// assigned value.
		/// </summary>
		public JobTypes? JobType { get; set; }

		public bool HasPrintMode
		{
			get { return PrintMode != null; }
		}

		public string PrintMode { get; set; }

		public bool HasStartTime
		{
			get { return StartTime != null; }
		}

		public DateTime StartTime { get; set; }

		public bool HasActiveTimeSeconds
		{
			get { return ActiveTimeSeconds != null; }
		}

		/// <summary>
		/// A zero count differs from null. With ActiveTimeSeconds = 0 the Has property is true,
		/// ToString prints active_time_seconds=0 instead of 'none', and == treats 0 and null as
		/// unequal. Both still add 0 to the XOR hash.
		/// </summary>
		public int? ActiveTimeSeconds { get; set; }

		public bool HasIdleTimeSeconds
		{
			get { return IdleTimeSeconds != null; }
		}

		public int? IdleTimeSeconds { get; set; }

		public bool HasReadyTime
		{
			get { return ReadyTime != null; }
		}

		public DateTime ReadyTime { get; set; }

		public bool HasResult
		{
			get { return Result != null; }
		}

		public ResultTypes? Result { get; set; }

		public bool HasReceptionTime
		{
			get { return ReceptionTime != null; }
		}

		public DateTime ReceptionTime { get; set; }

		public bool HasOperatorNote
		{
			get { return OperatorNote != null; }
		}

		public string OperatorNote { get; set; }

		public bool HasNofCopiesRequested
		{
			get { return NofCopiesRequested != null; }
		}

		public int? NofCopiesRequested { get; set; }

		public bool HasUserName
		{
			get { return UserName != null; }
		}

		public string UserName { get; set; }

		public bool HasJobName
		{
			get { return JobName != null; }
		}

		public string JobName { get; set; }

		public bool HasCostCentre
		{
			get { return CostCentre != null; }
		}

		public string CostCentre { get; set; }

		public bool HasCustom
		{
			get { return Custom != null; }
		}

		public string Custom { get; set; }

		public bool HasAccountId
		{
			get { return AccountId != null; }
		}

		public string AccountId { get; set; }

		public bool HasJobAddressee
		{
			get { return JobAddressee != null; }
		}

		public string JobAddressee { get; set; }

		public bool HasNofScanA4
		{
			get { return NofScanA4 != null; }
		}

		public int? NofScanA4 { get; set; }

		public bool HasNofScanA3
		{
			get { return NofScanA3 != null; }
		}

		public int? NofScanA3 { get; set; }

		public bool HasNofSingleStaples
		{
			get { return NofSingleStaples != null; }
		}

		public int? NofSingleStaples { get; set; }

		public bool HasNofDoubleStaples
		{
			get { return NofDoubleStaples != null; }
		}

		public int? NofDoubleStaples { get; set; }

		public bool HasNofFinishedSets
		{
			get { return NofFinishedSets != null; }
		}

		public int? NofFinishedSets { get; set; }

		public bool HasOutputDestination
		{
			get { return OutputDestination != null; }
		}

		public string OutputDestination { get; set; }

		public bool HasNofPrintedA4Bw
		{
			get { return NofPrintedA4Bw != null; }
		}

		public int? NofPrintedA4Bw { get; set; }

		public bool HasNofPrintedA4C
		{
			get { return NofPrintedA4C != null; }
		}

		public int? NofPrintedA4C { get; set; }

		public bool HasNofPrintedA3Bw
		{
			get { return NofPrintedA3Bw != null; }
		}

		public int? NofPrintedA3Bw { get; set; }

		public bool HasNofPrintedA3C
		{
			get { return NofPrintedA3C != null; }
		}

		public int? NofPrintedA3C { get; set; }

		public bool HasTonerBlackMg
		{
			get { return TonerBlackMg != null; }
		}

		public int? TonerBlackMg { get; set; }

		public bool HasTonerColorMg
		{
			get { return TonerColorMg != null; }
		}

		public int? TonerColorMg { get; set; }

		public bool HasNofPunches
		{
			get { return NofPunches != null; }
		}

		public int? NofPunches { get; set; }

		public bool HasNofCreases
		{
			get { return NofCreases != null; }
		}

		public int? NofCreases { get; set; }

		public bool HasNofFolds
		{
			get { return NofFolds != null; }
		}

		public int? NofFolds { get; set; }

		public bool HasNofBooklets
		{
			get { return NofBooklets != null; }
		}

		public int? NofBooklets { get; set; }

		public bool HasNofBinds
		{
			get { return NofBinds != null; }
		}

		public int? NofBinds { get; set; }

		public bool HasOperatorName
		{
			get { return OperatorName != null; }
		}

		public string OperatorName { get; set; }

		public bool HasNofPrintedXlBw
		{
			get { return NofPrintedXlBw != null; }
		}

		public int? NofPrintedXlBw { get; set; }

		public bool HasNofPrintedXlC
		{
			get { return NofPrintedXlC != null; }
		}

		public int? NofPrintedXlC { get; set; }

		public bool HasPrintedArea
		{
			get { return PrintedArea != null; }
		}

		public int? PrintedArea { get; set; }

		public bool HasSurfaceAreaBlack
		{
			get { return SurfaceAreaBlack != null; }
		}

		public int? SurfaceAreaBlack { get; set; }

		public bool HasSurfaceAreaColor
		{
			get { return SurfaceAreaColor != null; }
		}

		public int? SurfaceAreaColor { get; set; }

		public bool HasPageLengthBlack
		{
			get { return PageLengthBlack != null; }
		}

		public int? PageLengthBlack { get; set; }

		public bool HasPageLengthColor
		{
			get { return PageLengthColor != null; }
		}

		public int? PageLengthColor { get; set; }

		public bool HasInkBlack
		{
			get { return InkBlack != null; }
		}

		public int? InkBlack { get; set; }

		public bool HasInkColorCyan
		{
			get { return InkColorCyan != null; }
		}

		public int? InkColorCyan { get; set; }

		public bool HasInkColorMagenta
		{
			get { return InkColorMagenta != null; }
		}

		public int? InkColorMagenta { get; set; }

		public bool HasInkColorYellow
		{
			get { return InkColorYellow != null; }
		}

		public int? InkColorYellow { get; set; }

		public bool HasInkColorBlack
		{
			get { return InkColorBlack != null; }
		}

		public int? InkColorBlack { get; set; }

		public bool HasColorGrip
		{
			get { return ColorGrip != null; }
		}

		public int? ColorGrip { get; set; }

		public bool HasNofPrintedA4Micr
		{
			get { return NofPrintedA4Micr != null; }
		}

		public int? NofPrintedA4Micr { get; set; }

		public bool HasNofPrintedA3Micr
		{
			get { return NofPrintedA3Micr != null; }
		}

		public int? NofPrintedA3Micr { get; set; }

		public bool HasNofPrintedXlMicr
		{
			get { return NofPrintedXlMicr != null; }
		}

		public int? NofPrintedXlMicr { get; set; }

		public bool HasInkMicr
		{
			get { return InkMicr != null; }
		}

		public int? InkMicr { get; set; }

		/// <summary>
		/// The initializer means a new record never starts with a null list, but the setter still
		/// accepts null. The copy constructor, GetHashCode, == and ToString each test for null
		/// before touching the items.
		/// </summary>
		public System.Collections.Generic.List<MediaMediaPrintModeAssociation> MediaMediaPrintModeAssociations { get; set; } = new System.Collections.Generic.List<MediaMediaPrintModeAssociation>();
		/// <summary>
		/// Leaves every member at its default, so every string and nullable Has property reports
		/// false and the list is empty.
		/// </summary>
		public AccountingStruct()
		{
		}

		/// <summary>
		/// Builds a separate record from orig, which must not be null because its members are read
		/// without a check. Strings and nullable values are assigned directly, while the list
		/// receives newly constructed items. Adding to, removing from or replacing items in orig's
		/// list later therefore does not reach this copy.
		/// </summary>
		public AccountingStruct(AccountingStruct orig)
		{
			// If orig is null, this first read throws NullReferenceException before any member of
			// the new record is set.
			DocumentId = orig.DocumentId;
			JobId = orig.JobId;
			JobType = orig.JobType;
			PrintMode = orig.PrintMode;
			StartTime = orig.StartTime;
			ActiveTimeSeconds = orig.ActiveTimeSeconds;
			IdleTimeSeconds = orig.IdleTimeSeconds;
			ReadyTime = orig.ReadyTime;
			Result = orig.Result;
			ReceptionTime = orig.ReceptionTime;
			OperatorNote = orig.OperatorNote;
			NofCopiesRequested = orig.NofCopiesRequested;
			UserName = orig.UserName;
			JobName = orig.JobName;
			CostCentre = orig.CostCentre;
			Custom = orig.Custom;
			AccountId = orig.AccountId;
			JobAddressee = orig.JobAddressee;
			NofScanA4 = orig.NofScanA4;
			NofScanA3 = orig.NofScanA3;
			NofSingleStaples = orig.NofSingleStaples;
			NofDoubleStaples = orig.NofDoubleStaples;
			NofFinishedSets = orig.NofFinishedSets;
			OutputDestination = orig.OutputDestination;
			NofPrintedA4Bw = orig.NofPrintedA4Bw;
			NofPrintedA4C = orig.NofPrintedA4C;
			NofPrintedA3Bw = orig.NofPrintedA3Bw;
			NofPrintedA3C = orig.NofPrintedA3C;
			TonerBlackMg = orig.TonerBlackMg;
			TonerColorMg = orig.TonerColorMg;
			// When orig's list is null this block is skipped and the property keeps the empty list
			// from its initializer, which runs before this body. The copy therefore never ends up
			// with a null list.
			if (orig.MediaMediaPrintModeAssociations != null) 
			{
				// Presizing to the source count avoids regrowth while the items are appended in
				// their original order, which == relies on when it compares items by position.
				MediaMediaPrintModeAssociations = new System.Collections.Generic.List<MediaMediaPrintModeAssociation>(orig.MediaMediaPrintModeAssociations.Count);
				// This enumerates orig's list, so that list must not be modified during the copy,
				// or the List enumerator throws.
				foreach(MediaMediaPrintModeAssociation listitem in orig.MediaMediaPrintModeAssociations)
				{
					// Each item is rebuilt through MediaMediaPrintModeAssociation's own copy
					// constructor instead of sharing the reference.
					MediaMediaPrintModeAssociation copy = new MediaMediaPrintModeAssociation(listitem);
					MediaMediaPrintModeAssociations.Add(copy);
				}
			}
			// A member added to the class has to be added here as well as in GetHashCode, == and
			// ToString, or the copy will leave it at its default.
			NofPunches = orig.NofPunches;
			NofCreases = orig.NofCreases;
			NofFolds = orig.NofFolds;
			NofBooklets = orig.NofBooklets;
			NofBinds = orig.NofBinds;
			OperatorName = orig.OperatorName;
			NofPrintedXlBw = orig.NofPrintedXlBw;
			NofPrintedXlC = orig.NofPrintedXlC;
			PrintedArea = orig.PrintedArea;
			SurfaceAreaBlack = orig.SurfaceAreaBlack;
			SurfaceAreaColor = orig.SurfaceAreaColor;
			PageLengthBlack = orig.PageLengthBlack;
			PageLengthColor = orig.PageLengthColor;
			InkBlack = orig.InkBlack;
			InkColorCyan = orig.InkColorCyan;
			InkColorMagenta = orig.InkColorMagenta;
			InkColorYellow = orig.InkColorYellow;
			InkColorBlack = orig.InkColorBlack;
			ColorGrip = orig.ColorGrip;
			NofPrintedA4Micr = orig.NofPrintedA4Micr;
			NofPrintedA3Micr = orig.NofPrintedA3Micr;
			NofPrintedXlMicr = orig.NofPrintedXlMicr;
			InkMicr = orig.InkMicr;
		}

		/// <summary>
		/// Combines the members with XOR, starting from 0 and skipping nulls. XOR ignores order, so
		/// values moved between members collide: NofScanA4 = 5 with NofScanA3 = 3 contributes 5 ^ 3
		/// = 6, the same as the reverse. Two members holding the same value cancel to 0. These
		/// collisions are allowed because == still compares member by member.
		/// </summary>
		public override int GetHashCode()
		{
			// A record whose members are all null and whose list is empty or null hashes to 0.
			int hash = 0;
			// For strings, the null test keeps a null from throwing in GetHashCode. For the
			// nullable members below it only skips a value whose hash would be 0 anyway.
			if (DocumentId != null)
			{
				hash ^= DocumentId.GetHashCode();
			}
			if (JobId != null)
			{
				hash ^= JobId.GetHashCode();
			}
			if (JobType != null)
			{
				hash ^= JobType.GetHashCode();
			}
			if (PrintMode != null)
			{
				hash ^= PrintMode.GetHashCode();
			}
			if (StartTime != null)
			{
				hash ^= StartTime.GetHashCode();
			}
			if (ActiveTimeSeconds != null)
			{
				hash ^= ActiveTimeSeconds.GetHashCode();
			}
			if (IdleTimeSeconds != null)
			{
				hash ^= IdleTimeSeconds.GetHashCode();
			}
			if (ReadyTime != null)
			{
				hash ^= ReadyTime.GetHashCode();
			}
			if (Result != null)
			{
				hash ^= Result.GetHashCode();
			}
			if (ReceptionTime != null)
			{
				hash ^= ReceptionTime.GetHashCode();
			}
			if (OperatorNote != null)
			{
				hash ^= OperatorNote.GetHashCode();
			}
			if (NofCopiesRequested != null)
			{
				hash ^= NofCopiesRequested.GetHashCode();
			}
			if (UserName != null)
			{
				hash ^= UserName.GetHashCode();
			}
			if (JobName != null)
			{
				hash ^= JobName.GetHashCode();
			}
			if (CostCentre != null)
			{
				hash ^= CostCentre.GetHashCode();
			}
			if (Custom != null)
			{
				hash ^= Custom.GetHashCode();
			}
			if (AccountId != null)
			{
				hash ^= AccountId.GetHashCode();
			}
			if (JobAddressee != null)
			{
				hash ^= JobAddressee.GetHashCode();
			}
			if (NofScanA4 != null)
			{
				hash ^= NofScanA4.GetHashCode();
			}
			if (NofScanA3 != null)
			{
				hash ^= NofScanA3.GetHashCode();
			}
			if (NofSingleStaples != null)
			{
				hash ^= NofSingleStaples.GetHashCode();
			}
			if (NofDoubleStaples != null)
			{
				hash ^= NofDoubleStaples.GetHashCode();
			}
			if (NofFinishedSets != null)
			{
				hash ^= NofFinishedSets.GetHashCode();
			}
			if (OutputDestination != null)
			{
				hash ^= OutputDestination.GetHashCode();
			}
			if (NofPrintedA4Bw != null)
			{
				hash ^= NofPrintedA4Bw.GetHashCode();
			}
			if (NofPrintedA4C != null)
			{
				hash ^= NofPrintedA4C.GetHashCode();
			}
			if (NofPrintedA3Bw != null)
			{
				hash ^= NofPrintedA3Bw.GetHashCode();
			}
			if (NofPrintedA3C != null)
			{
				hash ^= NofPrintedA3C.GetHashCode();
			}
			if (TonerBlackMg != null)
			{
				hash ^= TonerBlackMg.GetHashCode();
			}
			if (TonerColorMg != null)
			{
				hash ^= TonerColorMg.GetHashCode();
			}
			// Combines the elements' hashes, so equal lists hash alike and an empty list adds nothing.
			if (MediaMediaPrintModeAssociations != null)
			{
				foreach(MediaMediaPrintModeAssociation listitem in MediaMediaPrintModeAssociations)
				{
					// Item order does not change the result, and two equal items cancel, so [a, a]
					// hashes like an empty list. Lists that == accepts hold equal items in the
					// same order, so they hash alike provided MediaMediaPrintModeAssociation's
					// hash agrees with its ==.
					hash ^= listitem.GetHashCode();
				}
			}
			if (NofPunches != null)
			{
				hash ^= NofPunches.GetHashCode();
			}
			if (NofCreases != null)
			{
				hash ^= NofCreases.GetHashCode();
			}
			if (NofFolds != null)
			{
				hash ^= NofFolds.GetHashCode();
			}
			if (NofBooklets != null)
			{
				hash ^= NofBooklets.GetHashCode();
			}
			if (NofBinds != null)
			{
				hash ^= NofBinds.GetHashCode();
			}
			if (OperatorName != null)
			{
				hash ^= OperatorName.GetHashCode();
			}
			if (NofPrintedXlBw != null)
			{
				hash ^= NofPrintedXlBw.GetHashCode();
			}
			if (NofPrintedXlC != null)
			{
				hash ^= NofPrintedXlC.GetHashCode();
			}
			if (PrintedArea != null)
			{
				hash ^= PrintedArea.GetHashCode();
			}
			if (SurfaceAreaBlack != null)
			{
				hash ^= SurfaceAreaBlack.GetHashCode();
			}
			if (SurfaceAreaColor != null)
			{
				hash ^= SurfaceAreaColor.GetHashCode();
			}
			if (PageLengthBlack != null)
			{
				hash ^= PageLengthBlack.GetHashCode();
			}
			if (PageLengthColor != null)
			{
				hash ^= PageLengthColor.GetHashCode();
			}
			if (InkBlack != null)
			{
				hash ^= InkBlack.GetHashCode();
			}
			if (InkColorCyan != null)
			{
				hash ^= InkColorCyan.GetHashCode();
			}
			if (InkColorMagenta != null)
			{
				hash ^= InkColorMagenta.GetHashCode();
			}
			if (InkColorYellow != null)
			{
				hash ^= InkColorYellow.GetHashCode();
			}
			if (InkColorBlack != null)
			{
				hash ^= InkColorBlack.GetHashCode();
			}
			if (ColorGrip != null)
			{
				hash ^= ColorGrip.GetHashCode();
			}
			if (NofPrintedA4Micr != null)
			{
				hash ^= NofPrintedA4Micr.GetHashCode();
			}
			if (NofPrintedA3Micr != null)
			{
				hash ^= NofPrintedA3Micr.GetHashCode();
			}
			if (NofPrintedXlMicr != null)
			{
				hash ^= NofPrintedXlMicr.GetHashCode();
			}
			if (InkMicr != null)
			{
				hash ^= InkMicr.GetHashCode();
			}
			// The value is computed from the current members. A record mutated after being placed
			// in a hash-based collection will usually no longer be found there.
			return hash;
		}

		/// <summary>
		/// Returns false for null and for objects of other types. A subclass instance passes the is
		/// test and is compared only on the members declared here.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is AccountingStruct && this == (AccountingStruct) obj;
		}

		/// <summary>
		/// Compares two records member by member, accumulating into result with &amp;=. Every
		/// non-list member is evaluated even after a mismatch; only the list loop stops early.
		/// </summary>
		public static bool operator ==(AccountingStruct lhs, AccountingStruct rhs)
		{
			// Covers the same instance and also two null references, which count as equal.
			if (Object.ReferenceEquals(lhs, rhs))
				return true;
			// The casts to object force a reference comparison; without them this test would call
			// this operator again and recurse without end.
			if ((object) lhs == null || (object) rhs == null)
				return false;
			// Starting at true means two distinct records with every member null and equal-length
			// empty lists compare equal.
			bool result = true;
			// String == compares content ordinally, so a difference in case is a mismatch, and two
			// nulls match.
			result &= lhs.DocumentId == rhs.DocumentId;
			result &= lhs.JobId == rhs.JobId;
			result &= lhs.JobType == rhs.JobType;
			result &= lhs.PrintMode == rhs.PrintMode;
			result &= lhs.StartTime == rhs.StartTime;
			result &= lhs.ActiveTimeSeconds == rhs.ActiveTimeSeconds;
			result &= lhs.IdleTimeSeconds == rhs.IdleTimeSeconds;
			result &= lhs.ReadyTime == rhs.ReadyTime;
			result &= lhs.Result == rhs.Result;
			result &= lhs.ReceptionTime == rhs.ReceptionTime;
			result &= lhs.OperatorNote == rhs.OperatorNote;
			result &= lhs.NofCopiesRequested == rhs.NofCopiesRequested;
			result &= lhs.UserName == rhs.UserName;
			result &= lhs.JobName == rhs.JobName;
			result &= lhs.CostCentre == rhs.CostCentre;
			result &= lhs.Custom == rhs.Custom;
			result &= lhs.AccountId == rhs.AccountId;
			result &= lhs.JobAddressee == rhs.JobAddressee;
			result &= lhs.NofScanA4 == rhs.NofScanA4;
			result &= lhs.NofScanA3 == rhs.NofScanA3;
			result &= lhs.NofSingleStaples == rhs.NofSingleStaples;
			result &= lhs.NofDoubleStaples == rhs.NofDoubleStaples;
			result &= lhs.NofFinishedSets == rhs.NofFinishedSets;
			result &= lhs.OutputDestination == rhs.OutputDestination;
			result &= lhs.NofPrintedA4Bw == rhs.NofPrintedA4Bw;
			result &= lhs.NofPrintedA4C == rhs.NofPrintedA4C;
			result &= lhs.NofPrintedA3Bw == rhs.NofPrintedA3Bw;
			result &= lhs.NofPrintedA3C == rhs.NofPrintedA3C;
			result &= lhs.TonerBlackMg == rhs.TonerBlackMg;
			result &= lhs.TonerColorMg == rhs.TonerColorMg;
			// The list must be null on both sides or present on both; otherwise result becomes
			// false here.
			result &= (lhs.MediaMediaPrintModeAssociations == null && rhs.MediaMediaPrintModeAssociations == null) || (lhs.MediaMediaPrintModeAssociations != null && rhs.MediaMediaPrintModeAssociations != null);
			// A true result at this point guarantees that rhs's list is also non-null, so the
			// Count and indexer reads below cannot hit a null list. A false result skips the items
			// entirely.
			if (result && lhs.MediaMediaPrintModeAssociations != null)
			{
				// Different counts end the list comparison before the loop: lists of 2 and 1 items
				// set result false, the loop body never runs, and rhs is never indexed past its
				// end.
				result &= lhs.MediaMediaPrintModeAssociations.Count == rhs.MediaMediaPrintModeAssociations.Count;
				for(int i = 0; result && i < lhs.MediaMediaPrintModeAssociations.Count; ++i)
				{
					// Items are matched by position with MediaMediaPrintModeAssociation's ==
					// operator, and the loop condition stops at the first unequal pair. The same
					// items in another order compare unequal.
					result &= lhs.MediaMediaPrintModeAssociations[i] == rhs.MediaMediaPrintModeAssociations[i];
				}
			}
			// A member added to the class must be compared here too, or two records differing only
			// in that member would count as equal.
			result &= lhs.NofPunches == rhs.NofPunches;
			result &= lhs.NofCreases == rhs.NofCreases;
			result &= lhs.NofFolds == rhs.NofFolds;
			result &= lhs.NofBooklets == rhs.NofBooklets;
			result &= lhs.NofBinds == rhs.NofBinds;
			result &= lhs.OperatorName == rhs.OperatorName;
			result &= lhs.NofPrintedXlBw == rhs.NofPrintedXlBw;
			result &= lhs.NofPrintedXlC == rhs.NofPrintedXlC;
			result &= lhs.PrintedArea == rhs.PrintedArea;
			result &= lhs.SurfaceAreaBlack == rhs.SurfaceAreaBlack;
			result &= lhs.SurfaceAreaColor == rhs.SurfaceAreaColor;
			result &= lhs.PageLengthBlack == rhs.PageLengthBlack;
			result &= lhs.PageLengthColor == rhs.PageLengthColor;
			result &= lhs.InkBlack == rhs.InkBlack;
			result &= lhs.InkColorCyan == rhs.InkColorCyan;
			result &= lhs.InkColorMagenta == rhs.InkColorMagenta;
			result &= lhs.InkColorYellow == rhs.InkColorYellow;
			result &= lhs.InkColorBlack == rhs.InkColorBlack;
			result &= lhs.ColorGrip == rhs.ColorGrip;
			result &= lhs.NofPrintedA4Micr == rhs.NofPrintedA4Micr;
			result &= lhs.NofPrintedA3Micr == rhs.NofPrintedA3Micr;
			result &= lhs.NofPrintedXlMicr == rhs.NofPrintedXlMicr;
			result &= lhs.InkMicr == rhs.InkMicr;
			return result;
		}

		/// <summary>
		/// Defined as the negation of ==, so both operators always agree, including the null cases.
		/// </summary>
		public static bool operator !=(AccountingStruct lhs, AccountingStruct rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>
		/// Renders 'AccountingStruct' followed by one '; key=value' pair per member in declaration
		/// order, using snake_case keys that differ from the property names. A null member appears
		/// as key='none'. With only JobId set to J7, the text begins AccountingStruct;
		/// document_id='none'; job_id=J7; job_type='none'.
		/// </summary>
		public override string ToString()
		{
			var builder = new System.Text.StringBuilder();
			// The type name leads even when every member is missing, in which case only 'none'
			// pairs follow it.
			builder.Append("AccountingStruct");
			// Only the quoted 'none' marks a missing value. An empty string prints as document_id=
			// with nothing after the equals sign.
			if (DocumentId != null)
			{
				builder.Append("; document_id=");
				builder.Append(DocumentId.ToString());
			}
			else 
			{
				builder.Append("; document_id='none'");
			}
			if (JobId != null)
			{
				builder.Append("; job_id=");
				builder.Append(JobId.ToString());
			}
			else 
			{
				builder.Append("; job_id='none'");
			}
			if (JobType != null)
			{
				builder.Append("; job_type=");
				// For nullable members, ToString runs only after the null test, so it prints the
				// held value rather than an empty string.
				builder.Append(JobType.ToString());
			}
			else 
			{
				builder.Append("; job_type='none'");
			}
			if (PrintMode != null)
			{
				builder.Append("; print_mode=");
				builder.Append(PrintMode.ToString());
			}
			else 
			{
				builder.Append("; print_mode='none'");
			}
			if (StartTime != null)
			{
				builder.Append("; start_time=");
				// The project's DateTime, not System.DateTime: it lists its six fields by name.
				builder.Append(StartTime.ToString());
			}
			else 
			{
				builder.Append("; start_time='none'");
			}
			if (ActiveTimeSeconds != null)
			{
				builder.Append("; active_time_seconds=");
				builder.Append(ActiveTimeSeconds.ToString());
			}
			else 
			{
				builder.Append("; active_time_seconds='none'");
			}
			if (IdleTimeSeconds != null)
			{
				builder.Append("; idle_time_seconds=");
				builder.Append(IdleTimeSeconds.ToString());
			}
			else 
			{
				builder.Append("; idle_time_seconds='none'");
			}
			if (ReadyTime != null)
			{
				builder.Append("; ready_time=");
				builder.Append(ReadyTime.ToString());
			}
			else 
			{
				builder.Append("; ready_time='none'");
			}
			if (Result != null)
			{
				builder.Append("; result=");
				builder.Append(Result.ToString());
			}
			else 
			{
				builder.Append("; result='none'");
			}
			if (ReceptionTime != null)
			{
				builder.Append("; reception_time=");
				builder.Append(ReceptionTime.ToString());
			}
			else 
			{
				builder.Append("; reception_time='none'");
			}
			if (OperatorNote != null)
			{
				builder.Append("; operator_note=");
				builder.Append(OperatorNote.ToString());
			}
			else 
			{
				builder.Append("; operator_note='none'");
			}
			if (NofCopiesRequested != null)
			{
				builder.Append("; nof_copies_requested=");
				builder.Append(NofCopiesRequested.ToString());
			}
			else 
			{
				builder.Append("; nof_copies_requested='none'");
			}
			if (UserName != null)
			{
				builder.Append("; user_name=");
				builder.Append(UserName.ToString());
			}
			else 
			{
				builder.Append("; user_name='none'");
			}
			if (JobName != null)
			{
				builder.Append("; job_name=");
				builder.Append(JobName.ToString());
			}
			else 
			{
				builder.Append("; job_name='none'");
			}
			if (CostCentre != null)
			{
				builder.Append("; cost_centre=");
				builder.Append(CostCentre.ToString());
			}
			else 
			{
				builder.Append("; cost_centre='none'");
			}
			if (Custom != null)
			{
				builder.Append("; custom=");
				builder.Append(Custom.ToString());
			}
			else 
			{
				builder.Append("; custom='none'");
			}
			if (AccountId != null)
			{
				builder.Append("; account_id=");
				builder.Append(AccountId.ToString());
			}
			else 
			{
				builder.Append("; account_id='none'");
			}
			if (JobAddressee != null)
			{
				builder.Append("; job_addressee=");
				builder.Append(JobAddressee.ToString());
			}
			else 
			{
				builder.Append("; job_addressee='none'");
			}
			if (NofScanA4 != null)
			{
				builder.Append("; nof_scan_a4=");
				builder.Append(NofScanA4.ToString());
			}
			else 
			{
				builder.Append("; nof_scan_a4='none'");
			}
			if (NofScanA3 != null)
			{
				builder.Append("; nof_scan_a3=");
				builder.Append(NofScanA3.ToString());
			}
			else 
			{
				builder.Append("; nof_scan_a3='none'");
			}
			if (NofSingleStaples != null)
			{
				builder.Append("; nof_single_staples=");
				builder.Append(NofSingleStaples.ToString());
			}
			else 
			{
				builder.Append("; nof_single_staples='none'");
			}
			if (NofDoubleStaples != null)
			{
				builder.Append("; nof_double_staples=");
				builder.Append(NofDoubleStaples.ToString());
			}
			else 
			{
				builder.Append("; nof_double_staples='none'");
			}
			if (NofFinishedSets != null)
			{
				builder.Append("; nof_finished_sets=");
				builder.Append(NofFinishedSets.ToString());
			}
			else 
			{
				builder.Append("; nof_finished_sets='none'");
			}
			if (OutputDestination != null)
			{
				builder.Append("; output_destination=");
				builder.Append(OutputDestination.ToString());
			}
			else 
			{
				builder.Append("; output_destination='none'");
			}
			if (NofPrintedA4Bw != null)
			{
				builder.Append("; nof_printed_a4_bw=");
				builder.Append(NofPrintedA4Bw.ToString());
			}
			else 
			{
				builder.Append("; nof_printed_a4_bw='none'");
			}
			if (NofPrintedA4C != null)
			{
				builder.Append("; nof_printed_a4_c=");
				builder.Append(NofPrintedA4C.ToString());
			}
			else 
			{
				builder.Append("; nof_printed_a4_c='none'");
			}
			if (NofPrintedA3Bw != null)
			{
				builder.Append("; nof_printed_a3_bw=");
				builder.Append(NofPrintedA3Bw.ToString());
			}
			else 
			{
				builder.Append("; nof_printed_a3_bw='none'");
			}
			if (NofPrintedA3C != null)
			{
				builder.Append("; nof_printed_a3_c=");
				builder.Append(NofPrintedA3C.ToString());
			}
			else 
			{
				builder.Append("; nof_printed_a3_c='none'");
			}
			if (TonerBlackMg != null)
			{
				builder.Append("; toner_black_mg=");
				builder.Append(TonerBlackMg.ToString());
			}
			else 
			{
				builder.Append("; toner_black_mg='none'");
			}
			if (TonerColorMg != null)
			{
				builder.Append("; toner_color_mg=");
				builder.Append(TonerColorMg.ToString());
			}
			else 
			{
				builder.Append("; toner_color_mg='none'");
			}
			if (MediaMediaPrintModeAssociations != null)
			{
				// Reached for any non-null list, whether empty or not.
				builder.Append("; media_media_print_mode_associations=");
				builder.Append(MediaMediaPrintModeAssociations.ToString());
			}
			else 
			{
				builder.Append("; media_media_print_mode_associations='none'");
			}
			// The list pair sits between toner_color_mg and nof_punches, matching the list's place
			// in the copy constructor, GetHashCode and ==.
			if (NofPunches != null)
			{
				builder.Append("; nof_punches=");
				builder.Append(NofPunches.ToString());
			}
			else 
			{
				builder.Append("; nof_punches='none'");
			}
			if (NofCreases != null)
			{
				builder.Append("; nof_creases=");
				builder.Append(NofCreases.ToString());
			}
			else 
			{
				builder.Append("; nof_creases='none'");
			}
			if (NofFolds != null)
			{
				builder.Append("; nof_folds=");
				builder.Append(NofFolds.ToString());
			}
			else 
			{
				builder.Append("; nof_folds='none'");
			}
			if (NofBooklets != null)
			{
				builder.Append("; nof_booklets=");
				builder.Append(NofBooklets.ToString());
			}
			else 
			{
				builder.Append("; nof_booklets='none'");
			}
			if (NofBinds != null)
			{
				builder.Append("; nof_binds=");
				builder.Append(NofBinds.ToString());
			}
			else 
			{
				builder.Append("; nof_binds='none'");
			}
			if (OperatorName != null)
			{
				builder.Append("; operator_name=");
				builder.Append(OperatorName.ToString());
			}
			else 
			{
				builder.Append("; operator_name='none'");
			}
			if (NofPrintedXlBw != null)
			{
				builder.Append("; nof_printed_xl_bw=");
				builder.Append(NofPrintedXlBw.ToString());
			}
			else 
			{
				builder.Append("; nof_printed_xl_bw='none'");
			}
			if (NofPrintedXlC != null)
			{
				builder.Append("; nof_printed_xl_c=");
				builder.Append(NofPrintedXlC.ToString());
			}
			else 
			{
				builder.Append("; nof_printed_xl_c='none'");
			}
			if (PrintedArea != null)
			{
				builder.Append("; printed_area=");
				builder.Append(PrintedArea.ToString());
			}
			else 
			{
				builder.Append("; printed_area='none'");
			}
			if (SurfaceAreaBlack != null)
			{
				builder.Append("; surface_area_black=");
				builder.Append(SurfaceAreaBlack.ToString());
			}
			else 
			{
				builder.Append("; surface_area_black='none'");
			}
			if (SurfaceAreaColor != null)
			{
				builder.Append("; surface_area_color=");
				builder.Append(SurfaceAreaColor.ToString());
			}
			else 
			{
				builder.Append("; surface_area_color='none'");
			}
			if (PageLengthBlack != null)
			{
				builder.Append("; page_length_black=");
				builder.Append(PageLengthBlack.ToString());
			}
			else 
			{
				builder.Append("; page_length_black='none'");
			}
			if (PageLengthColor != null)
			{
				builder.Append("; page_length_color=");
				builder.Append(PageLengthColor.ToString());
			}
			else 
			{
				builder.Append("; page_length_color='none'");
			}
			if (InkBlack != null)
			{
				builder.Append("; ink_black=");
				builder.Append(InkBlack.ToString());
			}
			else 
			{
				builder.Append("; ink_black='none'");
			}
			if (InkColorCyan != null)
			{
				builder.Append("; ink_color_cyan=");
				builder.Append(InkColorCyan.ToString());
			}
			else 
			{
				builder.Append("; ink_color_cyan='none'");
			}
			if (InkColorMagenta != null)
			{
				builder.Append("; ink_color_magenta=");
				builder.Append(InkColorMagenta.ToString());
			}
			else 
			{
				builder.Append("; ink_color_magenta='none'");
			}
			if (InkColorYellow != null)
			{
				builder.Append("; ink_color_yellow=");
				builder.Append(InkColorYellow.ToString());
			}
			else 
			{
				builder.Append("; ink_color_yellow='none'");
			}
			if (InkColorBlack != null)
			{
				builder.Append("; ink_color_black=");
				builder.Append(InkColorBlack.ToString());
			}
			else 
			{
				builder.Append("; ink_color_black='none'");
			}
			if (ColorGrip != null)
			{
				builder.Append("; color_grip=");
				builder.Append(ColorGrip.ToString());
			}
			else 
			{
				builder.Append("; color_grip='none'");
			}
			if (NofPrintedA4Micr != null)
			{
				builder.Append("; nof_printed_a4_micr=");
				builder.Append(NofPrintedA4Micr.ToString());
			}
			else 
			{
				builder.Append("; nof_printed_a4_micr='none'");
			}
			if (NofPrintedA3Micr != null)
			{
				builder.Append("; nof_printed_a3_micr=");
				builder.Append(NofPrintedA3Micr.ToString());
			}
			else 
			{
				builder.Append("; nof_printed_a3_micr='none'");
			}
			if (NofPrintedXlMicr != null)
			{
				builder.Append("; nof_printed_xl_micr=");
				builder.Append(NofPrintedXlMicr.ToString());
			}
			else 
			{
				builder.Append("; nof_printed_xl_micr='none'");
			}
			// Each pair carries its own leading '; ', so the finished text has no trailing
			// separator after this last pair.
			if (InkMicr != null)
			{
				builder.Append("; ink_micr=");
				builder.Append(InkMicr.ToString());
			}
			else 
			{
				builder.Append("; ink_micr='none'");
			}
			// The builder is created on each call, so the text reflects the members at the moment
			// of the call and nothing is cached.
			return builder.ToString();
		}
	}
}
