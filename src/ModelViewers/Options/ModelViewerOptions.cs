/*
 * Holds the model viewer's stored settings: a highlight color, template layout, root levels, a
 * data grouping and a tracking flag. Each one is kept in a private field and written through the
 * base class's ChangeOption, which also receives that setting's default from the nested Defaults
 * class. Clone and RestoreDefaultOptions work on the fields directly. The copy made by Clone gets
 * its own lists, so it can be changed without touching the original. DataGrouping wraps a list of
 * short values and copies that list in its own Clone.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Xml.Serialization;
using Quest.Common.Forms.Settings;
using Quest.Schema.Common.UI.Properties;
using Quest.Shared;
using Quest.Shared.Settings;

namespace Quest.Schema.Common.UI.ModelViewers.Options
{
	/// <summary>Параметры дерева базы данных.</summary>
	[Serializable]
	public sealed class ModelViewerOptions : SettingsOptions
	{
		#region Infrastructure

		/// <summary>Название параметров.</summary>
		public const string OptionsName = "ModelViewerContainerOptions";
		
		/// <summary>Значения параметров по умолчанию.</summary>
		public new abstract class Defaults : SettingsOptions.Defaults
		{
			/// <summary>Параметры расположения компонентов по умолчанию.</summary>
			public static readonly LayoutSettingsInfo TemplateCurrentSettings = LayoutSettingsInfo.Empty;

			/// <summary>Следовать за выделенным объектом по ссылкам в менеджере свойств.</summary>
			public const bool TrackingFocusedObjectFromProperties = false;

			/// <summary>Подсвечивает объекты, от которых зависит выделенный объект.</summary>
			public static readonly Color SelectedByDependHighlightColor = Color.FromArgb(255, 128, 255);

			/// <summary>Уровни.</summary>
			[NotNull]
			public static List<byte> RootLevels
			{
				// Each read builds a new empty list, so every caller and every restore of defaults
				// gets its own list and no later edit is shared.
				[DebuggerStepThrough]
				get { return new List<byte>(); }
			}
            
            public static DataGrouping DataGrouping
            {
				// Also built fresh on each read. This default grouping holds the single value -1,
				// while a DataGrouping made by its constructor starts empty.
				[DebuggerStepThrough]
				get { return new DataGrouping { Grouping = new List<short> { -1 } }; }
            }
		}

		#endregion

		#region Свойства

		/// <summary>Подсвечивает объекты, от которых зависит выделенный объект.</summary>
		[XmlIgnore]
		public Color SelectedByDependHighlightColor
		{
			[DebuggerStepThrough]
			get { return m_selectedByDependHighlightColor; }
			[DebuggerStepThrough]
			set { ChangeOption<Color>("SelectedByDependHighlightColor", ref m_selectedByDependHighlightColor, value, false, Defaults.SelectedByDependHighlightColor); }
		}

		/// <summary>Подсвечивает объекты, от которых зависит выделенный объект.</summary>
		[XmlElement("SelectedByDependHighlightColor")]
		public int SelectedByDependHighlightColorArgb
		{
			// XmlIgnore keeps the Color out of XML, so this int carries it as packed ARGB under
			// the element name SelectedByDependHighlightColor. The default Color.FromArgb(255,
			// 128, 255) has alpha 255, so it is written as 0xFFFF80FF, which is -32513 as an int.
			[DebuggerStepThrough]
			get { return SelectedByDependHighlightColor.ToArgb(); }
			// The value is assigned through the Color property rather than the field, so a
			// deserialized value also goes through ChangeOption.
			[DebuggerStepThrough]
			set { SelectedByDependHighlightColor = Color.FromArgb(value); }
		}

		/// <summary>Имя параметров.</summary>
		public override string Name
		{
			[Pure]
			[DebuggerStepThrough]
			get { return OptionsName; }
		}

		/// <summary>Текущие параметры расположения шаблонов.</summary>
		public LayoutSettingsInfo TemplatesCurrentSettings
		{
			[Pure]
			[DebuggerStepThrough]
			get { return m_templatesCurrentSettings; }
			[DebuggerStepThrough]
			set { ChangeOption<LayoutSettingsInfo>("TemplatesCurrentSettings", ref m_templatesCurrentSettings, value, false, Defaults.TemplateCurrentSettings); }
		}

		/// <summary>Уровни.</summary>
		[XmlArray("RootLevels"), XmlArrayItem("Level")]
		public List<byte> RootLevels
		{
			[Pure]
			[NotNull]
			[DebuggerStepThrough]
			get { return m_rootLevels; }
			[DebuggerStepThrough]
			set { ChangeOption<List<byte>>("RootLevels", ref m_rootLevels, value, false, Defaults.RootLevels); }
		}


        /// <summary>Группировка данных.</summary>
        [XmlElement("Grouping")]
        public DataGrouping DataGrouping
        {
            [Pure]
            [DebuggerStepThrough]
            get { return m_dataGrouping; }
            // The type argument is inferred as DataGrouping, and the default passed in is a fresh
            // instance read from Defaults.
            set { ChangeOption("DataGrouping", ref m_dataGrouping, value, false, Defaults.DataGrouping); }
        }

		/// <summary>Следовать за выделенным объектом по ссылкам в менеджере свойств.</summary>
		public bool TrackingFocusedObjectFromProperties
		{
			[Pure]
			get { return m_trackingFocusedObjectFromProperties; }
			// The literal false passed as the default has the same value as
			// Defaults.TrackingFocusedObjectFromProperties.
			[DebuggerStepThrough]
			set { ChangeOption<bool>("TrackingFocusedObjectFromProperties", ref m_trackingFocusedObjectFromProperties, value, false, false); }
		}

		#endregion

		#region Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LayoutSettingsInfo m_templatesCurrentSettings;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly bool m_templatesExpanded;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<byte> m_rootLevels;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	    private DataGrouping m_dataGrouping;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Color m_selectedByDependHighlightColor;

		private bool m_trackingFocusedObjectFromProperties;

		#endregion

		#region Clone

		/// <summary>Инициализирует новый экземпляр класса <see cref="ModelViewerOptions" />.</summary>
		public ModelViewerOptions()
		{
		}

		/// <summary>Инициализирует новый экземпляр класса <see cref="ModelViewerOptions" />.</summary>
		private ModelViewerOptions([NotNull] ModelViewerOptions original)
			: base(original)
		{
			m_templatesCurrentSettings = original.m_templatesCurrentSettings;
			m_templatesExpanded = original.m_templatesExpanded;
			m_selectedByDependHighlightColor = original.m_selectedByDependHighlightColor;
			m_trackingFocusedObjectFromProperties = original.m_trackingFocusedObjectFromProperties;
			// Both lists are copied into new instances, so adding or removing levels or grouping
			// values on the clone leaves the original unchanged. This needs original's
			// m_rootLevels, m_dataGrouping and its Grouping list to be non-null.
			m_rootLevels = new List<byte>(original.m_rootLevels);
		    m_dataGrouping = original.m_dataGrouping.Clone();
		}

		/// <summary>Создает копию параметров.</summary>
		/// <returns>Копия значения.</returns>
		public override object Clone()
		{
			// Goes through the private copy constructor, whose base(original) call lets the base
			// class copy its own state.
			return new ModelViewerOptions(this);
		}

		#endregion

		/// <summary>Восстанавливает параметры по умолчанию.</summary>
		public override void RestoreDefaultOptions()
		{
			// The base state is restored first. The fields below are then set directly instead of
			// through the property setters, so ChangeOption is not called for the restored values.
			base.RestoreDefaultOptions();
			m_templatesCurrentSettings = Defaults.TemplateCurrentSettings;
			m_selectedByDependHighlightColor = Defaults.SelectedByDependHighlightColor;
			m_rootLevels = Defaults.RootLevels;
		    m_dataGrouping = Defaults.DataGrouping;
			m_trackingFocusedObjectFromProperties = false;
		}
	}


    /// <summary>
    /// A list of short grouping values with a Clone that copies the list. The elements are value
    /// types, so the copy shares nothing with its source.
    /// </summary>
    [Serializable]
    public sealed class DataGrouping
    {
        public DataGrouping()
        {
			Grouping = new List<short>();
        }

        public List<short> Grouping { get; set; }

        public DataGrouping Clone()
        {
            // Grouping must be non-null here, because the public setter accepts any list, null
            // included.
            return new DataGrouping { Grouping = new List<short>(Grouping) };
        }
    }
}
