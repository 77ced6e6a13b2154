/*
 * An abstract node image controller that requires a localizer and fills an image host from it.
 * FillImages is sealed: it always adds the localizer's images first, then calls CustomFillImages,
 * the only place subclasses can add further images.
 */
using System;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Interface;

namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.Base
{
  /// <summary>
  /// Node images and state controller.
  /// </summary>
  /// <typeparam name="TIndex">Tree navigator index.</typeparam>
  /// <typeparam name="TLocalizeIndex">Localizer index.</typeparam>
  public abstract class NodeStateImageLocalizeController<TIndex, TLocalizeIndex, TViewContent> : NodeStateImageController<TIndex, TViewContent>
    where TIndex : IEquatable<TIndex>
    where TViewContent : ViewNodeContent
  {
    protected NodeStateImageLocalizeController(ILocalizerWithNameAndIcon<TLocalizeIndex> localizer)
    {
      // Rejecting null here lets FillImages use Localizer without further checks.
      if (ReferenceEquals(localizer, null))
        throw new ArgumentNullException("localizer");
      m_localizer = localizer;
    }

    #region Overrides of NodeStateImageController<TIndex>

    public ILocalizerWithNameAndIcon<TLocalizeIndex> Localizer
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_localizer; }
    }
    public sealed override void FillImages(ImageHost host)
    {
      Localizer.FillAppend(host);
      // Runs after the localizer's images, so subclass images are appended after them; the default
      // adds nothing.
      CustomFillImages(host);
    }
    protected virtual void CustomFillImages(ImageHost host)
    { }

    #endregion

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly ILocalizerWithNameAndIcon<TLocalizeIndex> m_localizer;
  }
}
