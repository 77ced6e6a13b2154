/*
 * A grid record that ties a display name and a tree node to typed content, with Checked seeded at
 * construction. CanCheck and Type come from the content, search levels come from the node, and
 * records sort by masked type index and then by name.
 */
using System;
using System.Diagnostics;

using Quest.Schema.Common.Interfaces.ExtendedValues;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Search;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.UI.ModelViewers
{
  public class PlainViewRecord<TContent>
    : ObjRecord, IComparable<PlainViewRecord<TContent>>
    where TContent : ViewNodeContent
  {
    readonly TreeViewNode<string> m_node;
    readonly string m_name;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    readonly TContent m_content;

    public override bool CanCheck
    {
			[DebuggerStepThrough]
			get { TContent content = m_content; return content.CanCheck; }
    }
		
		public override SearchLevels<string>	Levels
		{
			[DebuggerStepThrough]
			get { return m_node.Levels; }
		}

    public TContent Content
    {
			[DebuggerStepThrough]
			get { return m_content; }
    }

    public TreeViewNode<string> Node
    {
			[DebuggerStepThrough]
			get { return m_node; }
    }

    public string Name
    {
			[DebuggerStepThrough]
			get { return m_name; }
    }

    public override int Type
    {
			[DebuggerStepThrough]
			get { TContent content = m_content; return content.TypeIndex; }
    }

  	public int StrongTypeIndex
  	{
			[DebuggerStepThrough]
			get { return Type & 0x7FFFC000; }
  	}

  	public PlainViewRecord(string name, TreeViewNode<string> node, bool defaultCheck, TContent content)
    {
      // An empty name is rejected like a null one. Content is not checked here but must be
      // non-null for CanCheck and Type to work.
      if (string.IsNullOrEmpty(name))
        throw new ArgumentNullException("name");

      if (object.ReferenceEquals(node, null))
        throw new ArgumentNullException("node");

      m_node = node;
      m_content = content;
      m_name = name;
      Checked = defaultCheck;
    }

    public int CompareTo(PlainViewRecord<TContent> other)
    {
      // other must not be null. Ties on the masked type fall back to ordinal name order, so "B"
      // sorts before "a".
      int res = StrongTypeIndex.CompareTo(other.StrongTypeIndex);
      if (res == 0)
        res = string.Compare(Name, other.Name, StringComparison.Ordinal);

      return res;
    }
  }
}
