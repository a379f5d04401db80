/*
 * A fixed table of English UI strings. GetWords returns the entry for a key, or the key itself
 * when the key is missing, so GetWords("pause") gives "Pause" and an unknown key such as "foo"
 * shows as "foo". Keys are matched case-sensitively, so "Pause" is not found and comes back
 * unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class Words : MonoBehaviour {

	static Dictionary<string, string> english = new Dictionary<string, string> () {
		{ "bought", "Bought" },
		{ "all", "Total" },
		{ "allCars", "All cars" },
		{ "allWeapon", "All weapons" },
		{ "armor", "Armor" },
		{ "bonus", "Bonus" },
		{ "changeControl", "Change control" },
		{ "damage", "Damage" },
		{ "deathInfo", "Deaths" },
		{ "done", "Done" },
		{ "fullgame", "Full game" },
		{ "gameover", "Game over" },
		{ "getMoney", "Get more money" },
		{ "handing", "Handling" },
		{ "info", "Tap to return to the race" },
		{ "killInfo", "Kills" },
		{ "levelComplete", "Level complete" },
		{ "lock", "Locked" },
		{ "name", "Name" },
		{ "newcars", "New cars" },
		{ "newtracks", "New tracks" },
		{ "noads", "No ads" },
		{ "noadsOfferEnd", " coins as a gift" },
		{ "noadsOfferStart", "Remove ads and get " },
		{ "notification", "Not enough money" },
		{ "pause", "Pause" },
		{ "resume", "Resume" },
		{ "shop", "Shop" },
		{ "spawn", "Respawn" },
		{ "speed", "Speed" },
		{ "updateCar", "Upgrade your car" },
		{ "weapon", "Weapons" },
		{ "withoutads", "Without ads" },
		{ "yourNickname", "Player" }
	};

	/// <summary>
	/// A null key makes ContainsKey throw ArgumentNullException instead of returning the key.
	/// </summary>
	public static string GetWords(string _key){
		if (english.ContainsKey (_key)) {
			return english [_key];
		}
		return _key;
	}
}
