/*
 * Holds one weapon's fixed stats and its shop and equip state, which is kept in PlayerPrefs under
 * the four keys below. The constructor reads the equipped flag and the chosen ammo back from those
 * keys. Each setter writes its key first and then the matching field, so a new instance sees what
 * an earlier one set. SetEquip(true) also records this weapon's current name under
 * Global.WEAPON_NAME.
 */
using UnityEngine;

public class Gun : WeaponsCharacteristics
{
    static string CAN_BUY_STATE = "can_buy_gun";
    static string BUY_STATE = "buy_gun";
    static string EQUIP_STATE = "equip_gun";
    static string BULLET_STATE = "bullet_equip_gun";
    private bool buy;
    private bool equiped;
    private string equipedBullet;

    string name = "Gun";
    float weght = 3.4f;
    float speedShoot = 1.2f;
    int countBullet = 5;
    float timeReload = 4;
    float costShoot = 1f;
    bool canBuy = true;
    string[] bullets = new string[] { "k12mDrobSmall", "k12mDrobBig", "k12mKartech", "k12mBullet" };
    public Gun()
    {
        canBuy = true;
        buy = true;
        // A missing key reads as 0, so on a fresh install this weapon starts unequipped.
        equiped = PlayerPrefs.GetInt(EQUIP_STATE, 0) == 1;
        equipedBullet = PlayerPrefs.GetString(BULLET_STATE, "k12mDrobBig");
    }

    public float GetCostShoot()
    {
        return costShoot;
    }

    /// <summary>
    /// Returns a fixed 9999999; the countBullet field is not read here.
    /// </summary>
    public int GetCountBullet()
    {
        return 9999999;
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
        buy = true;
    }

    public void SetEquip(bool value)
    {
        PlayerPrefs.SetInt(EQUIP_STATE, value ? 1 : 0);
        equiped = value;
        if (value)
        {
            // The value written is whatever SetName last set, and that new name is not saved
            // anywhere itself.
            PlayerPrefs.SetString(Global.WEAPON_NAME, name);
        }
    }

    public string GetEquipedBullet()
    {
        return equipedBullet;
    }

    public void SetEquipBullet(string value)
    {
        PlayerPrefs.SetString(BULLET_STATE, value);
        equipedBullet = value;
    }

    /// <summary>
    /// Returns the array itself, so a caller that changes an entry changes it for later calls on
    /// this instance too.
    /// </summary>
    public string[] getBullets()
    {
        return bullets;
    }
}
