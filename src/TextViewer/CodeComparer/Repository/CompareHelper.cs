using System;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository
{
    /// <summary>
    /// This class contains static methods that are helper tools for undertaking with primal
    /// compare operations according to the
    /// <see href="Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces.ICNSInfo" > CNS </see>.
    /// </summary>
    public class CompareHelper
    {
        /// <summary>
        /// Compares two byte array by specified range.
        /// </summary>
        /// <param name="abyteFirst">Reference to first array</param>
        /// <param name="abyteSecond">Reference to second array</param>
        /// <param name="nLength">Length of range for comparing</param>
        /// <param name="nX">Origin position of compare range in the first array</param>
        /// <param name="nY">Origin position of compare range in the second array</param>
        /// <returns>true if compared ranges are identical; otherwise, false.</returns>
        public static bool CompareByteArrays(ref byte[] abyteFirst, ref byte[] abyteSecond, int nLength, int nX, int nY) // faster then Array.Copy
        {
            int i = 0;
            for (; i < nLength; i++)
            {
                if (abyteFirst[nX + i] != abyteSecond[nY + i])
                    break;
            }
            return (i == nLength);
        }
    }
}
