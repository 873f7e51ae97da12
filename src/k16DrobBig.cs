/*
 * Supplies data for k16DrobBig, Winchester16's default ammo: countRay 7 and four 10-entry tables
 * read with one shared index. Index 2 gives length 14, energy 170 and r 0.9.
 */
using UnityEngine;

public class k16DrobBig : IBullet
{
    string name="k16DrobBig";
    int countRay = 7;
    int[] length = { 16, 15, 14, 13, 12, 11, 10, 9, 8, 7 };//длина выстрела в сантиметрах или метрах
    /// <summary>
    /// This array is created empty, so getAngle returns 0 for every valid index.
    /// </summary>
    float[] angle = new float[10];//угар/сужение луча после вылета из ствола
    int[] energy = { 250, 220,170,130,110,90,70,45,25,10 };//исходная урон
    float[] r = new float[] { 0.4f, 0.75f, 0.9f, 1, 1, 1, 1.25f, 1.25f, 1.5f, 1.5f };
    public int getLengthCount()
    {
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
