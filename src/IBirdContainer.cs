/// <summary>
/// One bird's state, told when a flight ends.
/// </summary>
public interface IBirdContainer : IAnimalContainer
{
    void MovingFinish(long time);
}
