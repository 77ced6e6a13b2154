/*
 * Indexes a pair view's property records by PropertyInfo and exposes three PropertyDisplayContexts
 * over that one index, for the source, target and mapping sides. Each context gets a
 * PropertyHolder that looks a property up in the shared dictionary, then takes one side's value
 * through a selector delegate, so the three views differ only in that delegate. All three editor
 * contexts return the single EditorDisplayContext given to the constructor.
 */
using System.Collections.Generic;
using System.Diagnostics;

using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Editors;
using Quest.Schema.Common.UI.ObjectProperties.Viewers.Common;

using DisplayContext=Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common.DisplayContext;

namespace Quest.Schema.Common.UI.ObjectProperties.Viewers.Pair
{
	sealed class PairPropertyManager
	{		
		#region Nested types

		/// <summary>
		/// Picks one side's value out of a record; the three static methods below are the selectors
		/// passed in.
		/// </summary>
		private delegate IPropertyValue GetPropertyValueDelegate(SinglePairPropertyViewRecord property);

		sealed class PropertyHolder:IPropertyHolder
		{
			#region Data

			/// <summary>
			/// The same dictionary instance the manager builds, shared by all three holders rather
			/// than copied.
			/// </summary>
			private readonly Dictionary<PropertyInfo, SinglePairPropertyViewRecord> m_dict;
			private readonly GetPropertyValueDelegate m_getValueMethod;
			#endregion

			public PropertyHolder(Dictionary<PropertyInfo, SinglePairPropertyViewRecord> dict,
								  GetPropertyValueDelegate getValueMethod)
			{
				if(ReferenceEquals(dict, null))
				{
					throw new System.ArgumentNullException("dict");
				}

				if(ReferenceEquals(getValueMethod, null))
				{
					throw new System.ArgumentNullException("getValueMethod");
				}

				m_dict = dict;
				m_getValueMethod = getValueMethod;
			}
			
            public bool TryGetProperty<TValue>(PropertyInfo<TValue> info, out IPropertyValue<TValue> value)
			{
				SinglePairPropertyViewRecord entry;

				// The typed info is used as its base PropertyInfo key, so records match by that
				// type's equality and hash.
				if(m_dict.TryGetValue(info, out entry))
				{
					// The selected value is cast to IPropertyValue<TValue>. A value of another
					// type throws InvalidCastException, while a null value passes through as null
					// and still returns true.
					value = (IPropertyValue<TValue>)m_getValueMethod(entry);

					return true;
				}

				value = null;

				return false;
			}
		}
        #endregion

		#region Methods

		private static IPropertyValue GetSourceValueMethod(SinglePairPropertyViewRecord property)
		{
			return property.SourceValue;
		}

		private static IPropertyValue GetTargetValueMethod(SinglePairPropertyViewRecord property)
		{
			return property.TargetValue;
		}

		private static IPropertyValue GetMappingValueMethod(SinglePairPropertyViewRecord property)
		{
			return property.MappingValue;
		}
		#endregion

		#region Data

		private readonly Dictionary<PropertyInfo, SinglePairPropertyViewRecord> m_dict;
		private readonly PropertyDisplayContext m_sourcePropertyDisplayContext;
		private readonly PropertyDisplayContext m_targetPropertyDisplayContext;
		private readonly PropertyDisplayContext m_mappingPropertyDisplayContext;

		private readonly EditorDisplayContext m_editorContext;
		#endregion

		public PairPropertyManager(ICollection<SinglePairPropertyViewRecord> properties,
								   DisplayContext context,
								   EditorDisplayContext editorContext)
		{
			// Sized to the record count up front. A null collection fails here, and two records
			// sharing an Info make Add throw ArgumentException.
			m_dict = new Dictionary<PropertyInfo, SinglePairPropertyViewRecord>(properties.Count);

			foreach(SinglePairPropertyViewRecord property in properties)
			{
				m_dict.Add(property.Info, property);
			}

			// All three contexts share context and editorContext.ViewerContext; only the holder's
			// selector differs.
			m_sourcePropertyDisplayContext = new PropertyDisplayContext(context,
																		new PropertyHolder(m_dict, GetSourceValueMethod),
																		editorContext.ViewerContext);
			m_targetPropertyDisplayContext = new PropertyDisplayContext(context,
																		new PropertyHolder(m_dict, GetTargetValueMethod),
																		editorContext.ViewerContext);
			m_mappingPropertyDisplayContext = new PropertyDisplayContext(context,
																		 new PropertyHolder(m_dict, GetMappingValueMethod),
																		 editorContext.ViewerContext);
			m_editorContext = editorContext;
		}

		#region Properties

		public int Count
		{
			[DebuggerStepThrough]
			get
			{
				return m_dict.Count;
			}
		}

		/// <summary>
		/// A live view of the dictionary's records, in its enumeration order.
		/// </summary>
		public Dictionary<PropertyInfo, SinglePairPropertyViewRecord>.ValueCollection Values
		{
			[DebuggerStepThrough]
			get
			{
				return m_dict.Values;
			}
		}

		public PropertyDisplayContext SourcePropertyDisplayContext
		{
			[DebuggerStepThrough]
			get
			{
				return m_sourcePropertyDisplayContext;
			}
		}

		public PropertyDisplayContext TargetPropertyDisplayContext
		{
			[DebuggerStepThrough]
			get
			{
				return m_targetPropertyDisplayContext;
			}
		}

		public PropertyDisplayContext MappingPropertyDisplayContext
		{
			[DebuggerStepThrough]
			get
			{
				return m_mappingPropertyDisplayContext;
			}
		}

		/// <summary>
		/// The source, target and mapping editor contexts are the same object, so anything set
		/// through one is seen through all three.
		/// </summary>
		public EditorDisplayContext SourceEditorContext
		{
			[DebuggerStepThrough]
			get
			{
				return m_editorContext;
			}
		}

		public EditorDisplayContext TargetEditorContext
		{
			[DebuggerStepThrough]
			get
			{
				return m_editorContext;
			}
		}

		public EditorDisplayContext MappingEditorContext
		{
			[DebuggerStepThrough]
			get
			{
				return m_editorContext;
			}
		}
		#endregion
	}
}
