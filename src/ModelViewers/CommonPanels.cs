/*
 * Builds the catalog of dockable panel descriptors for the single model viewer and for the single
 * and multi pair model viewers, with one nested class per viewer plus a Common class. Each class
 * owns a PanelInfoHelper built with LayoutVersion and creates its panel infos through it in its
 * static constructor. The viewer classes also pass Common's dictionary to their helpers. They hold
 * the very Filters and SelectedViewer instances created in Common rather than making their own.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Quest.Common.Forms.Controls.Docking;
using Quest.Schema.Common.UI.Filters;
using Quest.Schema.Common.UI.ModelViewers.Pair.Multi;
using Quest.Schema.Common.UI.ModelViewers.Pair.Panels;
using Quest.Schema.Common.UI.ModelViewers.Pair.Single.Panels;
using Quest.Schema.Common.UI.ModelViewers.Single.Panels;

namespace Quest.Schema.Common.UI.ModelViewers
{
	public abstract class CommonPanels
	{
		/// <summary>
		/// Passed to every helper below, so all four helpers are built with the same layout
		/// version.
		/// </summary>
		public const int LayoutVersion = 5;

		#region Nested types

		/// <summary>
		/// These nested classes are abstract and have only static members, so they cannot be
		/// instantiated directly and act purely as holders for the panel infos.
		/// </summary>
		public abstract class Infos
		{
			public abstract class Common
			{
				static readonly PanelInfoHelper ms_helper;

				public static PanelInfoDictionary Dictionary
				{
					[DebuggerStepThrough]
					get
					{
						return ms_helper.Dictionary;
					}
				}

				public static readonly PanelInfo<FiltersPanel> Filters;
				public static readonly PanelInfo<SelectedObjectsViewer> SelectedViewer;

				/// <summary>
				/// This explicit static constructor runs before the first use of any static member
				/// of Common. That includes the viewer classes reading Common.Dictionary,
				/// Common.Filters and Common.SelectedViewer, so the shared entries always exist
				/// before those classes copy them.
				/// </summary>
				static Common()
				{
					ms_helper = new PanelInfoHelper("Common Panels",
													LayoutVersion);

					// Common uses ids -1 and -2; the viewer-specific panels below use -101 and
					// lower.
					Filters = ms_helper.CreateInstance<FiltersPanel>(-1, "Filters", "56A6BB90-162D-4F5C-8F30-37E931A51CCA", 0);
					SelectedViewer = ms_helper.CreateInstance<SelectedObjectsViewer>(-2, "SelectedViewer", "A8EEEFD3-5B19-42ED-B566-A3412A31259B", 0);
				}
			}

			public abstract class MultiPairModel
			{
				static readonly PanelInfoHelper ms_helper;

				public static PanelInfoDictionary Dictionary
				{
					[DebuggerStepThrough]
					get
					{
						return ms_helper.Dictionary;
					}
				}

				public static readonly PanelInfo<FiltersPanel> Filters;
				public static readonly PanelInfo<SelectedObjectsViewer> SelectedViewer;
				public static readonly PanelInfo<PairModelPropertiesPanel> ObjectProperties;
				public static readonly PanelInfo<PairScriptPanel> Script;
				public static readonly PanelInfo<MultiPairModelTargetsPanel> Targets;

				static MultiPairModel()
				{
					// Common's dictionary is handed to this helper. Filters and SelectedViewer
					// themselves are copied by reference just below, not created again.
					ms_helper = new PanelInfoHelper("Pair model viewer panels",
													LayoutVersion,
													CommonPanels.Infos.Common.Dictionary);

					// Same instances as in Common, so every viewer class refers to one descriptor
					// for each shared panel.
					Filters = CommonPanels.Infos.Common.Filters;
					SelectedViewer = CommonPanels.Infos.Common.SelectedViewer;
					// Ids -101 and -102 recur in SinglePairModel and SingleModel with different
					// GUID strings, so each viewer class keeps its own descriptor under those ids.
					ObjectProperties = ms_helper.CreateInstance<PairModelPropertiesPanel>(-101, "ObjectProperties", "ECDE59F5-FF62-43BB-BAE3-12489DEB572B", 4);
					Script = ms_helper.CreateInstance<PairScriptPanel>(-102, "Scripts", "A8B9E227-5711-4F02-B950-6C50FBA2CA15", 4);
					// The only id in the -2xx range, for the multi pair viewer's targets panel.
					Targets = ms_helper.CreateInstance<MultiPairModelTargetsPanel>(-201, "Targets", "87E6CD59-CFE0-4F4D-94FE-6B2C797101D6", 5);
				}
			}

			public abstract class SinglePairModel
			{
				static readonly PanelInfoHelper ms_helper;

				public static PanelInfoDictionary Dictionary
				{
					[DebuggerStepThrough]
					get
					{
						return ms_helper.Dictionary;
					}
				}

				public static readonly PanelInfo<FiltersPanel> Filters;
				public static readonly PanelInfo<SelectedObjectsViewer> SelectedViewer;
				public static readonly PanelInfo<PairModelPropertiesPanel> ObjectProperties;
				public static readonly PanelInfo<PairScriptPanel> Script;
				public static readonly PanelInfo<SinglePairDependenciesPanel> Dependencies;

				static SinglePairModel()
				{
					// Uses the same caption as MultiPairModel's helper, but this is a separate
					// helper with its own GUID strings, and it registers a Dependencies panel
					// where MultiPairModel has Targets.
					ms_helper = new PanelInfoHelper("Pair model viewer panels",
													LayoutVersion,
													CommonPanels.Infos.Common.Dictionary);

					Filters = CommonPanels.Infos.Common.Filters;
					SelectedViewer = CommonPanels.Infos.Common.SelectedViewer;
					ObjectProperties = ms_helper.CreateInstance<PairModelPropertiesPanel>(-101, "ObjectProperties", "A29741A5-D56B-4FC4-877B-C5480C03BB2F", 0);
					Script = ms_helper.CreateInstance<PairScriptPanel>(-102, "Scripts", "290F4A0F-3E30-46DE-A047-76CD4FEE234C", 0);
					Dependencies = ms_helper.CreateInstance<SinglePairDependenciesPanel>(-103, "Dependencies", "BF710C6A-3419-4FA9-8FA4-AFD0067EEBCE", 0);
				}
			}

			public abstract class SingleModel
			{
				static readonly PanelInfoHelper ms_helper;

				public static PanelInfoDictionary Dictionary
				{
					[DebuggerStepThrough]
					get
					{
						return ms_helper.Dictionary;
					}
				}

				public static readonly PanelInfo<FiltersPanel> Filters;
				public static readonly PanelInfo<SelectedObjectsViewer> SelectedViewer;
				public static readonly PanelInfo<SingleModelPropertiesPanel> ObjectProperties;
				public static readonly PanelInfo<ScriptPanel> Script;
				public static readonly PanelInfo<DependenciesPanel> Dependencies;
				public static readonly PanelInfo<DependencyGraphPanel> DependencyGraph;

				static SingleModel()
				{
					// The single model viewer uses single-model panel types:
					// SingleModelPropertiesPanel, a plain ScriptPanel, DependenciesPanel, and an
					// extra DependencyGraph at -104.
					ms_helper = new PanelInfoHelper("Single model viewer panels",
													LayoutVersion,
													CommonPanels.Infos.Common.Dictionary);

					Filters = CommonPanels.Infos.Common.Filters;
					SelectedViewer = CommonPanels.Infos.Common.SelectedViewer;
					ObjectProperties = ms_helper.CreateInstance<SingleModelPropertiesPanel>(-101, "ObjectProperties", "BB6C5519-E39F-46AE-9D82-C71FEA293E40", 0);
					Script = ms_helper.CreateInstance<ScriptPanel>(-102, "Script", "8C14A083-7A8B-47AA-B623-391C20A953B5", 0);
					Dependencies = ms_helper.CreateInstance<DependenciesPanel>(-103, "Dependencies", "9190CADE-0D94-493C-9EAB-582BAE827081", 0);
					DependencyGraph = ms_helper.CreateInstance<DependencyGraphPanel>(-104, "DependencyGraph", "861EE150-FD07-4E05-8813-BB478643ABAC", 2);
				}
			}
		}
		#endregion
	}
}
