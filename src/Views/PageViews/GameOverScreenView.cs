/*
 * Displays the best score, last score and coin count from the model, and animates the screen in
 * and out. Show activates the object and fires the Show trigger. Hide fires the Hide trigger and
 * deactivates the object half a second later through a coroutine. isHidden makes repeated calls do
 * nothing and is seeded from whether the object is active when Init runs.
 */
using Assets.Project.Scripts.Model.GameModel;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Assets.Project.Scripts.Model.Api;
using strange.extensions.mediation.impl;

namespace Assets.Project.Scripts.Views.PageViews
{
  public class GameOverScreenView : BaseView
  {
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private Text BestScoreText;
    [SerializeField]
    private Text LastScoreText;
    [SerializeField]
    private Text CoinsText;
    private bool isHidden;

    [Inject]
    public IGameModel GameModel { get; set; }

    [PostConstruct]
    public void Init()
    {
      GameModel.DynamicData.CurrentCoinCount.SubscribeWithInvoke(OnChangeCoins);
      GameModel.DynamicData.CurrentScore.SubscribeWithInvoke(OnChangeScore);
      GameModel.DynamicData.CurrentBestScore.SubscribeWithInvoke(OnChangeBestScore);
      this.isHidden = !this.gameObject.activeInHierarchy;
    }

    private void OnChangeScore(int score)
    {
      this.LastScoreText.text = score.ToString();
    }

    private void OnChangeBestScore(int score)
    {
      this.BestScoreText.text = score.ToString();
    }

    private void OnChangeCoins(int coins)
    {
      this.CoinsText.text = coins.ToString();
    }

    public override void Show(bool fast = false)
    {
      // A Show while already visible returns early, so the animation is not retriggered.
      if (!this.isHidden)
        return;
      this.isHidden = false;
      // A hide still waiting to deactivate the object would undo this show.
      this.StopAllCoroutines();
      this.gameObject.SetActive(true);
      this.animator.SetTrigger("Show");
    }

    public override void Hide(bool fast = false)
    {
      // A second Hide returns early, so no extra deactivation coroutine is queued.
      if (this.isHidden)
        return;
      this.isHidden = true;
      this.animator.SetTrigger("Hide");
      this.StartCoroutine(this.DelayedHide());
    }

    private IEnumerator DelayedHide()
    {
      // The half-second wait gives the Hide trigger's animation time to run before the object is
      // switched off.
      yield return new WaitForSeconds(0.5f);
      this.gameObject.SetActive(false);
    }
  }
}
