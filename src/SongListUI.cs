/*
 * Builds one panel for each song loaded from the Resources asset Datas/Songs. Clicking a panel
 * saves that song as selected and loads the main play scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class SongListUI : MonoBehaviour 
{
	public GameObject panel;
	public VerticalScrollSnap scroll;

	private SongList songlist; 

	void Start ()
	{
		songlist = Resources.Load ("Datas/Songs") as SongList;
		AddPanel ();
	}
	

	void Update ()
	{

	}

	void AddPanel()
	{
		for(int i = 0; i < songlist.list.Count; i++)
		{
			// A for-loop variable is shared across all iterations, so a lambda that captured i
			// would get songlist.list.Count on every button. The copy j gives each button its own
			// index.
			int j = i; 

        	GameObject p = CreatePanel();

        	AssignValuePanel(p,songlist.list[j]);

        	p.transform.GetChild(0).GetComponent<Button>().onClick.AddListener( () => { 
            ClickButton(j); });
    	}   
    }

	GameObject CreatePanel()
    {
    	GameObject go = Instantiate(panel);
        go.transform.parent = this.transform;	

        go.GetComponent<RectTransform>().localScale =  Vector3.one;

        return go; 
    }

	void AssignValuePanel(GameObject panel , Song song)
    {
        panel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = song.nameOfResource;
    }

	/// <summary>
	/// Receives the song's position in the list but compares it with Song.ID, so it selects the
	/// song whose ID equals that position.
	/// </summary>
	public void ClickButton(int ID)
    {
    	for(int i = 0 ; i < songlist.list.Count ; i++)
    	{ 	
    		if( songlist.list[i].ID  == ID )
    		{
    			songlist.SaveSelected(ID);
    			SceneController.Instance.GoToScene( SceneName.SCENE_MAIN_PLAY );
        	}
    	} 
    }
}
