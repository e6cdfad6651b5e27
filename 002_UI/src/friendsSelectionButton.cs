/*
 * On click, sends the id set by UpdateID to the friendsPage object's SelectionMade handler.
 */
using UnityEngine;
public class friendsSelectionButton:MonoBehaviour
{
    GameObject menu;
    public UILabel nameText;
    public GameObject onlineIcon;
    int id;
    void Start()
    {
        menu=GameObject.Find("friendsPage");
    }
    public void UpdateID(int a)
    {
        id=a;
    }
    void OnClick()
    {
        // Skips sending when Start found no active friendsPage object.
        if(menu)
        {
            menu.SendMessage("SelectionMade",id);
        }
    }
}
