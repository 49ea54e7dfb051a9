namespace Assets.Project.Scripts.Views.GameViews
{
    public enum ObstacleType
    {
        Obstacle,
        Ship,
        Bullet,
        Boss
    }

    public interface IObstacle
    {
        ObstacleType ObstacleType { get; }
    }

    public interface IShipShot
    {
        float damage { get; }
    }
}
