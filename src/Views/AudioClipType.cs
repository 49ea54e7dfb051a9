namespace Assets.Project.Scripts.Views
{
    public enum AudioClipType
    {
        Click,
        Shot,
        CoinTake,
        BestScore,
        GameStart,
        Lose,
        BossDefeated,
        ShipOpen,
        ShipList,
        RocketBlast
    }
}
