/*
 * Keeps the in-game display in step with the model. It updates the coin and score texts, shows the
 * boss health bar only during a Boss phase, and feeds its slider with the boss health the model
 * already normalizes. Each handler is subscribed in Init through SubscribeWithInvoke and writes
 * one widget.
 */
using Assets.Project.Scripts.Model.GameModel;

using UnityEngine;
using UnityEngine.UI;
using Assets.Project.Scripts.Model.Api;
using strange.extensions.mediation.impl;



namespace Assets.Project.Scripts.Views.PageViews
{
  public class GameScreenView : BaseView
  {
    [SerializeField]
    private Text coinsText;
    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private GameObject bossHP;
    [SerializeField]
    private Slider bossHPSlider;

    [Inject]
    public IGameModel GameModel { get; set; }

    [PostConstruct]
    public void Init()
    {
      GameModel.DynamicData.CurrentCoinCount.SubscribeWithInvoke(this.OnCoinsCountChanged);
      GameModel.DynamicData.CurrentScore.SubscribeWithInvoke(this.OnScoreCountChanged);
      GameModel.DynamicData.CurrentGamePhase.SubscribeWithInvoke(this.OnPhaseChanged);
      GameModel.DynamicData.CurrentBossHpNormalized.SubscribeWithInvoke(this.OnBossHPChanged);
    }

    private void OnCoinsCountChanged(int count)
    {
      this.coinsText.text = count.ToString();
    }

    private void OnScoreCountChanged(int count)
    {
      this.scoreText.text = count.ToString();
    }

    private void OnPhaseChanged(GamePhase phase)
    {
      // The bar's object is switched on or off with every phase change, not only on entering or
      // leaving a Boss phase.
      this.bossHP.SetActive(phase.PhaseType == GamePhaseType.Boss);
    }

    private void OnBossHPChanged(float newValue)
    {
      // The value is assigned unchanged, so the slider's own minimum and maximum decide how it is
      // drawn.
      this.bossHPSlider.value = newValue;
    }
  }
}
