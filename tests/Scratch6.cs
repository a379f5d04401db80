using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class Scratch6 : Game
{
    readonly ITestOutputHelper o;
    public Scratch6(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void G()
    {
        Race(0, 9);
        GameObject bot = Duel(30);
        Park(bot, new Vector3(8, 0, 30));
        var guided = Of<CarCharacteristics>(Player).selfGuidedRocket.GetComponent<SelfGuidedWeapon>();
        Do("key T down");
        for (int i = 0; i < 30; i++) { Wait(0.2f); o.WriteLine($"{Time.time:0.0} target {guided.SingleTarget} timer {guided.timer} rockets {Object.FindObjectsOfType<RocketBullet>().Length} armor {Armor(bot)} player {Player.transform.position} {Player.transform.eulerAngles}"); }
    }
    [Fact]
    public void R()
    {
        Race(0, 5);
        GameObject bot = Duel(20);
        float before = Armor(bot);
        Do("key T down");
        for (int i = 0; i < 10; i++) { Engine.Step(); o.WriteLine($"{Time.time:0.00} rockets {Object.FindObjectsOfType<RocketBullet>().Length} armor {Armor(bot)} press {ShotBTN.isPress}"); }
        Do("key T up");
        for (int i = 0; i < 10; i++) { Wait(0.1f); o.WriteLine($"{Time.time:0.00} rockets {Object.FindObjectsOfType<RocketBullet>().Length} armor {Armor(bot)}"); }
    }
}
