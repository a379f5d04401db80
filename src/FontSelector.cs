/*
 * Loads the asset named MainFont from Resources on each call; it returns null when no such asset
 * exists.
 */
using UnityEngine;

public class FontSelector : MonoBehaviour {

	public static Font GetFont(){
		return (Font)Resources.Load ("MainFont");
	}
}
