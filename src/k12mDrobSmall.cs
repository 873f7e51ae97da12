/*
 * Supplies data for k12mDrobSmall, one of Gun's ammo names: countRay 10 and four 8-entry tables
 * read with one shared index. Index 4 gives length 10, energy 90 and r 0.8, and getAngle returns 0
 * for every index.
 */
using UnityEngine;

public class k12mDrobSmall : IBullet
{
    string name="k12mDrobSmall";
    int countRay = 10;
    int[] length = {16, 14, 13, 12, 10, 8, 6, 4 };//длина выстрела в сантиметрах или метрах
    float[] angle = new float[8];//угар/сужение луча после вылета из ствола
    int[] energy = { 210, 160, 140, 125, 90, 55, 30, 15 };//исходная урон
    float[] r = new float[] { 0.4f, 0.4f, 0.6f, 0.8f, 0.8f, 0.8f, 0.8f, 1 };
    public int getLengthCount()
    {
        // Returns 8, so a valid index runs from 0 to 7.
        return length.Length;
    }
    public int getLength(int index)
    {
        return length[index];
    }
    public float getAngle(int index)
    {
        return angle[index];
    }
    public int getEnergy(int index)
    {
        return energy[index];
    }
    public float getR(int index)
    {
        return r[index];
    }

    public string getName()
    {
        return name;
    }

    public int getCountRay()
    {
        return countRay;
    }

}
