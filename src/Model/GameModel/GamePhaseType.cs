namespace Assets.Project.Scripts.Model.GameModel
{
    public enum GamePhaseType
    {
        Level,
        Bonus,
        Boss
    }
}
