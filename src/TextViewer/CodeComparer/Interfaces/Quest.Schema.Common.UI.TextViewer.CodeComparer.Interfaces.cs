/*
 * Declares the contracts for comparing two text documents side by side. Each side has its own
 * text, offset-keyed block lists, correspondence lists and region lists, and is addressed either
 * through First/Second members or through an object argument naming the document. ICNSComparedDocs
 * joins the document, block and region contracts, and adds calls that append text together with a
 * block to one side or to both. Blocks are named objects carrying flag states, a parent, a label
 * and offsets, and they are kept in ICNSOffsetBlocks, a sorted dictionary-like list.
 */
#pragma warning disable 1591

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces
{
	/// <summary>
	/// IComparedDocs is inherited both directly and through IComparedDocsSE, and IDisposable also
	/// arrives through IComparedDocs, so implementers satisfy one combined member set.
	/// </summary>
	public  interface ICNSComparedDocs : 
		Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces.IComparedDocsSE, 
		Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces.IComparedDocs, 
		System.IDisposable, 
		Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces.IComparedBlocks, 
		Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces.IComparedRegions
	{
		/// <summary>
		/// The two-sided overloads share one name across both sides but take a separate text, state
		/// set, parent and label for each side, and they return the block created on each side
		/// through out parameters.
		/// </summary>
		bool AppendBlocks(
			ref string sText1, 
			ref string sText2, 
			string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States1, 
			ICNSOffsetBlock_States ioffsetblocks_States2, 
			ICNSOffsetBlock ioffsetblockParent1, 
			ICNSOffsetBlock ioffsetblockParent2, 
			string sLabel1, 
			string sLabel2, 
			out ICNSOffsetBlock ioffsetblock1, 
			out ICNSOffsetBlock ioffsetblock2
		);
		
		bool AppendBlocks(
			ref string sText1, 
			ref string sText2, 
			string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States1, 
			ICNSOffsetBlock_States ioffsetblocks_States2, 
			ICNSOffsetBlock ioffsetblockParent1, 
			ICNSOffsetBlock ioffsetblockParent2, 
			out ICNSOffsetBlock ioffsetblock1, 
			out ICNSOffsetBlock ioffsetblock2
		);
		
		/// <summary>
		/// This shortest overload takes a single label for both sides and hands back no blocks,
		/// only the bool result.
		/// </summary>
		bool AppendBlocks(
			ref string sText1, 
			ref string sText2, 
			string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States1, 
			ICNSOffsetBlock_States ioffsetblocks_States2, 
			string sLabel
		);
		
		ICNSOffsetBlock AppendBlockFirst(
			ref string sText, 
			string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States, 
			ICNSOffsetBlock ioffsetblockParent, 
			string sLabel
		);
		
		ICNSOffsetBlock AppendBlockSecond(
			ref string sText, 
			string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States, 
			ICNSOffsetBlock ioffsetblockParent, 
			string sLabel
		);
		
		/// <summary>
		/// Unlike AppendBlockFirst and AppendBlockSecond, this overload chooses its side from the
		/// oDocument argument rather than from the method name.
		/// </summary>
		ICNSOffsetBlock AppendBlock(
			object oDocument, 
			ref string sText, 
			string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States, 
			ICNSOffsetBlock ioffsetblockParent, 
			string sLabel
		);
		
		bool HighlightExtended { get; set; }
		
	}
	
	public  interface ICNSNamedObject
	{
		string Name { get; set; }
		string FriendlyName { get; }
		bool Filled { get; set; }

		void Refresh();
	}
	
	/// <summary>
	/// States is settable, while Equeal, Modified and Different are read-only, and Owner links the
	/// block back to the list that holds it.
	/// </summary>
	public  interface ICNSOffsetBlock : 
		Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces.ICNSNamedObject
	{
		ICNSOffsetBlocks Owner { get; }
		
		ICNSOffsetBlock_States States { get; set; }
		
		/// <summary>
		/// The AddBlock overloads accept only an end offset, so a block's start is not supplied
		/// when it is added through them.
		/// </summary>
		int GetStartOffset();
		
		int GetEndOffset();
		
		bool Equeal { get; }
		
		bool Modified { get; }
		
		bool Different { get; }
		
		ICNSOffsetBlock Parent { get; set; }
		
		string Label { get; set; }

	}
	
	/// <summary>
	/// Each member is a distinct power of two, so states combine with bitwise OR, for example
	/// Modified | Region gives 2 + 64 = 66, and None (0) means no flag is set.
	/// </summary>
	[System.FlagsAttribute]
	public enum ICNSOffsetBlock_States : uint
	{
		None = 0,
		Equal = 1,
		Modified = 2,
		Different = 4,
		Ignored = 8,
		Correspondence = 16,
		OffsetBlock = 32,
		Region = 64,
		StartOffset = 128,
		StopOffset = 256,
		NotCalcCorrespond = 512,
		Unidirectional = 1024,
	}

	/// <summary>
	/// All AddBlock overloads take an end offset plus a name, with optional states, parent and
	/// label, or accept an existing block.
	/// </summary>
	public  interface ICNSOffsetBlocks : 
		Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces.ISortedListAdv
	{
		ICNSOffsetBlock AddBlock(
			int nEndOffset, 
			string sName
		);
		
		ICNSOffsetBlock AddBlock(
			int nEndOffset, 
			string sName, 
			ICNSOffsetBlock ioffsetblockParent
		);
		
		ICNSOffsetBlock AddBlock(
			int nEndOffset, 
			string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States, 
			ICNSOffsetBlock ioffsetblockParent
		);
		
		ICNSOffsetBlock AddBlock(
			int nEndOffset, 
			string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States, 
			ICNSOffsetBlock ioffsetblockParent, 
			string sLabel
		);
		
		ICNSOffsetBlock AddBlock(
			ICNSOffsetBlock ioffsetblock
		);
				
		ICNSOffsetBlock GetBlockOfOffset(int nEndOffset);
		
		int GetStartOffsetOfValue(ICNSOffsetBlock ioffsetblock);

		int GetEndOffsetOfValue(ICNSOffsetBlock ioffsetblock); 
		
		ICNSOffsetBlock GetPreviousBlock(int nEndOffset);
			
	}
	
	/// <summary>
	/// Each side keeps separate lists for its blocks and its correspondences, and all four lists
	/// can be replaced through their setters.
	/// </summary>
	public  interface IComparedBlocks
	{
		ICNSOffsetBlocks BlocksFirst { get; set; }  
		ICNSOffsetBlocks BlocksSecond { get; set; } 

		ICNSOffsetBlocks CorrespondencesFirst { get; set; } 
		ICNSOffsetBlocks CorrespondencesSecond { get; set; } 

		void ClearBlocksFirst();
		void ClearBlocksSecond();
		void ClearBlocks(object oDocument);
	}
	
	public  interface IComparedDocsSE : 
		Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces.IComparedDocs
	{
	}
	
	public  interface IComparedDocs : System.IDisposable
	{
		object DocSecond { get; set; }
		
		object DocFirst { get; set; }
		
		int GetTextLengthFirst();
		
		int GetTextLengthSecond();
		
		int GetTextLength(object oDocument);
		
		string GetTextFirst();
		
		string GetTextSecond();
		
		string GetText(object oDocument);
		
		bool SetTextFirst(string sText);
		
		bool SetTextSecond(string sText);
		
		bool SetText(object oDocument, string sText);
		
		bool AddTextFirst(ref string sText);
		
		bool AddTextSecond(ref string sText);
		
		bool AddText(object oDocument, ref string sText);
		
		void ClearTextFirst();
		
		void ClearTextSecond();
		
		void ClearText(object oDocument);
		
		void ClearTexts();
		
		int BeginUpdate();
		
		int EndUpdate();
	}
	
	/// <summary>
	/// Regions are added with both a start and a stop offset, unlike blocks, which get only an end
	/// offset.
	/// </summary>
	public  interface IComparedRegions
	{
		ICNSOffsetBlocks RegionsFirst { get; set; }
		ICNSOffsetBlocks RegionsSecond { get; set; }

		ICNSOffsetBlocks CorrespondRegsFirst { get; set; }
		ICNSOffsetBlocks CorrespondRegsSecond { get; set; }
		
		bool AddRegions(
			int nStartOffset1, 
			int nStopOffset1,
			int nStartOffset2, 
			int nStopOffset2,
			string sName,
			ICNSOffsetBlock_States ioffsetblocks_States1,
			ICNSOffsetBlock_States ioffsetblocks_States2,
			ICNSOffsetBlock ioffsetblockParent1,
			ICNSOffsetBlock ioffsetblockParent2,
			string sLabel1,
			string sLabel2,
			out ICNSOffsetBlock ioffsetblock1,
			out ICNSOffsetBlock ioffsetblock2
		);
		
		ICNSOffsetBlock AddRegionFirst(
			int nStartOffset, 
			int nStopOffset,
			string sName,
			ICNSOffsetBlock_States ioffsetblocks_States,
			ICNSOffsetBlock ioffsetblockParent,
			string sLabel
		);
		
		ICNSOffsetBlock AddRegionSecond(
			int nStartOffset, 
			int nStopOffset,
			string sName,
			ICNSOffsetBlock_States ioffsetblocks_States,
			ICNSOffsetBlock ioffsetblockParent,
			string sLabel
		);
		
		ICNSOffsetBlock AddRegion(
			object oDocument,
			int nStartOffset, 
			int nStopOffset,
			string sName,
			ICNSOffsetBlock_States ioffsetblocks_States,
			ICNSOffsetBlock ioffsetblockParent,
			string sLabel
		);
		
		void ClearRegionsFirst();
		
		void ClearRegionsSecond();
		
		void ClearRegions(object oDocument);
	}
	
	/// <summary>
	/// Adds index-based access, value lookup and a ranged Search on top of the non-generic
	/// IDictionary and ICloneable contracts.
	/// </summary>
	public  interface ISortedListAdv :
		System.Collections.IDictionary, System.Collections.ICollection, System.Collections.IEnumerable, System.ICloneable
	{
		object GetByIndex(int nIndex);
		
		bool ContainsValue(object oValue);
		
		object GetKey(int index);
		
		int IndexOfKey(object oKey);
		
		object KeyOfValue(object oValue, int nOrderNumber);
		
		int Search(
			int nIndexStart, 
			int nLength,                       
			object oKey
		);
	}
	
	/// <summary>
	/// SetText and AddText each come in a by-value form and a by-ref form.
	/// </summary>
	public  interface ITextDocument
	{
		/// <summary>Gets the document.</summary>
		ITextDocument Document { get; }
		
		/// <summary>Gets the count of lock methods like BeginUpdate.</summary>
		int UpdateLockCount { get; }
		
		int GetTextLength();
		
		string GetText();
		
		bool SetText(string sText); 
		
		bool SetText(ref string sText); 
		
		bool AddText(string sText);
		
		bool AddText(ref string sText);

		void ClearText();

		int BeginUpdate();
		
		int EndUpdate();
	}
}

#pragma warning restore 1591
