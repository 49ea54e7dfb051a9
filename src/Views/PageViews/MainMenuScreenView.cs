/*
 * Main menu screen with BaseView's show and hide behaviour unchanged.
 */
using UnityEngine;

namespace Assets.Project.Scripts.Views.PageViews
{
  public class MainMenuScreenView : BaseView
  {
  }
}
