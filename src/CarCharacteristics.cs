/*
 * Holds one car's stats and sets up its controller, health, weapon and physics material when
 * InitiateCar runs. For the player, the stored upgrade levels of MainMenu.currentCar scale the
 * car's base speed and health. For a bot, speed, handling and damage are rolled at or above the
 * player's levels, and the active level sets its health and weapon. Weapon swaps turn weapon
 * objects off, enable the chosen one and cache its damage. InitiateCar needs mainCollider, which
 * FindParent assigns when its object is enabled.
 */
using UnityEngine;

public class CarCharacteristics : MonoBehaviour {

	public float speed;
	public float handing;
	public float armor;
	public float damage;
	public float maxTakeDamage = 100;
	public bool isBot;


	public Characteristics.weaponType _type;
	public GameObject minigun = null;
	public GameObject bigGun;
	public GameObject rocket1;
	public GameObject firegun;
	public GameObject Saw;
	public GameObject machinegun;
	public GameObject Jackhammer;
	public GameObject rpk;
	public GameObject tnt;
	public GameObject selfGuidedRocket;
	public GameObject specialWeapon;

	int botMainWeapon;

	public bool dontShoot;

	public bool isVisible;

	public GameObject spark;

	public bool canMove;

	public GameObject triggerOnBot;


	float botKoef = 0.5f;


	public PhysicMaterial carMaterial;

	public GameObject activeFirstWeapon;

	public GameObject redSphere;

	public GameObject mainCollider;

	public float mass;

	/// <summary>
	/// Damage of the weapon picked by the last swap; it stays as it was when a swap index matches
	/// no case.
	/// </summary>
	public float activeDamage;

