using Ixvera.Proglibs.Ipc2;
using System;
using System.Collections.Generic;

namespace Ixvera.IFace.Accountsettings
{
    // Byte

    //! finds proxies in Byte
    public class ByteProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // A byte has no presence flag or length prefix. It always takes exactly one byte.
            offset += sizeof(Byte);
        }
    }

    // Int

    //! finds proxies in Int
    public class IntProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // An Int32 always takes four bytes. Its value is not read, only skipped.
            offset += sizeof(Int32);
        }
    }

    // Double

    //! finds proxies in Double
    public class DoubleProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // A double always takes eight bytes.
            offset += sizeof(double);
        }
    }

    // Long

    //! finds proxies in Long
    public class LongProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // An Int64 takes eight bytes, the same as a double.
            offset += sizeof(Int64);
        }
    }

    // Bool

    //! finds proxies in Bool
    public class BoolProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // sizeof(Boolean) is 1, so a bool takes one byte in the buffer.
            offset += sizeof(Boolean);
        }
    }

    // String

    //! finds proxies in String
    public class StringProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // A string is a four-byte length prefix followed by that many bytes. Offset indexes
            // buffer.Array directly, not relative to buffer.Offset. BitConverter decodes the
            // prefix in the machine's byte order.
            int length = BitConverter.ToInt32(buffer.Array, offset);
            // This skips the prefix plus the payload. A length of 5 moves offset by 9, and an
            // empty string moves it by 4. The length must be read before offset moves.
            offset += (sizeof(UInt32) + length);
        }

    }

    /// <summary>
    /// Skips a date-time stored as six consecutive Int32 values, 24 bytes in all, with no presence
    /// bytes between them.
    /// </summary>
    public class DateTimeProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // Each call moves offset by four. All six calls are needed, because their number fixes
            // the 24-byte size.
            IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
        }
    }

    // Struct 
    public class MediaPrintModeProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // This is an optional field: one presence byte that is always consumed. Only the value
            // 1 means a string follows; any other value means nothing more is stored. No bounds
            // are checked, so indexing past the end of buffer.Array throws
            // IndexOutOfRangeException.
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
        }
    }

    //! finds proxies in Media
    public class MediaProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // Media has fifteen optional fields, each a presence byte followed by the value only
            // when that byte is 1. With every field absent this consumes 15 bytes. The checks must
            // stay in buffer field order, or every later field is read from the wrong place.
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                // String fields vary in length, so the size of a Media cannot be known without
                // walking each field.
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                // A present bool moves offset by one more byte after its presence byte.
                BoolProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                BoolProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
        }
    }

    // Struct 
    //! finds proxies in MediaMediaPrintModeAssociation
    public class MediaMediaPrintModeAssociationProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // Each nested struct has its own presence byte ahead of the struct's own presence
            // bytes. Both present with every inner field absent costs 1 + 15 + 1 + 1 = 18 bytes.
            // Both absent costs 2 bytes.
            if (buffer.Array[offset++] == 1)
            {
                MediaProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            // The print mode comes after the whole Media, so Media must be fully walked first.
            if (buffer.Array[offset++] == 1)
            {
                MediaPrintModeProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
        }
    }

    // Struct 
    //! finds proxies in AccountingStruct
    public class AccountingStructProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // Thirty optional fields precede the association list, and twenty-three follow it. The
            // minimum size, with all fields absent and an empty list, is 53 presence bytes plus
            // the four-byte count, which is 57 bytes.
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                // Enum fields take four bytes once their presence byte is 1.
                JobTypesProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                // A present date-time adds 24 bytes after its presence byte.
                DateTimeProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                DateTimeProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                ResultTypesProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                DateTimeProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            // The list has no presence byte, so its count is always stored and is read
            // unconditionally, unlike the fields around it.
            MediaMediaPrintModeAssociationListProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            // The fields from here on follow the list, so any miscount while walking the list
            // misplaces all of them.
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            if (buffer.Array[offset++] == 1)
            {
                IntProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
        }
    }

    // Struct 
    //! finds proxies in SubmitterInfo
    public class SubmitterInfoProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // This is an optional SubmitterType enum, four bytes long when its presence byte is 1.
            if (buffer.Array[offset++] == 1)
            {
                SubmitterTypeProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
            // This is an optional length-prefixed string.
            if (buffer.Array[offset++] == 1)
            {
                StringProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
        }
    }

    // Enum 

    //! finds proxies in JobTypes
    public class JobTypesProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // Enums are stored as Int32, four bytes, with no presence byte of their own. The
            // presence byte is read by the containing struct.
            offset += sizeof(Int32);
        }
    }

    // Enum 

    //! finds proxies in ResultTypes
    public class ResultTypesProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // ResultTypes is stored as four bytes.
            offset += sizeof(Int32);
        }
    }

    // Enum 

    //! finds proxies in SubmitterType
    public class SubmitterTypeProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // SubmitterType is stored as four bytes.
            offset += sizeof(Int32);
        }
    }

    // List
    //! finds proxies in MediaMediaPrintModeAssociationListProxyFinder
    public class MediaMediaPrintModeAssociationListProxyFinder
    {
        //! @brief incrments the offset by the length of the element
        //! @param buffer array segment containing the serialized data
        //! @param offset offset in the buffer where the element can be found and which can be incremented
        //! @param proxies a list to store the found proxies 
        public static void FindProxies(ArraySegment<byte> buffer, ref int offset, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            // The element count is a four-byte prefix. There is no total byte length, so skipping
            // the list means walking every element.
            int count = BitConverter.ToInt32(buffer.Array, offset);
            offset += sizeof(Int32);

            // A count of zero or less runs no iterations, so only the four-byte prefix is
            // consumed. For example, two associations with both parts absent take 4 + 2 × 2 = 8
            // bytes.
            for (int i = 0; i < count; i++)
            {
                // Elements vary in size, so each one is walked in order to find where the next
                // begins.
                MediaMediaPrintModeAssociationProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
            }
        }
    }
}
