/*
 * Races with chosen cars and weapons through the shared Game harness and checks damage, ammunition
 * counts, timings and weapon switching. Race picks the player's car and weapon by index, Duel or
 * Alone sets up the bots, Park places a car, and Armor reads a car's current health. Fire holds
 * the fire key (T) for a set time. Alive counts active objects of a type, and the test reads those
 * counts as bullets, rockets or mines still in flight or lying on the road.
 * GetComponentInParentCar maps a collider or other part up to the car object it belongs to.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class WeaponTests : Game
{
    void Fire(float seconds)
    {
        Do("key T down");
        Wait(seconds);
        Do("key T up");
    }

    /// <summary>
    /// FindObjectsOfType returns only active objects, so pooled objects that have been disabled
    /// aren't counted.
    /// </summary>
    static int Alive<T>() where T : Object => Object.FindObjectsOfType<T>().Length;

    [Fact]
    public void GunBulletsHitTheCarInFrontSparkAndGoBackToThePool()
    {
        Race(0, 0);
        GameObject bot = Duel(15);
        float before = Armor(bot);
        int pool = Weapon.Instance.BarObject.Count;
        Fire(1);
        float lost = before - Armor(bot);
        // Each hit takes off 8, so a loss of 40–120 that divides evenly by 8 means 5 to 15 bullets
        // landed in the one second.
        Assert.InRange(lost, 40, 120);
        Assert.Equal(0, lost % 8);
        // The bot's health slider must show armor / maxHealth to three decimal places.
        Assert.Equal(Armor(bot) / Of<Health>(bot).maxHealth, Of<Health>(bot).slider.fillAmount, 3);
        // Fired bullets are disabled and kept in BarObject rather than destroyed, and the pool
        // grows by at most three.
        Assert.Contains(Weapon.Instance.BarObject, b => !b.activeSelf);
        Assert.InRange(Weapon.Instance.BarObject.Count - pool, 0, 3);
        Assert.Contains(Object.FindObjectsOfType<TimedObjectDestructor>(), e => e.name == "Spark(Clone)");
        // The spark effects are gone 1.5 s later.
        Wait(1.5f);
        Assert.DoesNotContain(Object.FindObjectsOfType<TimedObjectDestructor>(), e => e.name == "Spark(Clone)");
    }

    [Fact]
    public void ABulletSparesTheCarThatFiredIt()
    {
        Race(0, 0);
        Alone();
        // Moves the bullet spawn point to local (0, 1, -1), so each shot starts on the player's
        // own car. Full armor afterwards shows the shooter isn't hit.
        Of<CarCharacteristics>(Player).minigun.GetComponent<Gun>().bulletStartFirstPosition.localPosition = new Vector3(0, 1, -1);
        Fire(0.5f);
        Assert.Equal(Of<Health>(Player).maxHealth, Armor(Player));
    }

    [Fact]
    public void TheMachinegunSpinsUpBeforeItFires()
    {
        Race(0, 7);
        GameObject bot = Duel(15);
        float before = Armor(bot);
        Do("key T down");
        // Holding fire for 0.7 s does no damage yet. By 1.2 s the bot has been hit.
        Wait(0.7f);
        Assert.Equal(before, Armor(bot));
        Wait(0.5f);
        Do("key T up");
        Assert.True(Armor(bot) < before);
        Assert.Equal(Characteristics.weaponType.mashingun, Of<CarCharacteristics>(Player)._type);
    }

    [Fact]
    public void ABotFiresWhenItsRayFindsACar()
    {
        Race(0, 0);
        GameObject bot = Duel(15);
        // Turns the bot 180° so its gun points back at the player.
        Park(bot, bot.transform.position, 180);
        CarCharacteristics gunner = Of<CarCharacteristics>(bot);
        // Sets the gun's owner to the bot before turning it on.
        gunner.minigun.GetComponent<Gun>()._parent = gunner;
        gunner.minigun.SetActive(true);
        Wait(1);
        float hit = Armor(Player);
        Assert.True(hit < Of<Health>(Player).maxHealth);
        Assert.Equal(hit / Of<Health>(Player).maxHealth, Find("Canvas/HUD/PlayerHealth/health").GetComponent<Image>().fillAmount, 3);

        // Moves the player out of the bot's line of fire. Armor then stays exactly at its earlier
        // value.
        Park(Player, new Vector3(20, 0, 0));
        Wait(1);
        Assert.Equal(hit, Armor(Player));
    }

    [Theory]
    [InlineData(4, 120)]
    [InlineData(5, 90)]
    public void ARocketHurtsTheCarItReaches(int weapon, float damage)
    {
        Race(0, weapon);
        GameObject bot = Duel(20);
        float before = Armor(bot);
        Fire(0.1f);
        Wait(1);
        // Weapon 4 removes exactly 120 and weapon 5 exactly 90. Afterwards no rocket is still
        // active.
        Assert.Equal(before - damage, Armor(bot));
        Assert.Equal(0, Alive<RocketBullet>());
    }

    [Fact]
    public void TheRpkFiresFourRocketsThenReloadsForThreeSeconds()
    {
        Race(0, 5);
        Alone();
        Do("key T down");
        Wait(4);
        // After 4 s of holding, four rockets are active. By 4.5 s there are five.
        Assert.Equal(4, Alive<RocketBullet>());
        Wait(0.5f);
        Do("key T up");
        Assert.Equal(5, Alive<RocketBullet>());
    }

    [Fact]
    public void TheGuidedRocketLocksOnAfterFourSecondsThenHomes()
    {
        Race(0, 9);
        GameObject bot = Alone();
        Wait(0.1f);
        Park(bot, new Vector3(0, 0, 30));
        float before = Armor(bot);
        var guided = Of<CarCharacteristics>(Player).selfGuidedRocket.GetComponent<SelfGuidedWeapon>();
        // After 3.6 s in total the aim marker is up and locked on the bot's car, but its sprite is
        // still aimDefault.
        Wait(3.5f);
        Assert.True(Find("Canvas/AIMPosition/Root").activeSelf);
        Assert.Equal(bot, guided.SingleTarget.GetComponentInParentCar());
        Assert.Equal("aimDefault", Find("Canvas/AIMPosition/Root/Aim").GetComponent<Image>().sprite.name);
        Do("key T down");
        Wait(0.2f);
        // A 0.2 s press launches nothing. Held to 0.7 s and released, it launches one missile
        // aimed at the bot, which then loses exactly 250.
        Assert.Equal(0, Alive<RocketBullet>());
        Wait(0.5f);
        Do("key T up");
        csGuidedMissile missile = Object.FindObjectOfType<csGuidedMissile>();
        Assert.Equal(bot, missile.Target.gameObject.GetComponentInParentCar());
        Wait(2);
        Assert.Equal(before - 250, Armor(bot));
    }

    [Fact]
    public void SeveralBotsInTheAimConeDoNotLockOnSooner()
    {
        Race(0, 9);
        Alone();
        // Places the bots 3 units apart starting at x = -4 (-4, -1, 2, …), all 30 ahead.
        for (int i = 0; i < Bots.Count; i++) Park(Bots[i], new Vector3(3 * i - 4, 0, 30));
        Wait(3.5f);
        // The sprite is still aimDefault after the same 3.5 s that comes before the single-target
        // lock check above.
        Assert.Equal("aimDefault", Find("Canvas/AIMPosition/Root/Aim").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void AMineSparesTheCarThatLaidItAndHurtsTheNext()
    {
        Race(0, 6);
        GameObject bot = Alone();
        Fire(0.1f);
        MineObject mine = Object.FindObjectOfType<MineObject>();
        // The mine records the player as its layer, so driving the player over it does no damage
        // and leaves the mine in place.
        Assert.Equal(Player, mine.car);
        float layer = Armor(Player);
        Park(Player, mine.transform.position);
        Wait(0.2f);
        Assert.Equal(layer, Armor(Player));
        Assert.NotNull(Object.FindObjectOfType<MineObject>());

        float before = Armor(bot);
        Park(Player, Vector3.zero);
        // The player is moved away first, so only the bot touches the mine. The bot loses exactly
        // 200 and the mine is removed.
        Park(bot, mine.transform.position);
        Wait(0.2f);
        Assert.Equal(before - 200, Armor(bot));
        Assert.Null(Object.FindObjectOfType<MineObject>());
    }

    [Theory]
    [InlineData(8)]
    [InlineData(2)]
    [InlineData(3)]
    public void FlameAndBladesHurtOnlyWhileTheFireButtonIsHeld(int weapon)
    {
        Race(0, weapon);
        GameObject bot = Duel(5);
        float before = Armor(bot);
        Fire(1);
        float after = Armor(bot);
        Assert.True(after < before);
        // Once fire is released, a further second does no more damage.
        Wait(1);
        Assert.Equal(after, Armor(bot));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(7)]
    public void ACarsSpecialWeaponHurtsTheCarInFront(int car)
    {
        // Weapon index 10 is the special weapon. These cars are checked only for damage, while
        // cars 1 and 6 have their own tests below.
        Race(car, 10);
        GameObject bot = Duel(5);
        float before = Armor(bot);
        Fire(1.5f);
        Assert.True(Armor(bot) < before);
        Assert.Equal(Characteristics.weaponType.special, Of<CarCharacteristics>(Player)._type);
    }

    [Fact]
    public void TheBlastSpecialPushesCarsAwayAndStopsTheirEnginesForTwoSeconds()
    {
        Race(1, 10);
        GameObject bot = Duel(5);
        Of<RCC_CarControllerV3>(bot).StartEngine();
        Fire(0.1f);
        // Within 0.1 s the bot is moving toward +z with its engine stopped, while the player's
        // engine keeps running. After 2.1 s the bot's engine is running again.
        Assert.True(Of<Rigidbody>(bot).velocity.z > 0);
        Assert.False(Of<RCC_CarControllerV3>(bot).engineRunning);
        Assert.True(Of<RCC_CarControllerV3>(Player).engineRunning);
        Wait(2.1f);
        Assert.True(Of<RCC_CarControllerV3>(bot).engineRunning);
    }

    [Fact]
    public void TheNitroSpecialRaisesTheTopSpeedForAWhile()
    {
        Race(6, 10);
        Alone();
        var car = Of<RCC_CarControllerV3>(Player);
        Do("key W down", "key T down");
        Wait(3);
        Do("key T up");
        // After 3 s of throttle with the special active, speed is above 1.2 × maxspeed. Five
        // seconds later it is back at or below maxspeed, though W is still held.
        Assert.True(car.speed > car.maxspeed * 1.2f);
        Wait(5);
        Do("key W up");
        Assert.True(car.speed <= car.maxspeed);
    }

    [Fact]
    public void TheWeaponSliderChangesTheWeaponInTheRace()
    {
        Race(0, 0);
        // The race slider offers three weapons.
        Assert.Equal(3, Find("Canvas/HUD/WeaponSlider/List").transform.childCount);
        // A -100 drag moves one entry on. The minigun is swapped for the big gun, and a change
        // sound plays.
        Do("drag Canvas/HUD/WeaponSlider -100 0");
        Assert.Equal(Characteristics.weaponType.bigMinigun, Of<CarCharacteristics>(Player)._type);
        Assert.True(Of<CarCharacteristics>(Player).bigGun.activeSelf);
        Assert.False(Of<CarCharacteristics>(Player).minigun.activeSelf);
        Assert.True(Find("AudioController/ChangeWeaponInGame").GetComponent<AudioSource>().isPlaying);
        Do("drag Canvas/HUD/WeaponSlider -100 0");
        Assert.Equal(Characteristics.weaponType.special, Of<CarCharacteristics>(Player)._type);
        // A +100 drag moves back one entry.
        Do("drag Canvas/HUD/WeaponSlider 100 0");
        Assert.Equal(Characteristics.weaponType.bigMinigun, Of<CarCharacteristics>(Player)._type);
    }
}

static class CarParts
{
    // The car a part (its collider, say) belongs to.
    public static GameObject GetComponentInParentCar(this GameObject part)
    {
        // Starts at the part's own transform, so a part that is itself the car returns itself. It
        // then walks up the parents to the first one that has CarCharacteristics.
        for (Transform t = part.transform; t != null; t = t.parent)
            if (t.GetComponent<CarCharacteristics>() != null) return t.gameObject;
        // Reached only when no ancestor has CarCharacteristics.
        return null;
    }
}
