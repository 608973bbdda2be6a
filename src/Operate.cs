/*
 * Switches between three tabs (STATE.游戏, STATE.商店, STATE.系统) through a static State that activates
 * the matching UI, greys the other buttons and refreshes the tutorial arrows. It also owns the
 * store flag, which is raised while any unlocked, visible item with count zero has not yet been
 * seen in the store, and it starts the share screenshot. Static members reach the scene through
 * instance, which is set in Awake; EatFlag, UpdateStoreFlag and Shot return quietly before then,
 * while State and MarkAll do not check.
 */
using UnityEngine;
using System.Collections;

public class Operate : MonoBehaviour
{
    public enum STATE
    {
        无 = 0,
        游戏 = 1,
        商店 = 2,
        系统 = 3,
    };

    public Button gameBtn, storeBtn, systemBtn;
    public GameObject gameUI, storeUI, systemUI;
    public GameObject eatFlag, storeFlag;

    private static STATE _state = STATE.无;
    public static STATE State
    {
        get
        {
            return _state;
        }
        set
        {
            // Setting the current state again skips the redraw but still resets the scroll view.
            if (_state == value)
            {
                instance.ResetScrollView();
                return;
            }
            else
            {
                _state = value;
                instance.Redraw();
                instance.ResetScrollView();
            }
        }
    }

    private static Operate instance;

    void Awake()
    {
        instance = this;
        // _state starts as STATE.无, so this first assignment always runs Redraw; instance must
        // already be set by then.
        State = STATE.游戏;
        gameBtn.eClick += delegate(GameObject target)
        {
            State = STATE.游戏;
            if (GameUI.instance != null)
                GameUI.instance.Redraw();
        };
        storeBtn.eClick += delegate(GameObject target)
        {
            // MarkAll runs before the tab switch so that unseen store items are recorded as seen
            // and the flag drops at once.
            MarkAll();
            State = STATE.商店;
            // Opening the store advances the tutorial from CLICK_STORE to CLICK_ITEM.
            if (NewBie.step == NewBie.CLICK_STORE)
                NewBie.step = NewBie.CLICK_ITEM;
            StoreUI.Redraw();
            ResetScrollView();
        };
        systemBtn.eClick += delegate(GameObject target)
        {
            State = STATE.系统;
        };

        float ratio = (float)Screen.width / Screen.height;
        // On screens narrower than 2:3, button x positions shrink by ratio*1.5. For 9:16 (0.5625)
        // the factor is 0.84375, which pulls the buttons toward the centre, matching how Ratio
        // scales.
        if (ratio < 2f / 3)
        {
            gameBtn.transform.localPosition = new Vector3(
                ratio * 960f / 640f * gameBtn.transform.localPosition.x,
                gameBtn.transform.localPosition.y,
                gameBtn.transform.localPosition.z);
            systemBtn.transform.localPosition = new Vector3(
                ratio * 960f / 640f * systemBtn.transform.localPosition.x,
                systemBtn.transform.localPosition.y,
                systemBtn.transform.localPosition.z);
        }
    }

    void Start()
    {
        UpdateStoreFlag();
    }

    void Redraw()
    {
        gameUI.SetActive(State == STATE.游戏);
        storeUI.SetActive(State == STATE.商店);
        systemUI.SetActive(State == STATE.系统);
        SetGray(gameBtn, State != STATE.游戏);
        SetGray(storeBtn, State != STATE.商店);
        SetGray(systemBtn, State != STATE.系统);

        NewBie.Redraw();
    }

    void ResetScrollView()
    {
        // Always resets the scroll view above gameUI, whichever tab is active.
        NGUITools.FindInParents<UIScrollView>(gameUI.gameObject).ResetPosition();
    }

    void SetGray(Button button, bool gray = true)
    {
        // Inactive tab buttons are dimmed to 40% grey, and the active one is white.
        if (gray)
            button.GetComponent<UISprite>().color = new Color(0.4f, 0.4f, 0.4f);
        else
            button.GetComponent<UISprite>().color = Color.white;
    }

    public static void EatFlag(bool show = true)
    {
        if (instance == null)
            return;
        instance.eatFlag.SetActive(show);
    }

    public static void UpdateStoreFlag()
    {
        if (instance == null)
            return;
        foreach (Item item in Factory.items.Values)
        {
            // This test must match the one in MarkAll, or the flag and the seen list will
            // disagree.
            if (item.IsLock == false &&
                item.Visial == true &&
                item.count == 0 &&
                StoreUI.list.Contains(item.index) == false)
            {
                instance.storeFlag.SetActive(true);
                return;
            }
        }
        instance.storeFlag.SetActive(false);
    }

    public static void Shot()
    {
        if (instance == null)
            return;
        // Switching to the game tab first, and then waiting 0.5 seconds in _Shot, gives the view
        // time to redraw before the capture.
        State = STATE.游戏;
        if (GameUI.instance != null)
            GameUI.instance.Redraw();
        instance.StartCoroutine(instance._Shot());
    }

    private IEnumerator _Shot()
    {
        yield return new WaitForSeconds(0.5f);

        // The total is read at capture time, after the wait.
        long total = Factory.Total;
        Texture t = Util.ScreenShot();
        WeiXin.Show(t, total);
    }

    private static void MarkAll()
    {
        foreach (Item item in Factory.items.Values)
        {
            if (item.IsLock == false &&
                item.Visial == true &&
                item.count == 0 &&
                StoreUI.list.Contains(item.index) == false)
            {
                StoreUI.list.Add(item.index);
            }
        }
        instance.storeFlag.SetActive(false);
    }
}
