/*
 * Drives the role selection screen. Init builds a horizontal row of role cards under the scroll
 * view and marks the current one, Update turns a tap on an owned role's card into a selection, and
 * ItemUpdata refreshes the level labels. Cards are created in a fixed order: owned roles in
 * Common.HaveRoleData order, then locked roles, then one placeholder. Each role card is named by
 * its role ID, which both tap handling and RoleSelect rely on. The chosen role ID is written to
 * the player data and saved to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleChiocesControl : MonoBehaviour {


    Text roleCount;

    RectTransform roleSV;
    GameObject roleItem;
    /// <summary>
    /// Both texture arrays are indexed directly by role ID, so they need an entry for every ID in
    /// the role lists.
    /// </summary>
    Texture2D[] rolePic;
    Texture2D[] roleName;

    Texture2D bgInUse;
    Texture2D bgNoUse;

    /// <summary>
    /// Set by Update only when the tapped card belongs to an owned role; RoleSelect clears it
    /// again.
    /// </summary>
    bool selectCanUse;
    /// <summary>
    /// HaveRoleData index of the role currently marked, which RoleSelect uses to find the card to
    /// unmark.
    /// </summary>
    int selectIndex;

    /// <summary>
    /// Screen position at press. A release counts as a tap only at exactly the same position, so
    /// any movement between press and release cancels it.
    /// </summary>
    Vector3 downPs;
    Vector2 downPs2D;

    CommonFunction cf=new CommonFunction ();

    ObjectPool op;
	// Use this for initialization
	void Start () {
	}
	
  public  void Init() {

      op = op != null ? op : GameObject.Find("ObjectPool").GetComponent<ObjectPool>();
      roleCount = roleCount != null ? roleCount : transform.FindChild("HaveRoleCount/Text").GetComponent<Text>();
      roleCount.text = Common.HaveRoleData.Count.ToString();
      roleSV = roleSV != null ? roleSV : transform.FindChild("Scrollview/Role").GetComponent<RectTransform>();

      roleItem = roleItem != null ? roleItem : Resources.Load<GameObject>("UIPrefab/RoleItem");

      rolePic = Resources.LoadAll<Texture2D>("UIBackground/RoleChioceUI/RolePic");
      roleName =Resources.LoadAll<Texture2D>("UIBackground/RoleNameTxt");
      bgInUse = bgInUse != null ? bgInUse : Resources.Load<Texture2D>("UIBackground/RoleChioceUI/RoleInUse");
      bgNoUse = bgNoUse != null ? bgNoUse : Resources.Load<Texture2D>("UIBackground/RoleChioceUI/RoleNoUse");

      // The cards are built only once. Later calls reuse them and just re-mark the selection.
      if (roleSV.childCount <= 0)
      {
          RoleSVInit();
      }
      // Child index equals HaveRoleData index because owned cards are created first.
      RoleSelect(roleSV.GetChild(Common.currentIndex).gameObject);
      selectCanUse = false;
  }

	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
          // A ray with zero direction hits only the 2D collider under the pointer.
          RaycastHit2D hit2=   Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
          if (hit2.transform != null)
          {
              downPs = Input.mousePosition;

          }
      
          
        }
        if (Input.GetMouseButtonUp(0))
        {
            RaycastHit2D hit2 = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit2.transform != null&&Input.mousePosition==downPs)
            {
                // Tapping the role already in use does nothing.
                if (hit2.transform.name != Common.basePlayerData.CurrentRoleID.ToString())
                {
                    // Locked and placeholder cards have no matching owned entry, so tapping them
                    // leaves selectCanUse false and the selection unchanged.
                    for (int i = 0; i < Common.HaveRoleData.Count; i++)
                    {
                        if (Common.HaveRoleData[i].RoleID.ToString() == hit2.transform.name)
                        {
                          Common.currentIndex = i;
                          selectCanUse = true;
                            break;
                        }
                    }
                    if (selectCanUse)
                    {
                        RoleSelect(hit2.transform.gameObject);
                    }
                }
            }
        }
	}
   public  void ItemUpdata() {
        
        // Expects the first HaveRoleData.Count children to be the owned cards in the same order.
        for (int i = 0; i < Common.HaveRoleData.Count; i++)
        {
                  roleSV.GetChild(i).FindChild("LV/Text").GetComponent<Text>().text =Common.HaveRoleData[i].RoleLV.ToString();
                  // When RoleLV reaches Playpv, the level limit tip replaces the level-up button.
                  if (Common.HaveRoleData[i].RoleLV >= Common.HaveRoleData[i].Playpv)
                  {
                      roleSV.GetChild(i).FindChild("LvLimitTips").gameObject.SetActive(true);
                      roleSV.GetChild(i).FindChild("LvUpBtn").gameObject.SetActive(false);
                  }
                  else
                  {
                      roleSV.GetChild(i).FindChild("LvLimitTips").gameObject.SetActive(false);
                      roleSV.GetChild(i).FindChild("LvUpBtn").gameObject.SetActive(true);
                  }
        }
        
    }
  public void RoleSVInit(){
      roleCount.text = Common.HaveRoleData.Count.ToString();
      // A rebuild removes the old cards and resets the content size before the new ones are added.
      if (roleSV.childCount > 0)
      {
          RoleItemDestroy ();
          roleSV.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

      }

      for (int i = 0; i < Common.HaveRoleData.Count; i++)
      {

          GameObject item = Instantiate(roleItem);
          item.name = Common.HaveRoleData[i].RoleID.ToString();
          item.transform.SetParent(roleSV);
          item.transform.localScale = Vector3.one;
          item.transform.FindChild("RolePic").GetComponent<RawImage>().texture = rolePic[Common.HaveRoleData[i].RoleID];
          item.transform.FindChild("Name").GetComponent<RawImage>().texture = roleName[Common.HaveRoleData[i].RoleID];
          item.transform.FindChild("LV/Text").GetComponent<Text>().text = Common.HaveRoleData[i].RoleLV.ToString();
          item.transform.FindChild("Description").GetComponent<Text>().text = Common.HaveRoleData[i].RoleIntroduce;

          if (Common.HaveRoleData[i].RoleID == Common.basePlayerData.CurrentRoleID)
          {
              item.transform.FindChild("TickOff").gameObject.SetActive(true);
              item.transform.FindChild("LvUpBtn/IsSelect").gameObject.SetActive(true);
              item.GetComponent<RawImage>().texture = bgInUse;
          }
          else
          {
              item.transform.FindChild("TickOff").gameObject.SetActive(false);
              item.GetComponent<RawImage>().texture = bgNoUse;
          }

          if (Common.HaveRoleData[i].RoleLV >= Common.HaveRoleData[i].Playpv)
          {
              item.transform.FindChild("LvLimitTips").gameObject.SetActive(true);
              item.transform.FindChild("LvUpBtn").gameObject.SetActive(false);
          }
          else
          {
              item.transform.FindChild("LvLimitTips").gameObject.SetActive(false);
              item.transform.FindChild("LvUpBtn").gameObject.SetActive(true);
          }
      }
      for (int i = 0; i < Common.LockRoleData.Count; i++)
      {

          GameObject item = Instantiate(roleItem);
          item.name = Common.LockRoleData[i].RoleID.ToString();
          item.transform.SetParent(roleSV);
          item.transform.localScale = Vector3.one;
          item.transform.FindChild("RolePic").GetComponent<RawImage>().texture = rolePic[Common.LockRoleData[i].RoleID];
          item.transform.FindChild("Name").GetComponent<RawImage>().texture = roleName[Common.LockRoleData[i].RoleID];
          item.transform.FindChild("LV").gameObject.SetActive(false);
          item.transform.FindChild("Description").GetComponent<Text>().text = Common.LockRoleData[i].RoleIntroduce;
          item.transform.FindChild("LvUpBtn").gameObject.SetActive(false);
          
          // IsUnlock 1 means the role can be bought for coins. Any other value shows the lock
          // overlay with its condition.
          if (Common.LockRoleData[i].IsUnlock == 1)
          {
              item.transform.FindChild("BuyBtn/Price").GetComponent<Text>().text = Common.LockRoleData[i].BuyNeedCoin.ToString();
              item.transform.FindChild("BuyBtn").gameObject.SetActive(true);
          }
          else {
              Transform temp = item.transform.FindChild("Lock");
              temp.gameObject.SetActive(true);
              Debug.Log(Common.LockRoleData.Count.ToString());

              
              // Expects the condition as "Meters:n". With "Meters:500" and 600 accumulated meters
              // the unlock button shows; below 500 the condition text and the dark cover show
              // instead. Other prefixes leave only the lock overlay.
              string[] strs = Common.LockRoleData[i].UnlockNeedLiking.Split(':');
              if (strs[0] == "Meters")
              {
                  if (Common.basePlayerData.AccumulateMeters >= int.Parse(strs[1]))
                  {
                      temp.FindChild("UnlockBtn").gameObject.SetActive(true);
                      temp.FindChild("UnlockConditions").gameObject.SetActive(false);
                  }
                  else
                  {
                      temp.FindChild("UnlockBtn").gameObject.SetActive(false);
                      temp.FindChild("UnlockConditions").gameObject.SetActive(true);
                      temp.FindChild("UnlockConditions/Text").GetComponent<Text>().text = "达到" + strs[1] + "米即可解锁人物";
                      item.transform.FindChild("Black").gameObject.SetActive(true);
                  }
              }
             
              
          }


      }
      // A trailing placeholder card, named after the child count at this point, with the last name
      // texture and a black picture.
      GameObject roleLast = Instantiate(roleItem);
      roleLast.name = roleSV.transform.childCount.ToString();
      roleLast.transform.SetParent(roleSV);
      roleLast.transform.localScale = Vector3.one;
      roleLast.transform.FindChild("RolePic").GetComponent<RawImage>().color = Color.black;
      roleLast.transform.FindChild("Name").GetComponent<RawImage>().texture =roleName[roleName.Length - 1];
      roleLast.transform.FindChild("LV").gameObject.SetActive(false);
      roleLast.transform.FindChild("Description").gameObject.SetActive(false);
      roleLast.transform.FindChild("LvUpBtn").gameObject.SetActive(false);
      roleLast.transform.FindChild("Black").gameObject.SetActive(true);
      roleLast.transform.FindChild("Last").gameObject.SetActive(true);




      GridLayoutGroup gl = roleSV.GetComponent<GridLayoutGroup>();
      // One cell plus spacing per card. With 3 owned roles, 2 locked roles, cell width 300 and
      // spacing 20, the width is 6 × 320 = 1920 and the height is the cell height plus 10.
      roleSV.sizeDelta = new Vector2((Common.HaveRoleData.Count + Common.LockRoleData.Count + 1) * (gl.cellSize.x + gl.spacing.x), gl.cellSize.y + 10);

      // Moves the content right by half its width plus 40, so a width of 1920 puts x at 1000.
      roleSV.localPosition= new Vector3(roleSV.sizeDelta.x / 2+40, 0, 0);

      }

  void RoleSelect(GameObject select) {
      
      // Falls back to the first card when no card matches the previous selection.
      Transform temp=roleSV.GetChild(0);
      
      for (int i = 0; i < roleSV.childCount;i++ )
      {
          if (roleSV.GetChild(i).name == Common.HaveRoleData[selectIndex].RoleID.ToString())
          {
              temp = roleSV.GetChild(i);
          }
      }
        if (temp!=null)
        {
            temp.FindChild("TickOff").gameObject.SetActive(false);
            temp.GetComponent<RawImage>().texture = bgNoUse;
            temp.FindChild("LvUpBtn/IsSelect").gameObject.SetActive(false);

            select.transform.FindChild("TickOff").gameObject.SetActive(true);
            select.transform.FindChild("LvUpBtn/IsSelect").gameObject.SetActive(true);
            select.GetComponent<RawImage>().texture = bgInUse;
            // The card's name is its role ID, so it must parse as an integer.
            Common.basePlayerData.CurrentRoleID = int.Parse(select.name);
            PlayerPrefs.SetString(Common.playerName,Common.basePlayerData.ToString());
            selectCanUse = false;
            // Callers set Common.currentIndex to the new role's HaveRoleData index before calling,
            // as Init and Update both do.
            selectIndex = Common.currentIndex;
        }
        
  }

  /// <summary>
  /// Removes every card, whether owned, locked or placeholder.
  /// </summary>
  void RoleItemDestroy() {

      for (int i = 0; i < roleSV.childCount; i++)
      {
          GameObject item = roleSV.transform.GetChild(i).gameObject;
            Destroy(item);
          
      }
  }

}
