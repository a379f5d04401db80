/*
 * ScriptableObject asset holding the car list that CarDataManager loads from Resources by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarInformationList : ScriptableObject
{
    public List<CarInformation> carList;
	
}
