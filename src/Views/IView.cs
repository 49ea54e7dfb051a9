/*
 * Abstract base for screen views: each screen can be shown or hidden, optionally without
 * transition, and reports which ScreenType it stands for.
 */
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.mediation.impl;

namespace Assets.Project.Scripts.Views
{
  public abstract class IView : View
  {
    public abstract void Show(bool fast = false);

    public abstract void Hide(bool fast = false);

    public abstract ScreenType ViewType { get; set; }
  }
}
