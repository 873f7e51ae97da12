/*
 * Keeps the weapon_16 weapon's fixed stats and its equip and ammo state in PlayerPrefs under keys
 * ending in win16. Unlike the other weapons, a missing equip key counts as equipped, so a fresh
 * install starts with this one in hand. The setters write each key before the field, and
 * SetEquip(true) stores the name under Global.WEAPON_NAME.
 */
using UnityEngine;

public class Winchester16 : WeaponsCharacteristics
{
    static string CAN_BUY_STATE = "can_buy_win16";
    static string BUY_STATE = "buy_win16";
    static string EQUIP_STATE = "equip_win16";
    static string BULLET_STATE = "bullet_equip_win16";
    private string equipedBullet;

    string name = "weapon_16";
    float weght = 1.7f;
    float speedShoot = 1f;
    int countBullet = 1;
    float timeReload = 2;
    float costShoot = 0.7f;
    bool canBuy = true;
    bool buy = true;
    /// <summary>
    /// The constructor overwrites this initializer from PlayerPrefs, so the true here only holds
    /// until construction finishes.
    /// </summary>
    bool equiped = true;
    string[] bullets = new string[] { "k16DrobSmall", "k16DrobBig", "k16Kartech", "k16Bullet" };
    public Winchester16()
    {
        canBuy = true;
        buy = true;
        // The default here is 1, not 0, so an empty PlayerPrefs gives equiped = true.
        equiped = PlayerPrefs.GetInt(EQUIP_STATE, 1) == 1;
        // "k16DrobBig" matches the name returned by the k16DrobBig class.
        equipedBullet = PlayerPrefs.GetString(BULLET_STATE, "k16DrobBig");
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
