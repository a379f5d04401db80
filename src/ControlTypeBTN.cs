/*
 * Tags a control selection button with the layout id it selects.
 */
using UnityEngine;

public class ControlTypeBTN : MonoBehaviour {

   public int _id;
}
