/*
 * Pause screen with BaseView's show and hide behaviour; it receives the game model by injection,
 * but its Init does nothing.
 */
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.mediation.impl;

namespace Assets.Project.Scripts.Views.PageViews
{
  public class PauseScreenView : BaseView
  {
    [Inject]
    public IGameModel GameModel { get; set; }

    [PostConstruct]
    public void Init()
    {
    }
  }
}
