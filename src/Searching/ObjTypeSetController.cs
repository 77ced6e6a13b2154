/*
 * Keeps the ordered list of search object type filters that searches use, checks it against a
 * fixed set of available types, and can store it in an XML file. Every set that becomes current
 * goes through normalize: the default at construction, a set loaded from file, and a customized
 * set. InitializeCurrentFilePath chooses the file and loads it at once. CustomizeSet first takes
 * out the types that the visibility controller hides. It then passes the rest to the subclass and,
 * once the subclass reports a change, puts those types back, normalizes the set, saves it and
 * raises CurrentSetChanged.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Shared.Memorizing;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.UI.Searching
{
	public abstract class ObjTypeSetController : IObjTypeSetController
	{
		#region Inner events

		public event EventHandler CurrentSetChanged;

		void OnCurrentSetChanged()
		{
			if(!ReferenceEquals(this.CurrentSetChanged, null))
			{
				this.CurrentSetChanged(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Fields

		private readonly List<SearchObjType> m_avaliableTypes;
		/// <summary>
		/// Lookup of the available types. It is built by the factory given to the holder and read
		/// only through Value.
		/// </summary>
		private readonly ThreadSafeObjectHolder<Dictionary<SearchObjType, SearchObjTypeFilter>> m_avaliableTypeDict;
		private readonly SearchObjTypeFilterSet m_defaultTypeSet;
		private SearchObjTypeFilterSet m_currentTypeSet;

		private System.IO.FileInfo m_currentFile;

		#endregion

		#region Constructor

		protected ObjTypeSetController(IEnumerable<SearchObjType> avaliableTypes, SearchObjTypeFilterSet defaultSet)
		{
			if(ReferenceEquals(avaliableTypes, null))
			{
				throw new ArgumentNullException("avaliableTypes");
			}
			if(ReferenceEquals(defaultSet, null))
			{
				throw new ArgumentNullException("defaultSet");
			}

			this.m_avaliableTypes = new List<SearchObjType>(avaliableTypes);

			this.m_avaliableTypeDict = new ThreadSafeObjectHolder<Dictionary<SearchObjType, SearchObjTypeFilter>>(() =>
																				{
																					var dict =
																						new Dictionary<SearchObjType, SearchObjTypeFilter>(this.m_avaliableTypes.Count);
																					foreach(SearchObjType type in this.m_avaliableTypes)
																					{
																						// Skips duplicate available types, because
																						// Dictionary.Add throws on a repeated key.
																						if(!dict.ContainsKey(type))
																						{
																							dict.Add(type, new SearchObjTypeFilter(type));
																						}
																					}
																					return dict;
																				});

			// The default must be assigned before the current set, because normalize(null) falls
			// back to m_defaultTypeSet.
			this.m_defaultTypeSet = this.normalize(defaultSet);
			this.m_currentTypeSet = this.m_defaultTypeSet;
		}

		#endregion

		#region Implementation of IObjTypeSetController

		public SearchObjTypeFilterSet CurrentSet
		{
			get
			{
				return this.m_currentTypeSet;
			}
		}

		/// <summary>
		/// An empty path only detaches the file; the current set is not reset. When a file exists,
		/// loading replaces the current set and raises CurrentSetChanged.
		/// </summary>
		public void InitializeCurrentFilePath(string filePath)
		{
			if(string.IsNullOrEmpty(filePath))
			{
				this.m_currentFile = null;
			}
			else
			{
				this.m_currentFile = new System.IO.FileInfo(filePath);
			}
			this.loadFromFile();
		}

		public void CustomizeSet(IObjTypeVisibilityController controller)
		{
			SearchObjTypeFilterSet clone = this.m_currentTypeSet.Clone();
			var hidden = new List<KeyValuePair<int, SearchObjTypeFilter>>();
			if(!ReferenceEquals(controller, null))
			{
				for(int i = 0; i < clone.Types.Count; i++)
				{
					if(controller.GetTypeVisibility(clone.Types[i].Type) == SearchObjTypeVisibility.Hidden)
					{
						// Stores the type's original index, since i has moved back once for each
						// type already removed. Example: types [A,B,C,D] with B and C hidden. B
						// gets key 1+0=1, C is then at i=1 and gets key 1+1=2.
						hidden.Add(new KeyValuePair<int, SearchObjTypeFilter>(i + hidden.Count, clone.Types[i]));
						clone.Types.RemoveAt(i);
						i--;
					}
				}
			}

			// The subclass sees only visible types. If changed is false, the current set, the file
			// and the event are left as they are.
			this.CustomizeSet(clone, (changed, set) =>
										{
											if(changed)
											{
												// A null result skips reinsertion, and normalize
												// then turns it into the default set.
												if(!ReferenceEquals(set, null))
												{
													// Clones so that reinserting the hidden entries does
													// not change the set object the subclass returned.
													set = set.Clone();
													foreach(var entry in hidden)
													{
														// Keys are inserted in ascending order, which puts
														// each hidden type back at its old index. Math.Min
														// clamps the index to the end if the user removed
														// entries.
														set.Types.Insert(Math.Min(entry.Key, set.Types.Count), entry.Value);
													}
												}
												this.m_currentTypeSet = this.normalize(set);
												this.saveToFile();
												this.OnCurrentSetChanged();
											}
										});
		}

		#endregion

		/// <summary>
		/// Returns a clone that has types no longer available removed and missing available types
		/// added at the end, in available-list order. Kept entries keep their incoming order.
		/// </summary>
		private SearchObjTypeFilterSet normalize(SearchObjTypeFilterSet set)
		{
			if(ReferenceEquals(set, null))
			{
				// A null set becomes the default. A set over all available types is used only if
				// the default is not yet assigned.
				return this.m_defaultTypeSet ?? new SearchObjTypeFilterSet(this.m_avaliableTypes);
			}

			set = set.Clone();
			//remove not avaliable
			for(int i = 0; i < set.Types.Count; i++)
			{
				SearchObjTypeFilter item = set.Types[i];
				if(!this.m_avaliableTypeDict.Value.ContainsKey(item.Type))
				{
					set.Types.RemoveAt(i);
					i--;
				}
			}

			//add current type
			foreach(SearchObjType type in this.m_avaliableTypes)
			{
				// Copy so that the Find lambda captures this iteration's value.
				SearchObjType _type = type;
				if(ReferenceEquals(set.Types.Find(filter => filter.Type.Equals(_type)), null))
				{
					set.Types.Add(new SearchObjTypeFilter(type));
				}
			}

			return set;
		}

		private void loadFromFile()
		{
			// A missing or unset file leaves the current set unchanged and raises no event.
			if(ReferenceEquals(this.m_currentFile, null) || !this.m_currentFile.Exists)
			{
				return;
			}

			using(var stream = this.m_currentFile.OpenRead())
			{
				this.m_currentTypeSet = this.normalize(new SearchObjTypeFilterSet(stream.FromXml<List<SearchObjTypeFilter>>()));
			}

			this.OnCurrentSetChanged();
		}

		private void saveToFile()
		{
			if(ReferenceEquals(this.m_currentFile, null))
			{
				return;
			}

			// Writes only the Types list, which is the same shape loadFromFile reads back.
			this.m_currentTypeSet.Types.ToXml<List<SearchObjTypeFilter>>(this.m_currentFile);
		}

		/// <summary>
		/// The subclass edits the given set. It then calls afterCustomize with whether the set
		/// changed and the resulting set, which may be null.
		/// </summary>
		protected abstract void CustomizeSet(SearchObjTypeFilterSet set, Action<bool, SearchObjTypeFilterSet> afterCustomize);
	}
}
