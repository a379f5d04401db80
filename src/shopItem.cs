/*
 * A shop entry for one in-app product, chosen by _id. It shows that product's money amount and
 * starts a purchase when clicked. After any purchase event it re-checks saved flags, and marks
 * bought entries by disabling the button and swapping the price label for the bought label.
 */
using UnityEngine;
using UnityEngine.UI;

public class shopItem : MonoBehaviour {

	public int _id;
	public Text moneyInapp;
	public Text boughtLabel;
	public Text priceLabel;

	void OnEnable()
	{
		// Every purchase event triggers the same refresh, since one purchase can change several
		// entries; OnDisable removes all six subscriptions.
		InappController.firstInappEvent += ChangeState;
		InappController.secondInappEvent += ChangeState;
		InappController.noadsInappEvent += ChangeState;
        InappController.noadsInappEvent2 += ChangeState;
        InappController.allweaponInappEvent += ChangeState;
		InappController.allInappEvent += ChangeState;
		if (boughtLabel != null) {
			boughtLabel.font = FontSelector.GetFont ();
			boughtLabel.text = Words.GetWords ("bought");
		}
	}

	void OnDisable()
	{
		InappController.firstInappEvent -= ChangeState;
		InappController.secondInappEvent -= ChangeState;
		InappController.noadsInappEvent -= ChangeState;
        InappController.noadsInappEvent2 -= ChangeState;
        InappController.allweaponInappEvent -= ChangeState;
		InappController.allInappEvent -= ChangeState;
	}

	public void ClickBuy()
	{
		print ("click buy");
		InappController.Instance.Buy (_id);
	}

	public void FailInapp()
	{
		if (InappController.Instance != null) {
			InappController.Instance.FailInapp ();
		}
	}

	public void SuccessInapp()
	{
		if (InappController.Instance != null) {
			InappController.Instance.Buy (_id);
		}
		// Refreshes the display right away instead of waiting for a purchase event.
		ChangeState ();
	}

	void ChangeState()
	{
		// Ids 0 and 1 have no bought state and are left unchanged here.
		switch (_id) {
		case 0:
			break;
		case 1:
			break;
		case 4:
			// Entry 4 counts as bought if flag 1 or flag 3 is set. Entry 3 checks flags 2 or 3,
			// and entry 2 checks only flag 3.
			if(Prefs.GetIntPrefs(Prefs.nonConsInapp1) == 1 || Prefs.GetIntPrefs(Prefs.nonConsInapp3) == 1)
			{
				// Only the Button component is disabled, so the item stays visible but no longer
				// responds to clicks.
				GetComponent<Button> ().enabled = false;
				if(boughtLabel != null)
					boughtLabel.gameObject.SetActive(true);
				if(priceLabel != null)
					priceLabel.gameObject.SetActive(false);
			}
			else{
				if(boughtLabel != null)
					boughtLabel.gameObject.SetActive(false);
			}
			break;
		case 3:
			if(Prefs.GetIntPrefs(Prefs.nonConsInapp2) == 1  || Prefs.GetIntPrefs(Prefs.nonConsInapp3) == 1)
			{
				GetComponent<Button> ().enabled = false;
				if(boughtLabel != null)
					boughtLabel.gameObject.SetActive(true);
				if(priceLabel != null)
					priceLabel.gameObject.SetActive(false);
			}
			else{
				if(boughtLabel != null)
					boughtLabel.gameObject.SetActive(false);
			}
			break;
		case 2:
			if(Prefs.GetIntPrefs(Prefs.nonConsInapp3) == 1)
			{
				GetComponent<Button> ().enabled = false;
				if(boughtLabel != null)
					boughtLabel.gameObject.SetActive(true);
				if(priceLabel != null)
					priceLabel.gameObject.SetActive(false);
			}
			else{
				if(boughtLabel != null)
					boughtLabel.gameObject.SetActive(false);
			}
			break;
		}
	}

	void Start()
	{
		if (moneyInapp != null) {
			// Indexes moneyInapp by _id, so any entry with a money label needs an id within that
			// list's range.
			moneyInapp.text = Characteristics.moneyInapp [_id].ToString ();
		}
		// Sets the initial bought state from saved flags before any purchase event arrives.
		ChangeState ();
	}
}
