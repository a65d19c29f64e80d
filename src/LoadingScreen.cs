using UnityEngine;


public class LoadingScreen : MonoBehaviour {
    const float DELAY_BEFORE_LOAD = 3f; // The time the load screen will remain visible before the asynchronous operation is started
    public GameObject backgroundPane; // The backdrop for the loading screen.
    public string[] loadingMaterials; // The texures that will cycle during the loading screen.
    AsyncOperation asyncop; // This is the asyncronous operation that is running in the background so the application 
                            // doesn't block while loading.
	// Use this for initialization
	void Start () {
        
        int nGoingToSection = PlayerPrefs.GetInt("GoingToSection");

        if (loadingMaterials.Length != 11) // WARING HARDcode Count of Panels Avaibile
        {
            Debug.LogWarning("Mismatched Elements!");
        }


        switch ((QuariLix.Panels)nGoingToSection)
        {
            case QuariLix.Panels.ROCKSTAR:
            case QuariLix.Panels.LEGEND:
            case QuariLix.Panels.SEARCHER:
            case QuariLix.Panels.VIDEOS:
            case QuariLix.Panels.COMIC_LILELVIS:
            case QuariLix.Panels.COMIC_GALTEREN:
            case QuariLix.Panels.COMIC_COMINGBACK:
            case QuariLix.Panels.COMIC_SHOWBIZSPY:
            case QuariLix.Panels.COMIC_THEELVICORPS:
            case QuariLix.Panels.COMIC_THATNEWSTYLE:
            case QuariLix.Panels.COMIC_ELVISTHELOVEGOD:
                {
                    Invoke("LoadAfterDelay", DELAY_BEFORE_LOAD); // Invoke is a delayed method execution call owned by every MonoBehaviour.
                                                                // This will wait for a set time, then call the function specified in a string.
		            backgroundPane.renderer.material.mainTexture = (Texture)Resources.Load("Textures/UI/LoadingScreen/"+loadingMaterials[nGoingToSection-1], typeof(Texture));
                }
                break;
        }

	}
	
	
	// Update is called once per frame
	void Update () {
	}


    void LoadAfterDelay()
    {
        asyncop = Application.LoadLevelAsync("CoverFlow"); // This starts the asynchronous load
    }
}
