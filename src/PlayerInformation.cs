/// <summary>
/// Holds only an empty serializable nested class, playerLists.
/// </summary>
public class PlayerInformation
{
    [System.Serializable]
    public class playerLists
    {
    }
}
