namespace Assets.Project.Scripts.Model.GameModel
{
    public enum ScreenType
    {
        MainMenuState,
        SplashState,
        GameState,
        Pause,
        GameOver,
        Tutorial,
        Character,
        Settings
    }
}
