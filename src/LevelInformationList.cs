/*
 * ScriptableObject asset holding the level list that LevelDataManager loads from Resources by
 * name.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelInformationList : ScriptableObject
{
    public List<LevelInformation> levelList;
    
}
