// Stand-in for Quest.Common.Forms (the maker's forms library): the place on a bar where a host adds its
// own items: the bar's beginning or end, or before an item of it.
using DevExpress.XtraBars;

namespace Quest.Common.Forms
{
    public class BarCustomController
    {
        readonly Bar m_bar;
        readonly BarItem m_anchor;
        readonly bool m_atEnd;

        /// <summary>
        /// Items go to the end of the bar, or to its beginning.
        /// </summary>
        public BarCustomController(Bar bar, bool atEnd)
        {
            m_bar = bar;
            m_atEnd = atEnd;
        }

        /// <summary>
        /// Items go before the anchor item.
        /// </summary>
        public BarCustomController(Bar bar, BarItem anchor)
        {
            m_bar = bar;
            m_anchor = anchor;
        }
    }
}
