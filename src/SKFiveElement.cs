/*
 * Lights up to five stone sprites according to which treasures are held, and forwards button
 * clicks as integer ids. InitElement maps each treasure id through sGetEquipArrId to a slot from 0
 * to 4 and marks it. It then shows each sprite whose slot was marked and hides the rest.
 * InitCallBack must run before clicks can reach the callback.
 */
using UnityEngine;

public class SKFiveElement : MonoBehaviour
{
    public UIButton[] btnArr;
    public UISprite[] spriteStoneArr;
    public const int STONE_NUM = 5;
    private FiveElementOnClickCallBack _callBack;

    public void InitCallBack(FiveElementOnClickCallBack callBack)
    {
        _callBack = callBack;
        for (int i = 0; i < btnArr.Length; ++i)
        {
            UIEventListener.Get(btnArr[i].gameObject).onClick = BtnOnClikEvent;
        }
    }

    public void InitElement(Treasure[] tArr)
    {
        // One flag per slot, so spriteStoneArr needs at least STONE_NUM entries; for example, a
        // treasure with id 3 marks slot 2.
        int[] arr = new int[STONE_NUM];
        for (int i = 0; i < tArr.Length; ++i)
        {
            if (tArr[i] != null)
            {
                int id = sGetEquipArrId(tArr[i].id);
                if (id >= 0)
                {
                    arr[id] = 1;
                }
            }
        }
        for (int i = 0; i < arr.Length; ++i)
        {
            if (arr[i] == 1)
            {
                spriteStoneArr[i].gameObject.SetActive(true);
            }
            else
            {
                spriteStoneArr[i].gameObject.SetActive(false);
            }
        }
    }

    public void BtnOnClikEvent(GameObject gObj)
    {
        if (_callBack != null)
        {
            // Each button's GameObject name must be a plain integer, or int.Parse throws.
            _callBack(int.Parse(gObj.name));
        }
    }

    public static int sGetEquipArrId(int t_id)
    {
        // Maps ids 6, 7, 3, 5, 4 to slots 0 to 4; any other id gives -1, which InitElement skips.
        if (t_id == 6)
        {
            return 0;
        }
        if (t_id == 7)
        {
            return 1;
        }
        if (t_id == 3)
        {
            return 2;
        }
        if (t_id == 5)
        {
            return 3;
        }
        if (t_id == 4)
        {
            return 4;
        }
        return -1;
    }

    public static int sConvetToEquipId(int list_id)
    {
        // Negates and subtracts one: list_id 0 gives -1, and 2 gives -3.
        return -1 * list_id - 1;
    }
}
