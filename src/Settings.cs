/*
 * Declares a popup type with no members of its own beyond PopupBase.
 */
using UnityEngine;

public class Settings : PopupBase
{

}
