/*
 * Keeps, for each of two compared documents, lists of offset blocks and regions, plus the subsets
 * of each that are flagged for correspondence between the texts. Text is built up piece by piece:
 * AppendBlock records a region over the span a new piece will occupy, appends the text, then adds
 * an offset block ending at the new last character and, if flagged, also puts it in the
 * correspondence list. Regions are opened and closed by separate AddRegion calls, and the name of
 * the open region is held per document until a stop call uses it. SetText and ClearText wipe a
 * document's blocks and regions before changing its text, and SetText then covers the whole text
 * with one default block. The First/Second methods and the paired overloads all route to the same
 * per-document methods, where any document object other than DocSecond is treated as the first.
 */
using System;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{

/////////////////////////////////////////////////////////////////////////
 public class CNSComparedDocs : ComparedDocsSE, ICNSComparedDocs
 {
/// <summary>
/// Name SetText gives to the single block that spans the whole text after it replaces a document's
/// content.
/// </summary>
public const string c_sDefaultTextBlockName = "Default_AllTextBlock";

/// <summary>
/// Starts with an initial length of 0 and otherwise behaves like the three-argument constructor.
/// </summary>
public CNSComparedDocs(Object docFirst, Object docSecond) : this(docFirst, docSecond, 0)
{
}//CNSComparedDocs


/// <summary>
/// Name of the region opened by the last start-only AddRegion call on that document; an empty
/// string means no region is open, and a stop call is then ignored.
/// </summary>
private string m_sOpeningRegionNameFirst    = String.Empty;
private string m_sOpeningRegionNameSecond   = String.Empty;

/// <summary>
/// All eight lists start as empty CNSOffsetBlocks instances. The public properties can replace them
/// later, which is why the Clear methods test each list for null.
/// </summary>
public CNSComparedDocs(Object docFirst, Object docSecond, Int32 nInitLength) : base(docFirst, docSecond, nInitLength)
{
m_ioffsetblocksBlocksFirst    = new CNSOffsetBlocks();
m_ioffsetblocksBlocksSecond   = new CNSOffsetBlocks();

m_ioffsetblocksCorrespondencesFirst  = new CNSOffsetBlocks();
m_ioffsetblocksCorrespondencesSecond = new CNSOffsetBlocks();

m_ioffsetblocksRegionsFirst           = new CNSOffsetBlocks();
m_ioffsetblocksRegionsSecond          = new CNSOffsetBlocks();

m_ioffsetblocksCorrespondRegsFirst    = new CNSOffsetBlocks();
m_ioffsetblocksCorrespondRegsSecond   = new CNSOffsetBlocks();
}//Constructor

/// <summary>
/// Routes to the Boolean overload with true, so the lists are emptied before the base class
/// disposes.
/// </summary>
public override void  Dispose()
{
 Dispose(true);
}//Dispose


protected override void  Dispose(Boolean disposing)
{
if(disposing)
{
// Empties the block, correspondence and region lists for both documents before handing control to
// the base class.
m_ioffsetblocksBlocksFirst.Clear();
m_ioffsetblocksBlocksSecond.Clear();

m_ioffsetblocksCorrespondencesFirst.Clear();
m_ioffsetblocksCorrespondencesSecond.Clear();

m_ioffsetblocksRegionsFirst.Clear();
m_ioffsetblocksRegionsSecond.Clear();

m_ioffsetblocksCorrespondRegsFirst.Clear();
m_ioffsetblocksCorrespondRegsSecond.Clear();
}//if

base.Dispose(disposing);
}//Dispose


///////////////////////////////////////////////////////////////////////////////
public virtual ICNSOffsetBlocks   BlocksFirst
{
get
{
 return m_ioffsetblocksBlocksFirst;
}//get
set
{
 m_ioffsetblocksBlocksFirst = value;
}//set
}//BlocksFirst

public virtual ICNSOffsetBlocks   BlocksSecond
{
get
{
 return m_ioffsetblocksBlocksSecond;
}//get
set
{
 m_ioffsetblocksBlocksSecond = value;
}//set
}//BlocksSecond

public virtual ICNSOffsetBlocks   CorrespondencesFirst
{
get
{
 return m_ioffsetblocksCorrespondencesFirst;
}//get
set
{
 m_ioffsetblocksCorrespondencesFirst = value;
}//set
}//CorrespondencesFirst

public virtual ICNSOffsetBlocks   CorrespondencesSecond
{
get
{
 return m_ioffsetblocksCorrespondencesSecond;
}//get
set
{
 m_ioffsetblocksCorrespondencesSecond = value;
}//set
}//CorrespondencesSecond
/// <summary>
/// Replaces a document's text. Old blocks and regions are removed first, so offsets from the old
/// text never refer to the new one.
/// </summary>
public override Boolean   SetText(Object oDocument, String sText)
{
// Delete blocks and regions
ClearBlocks(oDocument);
ClearRegions(oDocument);

// Input text
Boolean        bRes = base.SetText(oDocument, sText);

// The length is read back from the document rather than taken from sText, because the base SetText
// decides how the string is stored.
Int32          nInputTextLength = GetTextLength(oDocument);
// An empty document gets no default block, and the method reports false even if the base call
// succeeded.
if(nInputTextLength <= 0)
 return false;

// One block ends at the last character. For example, a text length of 10 gives an end offset of 9.
// Passing false keeps it out of every correspondence list.
ICNSOffsetBlock ioffsetblock = AddBlock(oDocument, c_sDefaultTextBlockName,nInputTextLength-1,
                                              false, null);

// Succeeds only when the base SetText succeeded and the default block was created.
return bRes && !Object.ReferenceEquals(ioffsetblock,null);
}//SetText
/// <summary>
/// Calls base.SetText instead of this class's override. The override would clear all blocks and
/// regions and add a default block, which would discard the structure that AppendBlock is building.
/// </summary>
public override Boolean   AddText(Object oDocument, ref String sText)
{
 return base.SetText(oDocument, base.GetText(oDocument)+sText);
}//AddText
/// <summary>
/// Appends one piece of text to each document under the same name. A null or empty string skips
/// that side, and its out block stays null.
/// </summary>
public virtual Boolean   AppendBlocks(ref String          sText1,  ref String          sText2,
                         String                           sName,
                         ICNSOffsetBlock_States             ioffsetblocks_States1,
                         ICNSOffsetBlock_States             ioffsetblocks_States2,
                         ICNSOffsetBlock                    ioffsetblockParent1, 
                         ICNSOffsetBlock                    ioffsetblockParent2,
                         String                             sLabel1,
                         String                             sLabel2,
                         out ICNSOffsetBlock              ioffsetblock1,
                         out ICNSOffsetBlock              ioffsetblock2)
{
ioffsetblock1 = null;
ioffsetblock2 = null;
// A string that is either null or zero-length counts as empty.
Boolean       bStr1IsNotEmpty = !Object.ReferenceEquals(sText1, null) && sText1.Length > 0;
Boolean       bStr2IsNotEmpty = !Object.ReferenceEquals(sText2, null) && sText2.Length > 0;
// If either side is empty, there is nothing on the other side to correspond to, so the
// Correspondence, NotCalcCorrespond and Unidirectional flags are removed from both sides' states.
if(!bStr1IsNotEmpty || !bStr2IsNotEmpty)
{
 ioffsetblocks_States1 &= ~(ICNSOffsetBlock_States.Correspondence | ICNSOffsetBlock_States.NotCalcCorrespond | ICNSOffsetBlock_States.Unidirectional);
 ioffsetblocks_States2 &= ~(ICNSOffsetBlock_States.Correspondence | ICNSOffsetBlock_States.NotCalcCorrespond | ICNSOffsetBlock_States.Unidirectional);
}//if

if(bStr1IsNotEmpty)
 ioffsetblock1 = AppendBlock(DocFirst, ref sText1,
                                         sName,
                                         ioffsetblocks_States1,
                                         ioffsetblockParent1,
                                         sLabel1);

if(bStr2IsNotEmpty)
 ioffsetblock2 = AppendBlock(DocSecond, ref sText2,
                                           sName,
                                           ioffsetblocks_States2,
                                           ioffsetblockParent2,
                                           sLabel2);

// With both strings present, both blocks must be created for success. With one present, that block
// alone decides the result. With neither, the result is false.
if(bStr1IsNotEmpty && bStr2IsNotEmpty)
 return bStr1IsNotEmpty && !Object.ReferenceEquals(ioffsetblock1, null) &&
        bStr2IsNotEmpty && !Object.ReferenceEquals(ioffsetblock2, null);
else
 return bStr1IsNotEmpty && !Object.ReferenceEquals(ioffsetblock1, null) ||
        bStr2IsNotEmpty && !Object.ReferenceEquals(ioffsetblock2, null);
}//AppendBlocks
/// <summary>
/// Same as the full overload, with empty labels for both sides.
/// </summary>
public virtual Boolean   AppendBlocks(ref String          sText1,  ref String          sText2,
                         String                           sName,
                         ICNSOffsetBlock_States             ioffsetblocks_States1,
                         ICNSOffsetBlock_States             ioffsetblocks_States2,
                         ICNSOffsetBlock                    ioffsetblockParent1, 
                         ICNSOffsetBlock                    ioffsetblockParent2,
                         out ICNSOffsetBlock              ioffsetblock1,
                         out ICNSOffsetBlock              ioffsetblock2
                        )
{
 return AppendBlocks(ref sText1, ref sText2, sName,
                     ioffsetblocks_States1,
                     ioffsetblocks_States2,
                     ioffsetblockParent1, 
                     ioffsetblockParent2,
                     String.Empty, String.Empty,
                     out ioffsetblock1,
                     out ioffsetblock2);
}//AppendBlocks
/// <summary>
/// Same as the full overload with no parents and the same label on both sides. The created blocks
/// are discarded.
/// </summary>
public virtual Boolean   AppendBlocks(   ref String          sText1,  ref String          sText2,
                           String    sName,
                           ICNSOffsetBlock_States    ioffsetblocks_States1,
                           ICNSOffsetBlock_States    ioffsetblocks_States2,
                           String     sLabel
                        )
{
 ICNSOffsetBlock ioffsetblock1;
 ICNSOffsetBlock ioffsetblock2;
 return AppendBlocks(ref sText1, ref sText2, sName,
                     ioffsetblocks_States1,
                     ioffsetblocks_States2,
                     null, 
                     null,
                     sLabel, sLabel,
                     out ioffsetblock1,
                     out ioffsetblock2);
}//AppendBlocks
/// <summary>
/// Appends to the first document only, so no correspondence flags are removed here.
/// </summary>
public virtual ICNSOffsetBlock   AppendBlockFirst( ref String           sText,
                                     String      sName,
                                     ICNSOffsetBlock_States ioffsetblocks_States,
                                     ICNSOffsetBlock  ioffsetblockParent,
                                     String      sLabel
                                   )
{
 return AppendBlock(DocFirst, ref sText, sName, ioffsetblocks_States, ioffsetblockParent, sLabel);
}//AppendBlockFirst
/// <summary>
/// Appends to the second document only, with the states passed through unchanged.
/// </summary>
public virtual ICNSOffsetBlock   AppendBlockSecond( ref String           sText,
                                      String      sName,
                                      ICNSOffsetBlock_States  ioffsetblocks_States,
                                      ICNSOffsetBlock  ioffsetblockParent,
                                      String       sLabel
                                    )
{
 return AppendBlock(DocSecond, ref sText, sName, ioffsetblocks_States, ioffsetblockParent, sLabel);
}//AppendBlockSecond
/// <summary>
/// Appends sText to one document and returns the offset block that now ends at the last character,
/// or null if none was added.
/// </summary>
public virtual ICNSOffsetBlock   AppendBlock(Object oDocument, ref String sText,String sName,
                               ICNSOffsetBlock_States ioffsetblocks_States,
                               ICNSOffsetBlock  ioffsetblockParent,
                               String       sLabel)
{
ICNSOffsetBlocks    ioffsetblocksRes       = null,
                    ioffsetblocksCorresp   = null;
// Uses a reference comparison, so any object other than DocSecond selects the first document's
// lists.
if(oDocument == DocSecond)
{
 ioffsetblocksRes     = BlocksSecond;
 ioffsetblocksCorresp = CorrespondencesSecond;
}//if
else
{
 ioffsetblocksRes     = BlocksFirst;
 ioffsetblocksCorresp = CorrespondencesFirst;
}//else
Int32       nSizeOfDocument = GetTextLength(oDocument);
// Computes where the text will end before it is added. For example, a document of 100 characters
// plus a 20-character string gives 120, so the region covers offsets 100 to 119.
Int32       nStopOffset     = nSizeOfDocument + SEDocumentAdv.GetStringLengthInSE(ref sText);
// Only a document and a string that are both empty give 0, and then nothing is added.
if(nStopOffset <= 0)
 return null;

// The region is recorded before the text is appended, using the computed span. Its result is
// ignored, and AddRegion adds nothing unless the states include Region.
AddRegion(oDocument, nSizeOfDocument, nStopOffset-1, sName, ioffsetblocks_States, ioffsetblockParent, sLabel);

AddText(oDocument, ref sText);
// Re-reads the real length after appending, so the block's end offset follows the document's
// actual text rather than the earlier estimate.
nStopOffset = GetTextLength(oDocument);

// blocks
ICNSOffsetBlock        ioffsetblock = null;

// Offset block
if((ioffsetblocks_States & ICNSOffsetBlock_States.OffsetBlock) != 0)
{
// A block is added only when the states include OffsetBlock. Otherwise the method returns null
// even though the text was appended.
ioffsetblock = ioffsetblocksRes.AddBlock(nStopOffset-1, sName, ioffsetblocks_States,
                                                 ioffsetblockParent);
// Ending with null here, or when the correspondence list rejects the block, means the text stays
// appended but the caller gets no block.
if(Object.ReferenceEquals(ioffsetblock, null))
 return null;

// Correspondence add
if(((UInt32)ioffsetblocks_States & 
       ((UInt32)ICNSOffsetBlock_States.Correspondence | (UInt32)ICNSOffsetBlock_States.NotCalcCorrespond | (UInt32)ICNSOffsetBlock_States.Unidirectional)
    ) != 0)
 if(ioffsetblocksCorresp.AddBlock(ioffsetblock) == null)
  return null;
}//if

return ioffsetblock;
}//AppendBlock

 /// <summary>
 /// Clears the base text first, then this document's blocks and regions, so no block or region
 /// keeps offsets into the removed text.
 /// </summary>
 public override void ClearText(object oDocument)
 {
  base.ClearText(oDocument);
  ClearBlocks(oDocument);
  ClearRegions(oDocument);
 }
public virtual void  ClearBlocksFirst()
{
 ClearBlocks(DocFirst);
}//ClearBlocksFirst
public virtual void  ClearBlocksSecond()
{
 ClearBlocks(DocSecond);
}//ClearBlocksSecond
/// <summary>
/// Empties the block and correspondence lists of one document. Its regions and any open region name
/// are left untouched.
/// </summary>
public virtual void  ClearBlocks(Object oDocument)
{
if(oDocument == DocSecond)
{
 if(!Object.ReferenceEquals(m_ioffsetblocksBlocksSecond, null))
  m_ioffsetblocksBlocksSecond.Clear();
 if(!Object.ReferenceEquals(m_ioffsetblocksCorrespondencesSecond, null))
  m_ioffsetblocksCorrespondencesSecond.Clear();
}//if
else
{
 if(!Object.ReferenceEquals(m_ioffsetblocksBlocksFirst, null))
  m_ioffsetblocksBlocksFirst.Clear();
 if(!Object.ReferenceEquals(m_ioffsetblocksCorrespondencesFirst, null))
  m_ioffsetblocksCorrespondencesFirst.Clear();
}
}//ClearBlocks
///////////////////////////////////////////////////////////////////////////////
public virtual Boolean       HighlightExtended
{
get
{
 return m_bHighlightExtended;
}//get
set
{
 m_bHighlightExtended = value;
}//set
}//HighlightExtended

/// <summary>
/// Stored and exposed through HighlightExtended; false by default.
/// </summary>
private Boolean       m_bHighlightExtended = false;

/// <summary>
/// Blocks created by AppendBlock and SetText for each document.
/// </summary>
private ICNSOffsetBlocks    m_ioffsetblocksBlocksFirst;
private ICNSOffsetBlocks    m_ioffsetblocksBlocksSecond;
/// <summary>
/// Blocks from the lists above that carry a correspondence flag. The same block objects are held in
/// both lists.
/// </summary>
private ICNSOffsetBlocks    m_ioffsetblocksCorrespondencesFirst;
private ICNSOffsetBlocks    m_ioffsetblocksCorrespondencesSecond;
/// <summary>
/// Start and stop entries written by AddRegion for each document.
/// </summary>
private ICNSOffsetBlocks    m_ioffsetblocksRegionsFirst;
private ICNSOffsetBlocks    m_ioffsetblocksRegionsSecond;
// Regions
private   ICNSOffsetBlocks  m_ioffsetblocksCorrespondRegsFirst;
/// <summary>
/// Region entries that carry a correspondence flag, shared with the region lists.
/// </summary>
private   ICNSOffsetBlocks  m_ioffsetblocksCorrespondRegsSecond;

///////////////////////////////////////////////////////////////////////////////
public virtual ICNSOffsetBlocks   RegionsFirst
{
get
{
 return m_ioffsetblocksRegionsFirst;
}//get
set
{
 m_ioffsetblocksRegionsFirst = value;
}//set
}//RegionsFirst

public virtual ICNSOffsetBlocks   RegionsSecond
{
get
{
 return m_ioffsetblocksRegionsSecond;
}//get
set
{
 m_ioffsetblocksRegionsSecond = value;
}//set
}//RegionsSecond

public virtual ICNSOffsetBlocks   CorrespondRegsFirst
{
get
{
 return m_ioffsetblocksCorrespondRegsFirst;
}//get
set
{
 m_ioffsetblocksCorrespondRegsFirst = value;
}//set
}//CorrespondRegsFirst

public virtual ICNSOffsetBlocks   CorrespondRegsSecond
{
get
{
 return m_ioffsetblocksCorrespondRegsSecond;
}//get
set
{
 m_ioffsetblocksCorrespondRegsSecond = value;
}//set
}//CorrespondRegsSecond
/// <summary>
/// Adds a region to each document under one name. A stop offset of 0 or less marks that side as
/// empty and skips it, even if its start offset is positive.
/// </summary>
public virtual Boolean   AddRegions(
                           Int32           nStartOffset1,
                           Int32           nStopOffset1,
                           Int32           nStartOffset2,
                           Int32           nStopOffset2,
                           String          sName,
                           ICNSOffsetBlock_States ioffsetblocks_States1,
                           ICNSOffsetBlock_States ioffsetblocks_States2,
                           ICNSOffsetBlock ioffsetblockParent1,
                           ICNSOffsetBlock ioffsetblockParent2,
                           String      sLabel1,
                           String      sLabel2,
                           out ICNSOffsetBlock ioffsetblock1,
                           out ICNSOffsetBlock ioffsetblock2
                           )
{
ioffsetblock1 = null;
ioffsetblock2 = null;
Boolean       bStop1IsNotEmpty = nStopOffset1 > 0;
Boolean       bStop2IsNotEmpty = nStopOffset2 > 0;
// As in AppendBlocks, a missing side removes the correspondence-related flags from both sides.
if(!bStop1IsNotEmpty || !bStop2IsNotEmpty)
{
 ioffsetblocks_States1 &= ~(ICNSOffsetBlock_States.Correspondence | ICNSOffsetBlock_States.NotCalcCorrespond | ICNSOffsetBlock_States.Unidirectional);
 ioffsetblocks_States2 &= ~(ICNSOffsetBlock_States.Correspondence | ICNSOffsetBlock_States.NotCalcCorrespond | ICNSOffsetBlock_States.Unidirectional);
}//if
if(bStop1IsNotEmpty)
 ioffsetblock1 = AddRegion(DocFirst,
                           nStartOffset1, nStopOffset1, sName,
                           ioffsetblocks_States1,
                           ioffsetblockParent1, sLabel1
                          );
if(bStop2IsNotEmpty)
 ioffsetblock2 = AddRegion(DocSecond, 
                           nStartOffset2, nStopOffset2, sName,
                           ioffsetblocks_States2,
                           ioffsetblockParent2, sLabel2
                           );

// Both regions are required when both sides are present, and one is enough otherwise. When both
// sides are empty the result is false.
if(bStop1IsNotEmpty && bStop2IsNotEmpty)
 return bStop1IsNotEmpty && !Object.ReferenceEquals(ioffsetblock1, null) &&
        bStop2IsNotEmpty && !Object.ReferenceEquals(ioffsetblock2, null);
else
 return bStop1IsNotEmpty && !Object.ReferenceEquals(ioffsetblock1, null) ||
        bStop2IsNotEmpty && !Object.ReferenceEquals(ioffsetblock2, null);

}//AddRegions
/// <summary>
/// Adds a region to the first document only.
/// </summary>
public virtual ICNSOffsetBlock AddRegionFirst(   Int32  nStartOffset,
                                  Int32  nStopOffset,
                                  String sName,
                                  ICNSOffsetBlock_States  ioffsetblocks_States,
                                  ICNSOffsetBlock  ioffsetblockParent,
                                  String  sLabel
                                )
{
 return AddRegion(DocFirst, nStartOffset, nStopOffset, sName, ioffsetblocks_States,
                  ioffsetblockParent, sLabel);
}//AddRegionFirst
/// <summary>
/// Adds a region to the second document only.
/// </summary>
public virtual ICNSOffsetBlock AddRegionSecond(  Int32 nStartOffset,
                                  Int32 nStopOffset,
                                  String sName,
                                  ICNSOffsetBlock_States ioffsetblocks_States,
                                  ICNSOffsetBlock ioffsetblockParent,
                                  String sLabel
                                 )
{
 return AddRegion(DocSecond, nStartOffset, nStopOffset, sName, ioffsetblocks_States,
                  ioffsetblockParent, sLabel);
}//AddRegionSecond
/// <summary>
/// Writes a start entry, a stop entry, or both, depending on the StartOffset and StopOffset flags.
/// It returns the last entry written, or null when nothing was added.
/// </summary>
public virtual ICNSOffsetBlock  AddRegion(Object oDocument, Int32 nStartOffset, Int32   nStopOffset,
                              String    sName,
                              ICNSOffsetBlock_States  ioffsetblocks_States,
                              ICNSOffsetBlock  ioffsetblockParent,
                              String      sLabel
                                 )
{
ICNSOffsetBlocks    ioffsetblocksRes       = null,
                    ioffsetblocksCorresp   = null;
if(oDocument == DocSecond)
{
 ioffsetblocksRes     = RegionsSecond;
 ioffsetblocksCorresp = CorrespondRegsSecond;
}//if
else
{
 ioffsetblocksRes     = RegionsFirst;
 ioffsetblocksCorresp = CorrespondRegsFirst;
}//else
ICNSOffsetBlock        ioffsetblock = null;

// States without the Region flag add nothing.
if((ioffsetblocks_States & ICNSOffsetBlock_States.Region) == 0)
 return null;

// Start Offset block
if((ioffsetblocks_States & ICNSOffsetBlock_States.StartOffset) != 0)
{
// The start entry keeps every flag except StopOffset, so it is never itself marked as a stop.
ICNSOffsetBlock_States     ioffsetblocks_StatesOpen =
  ioffsetblocks_States & ~ICNSOffsetBlock_States.StopOffset;

ioffsetblock = ioffsetblocksRes.AddBlock(nStartOffset, sName, ioffsetblocks_StatesOpen,
                                             ioffsetblockParent,
                                             sLabel);
 // The name is stored as the open region even if AddBlock returned null, so a later stop call can
 // still use it.
 if(oDocument == DocSecond)
  m_sOpeningRegionNameSecond = sName;
 else
  m_sOpeningRegionNameFirst  = sName;
// Unlike AppendBlock, a rejected correspondence entry does not turn the result into null.
if(!Object.ReferenceEquals(ioffsetblock, null))
 // Correspondence add
 if(((UInt32)ioffsetblocks_States & 
       ((UInt32)ICNSOffsetBlock_States.Correspondence | (UInt32)ICNSOffsetBlock_States.NotCalcCorrespond | (UInt32)ICNSOffsetBlock_States.Unidirectional)
    ) != 0)
  ioffsetblocksCorresp.AddBlock(ioffsetblock);
}//if

// Stop Offset block
if((ioffsetblocks_States & ICNSOffsetBlock_States.StopOffset) != 0)
 if(oDocument == DocSecond && m_sOpeningRegionNameSecond != String.Empty ||
    oDocument != DocSecond && m_sOpeningRegionNameFirst  != String.Empty )
 {
// The stop entry is written only while a region is open. For example, when both start and stop
// flags are passed, the start entry just set the name, so both entries are written in one call.
ICNSOffsetBlock_States     ioffsetblocks_StatesClose =
  ioffsetblocks_States & ~ICNSOffsetBlock_States.StartOffset;

  // The stop entry takes the open region's name, not sName. A stop-only call therefore closes
  // whatever region was opened last on that document.
  ioffsetblock = ioffsetblocksRes.AddBlock(nStopOffset,
           oDocument == DocSecond ? m_sOpeningRegionNameSecond : m_sOpeningRegionNameFirst,
           ioffsetblocks_StatesClose,
           ioffsetblockParent,
           sLabel);
  if(!Object.ReferenceEquals(ioffsetblock, null))
  {
   // Clearing the name only after a successful add lets a failed close be retried later.
   if(oDocument == DocSecond)
    m_sOpeningRegionNameSecond = String.Empty;
   else
    m_sOpeningRegionNameFirst  = String.Empty;
   // Correspondence add
   if(((UInt32)ioffsetblocks_States & 
         ((UInt32)ICNSOffsetBlock_States.Correspondence | (UInt32)ICNSOffsetBlock_States.NotCalcCorrespond | (UInt32)ICNSOffsetBlock_States.Unidirectional)
      ) != 0)
     ioffsetblocksCorresp.AddBlock(ioffsetblock);
  }//if
 }//if
// When both flags are set, this is the stop entry. If the stop is skipped because no region is
// open, this is the start entry, or null.
return ioffsetblock;
}//AddRegion


///////////////////////////////////////////////////////////////////////////////
public virtual void  ClearRegionsFirst()
{
 ClearRegions(DocFirst);
}//ClearRegionsFirst
public virtual void  ClearRegionsSecond()
{
 ClearRegions(DocSecond);
}//ClearRegionsSecond
/// <summary>
/// Empties one document's region lists and also forgets its open region, so a later stop-only
/// AddRegion call adds nothing.
/// </summary>
public virtual void  ClearRegions(Object oDocument)
{
if(oDocument == DocSecond)
{
 m_sOpeningRegionNameSecond = String.Empty;
 if(!Object.ReferenceEquals(m_ioffsetblocksRegionsSecond, null))
  m_ioffsetblocksRegionsSecond.Clear();
 if(!Object.ReferenceEquals(m_ioffsetblocksCorrespondRegsSecond, null))
  m_ioffsetblocksCorrespondRegsSecond.Clear();
}//if
else
{
 m_sOpeningRegionNameFirst = String.Empty;
 if(!Object.ReferenceEquals(m_ioffsetblocksRegionsFirst, null))
  m_ioffsetblocksRegionsFirst.Clear();
 if(!Object.ReferenceEquals(m_ioffsetblocksCorrespondRegsFirst, null))
  m_ioffsetblocksCorrespondRegsFirst.Clear();
}
}//ClearRegions

/////////////////////////////////////////////////////////////////////////////////////////
 private ICNSOffsetBlock AddBlock(Object oDocument, 
                                    String sName,
                      Int32 nEndOffset,
                                    Boolean bHasCorrespondBlock,
                      ICNSOffsetBlock ioffsetblockParent)
 {
// Used only by SetText, which passes false, so the correspondence branch is not reached from this
// class.
ICNSOffsetBlocks    ioffsetblocksRes        = null,
                    ioffsetblocksCorresp    = null;
if(oDocument == DocSecond)
{
 ioffsetblocksRes     = BlocksSecond;
 ioffsetblocksCorresp = CorrespondencesFirst;
}//if
else
{
 ioffsetblocksRes     = BlocksFirst;
 ioffsetblocksCorresp = CorrespondencesSecond;
}//else
 
// This overload gets no state flags and no label, unlike the one AppendBlock uses.
ICNSOffsetBlock     ioffsetblock = ioffsetblocksRes.AddBlock(nEndOffset, sName,
                                 ioffsetblockParent
                                );
 if(Object.ReferenceEquals(ioffsetblock, null))
  return null;

 if(bHasCorrespondBlock)
  if(ioffsetblocksCorresp.AddBlock(ioffsetblock) == null)
   return null;

 // Returns null if the list refused the block or, when requested, its correspondence entry failed.
 return ioffsetblock;
}//AddBlock
///////////////////////////////////////////////////////////////////////////
 }//CNSComparedDocs
/////////////////////////////////////////////////////////////////////////
}//Quest.Schema.Common.UI.TextViewer.CodeComparer
