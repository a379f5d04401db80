/*
 * xUnit checks of damage, destruction and recovery in a race, built on the helpers inherited from
 * Game. Each test sets up a race, places cars with Park and lets time pass with Wait or Do. It
 * then asserts on Health state, kill and death counters, HUD text, PlayerPrefs and car transforms.
 * The assertions at chosen times bracket each delay: for example, a check just before 3 s and
 * another just after.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DamageTests : Game
{
    [Fact]
    public void ABotThePlayerDestroysIsCountedBurnsAndAnotherComesThreeSecondsLater()
    {
        Race(0, 0);
        GameObject bot = Duel(15);
        Wait(0.1f);
        // With the bot 15 ahead, its health bar's alpha must be 0.8 to three decimals; parked 15
        // behind, it must drop to 0.
        Assert.Equal(0.8f, Of<Health>(bot).currentSlider.GetComponent<Image>().color.a, 3);
        Park(bot, new Vector3(0, 0, -15));
        Wait(0.1f);
        Assert.Equal(0, Of<Health>(bot).currentSlider.GetComponent<Image>().color.a);
        Park(bot, new Vector3(0, 0, 15));
        // With armor cut to 10, holding T for half a second must be enough to destroy the bot.
        Of<CarCharacteristics>(bot).armor = 10;
        Do("key T down");
        Wait(0.5f);
        Do("key T up");
        Assert.True(Of<Health>(bot).isDestroy);
        Assert.Equal(1, Dashboard.Instance.countEnemiesKill);
        Assert.Equal("1", Text("Canvas/HUD/ButtonControls/KillsLabel"));
        Assert.Equal(1, PlayerPrefs.GetInt("allKillEnemiesCount"));
        Assert.Equal("Black", Of<Health>(bot).carMesh.material.name);
        Assert.False(Of<Health>(bot).currentSlider.activeSelf);
        // A destroyed bot drops the count on track to 5; three seconds later a new bot brings it
        // back to 6.
        Assert.Equal(5, Main3D.Instance.carsOnTrack.Count);

        Wait(3);
        Assert.Equal(6, Main3D.Instance.carsOnTrack.Count);
        Assert.True(Of<CarCharacteristics>(Main3D.Instance.carsOnTrack.Last()).isBot);
        Wait(7);
        // The bool conversion of a Unity Object is false once it is destroyed, so the wreck must
        // be gone 10 s after the kill.
        Assert.False(bot);
    }

    [Fact]
    public void OnlyThePlayersKillsAreCounted()
    {
        Launch();
        StartRace();
        Of<Health>(Bots[0]).TakeDamage(10000, Bots[1]);
        // Neither a kill by another bot nor damage with no attacker may raise the player's kill
        // count; only the kill by Player counts toward the level.
        Of<Health>(Bots[1]).TakeDamage(10000);
        Assert.True(Of<Health>(Bots[0]).isDestroy && Of<Health>(Bots[1]).isDestroy);
        Assert.Equal(0, Dashboard.Instance.countEnemiesKill);
        Of<Health>(Bots[2]).TakeDamage(10000, Player);
        Assert.Equal(1, Dashboard.Instance.countEnemiesKillInCurrentLevel);
    }

    [Fact]
    public void ThePlayerComesBackThreeSecondsAfterBeingDestroyed()
    {
        Race(0, 0);
        GameObject bot = Alone();
        Of<Health>(Player).TakeDamage(100000, bot);
        Assert.True(Of<Health>(Player).isDestroy);
        Assert.Equal(1, Dashboard.Instance.deathPlayerCount);
        Assert.False(Of<RCC_CarControllerV3>(Player).engineRunning);
        // At 2.9 s the player must still be destroyed and at 3.1 s restored, which brackets the
        // three-second respawn.
        Wait(2.9f);
        Assert.True(Of<Health>(Player).isDestroy);
        Wait(0.2f);
        Assert.False(Of<Health>(Player).isDestroy);
        Assert.Equal(Of<Health>(Player).maxHealth, Armor(Player));
        Assert.Equal(1, Of<Health>(Player).slider.fillAmount);
        Assert.True(Of<RCC_CarControllerV3>(Player).engineRunning);
    }

    [Fact]
    public void AFlippedCarIsSetUprightAfterFiveSeconds()
    {
        Race(0, 0);
        Alone();
        Player.transform.rotation = Quaternion.Euler(0, 30, 120);
        // At 4.8 s the 120° roll must remain; by 5.2 s it is gone while the 30° heading is kept.
        Wait(4.8f);
        Assert.Equal(120, Player.transform.eulerAngles.z, 1);
        Wait(0.4f);
        Assert.Equal(0, Player.transform.eulerAngles.z, 1);
        Assert.Equal(30, Player.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void APickupRefillsHealthAndFreesItsPoint()
    {
        Race(0, 0);
        Alone();
        Of<Health>(Player).TakeDamage(500);
        // The player is left damaged for 10 s so that a HealthRecovery pickup is on the field at
        // its point.
        Wait(10);
        HealthRecovery pickup = Object.FindObjectOfType<HealthRecovery>();
        Assert.False(pickup._position.isEmpty);
        Assert.Equal(pickup._position.transform.position, pickup.transform.position);
        Park(Player, pickup.transform.position);
        Wait(0.1f);
        Assert.Equal(Of<Health>(Player).maxHealth, Armor(Player));
        Assert.True(pickup._position.isEmpty);
        Assert.Null(Object.FindObjectOfType<HealthRecovery>());
    }

    [Fact]
    public void ABarrelExplodesWhenACarHitsIt()
    {
        Race(0, 0);
        GameObject bot = Alone();
        GameObject barrel = Find("Arena/Barrel1");
        Park(bot, barrel.transform.position + new Vector3(10, 0, 0));
        float player = Armor(Player), near = Armor(bot);
        Park(Player, barrel.transform.position + new Vector3(0, 0, -2.5f));
        Wait(0.1f);
        // The player first stops 2.5 short and then moves onto the barrel. Both it and the bot, 10
        // to the side, must lose 50 to 100 armor. The bot must also be pushed toward +x, away from
        // the barrel.
        Park(Player, barrel.transform.position);
        Wait(0.1f);
        Assert.False(barrel);
        Assert.InRange(player - Armor(Player), 50, 100);
        Assert.InRange(near - Armor(bot), 50, 100);
        Assert.True(Of<Rigidbody>(bot).velocity.x > 0);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
    }

    [Fact]
    public void WallsAndWaterResetCars()
    {
        Race(0, 0);
        GameObject bot = Alone();
        Park(Player, new Vector3(0, 0, 89.5f));
        Wait(0.1f);
        // At z 89.5 the camera must let go of the player. Rolled onto its side there, the player
        // must be put back upright and followed again within 2.1 s.
        Assert.Null(RCC_Camera.Instance.playerCar);
        Player.transform.rotation = Quaternion.Euler(0, 0, 90);
        Wait(2.1f);
        Assert.Equal(Player.transform, RCC_Camera.Instance.playerCar);
        Assert.Equal(0, Player.transform.eulerAngles.z, 1);

        Park(bot, new Vector3(60, 0, 60), 45);
        bot.transform.rotation = Quaternion.Euler(0, 45, 90);
        Wait(0.1f);
        // The bot, tipped on its side at (60, 0, 60), must be righted within 0.1 s and keep its
        // 45° heading.
        Assert.Equal(0, bot.transform.eulerAngles.z, 1);
        Assert.Equal(45, bot.transform.eulerAngles.y, 1);
    }
}
