/// <summary>
/// A spawner of animals, told when one of them is killed.
/// </summary>
public interface ISpawnScript
{
    void Death();
}
