/*
 * Writes a price into a UI Text with digits grouped by threes, e.g. 12500 as "12 500".
 */
using UnityEngine;
using UnityEngine.UI;

public class ConvertString : MonoBehaviour {


	public static void PriceLabel(GameObject label, int _price){
		if (label.GetComponent<Text> () != null) {
			if (_price == 0) {
				label.GetComponent<Text> ().text = "0";
			} else {
				label.GetComponent<Text> ().text = string.Format ("{0:### ### ### ###}", _price);
			}
		}

	}
}
