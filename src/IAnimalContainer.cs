/// <summary>
/// One animal's state, which hits take hit points from.
/// </summary>
public interface IAnimalContainer
{
    bool IsAlive { get; }
    void Death(long time, int energy);
}
