/*
 * Fills the pre-built children of MoreGamesGrid from ThirdParties.i.moreGamesList, pairing child i
 * with entry i: unused children are hidden, each used child gets the game number as its name plus
 * its image and name, then the grid is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoreGamesData : MonoBehaviour
{	
	public static MoreGamesData _obj;

	List<GameObject> MoreGamesStripArray;

	GameObject _mgView, _parentMoreGames ;

	void Start () 
	{
		// Stays null until this component's Start has run.
		_obj = this;
		
		_parentMoreGames = GameObject.Find("MoreGamesGrid");
		MoreGamesStripArray = new List<GameObject>();

		for(int i = 0; i < _parentMoreGames.transform.childCount; i++)
		{
			// Hides children that have no entry, e.g. 5 children and 3 games hide children 3 and
			// 4.
			if(i > (ThirdParties.i.moreGamesList.Count - 1) )
			{
				_parentMoreGames.transform.GetChild(i).gameObject.SetActive(false);
			}
		}

		SetMoreGamesData();
	}

	void SetMoreGamesData()
	{
		for (int i=0; i<ThirdParties.i.moreGamesList.Count; i++)
		{			
			MoreGamesStripArray.Add(_parentMoreGames.transform.GetChild(i).gameObject);

			if(ThirdParties.i.moreGamesList.Count >= i+1)
			{
				MoreGamesStripArray[i].transform.name = ThirdParties.i.moreGamesList[i].game_no;
				// Apply Image Texture on game list
				if(ThirdParties.i.moreGamesList[i].image != null)
				{
					MoreGamesStripArray[i].transform.GetChild(0).GetComponent<UITexture>().mainTexture = ThirdParties.i.moreGamesList[i].image;
				}
				// Apply Game Name on game list
				if(ThirdParties.i.moreGamesList[i].game_name != null)
				{				
					MoreGamesStripArray[i].transform.GetChild(1).GetComponent<UILabel>().text = ThirdParties.i.moreGamesList[i].game_name;
				}
			}			
		}

		// Enabled only after the strips are filled and the unused ones hidden.
		_parentMoreGames.GetComponent<UIGrid>().enabled = true;
	}

	/// <summary>
	/// Needs Start to have run first, since MoreGamesStripArray is created there; it reapplies only
	/// non-null images.
	/// </summary>
	public void SetMoreGamesImage()
	{
		for(int i=0; i < ThirdParties.i.moreGamesList.Count;  i++)
		{
			if(ThirdParties.i.moreGamesList[i].image != null && MoreGamesStripArray[i] != null)
			{
				MoreGamesStripArray[i].transform.GetChild(0).GetComponent<UITexture>().mainTexture = ThirdParties.i.moreGamesList[i].image;
			}
		}
	}
}
