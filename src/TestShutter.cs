/*
 * Builds a leaderboard list in TestScene with one row per entry in ThirdParties.localFbUsers. Each
 * row is a copy of tab placed under the "Grid" object. Its children 0, 1 and 2 hold the user's
 * picture, name and score. When FB reports a logged-in user, the "fconnect" object is hidden.
 * SetProfilePic later refreshes the pictures by index, so it needs one row per user already
 * created by SetLeaderBoardData.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestShutter : MonoBehaviour {

    public static TestShutter _obj;
    private string abc;
    private string lmn;

    public GameObject tab;
    public GameObject moreGamesTab;
    /// <summary>
    /// Static but recreated in each Awake, so rows from an earlier load are not kept in the list.
    /// </summary>
    private static List<GameObject> StripArray;
    private List<GameObject> MoreGamesStripArray;
    GameObject _mgView;
    private static GameObject _parent;
    private GameObject _parentMoreGames;

    void Awake()
    {
        _obj = this;
        _mgView = GameObject.Find("MoreGamesScrollView");
        if (FB.IsLoggedIn)
        {
            GameObject go = GameObject.Find("fconnect");
            if (go)
            {
                go.SetActive(false);
            }
        }
       
        _parent = GameObject.Find("Grid");
        StripArray = new List<GameObject>();
    }

    // Use this for initialization
    void Start()
    {
         SetLeaderBoardData();
    }

    public void SetProfilePic()
    {
        if (Application.loadedLevelName == "TestScene")
        {
            for (int i = 0; i < ThirdParties.localFbUsers.Count; i++)
            {
                // The row index matches the user index, so the user list must keep the same order
                // and count it had when the rows were built.
                StripArray[i].transform.GetChild(0).GetComponent<UITexture>().mainTexture = ThirdParties.localFbUsers[i].userPic;
            }
        }
    }

    public void SetLeaderBoardData()
    {
        if (Application.loadedLevelName == "TestScene")
        {
            for (int i = 0; i < ThirdParties.localFbUsers.Count; i++)
            {
                GameObject go = Instantiate(tab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                StripArray.Add(go);
                go.transform.parent = _parent.transform;
                // Reparenting keeps world scale, so the local scale is set back to 1 to match the
                // grid.
                go.transform.localScale = new Vector3(1f, 1f, 1f);
                StripArray[i].transform.GetChild(0).GetComponent<UITexture>().mainTexture = ThirdParties.localFbUsers[i].userPic;
                StripArray[i].transform.GetChild(1).GetComponent<UILabel>().text = ThirdParties.localFbUsers[i].userName;
                StripArray[i].transform.GetChild(2).GetComponent<UILabel>().text = ThirdParties.localFbUsers[i].userScore;
                // Enabling UIGrid makes it lay out the rows that have been added.
                _parent.GetComponent<UIGrid>().enabled = true;
            }
        }
    }
}
