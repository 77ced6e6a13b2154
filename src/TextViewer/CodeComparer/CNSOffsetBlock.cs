using System;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    /// <summary>
    /// Represents complex structure key-value in one param of the pair "key=value"
    /// parsed from big string using the pair's collection lightweight and fast parser. 
    /// </summary>
    /// <returns>
    /// The class is the exception-free source of a numerical information for calculation 
    /// of necessary character index for highlighting  of the certain segment in text area.
    /// </returns>
    public class CNSOffsetBlock : CNSNamedObject, ICNSOffsetBlock
    {
        private ICNSOffsetBlocks m_ioffsetblocksOwner;
        private ICNSOffsetBlock m_ioffsetblockParent;
        private ICNSOffsetBlock_States m_ioffsetblock_States;

        public CNSOffsetBlock(ICNSOffsetBlocks ioffsetblocksOwner, string sName) : this(ioffsetblocksOwner, sName, ICNSOffsetBlock_States.None, null) { }
        public CNSOffsetBlock(ICNSOffsetBlocks ioffsetblocksOwner, string sName, ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent) : this(ioffsetblocksOwner, sName, ioffsetblocks_States, ioffsetblockParent, string.Empty) { }
        public CNSOffsetBlock(ICNSOffsetBlocks ioffsetblocksOwner, string sName, ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent, string sLabel) : base(sName)
            { m_ioffsetblocksOwner = ioffsetblocksOwner; States = ioffsetblocks_States; m_ioffsetblockParent = ioffsetblockParent; m_sLabel = sLabel;   }

        public virtual ICNSOffsetBlocks Owner         {  get { return m_ioffsetblocksOwner;   } }
        public virtual ICNSOffsetBlock_States States   {  get { return m_ioffsetblock_States; } set { m_ioffsetblock_States = value; } }

        private string m_sLabel = string.Empty;
        /// <summary>
        /// Label of current key=value pair (key).
        /// </summary>
        /// <returns>String</returns>
        public virtual string Label       { get { return m_sLabel; } set { m_sLabel = value; } }
        public virtual int GetStartOffset()
        {
            if (ReferenceEquals(Owner, null)) return -1;
            return Owner.GetStartOffsetOfValue(this);
        }
        public virtual int GetEndOffset()
        {
            if (ReferenceEquals(Owner, null)) return -1;
            return Owner.GetEndOffsetOfValue(this);
        }

        public virtual bool Equeal { get { return ((States & ICNSOffsetBlock_States.Equal) != 0);} }
        public virtual bool Modified { get { return ((States & ICNSOffsetBlock_States.Modified) != 0); } }
        public virtual bool Different { get { return ((States & ICNSOffsetBlock_States.Different) != 0); } }

        public virtual ICNSOffsetBlock Parent
        {
            get
            {
                return m_ioffsetblockParent;
            }
            set
            {
                m_ioffsetblockParent = value;
            }
        }
    }
}
