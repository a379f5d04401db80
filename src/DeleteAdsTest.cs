using UnityEngine;

public class DeleteAdsTest : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    /// <summary>
    /// UI button handler that passes 2 to the shared InappController's Buy.
    /// </summary>
    public void OnClick()
    {
        InappController.Instance.Buy(2);
    }
}
