/*
 * Computes the edit distance between two sequences cut into fixed-size items and recovers the
 * index pairs of matching items, for byte arrays, strings and streams. Each form fills a
 * Wagner–Fischer style table in which cell [i,j] holds the fewest insertions, deletions and
 * substitutions needed to turn the first i items into the first j items. It then walks back from
 * the bottom-right cell and records, as matched pairs, the diagonal steps whose cost did not rise.
 * The private CompareItems overloads test item equality at 1-based positions.
 */
using System;
using System.Diagnostics;
using System.IO;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    public class StrCompareByWagner
    {
        #region Public methods

		/// <summary>
		/// Ignores all its range arguments, sets both outputs to null and returns -1.
		/// </summary>
		public static int Compare(ref byte[] abyteFirst, ref byte[] abyteSecond,
            int nItemSize, int nStartFirst, int nEndFirst, int nStartSecond, int nEndSecond,
            out int[] anLCSFirst, out int[] anLCSSecond)
        {
            anLCSFirst = null;
            anLCSSecond = null;
            return -1;
        }
        
        public static int Compare(ref byte[] abyteFirst, ref byte[] abyteSecond, int nItemSize,
            out int[] anLCSFirst, out int[] anLCSSecond)
        {
            anLCSFirst = null;
            anLCSSecond = null;

            // Trace.Assert only reports a length that is not a multiple of nItemSize and does not
            // stop; the division below then drops the trailing partial item. An nItemSize of zero
            // throws DivideByZeroException here.
            Trace.Assert(abyteFirst.Length % nItemSize == 0, "StrCompareByWagner.Compare: Invalid first stream!");
            Trace.Assert(abyteSecond.Length % nItemSize == 0, "StrCompareByWagner.Compare: Invalid first stream!");
            // For example, 10 bytes with nItemSize 2 give 5 items.
            int nCntFirst = abyteFirst.Length / nItemSize;
            int nCntSecond = abyteSecond.Length / nItemSize;

            // If either side has no whole item, this returns 0 and both outputs stay null.
            if (nCntFirst <= 0 || nCntSecond <= 0)
            {
                return 0;
            }

            /* Create traceback array */
            int[,] anT = new int[nCntFirst + 1, nCntSecond + 1];
            int i;
            int j;
            // Row 0 and column 0 hold the cost against an empty prefix: anT[i,0] = i deletions and
            // anT[0,j] = j insertions. The table has (n+1)·(m+1) cells, so memory grows with the
            // product of the two item counts.
            for (i = 0; i <= nCntFirst; i++)
            {
                anT[i, 0] = i;
            }
            for (j = 1; j <= nCntSecond; j++)
            {
                anT[0, j] = j;
            }
            i = 1;
            while (i <= nCntFirst)
            {
                for (j = 1; j <= nCntSecond; j++)
                {
                    int n1, n2, n3;
                    // A match makes the diagonal step free, while a mismatch costs one
                    // substitution.
                    if (CompareItems(ref abyteFirst, ref abyteSecond, nItemSize, i, j))
                    {
                        n1 = anT[i - 1, j - 1];
                    }
                    else
                    {
                        n1 = anT[i - 1, j - 1] + 1;
                    }
                    // n2 deletes item i of the first sequence, and n3 inserts item j of the
                    // second.
                    n2 = anT[i - 1, j] + 1;
                    n3 = anT[i, j - 1] + 1;
                    // Stores the minimum of the three, preferring the diagonal on ties. For "ab"
                    // against "ac" with nItemSize 1: cell [1,1] is 0 (a = a), [1,2] and [2,1] are
                    // each 1, and [2,2] is min(0+1, 1+1, 1+1) = 1.
                    if (n1 <= n3)
                    {
                        if (n1 <= n2)
                        {
                            anT[i, j] = n1;
                        }
                        else if (n2 <= n3)
                        {
                            anT[i, j] = n2;
                        }
                        else
                        {
                            anT[i, j] = n3;
                        }
                    }
                    else
                    {
                        if (n3 <= n2)
                        {
                            anT[i, j] = n3;
                        }
                        else
                        {
                            anT[i, j] = n2;
                        }
                    }
                }
                i++;
            }
            int nEditDistance;

            /* Construct the LCS using traceback array */
            int nMaxLCSLen = nCntFirst <= nCntSecond ? nCntFirst : nCntSecond;
            var anKQ = new int[nMaxLCSLen];
            var anKT = new int[nMaxLCSLen];
            i = nCntFirst;
            j = nCntSecond;
            // The loop stops once either index reaches 0, or once both are at most 1; cell [1,1]
            // is handled after the loop.
            while (i > 1 && j > 0 || j > 1 && i > 0)
            {
                nEditDistance = anT[i, j];
                var n1 = anT[i - 1, j - 1];
                var n2 = anT[i - 1, j];
                var n3 = anT[i, j - 1];

                // The walk moves up or left when that neighbour is cheaper; otherwise it moves
                // diagonally. Because both side costs are then at least this cell's cost, an equal
                // diagonal cost can only come from matching items, and the pair is stored as
                // 0-based indexes.
                if (n2 < nEditDistance)
                {
                    i--;
                }
                else if (n3 < nEditDistance)
                {
                    j--;
                }
                else
                {
                    if (n1 == nEditDistance)
                    {
                        // common case -> add i, j index to LCS array
                        anKQ[--nMaxLCSLen] = i - 1;
                        anKT[nMaxLCSLen] = j - 1;
                    }
                    i--;
                    j--;
                }
            }
            // For "ab" against "ac" the loop stops at [1,1] without recording anything; because
            // anT[0,0] and anT[1,1] are both 0, this records the pair (0,0).
            if (i == 1 && j == 1 && anT[i - 1, j - 1] == anT[i, j])
            {
                anKQ[--nMaxLCSLen] = i - 1;
                anKT[nMaxLCSLen] = j - 1;
            }

            // Only the tail from nMaxLCSLen onward was filled; in the example the buffer holds 2
            // slots and one pair was found, which gives output arrays of length 1.
            anLCSFirst = new int[anKQ.Length - nMaxLCSLen];
            anLCSSecond = new int[anLCSFirst.Length];

            Array.Copy(anKQ, nMaxLCSLen, anLCSFirst, 0, anLCSFirst.Length);
            Array.Copy(anKT, nMaxLCSLen, anLCSSecond, 0, anLCSSecond.Length);

            // In the example this returns 1, with both LCS outputs set to [0].
            return anT[nCntFirst, nCntSecond];
        }

        /******** Some variations ********/

        public static int Compare(ref string sFirst, ref string sSecond, int nItemSize,
            out int[] anLCSFirst, out int[] anLCSSecond)
        {
            anLCSFirst = null;
            anLCSSecond = null;

            // Same algorithm as the byte-array overload; here each item is an nItemSize-character
            // substring, and items are compared with ordinal string equality.
            Trace.Assert(sFirst.Length % nItemSize == 0, "StrCompareByWagner.Compare: Invalid first stream!");
            Trace.Assert(sSecond.Length % nItemSize == 0, "StrCompareByWagner.Compare: Invalid first stream!");
            int nCntFirst = sFirst.Length / nItemSize;
            int nCntSecond = sSecond.Length / nItemSize;

            if (nCntFirst <= 0 || nCntSecond <= 0)
            {
                return 0;
            }

            /* Create traceback array */
            int[,] anT = new int[nCntFirst + 1, nCntSecond + 1];
            int i;
            int j;
            for (i = 0; i <= nCntFirst; i++)
            {
                anT[i, 0] = i;
            }
            for (j = 1; j <= nCntSecond; j++)
            {
                anT[0, j] = j;
            }
            i = 1;
            while (i <= nCntFirst)
            {
                for (j = 1; j <= nCntSecond; j++)
                {
                    int n1, n2, n3;
                    if (CompareItems(ref sFirst, ref sSecond, nItemSize, i, j))
                    {
                        n1 = anT[i - 1, j - 1];
                    }
                    else
                    {
                        n1 = anT[i - 1, j - 1] + 1;
                    }
                    n2 = anT[i - 1, j] + 1;
                    n3 = anT[i, j - 1] + 1;
                    if (n1 <= n3)
                    {
                        if (n1 <= n2)
                        {
                            anT[i, j] = n1;
                        }
                        else if (n2 <= n3)
                        {
                            anT[i, j] = n2;
                        }
                        else
                        {
                            anT[i, j] = n3;
                        }
                    }
                    else
                    {
                        if (n3 <= n2)
                        {
                            anT[i, j] = n3;
                        }
                        else
                        {
                            anT[i, j] = n2;
                        }
                    }
                }
                i++;
            }
            int nEditDistance;

            /* Construct the LCS using traceback array */
            int nMaxLCSLen = nCntFirst <= nCntSecond ? nCntFirst : nCntSecond;
            var anKQ = new int[nMaxLCSLen];
            var anKT = new int[nMaxLCSLen];
            i = nCntFirst;
            j = nCntSecond;
            while (i > 1 && j > 0 || j > 1 && i > 0)
            {
                nEditDistance = anT[i, j];
                var n1 = anT[i - 1, j - 1];
                var n2 = anT[i - 1, j];
                var n3 = anT[i, j - 1];

                if (n2 < nEditDistance)
                {
                    i--;
                }
                else if (n3 < nEditDistance)
                {
                    j--;
                }
                else
                {
                    if (n1 == nEditDistance)
                    {
                        // common case -> add i, j index to LCS array
                        anKQ[--nMaxLCSLen] = i - 1;
                        anKT[nMaxLCSLen] = j - 1;
                    }
                    i--;
                    j--;
                }
            }
            if (i == 1 && j == 1 && anT[i - 1, j - 1] == anT[i, j])
            {
                anKQ[--nMaxLCSLen] = i - 1;
                anKT[nMaxLCSLen] = j - 1;
            }

            anLCSFirst = new int[anKQ.Length - nMaxLCSLen];
            anLCSSecond = new int[anLCSFirst.Length];

            Array.Copy(anKQ, nMaxLCSLen, anLCSFirst, 0, anLCSFirst.Length);
            Array.Copy(anKT, nMaxLCSLen, anLCSSecond, 0, anLCSSecond.Length);

            return anT[nCntFirst, nCntSecond];
        }

        public static long Compare(Stream streamFirst, Stream streamSecond, int nItemSize,
            out long[] anLCSFirst, out long[] anLCSSecond)
		{
			anLCSFirst = null;
			anLCSSecond = null;

			Trace.Assert(streamFirst.Length%nItemSize == 0, "StrCompareByWagner.Compare: Invalid first stream!");
			Trace.Assert(streamSecond.Length%nItemSize == 0, "StrCompareByWagner.Compare: Invalid first stream!");
			// Counts and indexes are long, but the table below still keeps (n+1)·(m+1) longs in
			// memory.
			long nCntFirst = streamFirst.Length/nItemSize;
			long nCntSecond = streamSecond.Length/nItemSize;
			if (nCntFirst <= 0 || nCntSecond <= 0)
			{
				return 0;
			}
			/* Create traceback array */
			long[,] anT = new long[nCntFirst + 1, nCntSecond + 1];
			// The two item buffers are allocated once and reused by every CompareItems call
			// instead of being created per cell.
			byte[] pbyteX1 = new byte[nItemSize];
			byte[] pbyteX2 = new byte[nItemSize];
			long i;
			long j;
			for (i = 0; i <= nCntFirst; i++)
			{
				anT[i, 0] = i;
			}
			for (j = 1; j <= nCntSecond; j++)
			{
				anT[0, j] = j;
			}
			i = 1;
			while (i <= nCntFirst)
			{
				for (j = 1; j <= nCntSecond; j++)
				{
					long n1, n2, n3;
                    if (CompareItems(streamFirst, streamSecond, nItemSize, i, j, pbyteX1, pbyteX2))
					{
						n1 = anT[i - 1, j - 1];
					}
					else
					{
						n1 = anT[i - 1, j - 1] + 1;
					}
					n2 = anT[i - 1, j] + 1;
					n3 = anT[i, j - 1] + 1;
					if (n1 <= n3)
					{
						if (n1 <= n2)
						{
							anT[i, j] = n1;
						}
						else if (n2 <= n3)
						{
							anT[i, j] = n2;
						}
						else
						{
							anT[i, j] = n3;
						}
					}
					else
					{
						if (n3 <= n2)
						{
							anT[i, j] = n3;
						}
						else
						{
							anT[i, j] = n2;
						}
					}
				}
				i++;
			}
			long nEditDistance;
			/* Construct the LCS using traceback array */
			long nMaxLCSLen = nCntFirst <= nCntSecond ? nCntFirst : nCntSecond;
			var anKQ = new long[nMaxLCSLen];
			var anKT = new long[nMaxLCSLen];
			i = nCntFirst;
			j = nCntSecond;
			while (i > 1 && j > 0 || j > 1 && i > 0)
			{
				nEditDistance = anT[i, j];
				long n1 = anT[i - 1, j - 1];
				long n2 = anT[i - 1, j];
				long n3 = anT[i, j - 1];

				if (n2 < nEditDistance)
				{
					i--;
				}
				else if (n3 < nEditDistance)
				{
					j--;
				}
				else
				{
					if (n1 == nEditDistance)
					{
						/* common case -> add i, j index to LCS array */
						anKQ[--nMaxLCSLen] = i - 1;
						anKT[nMaxLCSLen] = j - 1;
					}
					i--;
					j--;
				}
			}
			if (i == 1 && j == 1 && anT[i - 1, j - 1] == anT[i, j])
			{
				anKQ[--nMaxLCSLen] = i - 1;
				anKT[nMaxLCSLen] = j - 1;
			}
			anLCSFirst = new long[anKQ.LongLength - nMaxLCSLen];
			anLCSSecond = new long[anLCSFirst.LongLength];
			Array.Copy(anKQ, nMaxLCSLen, anLCSFirst, 0, anLCSFirst.LongLength);
			Array.Copy(anKT, nMaxLCSLen, anLCSSecond, 0, anLCSSecond.LongLength);
			return anT[nCntFirst, nCntSecond];
		}
        #endregion

        #region Internal methods

        private static bool CompareItems(ref byte[] abyteFirst, ref byte[] abyteSecond, int nItemSize, int nX, int nY)
        {
            // Converts 1-based item positions to offsets, so nX = 3 with nItemSize 4 starts at
            // byte 8.
            return CompareHelper.CompareByteArrays(ref abyteFirst, ref abyteSecond, nItemSize, (nX - 1) * nItemSize, (nY - 1) * nItemSize);
        } 

        private static bool CompareItems(ref string sFirst, ref string sSecond, int nItemSize, int nX, int nY)
        {            
            // Substring throws ArgumentOutOfRangeException if the item runs past the end of the
            // string.
            string subFirst = sFirst.Substring((nX - 1) * nItemSize, nItemSize);
            string subSecond = sSecond.Substring((nY - 1) * nItemSize, nItemSize);            
            return subFirst == subSecond;
        } 
        
        private static bool CompareItems(Stream streamFirst, Stream streamSecond, int nItemSize, long nX, long nY, byte[] abyteFirst, byte[] abyteSecond)
		{
			// Setting Position needs a seekable stream, and every table cell costs two seeks and
			// two reads.
			streamFirst.Position = (nX - 1) * nItemSize;
			streamSecond.Position = (nY - 1) * nItemSize;
			streamFirst.Read(abyteFirst, 0, nItemSize);
			streamSecond.Read(abyteSecond, 0, nItemSize);
			int i = 0;
			// The scan stops at the first differing byte; items are equal only when all nItemSize
			// bytes match.
			while (i < nItemSize && abyteFirst[i] == abyteSecond[i])
			{
				i++;
			}
            return i == nItemSize;
		}

        #endregion
    }
}
