/*
 * Holds a name and a Filled flag for an object of the code comparer. FriendlyName defaults to the
 * name, and Refresh only clears Filled. The class is serializable, and its virtual members let
 * subclasses change naming and refresh behaviour.
 */
using System;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    [Serializable]
    public class CNSNamedObject : ICNSNamedObject
    {
        //***********************************************************

        private string m_sName;
        private bool m_bFilled;

        //***********************************************************
        #region Ctor...

        public CNSNamedObject()
        {

        }

        /// <summary>
        /// Assigns through the virtual Name setter, so a subclass override runs here, before the
        /// subclass constructor body.
        /// </summary>
        public CNSNamedObject( string sObjectName )
            : this()
        {
            Name = sObjectName;
        }

        #endregion

        #region publicInterface...

        virtual public string Name
        {
            get
            {
                return m_sName;
            }
            set
            {
                m_sName = value;
            }
        }

        virtual public string FriendlyName
        {
            get
            {
                return Name;
            }
        }

        public bool Filled
        {
            get
            {
                return m_bFilled;
            }
            set
            {
                m_bFilled = value;
            }
        }

        /// <summary>
        /// Only resets Filled to false; the name is kept.
        /// </summary>
        virtual public void Refresh()
        {
            Filled = false;
        }

        #endregion
    }
}
