/*
 * Keeps one persistent instance reachable through d. The first instance to wake stores itself and
 * survives scene loads, and any later copy destroys its own GameObject.
 */
using UnityEngine;


public class myGameSparks : MonoBehaviour {

    private static myGameSparks instance;
	public bool gsConnected = false;

    public static myGameSparks d
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        if (instance)
        {
            DestroyImmediate(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	
	}
	
	public void ConnectNow()
	{
		
	}

	public void DisconnectNow()
	{

	}

}
