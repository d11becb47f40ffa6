/*
 * A click handler that resets the scene's GameManager and hides the menu object.
 */
using UnityEngine;

public class TapToStartOnClickOrder : MonoBehaviour
{

	public GameManager theGameManger;
	public GameObject themenu;


    void Start()
    {
		// This search replaces any manager assigned in the inspector.
		theGameManger = FindObjectOfType<GameManager>();
    }

	public void callOnclickOrder()
	{
		
		theGameManger.Reset();
		themenu.gameObject.SetActive(false);
	}
	
    // Update is called once per frame
    void Update()
    {
        

    }
}
