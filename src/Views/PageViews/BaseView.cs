/*
 * Shows a screen by activating it and placing it at its local origin. Hides it by moving it far
 * below instead of deactivating it. The fast flag is not used by either method.
 */
using Assets.Project.Scripts.Model.GameModel;
using UnityEngine;
using ScreenType = Assets.Project.Scripts.Model.GameModel.ScreenType;

namespace Assets.Project.Scripts.Views.PageViews
{
  public class BaseView : IView
  {
    /// <summary>
    /// Hiding moves the screen to this offset and leaves it active.
    /// </summary>
    private readonly Vector2 hiddenPos = new Vector2(0.0f, -5000f);
    [SerializeField]
    private ScreenType screenType;

    public override void Show(bool fast = false)
    {
      this.gameObject.SetActive(true);
      this.transform.localPosition = Vector3.zero;
    }

    public override void Hide(bool fast = false)
    {
      SetHiddenPosition();
    }

    public override ScreenType ViewType
    {
      get
      {
        return this.screenType;
      }
      set
      {
        this.screenType = value;
      }
    }

    protected void SetHiddenPosition()
    {
      this.transform.localPosition = this.hiddenPos;
    }
  }
}
