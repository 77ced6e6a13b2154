/*
 * Wraps one slot of a SourceInfoCollection so that a bound list can show and toggle whether that
 * slot is the comparison source or target. Each decorator listens to the collection's source and
 * target index events and raises IsSource or IsTarget change notices only when its own slot is
 * involved. Other rows therefore refresh as the selection moves. The collection holds the single
 * source and target slot numbers, and the setters stop one slot from being both.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quest.Schema.Common.Interfaces.Sources;

namespace Quest.Schema.Common.UI.SourceInfo
{
    public sealed class SourceInfoDecorator : INotifyPropertyChanged
    {
        /// <summary>
        /// Builds one decorator per slot number in Slots, in that order. A null collection returns
        /// null, not an empty list, and Count only presizes the list.
        /// </summary>
        public static List<SourceInfoDecorator> Generate(SourceInfoCollection collection)
        {
            if (collection == null)
            {
                return null;
            }

            List<SourceInfoDecorator> infos = new List<SourceInfoDecorator>(collection.Count);
            foreach (int i in collection.Slots)
            {
                infos.Add(new SourceInfoDecorator(i, collection));
            }

            return infos;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private readonly int m_infoIndex;
        private readonly Quest.Schema.Common.Interfaces.Sources.SourceInfo m_info;
        private readonly SourceInfoCollection m_collection;
        
        public SourceInfoDecorator(int infoIndex, SourceInfoCollection collection)
        {
            m_infoIndex = infoIndex;
            m_info = collection[m_infoIndex];
            m_collection = collection;

            m_collection.SourceIndexChanged += Collection_SourceIndexChanged;
            m_collection.TargetIndexChanged += Collection_TargetIndexChanged;
        }

        private void Collection_TargetIndexChanged(object sender,
            Quest.Shared.Changing.ValueChangedEventArgs<int?> e)
        {
            // Both the slot losing the role and the slot gaining it raise a notice. For a move
            // from slot 2 to slot 5, decorators 2 and 5 raise IsTarget and the others stay quiet.
            // A null old or new value never matches an index.
            if (Equals(e.OldValue, m_infoIndex) || 
                Equals(e.NewValue, m_infoIndex))
            {
                OnPropertyChanged("IsTarget");
            }
        }

        private void Collection_SourceIndexChanged(object sender,
            Quest.Shared.Changing.ValueChangedEventArgs<int?> e)
        {
            if (Equals(e.OldValue, m_infoIndex) ||
                Equals(e.NewValue, m_infoIndex))
            {
                OnPropertyChanged("IsSource");
            }
        }

        public bool IsSource
        {
            get { return m_collection.SourceSlotNumber == m_infoIndex; }
            set
            {
                if (value == IsSource)
                {
                    return;
                }

                // Making a slot the source while it is the target clears the target, so slot 3
                // taken as source leaves the target null. Clearing the role sets the source to
                // null outright, because the early return proves this slot held it.
                if (value)
                {
                    m_collection.SourceSlotNumber = m_infoIndex;

                    if (m_collection.TargetSlotNumber == m_infoIndex)
                    {
                        m_collection.TargetSlotNumber = null;
                    }
                }
                else
                {
                    m_collection.SourceSlotNumber = null;
                }
            }
        }

        public bool IsTarget
        {
            get { return m_collection.TargetSlotNumber == m_infoIndex; }
            set
            {
                if (value == IsTarget)
                {
                    return;
                }

                if (value)
                {
                    m_collection.TargetSlotNumber = m_infoIndex;

                    if (m_collection.SourceSlotNumber == m_infoIndex)
                    {
                        m_collection.SourceSlotNumber = null;
                    }
                }
                else
                {
                    m_collection.TargetSlotNumber = null;
                }
            }
        }

        public SourceInfoTypes Type
        {
            get { return m_info.Type; }
        }

        public string FriendlyName
        {
            get { return m_info.FriendlyName.Name; }
        }

        public int Index
        {
            get { return m_infoIndex; }
        }

        public Quest.Schema.Common.Interfaces.Sources.SourceInfo Info
        {
            get { return m_info; }
        }
    }
}
