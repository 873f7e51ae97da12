/// <summary>
/// A bullet's ballistic table: its rays, and per step the length, angle, energy and spread.
/// </summary>
public interface IBullet
{
    int getLengthCount();
    int getLength(int index);
    float getAngle(int index);
    int getEnergy(int index);
    float getR(int index);
    string getName();
    int getCountRay();
}
