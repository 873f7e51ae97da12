/*
 * Tests driven by HuntTest's frame engine check world behaviour: the sign keeps its back to the
 * player after each move, the water texture offset advances only while its renderer is enabled,
 * and the patrol reaches set points at set times. Weapons must report fixed stats and keep their
 * equip state across a fresh instance, and bullet tables must lose energy and length at each step.
 * The player and scene come from the base class.
 */
using System;
using UnityEngine;
using Xunit;

public class WorldTests : HuntTest
{
    [Fact]
    public void SignTurnsItsBackToThePlayerAndFollows()
    {
        foreach (Vector3 step in new[] { Vector3.zero, new Vector3(0, 0, 80) })
        {
            player.position += step;
            // The first step is zero, so the sign's starting pose is checked before the player
            // moves 80 units.
            Engine.Frame(0.05f);
            Vector3 toPlayer = (player.position - scene.sign.transform.position).normalized;
            // A dot product above 0.999 means the sign's back points at the player within about
            // 2.6 degrees.
            Assert.True(Vector3.Dot(-scene.sign.transform.forward, toPlayer) > 0.999f);
        }
    }

    [Fact]
    public void WaterTextureScrollsWhileShownAndHoldsWhileHidden()
    {
        Engine.Run(2);
        Vector2 offset = scene.water.material.GetTextureOffset("_MainTex");
        // An offset of (0.2, 0.1) after 2 seconds implies a scroll of 0.1 and 0.05 per second.
        Assert.Equal(0.2f, offset.x, 3);
        Assert.Equal(0.1f, offset.y, 3);
        scene.water.enabled = false;
        Engine.Run(1);
        // The offset must equal the saved value, so disabling the renderer freezes the scroll.
        Assert.Equal(offset, scene.water.material.GetTextureOffset("_MainTex"));
    }

    [Fact]
    public void PatrolWalksTheSquareAtOneUnitASecond()
    {
        // Each corner may cost up to one frame's step.
        Engine.Run(10);
        AssertNear(new Vector3(10, 10, -20), scene.patrol.transform.position, 0.2f);
        Engine.Run(40);
        AssertNear(new Vector3(-20, 10, -10), scene.patrol.transform.position, 0.2f);
        Engine.Run(80);
        AssertNear(new Vector3(20, 10, 10), scene.patrol.transform.position, 0.2f);
    }

    [Fact]
    public void WeaponsReportTheirCharacteristicsAndKeepTheirShopState()
    {
        var expected = new (WeaponsCharacteristics weapon, string name, float weight, int rounds, bool equipped)[]
        {
            (new Winchester16(), "weapon_16", 1.7f, 1, true),
            (new Winchester12Horizontal(), "winchester_12_horisontal", 2.2f, 2, false),
            (new Winchester12Vertical(), "winchester_12_vertical", 3f, 2, false),
            (new Gun(), "Gun", 3.4f, 9999999, false),
            (new Reinfield(), "enfield_gun", 4.1f, 5, false),
            (new Svd(), "svd", 4.2f, 5, false),
        };
        foreach (var (weapon, name, weight, rounds, equipped) in expected)
        {
            Assert.Equal((name, weight, rounds, equipped), (weapon.GetName(), weapon.GetWeight(), weapon.GetCountBullet(), weapon.isEquip()));
            weapon.SetEquip(true);
            // Index 2 requires every weapon to offer at least three bullets.
            weapon.SetEquipBullet(weapon.getBullets()[2]);
            Assert.Equal(name, PlayerPrefs.GetString(Global.WEAPON_NAME));
            // The new instance has no link to the old one, so these asserts hold only if
            // construction reads the saved equip state back.
            WeaponsCharacteristics reloaded = (WeaponsCharacteristics)Activator.CreateInstance(weapon.GetType());
            Assert.True(reloaded.isEquip());
            Assert.Equal(weapon.getBullets()[2], reloaded.GetEquipedBullet());
        }
    }

    [Fact]
    public void EveryBulletTableAnswersEachStepWithFallingEnergy()
    {
        IBullet[] bullets = { new k16DrobSmall(), new k16DrobBig(), new k16Kartech(), new k16Bullet(), new k12Kartech(),
            new k12mDrobSmall(), new k12mDrobBig(), new k12mKartech(), new k12mBullet() };
        foreach (IBullet bullet in bullets)
        {
            Assert.Equal(bullet.GetType().Name, bullet.getName());
            Assert.True(bullet.getCountRay() > 0);
            for (int i = 0; i < bullet.getLengthCount(); i++)
            {
                Assert.True(bullet.getAngle(i) >= 0 && bullet.getR(i) > 0);
                // The comparisons are strict, so two equal neighbouring steps fail the test.
                if (i > 0) Assert.True(bullet.getEnergy(i) < bullet.getEnergy(i - 1) && bullet.getLength(i) < bullet.getLength(i - 1));
            }
        }
    }
}
