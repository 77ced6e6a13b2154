// Stand-in for Quest.Schema.Common.Interfaces.Sources (the product's interface library): a comparison's
// sources, each a connection or a snapshot, with the slots chosen as source and target.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Quest.Shared.Changing;

namespace Quest.Schema.Common.Interfaces
{
    /// <summary>
    /// The name a source is shown by.
    /// </summary>
    public class FriendlyName
    {
        public FriendlyName(string name)
        {
            Name = name;
            Color = new FriendlyNameColor();
        }

        public string Name { get; private set; }

        /// <summary>
        /// A longer description of the source, if any.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The colour the user gave the name, if any.
        /// </summary>
        public FriendlyNameColor Color { get; private set; }

        /// <summary>
        /// The name's hint: the name.
        /// </summary>
        public string GetHint()
        {
            return GetHint(HintType.Name);
        }

        /// <summary>
        /// The name, or the description (the name where there is none).
        /// </summary>
        public string GetHint(HintType type)
        {
            return type == HintType.Description ? Description ?? Name : Name;
        }
    }

    public enum HintType
    {
        Name,
        Description
    }

    public class FriendlyNameColor
    {
        public System.Drawing.Color? Value { get; set; }

        public System.Drawing.Color? ToColor()
        {
            return Value;
        }
    }
}

namespace Quest.Schema.Common.Interfaces.Sources
{
    public enum SourceInfoTypes
    {
        Connection,
        Snapshot
    }

    public class SourceInfo
    {
        public SourceInfo(SourceInfoTypes type, FriendlyName friendlyName)
        {
            Type = type;
            FriendlyName = friendlyName;
        }

        public SourceInfoTypes Type { get; private set; }

        public FriendlyName FriendlyName { get; private set; }
    }

    /// <summary>
    /// The sources by slot number (their position), and the slots that are the source and the target; a slot
    /// number changes with the entries removed before it, and is cleared when its entry is removed.
    /// </summary>
    public class SourceInfoCollection : Collection<SourceInfo>
    {
        int? m_sourceSlotNumber;
        int? m_targetSlotNumber;

        public event EventHandler<ValueChangedEventArgs<int?>> SourceIndexChanged;

        public event EventHandler<ValueChangedEventArgs<int?>> TargetIndexChanged;

        public IEnumerable<int> Slots
        {
            get { return Enumerable.Range(0, Count); }
        }

        public int? SourceSlotNumber
        {
            get { return m_sourceSlotNumber; }
            set { SetSlot(ref m_sourceSlotNumber, value, SourceIndexChanged); }
        }

        public int? TargetSlotNumber
        {
            get { return m_targetSlotNumber; }
            set { SetSlot(ref m_targetSlotNumber, value, TargetIndexChanged); }
        }

        void SetSlot(ref int? slot, int? value, EventHandler<ValueChangedEventArgs<int?>> changed)
        {
            var old = slot;
            slot = value;
            Raise(changed, old, value);
        }

        void Raise(EventHandler<ValueChangedEventArgs<int?>> changed, int? old, int? value)
        {
            if (changed != null && old != value)
            {
                changed(this, new ValueChangedEventArgs<int?>(old, value));
            }
        }

        /// <summary>
        /// Moves both slot numbers before raising either change, so that a handler finds both in the list
        /// </summary>
        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            int? source = m_sourceSlotNumber, target = m_targetSlotNumber;
            m_sourceSlotNumber = SlotAfterRemove(source, index);
            m_targetSlotNumber = SlotAfterRemove(target, index);
            Raise(SourceIndexChanged, source, m_sourceSlotNumber);
            Raise(TargetIndexChanged, target, m_targetSlotNumber);
        }

        static int? SlotAfterRemove(int? slot, int index)
        {
            return slot == index ? null : slot > index ? slot - 1 : slot;
        }
    }
}