	public void InitiateCar(){
		mass = GetComponent<Rigidbody> ().mass;
		if (isBot == false) {
			speed = Characteristics.GetSpeed (MainMenu.currentCar);
			handing = Characteristics.GetHanding (MainMenu.currentCar);
			armor = Characteristics.GetArmor (MainMenu.currentCar);
			damage = Characteristics.GetDamage (MainMenu.currentCar);
			botKoef = 1;
			// The handling level is divided by steeringSensivity (10), so level 5 gives strength
			// 0.5.
			RCC_Customization.SetSHStrength (GetComponent<RCC_CarControllerV3> (), handing / Characteristics.steeringSensivity);
			// Each speed level adds a tenth of the base speed: startSpeed 100 with speed 5 gives
			// 100 + 100 * 0.5 = 150.
			GetComponent<RCC_CarControllerV3> ().maxspeed = CarDataManager.Instance.carList [MainMenu.currentCar].startSpeed + CarDataManager.Instance.carList [MainMenu.currentCar].startSpeed * (speed / 10);
			GetComponent<Health> ().maxHealth = CarDataManager.Instance.carList [MainMenu.currentCar].startHealth + CarDataManager.Instance.carList [MainMenu.currentCar].startHealth * (armor / 10);
			// From here on, armor holds the computed max health, not the upgrade level:
			// startHealth 200 with armor 3 gives 260.
			armor = GetComponent<Health> ().maxHealth;
			ChangeMainWeaponOnPlayer (Prefs.GetIntPrefs (Prefs.activeWeapon));
		} else {
			float minSpeed = Characteristics.GetSpeed (MainMenu.currentCar);
			float minHanding = Characteristics.GetHanding (MainMenu.currentCar);
			float minDamage = Characteristics.GetDamage (MainMenu.currentCar);
			// Float Random.Range includes both ends, so each rolled stat lies between the player's
			// stored level and maxCharacteristics (10).
			speed = Random.Range (minSpeed, Characteristics.maxCharacteristics);
			handing = Random.Range (minHanding, Characteristics.maxCharacteristics);
			armor = Characteristics.GetArmor (MainMenu.currentCar);
			damage = Random.Range (minDamage, Characteristics.maxCharacteristics);
			// Integer Random.Range excludes its upper bound, so this is 1 or 2.
			botMainWeapon = Random.Range (1, 3);
			GetComponent<RCC_AICarController> ().enabled = true;
			GameObject _sphere = Instantiate (redSphere, transform.position, Quaternion.identity);
			_sphere.transform.SetParent (transform);
			_sphere.transform.localPosition = Vector3.zero;
			_sphere.SetActive (true);
			botKoef = 0.4f;
			RCC_Customization.SetSHStrength (GetComponent<RCC_CarControllerV3> (), Random.Range (0.4f, 0.8f));
			// Bots ignore the base car data: speed 7.5 gives 110 + 75 = 185.
			GetComponent<RCC_CarControllerV3> ().maxspeed = 110 + speed * 10;
			// The level index sets the odds of a weapon change, the weapon range and the health
			// range. In levels 0 to 2, a failed roll leaves the weapons as they were.
			switch (Prefs.GetIntPrefs (Prefs.activeLevel)) {
			case 0:
				// The integer roll runs from 0 to 99, so > 50 passes 49 times in 100, and > 80 in
				// level 2 passes 19 times.
				if (Random.Range (0, 100) > 50) {
					ChangeMainWeaponOnBot (0);
				}
				// Random.Range(0, 200) adds 0 to 199, so level 0 health is 500 to 699.
				armor = 500+ Random.Range(0, 200);
				GetComponent<Health> ().maxHealth = armor;
				break;
			case 1:
				if (Random.Range (0, 100) > 30) {
					ChangeMainWeaponOnBot (Random.Range (0, 2));
				}
				armor = 600+ Random.Range(0, 200);
				GetComponent<Health> ().maxHealth = armor;
				break;
			case 2:
				if (Random.Range (0, 100) > 80) {
					ChangeMainWeaponOnBot (Random.Range (0, 3));
				}
				armor = 600 + Random.Range(0, 200);
				// From level 2 on, max health is armor times a level factor, e.g. 700 * 1.2 = 840,
				// while armor keeps the unscaled roll.
				GetComponent<Health> ().maxHealth = armor * 1.2f;
				break;
			case 3:
				ChangeMainWeaponOnBot (Random.Range (0, 4));
				armor = 800+ Random.Range(0, 200);
				GetComponent<Health> ().maxHealth = armor * 1.3f;
				break;
			case 4:
				ChangeMainWeaponOnBot (Random.Range (0, 4));
				armor = 1000+ Random.Range(0, 200);
				GetComponent<Health> ().maxHealth = armor * 1.4f;
				break;
			case 5:
				ChangeMainWeaponOnBot (Random.Range (0, 4));
				armor = 1200+ Random.Range(0, 200);
				GetComponent<Health> ().maxHealth = armor * 1.4f;
				break;
			default:
				ChangeMainWeaponOnBot (Random.Range (0, 4));
				armor = 800+ Random.Range(0, 100);
				GetComponent<Health> ().maxHealth = armor * 1.1f;
				break;
			}
		}
		// Runs last on both paths and uses mainCollider, so that field must already be set.
		CreatePhysicsMaterial();
	}

	/// <summary>
	/// Each car gets its own material. With the Minimum and Maximum combine modes, a contact uses
	/// the lower friction and the higher bounciness of the two colliders.
	/// </summary>
	void CreatePhysicsMaterial(){
		carMaterial = new PhysicMaterial ();
		carMaterial.name = "carMat";
		carMaterial.dynamicFriction = 0.5f;
		carMaterial.staticFriction = 0.5f;
		carMaterial.bounciness = 0.5f;
		carMaterial.frictionCombine = PhysicMaterialCombine.Minimum;
		carMaterial.bounceCombine = PhysicMaterialCombine.Maximum;
		BoxCollider[] myCollider = mainCollider.GetComponents <BoxCollider>();
		foreach(BoxCollider s_collider in myCollider) {
			s_collider.material = carMaterial;
		}
	}



