using System;
using System.Collections;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository
{
	/// <summary>
	/// Advanced version of SortedList
	/// </summary>
	[Serializable]
	public class SortedListAdv : SortedList, ISortedListAdv
	{
		/// <summary>
		/// Returns the key from a value
		/// </summary>
		/// <param name="oValue">The object from which we need the key</param>
		/// <param name="nOrderNumber">the order of the values (0 for the first)</param>
		/// <returns>The first object with the specified order number (nOrderNumber) and the specified value (oValue)</returns>
		public virtual object KeyOfValue(object oValue, int nOrderNumber)
		{
			object oReturn = null;
			if (nOrderNumber >= 0)
			{
				int nIndexTmp = this.IndexOfValue(oValue);
				int nCount = 0;
				if (nIndexTmp >= 0)
				{
					for (; nCount < nOrderNumber && ++nIndexTmp < this.Count; )
					{
						if (oValue.Equals(this.GetByIndex(nIndexTmp)))
						{
							nCount ++;
						}
					}
				}
				if (nIndexTmp >= 0 && nIndexTmp < this.Count)
				{
					oReturn = this.GetKey(nIndexTmp);
				}

			}
			return oReturn;
		}

		/// <summary>
		/// Search an oKey, in sortedlistadv from a nIndexStart and for a nLength defined. It can be that the key is found but not in the range...
		/// If all case, the returned key is the index of the key searched !
		/// In case of key not found, it return the negative not bitwise index of the key in sortedlistadv
		/// </summary>
		/// <param name="isortedlistadv">The name</param>
		/// <param name="nIndexStart">Index On which the search start in the array</param>
		/// <param name="nLength">Lengt of the search in the array</param>
		/// <param name="oKey">The key to search</param>
		/// <returns>Descroption of return values are in the description field</returns>
		public static int Search(ISortedListAdv isortedlistadv, int nIndexStart, int nLength, object oKey)
		{
			return SerialSearch(isortedlistadv, nIndexStart, nLength, oKey);
		}

		/// <summary>
		/// Search an oKey from a nIndexStart and for a nLength defined. It can be that the key is found but not in the range...
		/// If all case, the returned key is the index of the key searched !
		/// In case of key not found, it return the negative not bitwise index of the key in sortedlistadv
		/// </summary>
		/// <param name="nIndexStart">Index On which the search start in the array</param>
		/// <param name="nLength">Lengt of the search in the array</param>
		/// <param name="oKey">The key to search</param>
		/// <returns>Description of return values are in the description field</returns>
		public int Search(int nIndexStart, int nLength, object oKey)
		{
			return Search(this, nIndexStart, nLength, oKey);
		}

		/// <summary>
		/// Search an nIndexStart and for a nLength defined. It can be that the key is found but not in the range...
		/// If all case, the returned key is the index of the key searched !
		/// In case of key not found, it return the negative not bitwise index of the key in sortedlistadv
		/// </summary>
		/// <param name="nIndexStart">Index On which the search start in the array</param>
		/// <param name="nLength">Lengt of the search in the array</param>
		/// <param name="oKey">The key to search</param>
		/// <returns>Description of return values are in the description field</returns>
		private static int SerialSearch(ISortedListAdv isortedlistadv, int nIndexStart, int nLength, object oKey)
		{
			if (nIndexStart < 0)
				nIndexStart = 0;
			if (nLength < 0)
				nLength = isortedlistadv.Count - nIndexStart;
			if (isortedlistadv.Contains(oKey))
			{
				int nTmp = isortedlistadv.IndexOfKey(oKey);
				if (nTmp >= nIndexStart && nTmp < nIndexStart + nLength)
				{
					return nTmp;
				}
				else
				{// we didn't find the key in the right place
					return -(nTmp+1); // don't forget that 0 result is the key found at the index 0
				}
			}
			int nIterator = nIndexStart;
			for (int nEnd = (nIndexStart + nLength < isortedlistadv.Count) ? nIndexStart + nLength : isortedlistadv.Count; nIterator < nEnd; nIterator++)
			{
				if (((IComparable)isortedlistadv.GetKey(nIterator)).CompareTo(oKey) > 0)
				{
					return -(nIterator + 1);
				}
			}
			return -(nIterator + 1);
		}

	}
}
