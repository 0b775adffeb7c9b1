/*
 * Shows one promo entry from ThirdParties.i.yoyoGamesList on a wobbling sprite, moving to the next
 * entry each time it loads, and opens that entry's link when tapped.
 */
using UnityEngine;

public class YoYoController : MonoBehaviour {



	private float counter;
	private float scaleX;
	private float scaleY;

	private float posY;

	public static YoYoController _obj;

	public GameObject rope;

	private float _size;
	// Use this for initialization
	void Start () 
	{
		_size = 1.0f;
		posY = 7.0f;
		_obj = this;


		// The shared counter advances once per Start and wraps at totalYoyoGames. With three
		// games, a counter of 2 becomes 3 and is reset to 0.
		ThirdParties.i.showYoyoCounter++;
		if(ThirdParties.i.showYoyoCounter == ThirdParties.i.totalYoyoGames){
			ThirdParties.i.showYoyoCounter = 0;
		}



		if(ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].image)
		{
			GetTextureForYoYo();
		}
	
	}

	public void GetTextureForYoYo(){

		Debug.Log("Get TExture for yoyo is called");

		// The texture is applied only when YoYoActive is 1, and the rope animator's "load" flag is
		// set with it.
		if(ThirdParties.i.YoYoActive == 1){
			Texture2D texture2D = (Texture2D)ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].image;
			
			Sprite sprite = Sprite.Create(texture2D,new Rect(0,0,texture2D.width,texture2D.height),new Vector2(0.5f,0.5f));
			transform.GetComponent<SpriteRenderer>().sprite = sprite;


			rope.transform.GetComponent<Animator>().SetBool("load", true);
		}


	}

	// Update is called once per frame
	void Update () 
	{
		counter += 0.01f;
		// With _size at 1, both scales stay between 1.0 and 1.1 and are a quarter turn out of
		// phase.
		scaleX = (Mathf.Sin (counter*10.0f ) +_size) / 2.0f * 0.1f +_size;
		scaleY = (Mathf.Cos (counter*10.0f ) +_size) / 2.0f * 0.1f +_size;
		transform.localScale = new Vector3 (scaleX, scaleY, 1.0f);
		// Resetting at 10π keeps counter small. The sine argument then covers 50 full periods, so
		// the wobble restarts near the same phase.
		if (counter > 31.415928f) 
		{
			counter = 0.0f;
		}

		if (Input.GetKeyDown (KeyCode.Mouse0)) 
		{
			// A raycast with zero direction returns the collider under the tap point.
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if (hit.collider != null && hit.collider.gameObject == gameObject) 
			{

				// Taps are ignored while ButtonHandler's more-games panel is open.
				if(ButtonHandler._obj.b_isMoreGamesOn == true)
				 return;
				
				
				
				ThirdParties.i.FlurryEvents("campaign : "+ThirdParties.i.ingame_promo_campaign);
				ThirdParties.i.GA_LogScreen("campaign : "+ThirdParties.i.ingame_promo_campaign);
				string url = ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].game_link;
				Application.OpenURL(url);
			}
		}
	}
}
