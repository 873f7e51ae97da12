/*
 * Keeps the enfield_gun weapon's fixed stats plus whether it is equipped and which ammo it uses.
 * The constructor reads both choices from PlayerPrefs, and each setter writes them back, key first
 * and field second. Equipping stores the weapon name under Global.WEAPON_NAME, while unequipping
 * only clears this weapon's own flag. isBuy and isCanBuy return true whatever the fields hold.
 */
using UnityEngine;

public class Reinfield : WeaponsCharacteristics
{
    static string CAN_BUY_STATE = "can_buy_Reinfield";
    static string BUY_STATE = "buy_Reinfield";
    static string EQUIP_STATE = "equip_Reinfield";
    static string BULLET_STATE = "bullet_equip_Reinfield";
    private bool buy;
    private bool equiped;
    private string equipedBullet;
    string name = "enfield_gun";
    float weght = 4.1f;
    float speedShoot = 3.1f;
    int countBullet = 5;
    float timeReload = 7;
    float costShoot = 0.7f;
    bool canBuy = true;
    /// <summary>
    /// All four entries are the same name, "k223", which is also the ammo the constructor falls
    /// back to.
    /// </summary>
    string[] bullets = new string[] { "k223", "k223", "k223", "k223" };
    public Reinfield()
    {
        canBuy = true;
        buy = true;
        equiped = PlayerPrefs.GetInt(EQUIP_STATE, 0) == 1;
        // When the key is missing this falls back to "k223"; a stored value is not checked against
        // bullets.
        equipedBullet = PlayerPrefs.GetString(BULLET_STATE, "k223");
    }

    public float GetCostShoot()
    {
        return costShoot;
    }

    public int GetCountBullet()
    {
        return countBullet;
    }

    public string GetName()
    {
        return name;
    }

    public float GetSpeedShoot()
    {
        return speedShoot;
    }

    public float GetWeight()
    {
        return weght;
    }

    public bool isBuy()
    {
        return true;
    }

    public bool isCanBuy()
    {
        return true;
    }

    public bool isEquip()
    {
        return equiped;
    }

    /// <summary>
    /// Renaming changes the value SetEquip later writes under Global.WEAPON_NAME.
    /// </summary>
    public void SetName(string name)
    {
        this.name = name;
    }

    public float GetTimeReload()
    {
        return timeReload;
    }

    public void SetCanBuy(bool value)
    {
        PlayerPrefs.SetInt(CAN_BUY_STATE, value ? 1 : 0);
        canBuy = value;
    }

    public void SetBuy(bool value)
    {
        PlayerPrefs.SetInt(BUY_STATE, value ? 1 : 0);
        buy = value;
    }

    public void SetEquip(bool value)
    {
        PlayerPrefs.SetInt(EQUIP_STATE, value ? 1 : 0);
        equiped = value;
        if (value)
        {
            PlayerPrefs.SetString(Global.WEAPON_NAME, name);
        }
    }

    public string GetEquipedBullet()
    {
        return equipedBullet;
    }

    public void SetEquipBullet(string value)
    {
        // Logs each ammo change to the Unity console before saving it.
        Debug.Log("SetEquipBullet " + value);
        PlayerPrefs.SetString(BULLET_STATE, value);
        equipedBullet = value;
    }

    public string[] getBullets()
    {
        return bullets;
    }
}