	/// <summary>
	/// The index order differs from weaponType: 2 is saw, 3 jackhammer, 6 tnt, 7 machinegun, 8
	/// firegun. An index outside 0 to 10 leaves every weapon off.
	/// </summary>
	public void ChangeMainWeaponOnPlayer(int _typeWeapon)
	{
		minigun.SetActive (false);
		bigGun.SetActive (false);
		rocket1.SetActive (false);
		firegun.SetActive (false);
		Saw.SetActive (false);
		machinegun.SetActive (false);
		Jackhammer.SetActive (false);
		rpk.SetActive (false);
		tnt.SetActive (false);
		selfGuidedRocket.SetActive (false);
		specialWeapon.SetActive (false);

		// Every swap drops any rocket lock and hides the marker; only case 9 shows it again.
		selfGuidedRocket.GetComponent<SelfGuidedWeapon> ().ResetAIM ();
		selfGuidedRocket.GetComponent<SelfGuidedWeapon> ().timer = 0;
		if(AIMPosition.Instance != null){
			AIMPosition.Instance.HideAIM();
		}

		switch (_typeWeapon)
		{
		case 0:
			_type = Characteristics.weaponType.Minigun;
			minigun.GetComponent<Minigun> ()._parent = GetComponent<CarCharacteristics> ();
			minigun.SetActive (true);
			activeDamage = minigun.GetComponent<Minigun> ().damageBullet;
			break;
		case 1:
			_type = Characteristics.weaponType.bigMinigun;
			bigGun.GetComponent<BigGun> ()._parent = GetComponent<CarCharacteristics> ();
			bigGun.SetActive (true);
			activeDamage = bigGun.GetComponent<BigGun> ().damageBullet;
			break;
		case 2:
			_type = Characteristics.weaponType.saw;
			Saw.SetActive (true);
			activeDamage = Saw.GetComponent<Saw> ().damageBullet;
			break;
		case 3:
			_type = Characteristics.weaponType.jackhammer;
			Jackhammer.SetActive (true);
			activeDamage = Jackhammer.GetComponent<Jackhammer> ().damageBullet;
			break;
		case 4:
			_type = Characteristics.weaponType.rocket1;
			rocket1.GetComponent<Rocket1Gun> ()._parent = GetComponent<CarCharacteristics> ();
			rocket1.SetActive (true);
			activeDamage = rocket1.GetComponent<Rocket1Gun> ().damageBullet;
			break;
		case 5:
			_type = Characteristics.weaponType.rpk;
			rpk.GetComponent<RPK> ()._parent = GetComponent<CarCharacteristics> ();
			rpk.SetActive (true);
			activeDamage = rpk.GetComponent<RPK> ().damageBullet;
			break;
		case 6:
			_type = Characteristics.weaponType.tnt;
			tnt.GetComponent<Gun> ()._parent = GetComponent<CarCharacteristics> ();
			tnt.SetActive (true);
			activeDamage = tnt.GetComponent<Mine> ().damageBullet;
			break;
		case 7:
			_type = Characteristics.weaponType.mashingun;
			machinegun.GetComponent<Machinegun> ()._parent = GetComponent<CarCharacteristics> ();
			machinegun.SetActive (true);
			activeDamage = machinegun.GetComponent<Machinegun> ().damageBullet;
			break;
		case 8:
			_type = Characteristics.weaponType.firegun;
			firegun.GetComponent<Firegun> ()._parent = GetComponent<CarCharacteristics> ();
			firegun.SetActive (true);
			activeDamage = firegun.GetComponent<Firegun> ().fireDamage;
			break;
		case 9:
			_type = Characteristics.weaponType.selfGuidedRocket;
			selfGuidedRocket.GetComponent<SelfGuidedWeapon> ()._parent = GetComponent<CarCharacteristics> ();
			selfGuidedRocket.SetActive (true);
			if(AIMPosition.Instance != null){
				AIMPosition.Instance.ShowAIM();
			}
			activeDamage = selfGuidedRocket.GetComponent<SelfGuidedWeapon> ().damageBullet;
			break;
		case 10:
			_type = Characteristics.weaponType.special;
			// The owner is set only when the special weapon has a Gun component, while the damage
			// always comes from its SpecialDamage component.
			if (specialWeapon.GetComponent<Gun> () != null) {
				specialWeapon.GetComponent<Gun> ()._parent = GetComponent<CarCharacteristics> ();
			}
			specialWeapon.SetActive (true);
			// Scaled by the damage level of the car under Prefs.currentCar: level 5 gives 1 + 0.2
			// * 5 = 2, so special damage 50 becomes 100.
			float koef = 1 + (0.2f * Characteristics.GetDamage(Prefs.GetIntPrefs(Prefs.currentCar)));
			activeDamage = specialWeapon.GetComponent<SpecialDamage> ().specialDamage * koef;
			break;
		}
	}

