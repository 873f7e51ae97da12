/// <summary>
/// A weapon's characteristics and its shop state, kept in PlayerPrefs.
/// </summary>
public interface WeaponsCharacteristics
{
    float GetCostShoot();
    int GetCountBullet();
    string GetName();
    float GetSpeedShoot();
    float GetWeight();
    bool isBuy();
    bool isCanBuy();
    bool isEquip();
    void SetName(string name);
    float GetTimeReload();
    void SetCanBuy(bool value);
    void SetBuy(bool value);
    void SetEquip(bool value);
    string GetEquipedBullet();
    void SetEquipBullet(string value);
    string[] getBullets();
}
