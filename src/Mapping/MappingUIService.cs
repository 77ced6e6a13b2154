/*
 * Abstract global service that subclasses fill in to supply value images, a value filler and
 * editor repository fillers for the mapping user interface.
 */
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.UI.Mapping.Property;

namespace Quest.Schema.Common.UI.Mapping {
    public abstract class MappingUIService : Quest.Schema.Common.Interfaces.GlobalService {
        protected MappingUIService() : base() {
        }

        public abstract void FillValueImages(ImageHost list);

        public abstract ValueFiller GetValueFiller();

        /// <summary>
        /// Implementations decide whether each read returns a new filler.
        /// </summary>
        public abstract RepositoryItemsFiller MappingPropertyFiller { get; }
    }
}