	/// <summary>
	/// Bots pick from four weapons: 0 minigun, 1 bigGun, 2 rocket1, 3 firegun. Weapons not turned
	/// off here stay as they are.
	/// </summary>
	void ChangeMainWeaponOnBot(int _typeWeaponBot)
	{
		minigun.SetActive (false);
		bigGun.SetActive (false);
		rocket1.SetActive (false);
		firegun.SetActive (false);
		tnt.SetActive (false);

		switch (_typeWeaponBot)
		{

		case 0:
			_type = Characteristics.weaponType.Minigun;
			minigun.GetComponent<Minigun> ()._parent = GetComponent<CarCharacteristics> ();
			minigun.SetActive (true);
			activeDamage = minigun.GetComponent<Minigun> ().damageBullet;
			break;
		case 1:
			_type = Characteristics.weaponType.bigMinigun;
			bigGun.GetComponent<BigGun> ()._parent = GetComponent<CarCharacteristics> ();
			bigGun.SetActive (true);
			activeDamage = bigGun.GetComponent<BigGun> ().damageBullet;
			break;
		case 2:
			_type = Characteristics.weaponType.rocket1;
			rocket1.GetComponent<Rocket1Gun> ()._parent = GetComponent<CarCharacteristics> ();
			rocket1.SetActive (true);
			activeDamage = rocket1.GetComponent<Rocket1Gun> ().damageBullet;
			break;
		case 3:
			_type = Characteristics.weaponType.firegun;
			firegun.GetComponent<Firegun> ()._parent = GetComponent<CarCharacteristics> ();
			firegun.SetActive (true);
			activeDamage = firegun.GetComponent<Firegun> ().fireDamage;
			break;
		}
	}

	/// <summary>
	/// Turns off the four bot weapons and leaves _type and activeDamage unchanged.
	/// </summary>
	public void DisableWeaponOnBot(){
		minigun.SetActive (false);
		bigGun.SetActive (false);
		rocket1.SetActive (false);
		firegun.SetActive (false);
	}

	void OnEnable () {
		// Runs on every enable, so each time the car object is toggled on, the engine switch is
		// called.
		GetComponent<RCC_CarControllerV3>().KillOrStartEngine();


	}

	/// <summary>
	/// A car counts as airborne above y = 1 or when rolled past 60 degrees either way. Since
	/// eulerAngles.z runs from 0 to 360, 45 or 330 counts as grounded and 90 or 270 as airborne.
	/// </summary>
	public bool isFly(){
		if (transform.position.y > 1) {
			return true;
		}
		if (transform.eulerAngles.z < 300 && transform.eulerAngles.z > 60) {
			return true;
		}
		return false;
	}

	void CheckToFlyCar(){
		if (isFly ()) {
		}
	}
}
