/*
 * One choice in a check group. Callers set its caption, icon and value, and the controller stores
 * here the bar item and link it creates for the choice.
 */
namespace Quest.Schema.Common.UI.ModelViewers
{
    public sealed class CheckGroupItem<T>
    {
        public string Name
        {
            get;
            set;
        }

        public System.Drawing.Image Icon
        {
            get;
            set;
        }

        public T Value
        {
            get;
            set;
        }

        internal DevExpress.XtraBars.BarCheckItem Item
        {
            get;
            set;
        }

        internal DevExpress.XtraBars.BarCheckItemLink ItemLink
        {
            get;
            set;
        }
    }
}
