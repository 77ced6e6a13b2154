using System;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository;


namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
	/// <summary>
	/// CNSOffsetBlocks is the container for the offset from the beginning of a text of the CNSOffsetBlcoks from the begining of the
	/// text up to the end of the text of the block (key) and the CNSOffsetBlock (values)
	/// </summary>
	public class CNSOffsetBlocks : SortedListAdv, ICNSOffsetBlocks
	{
		/// <summary>
		/// Create an CNSOffsetBlock in the array
		/// </summary>
		/// <param name="nEndOffset">Array indexed offset of the end of the block</param>
		/// <param name="sName">Name of the block</param>
		/// <returns>The CNSOffsetBlock added</returns>
		public virtual ICNSOffsetBlock AddBlock(int nEndOffset, string sName)
		{
			return AddBlock(nEndOffset, sName, null);
		}

		/// <summary>
		/// Create an CNSOffsetBlock in the array
		/// </summary>
		/// <param name="nEndOffset">Array indexed offset of the end of the block</param>
		/// <param name="sName">Name of the block</param>
		/// <param name="ioffsetblockParent">Parent block (null for main block because only one main block by CNSOffsetBlock)</param>
		/// <returns>The CNSOffsetBlock added</returns>
		public virtual ICNSOffsetBlock AddBlock(int nEndOffset, string sName, ICNSOffsetBlock ioffsetblockParent)
		{
			return AddBlock(nEndOffset, sName, ICNSOffsetBlock_States.None, ioffsetblockParent);
		}

		/// <summary>
		/// Create an CNSOffsetBlock in the array
		/// </summary>
		/// <param name="nEndOffset">Array indexed offset of the end of the block</param>
		/// <param name="sName">Name of the block</param>
		/// <param name="ioffsetblocks_States">State the CNSOffsetBlock</param>
		/// <param name="ioffsetblockParent">Parent block (null for main block because only one main block by CNSOffsetBlock)</param>
		/// <returns>The CNSOffsetBlock added</returns>
		public virtual ICNSOffsetBlock AddBlock(int nEndOffset, string sName, ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent)
		{
			return AddBlock(nEndOffset, sName, ioffsetblocks_States, ioffsetblockParent, string.Empty);
		}
		/// <summary>
		/// Create an CNSOffsetBlock in the array
		/// </summary>
		/// <param name="nEndOffset">Array indexed offset of the end of the block</param>
		/// <param name="sName">Name of the block</param>
		/// <param name="ioffsetblocks_States">State the CNSOffsetBlock</param>
		/// <param name="ioffsetblockParent">Parent block (null for main block because only one main block by CNSOffsetBlock)</param>
		/// <param name="sLabel">Label to use on the block</param>
		/// <returns></returns>
		public virtual ICNSOffsetBlock AddBlock(int nEndOffset, string sName, ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent, string sLabel)
		{
			if (this.ContainsKey(nEndOffset))
			{
				return null;
			}
			else
			{
				this.Add(nEndOffset, new Quest.Schema.Common.UI.TextViewer.CodeComparer.CNSOffsetBlock(this, sName, ioffsetblocks_States, ioffsetblockParent, sLabel));
				return this.GetBlockOfOffset(nEndOffset);
			}
		}

		/// <summary>
		/// Add an CNSOffsetBlock to the current collection
		/// </summary>
		/// <param name="ioffsetblock">The CNSOffsetBlock to add</param>
		/// <returns>The CNSOffsetBlock added</returns>
		public virtual ICNSOffsetBlock AddBlock(ICNSOffsetBlock ioffsetblock)
		{
			object oEndOffset = ioffsetblock.GetEndOffset();
			if (this.ContainsKey(oEndOffset))
			{
				return null;
			}
			else
			{
				this.Add(oEndOffset, ioffsetblock);
				return this.GetBlockOfOffset((int)oEndOffset);
			}
		}

		/// <summary>
		/// Get the CNSOffsetBlock for the corresponding offset of the end of the block
		/// </summary>
		/// <param name="nEndOffset">The offset for which the CNSOffsetBlock end</param>
		/// <returns>The CNSOffsetBlock corresponding to this offset or null if not found</returns>
		public virtual ICNSOffsetBlock GetBlockOfOffset(int nEndOffset)
		{
			int nIndex = this.IndexOfKey(nEndOffset);
			if (nIndex < 0)
				return null;
			return (ICNSOffsetBlock)this.GetByIndex(nIndex);
		}

		/// <summary>
		/// Get the offset at which the specified CNSOffsetBlock starts
		/// </summary>
		/// <param name="ioffsetblock">The CNSOffsetBlock</param>
		/// <returns>The offset corresponding to the start of the offsetblock, or -1 if not found</returns>
		public virtual int GetStartOffsetOfValue(ICNSOffsetBlock ioffsetblock)
		{
			object oKey = this.KeyOfValue(ioffsetblock, 0);
			int nIndexTmp = ReferenceEquals(oKey, null) ? -1 : this.IndexOfKey(oKey);
			if (nIndexTmp == 0)
				return 0;
			else if (nIndexTmp > 0)
			{
				return (int)this.GetKey(--nIndexTmp) + 1;
			}
			else
				return -1; // not find
		}

		/// <summary>
		/// Get the offset at which the specified CNSOffsetBlock ends
		/// </summary>
		/// <param name="ioffsetblock">The CNSOffsetBlock</param>
		/// <returns>The offset corresponding to the end of the offsetblock !</returns>
		public virtual int GetEndOffsetOfValue(ICNSOffsetBlock  ioffsetblock)
		{
			return (int)this.KeyOfValue(ioffsetblock, 0);
		}

		/// <summary>
		/// Get the CNSOffsetBlock before a specified CNSOffsetBlock.
		/// </summary>
		/// <param name="nEndOffset">The end offset of the block before which we want the previous bloc</param>
		/// <returns>the previous CNSOffsetBlock or null if no CNSOffsetBlock before</returns>
		public virtual ICNSOffsetBlock GetPreviousBlock(int nEndOffset)
		{
			int nIndex = this.IndexOfKey(nEndOffset);
			if (nIndex > 0)
				return (ICNSOffsetBlock)this.GetByIndex(--nIndex);
			else
				return null;
		}
	}
}
