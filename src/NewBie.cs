/*
 * Drives a tutorial by showing one guide arrow per step. The step is static and is saved to
 * PlayerPrefs under "newbie" on every assignment, and each assignment redraws the arrows through
 * the single instance.
 */
using UnityEngine;

public class NewBie : MonoBehaviour
{
    public const int CLICK_HOUSE = 0;
    public const int CLICK_ADD = 1;
    public const int EMPTY1 = 2;
    public const int CLICK_FUCK = 3;
    public const int EMPTY2 = 4;
    public const int CLICK_STORE = 5;
    public const int CLICK_ITEM = 6;
    public const int END = 7;

    public GameObject arraw0, arraw2, arraw3;
    private static int _step = 0;
    public static int step
    {
        get
        {
            return _step;
        }
        set
        {
            _step = value;
            PlayerPrefs.SetInt("newbie", step);
            PlayerPrefs.Save();
            Redraw();
        }
    }
    private static NewBie instance;
    public static GameObject arraw1, arraw4;
    public GameObject arraw2_label;

    void Awake()
    {
        // instance must be set first, because the step setter calls Redraw, which dereferences it.
        instance = this;
        step = PlayerPrefs.GetInt("newbie", 0);
    }

    void Start()
    {
        Redraw();
    }

    public static void Redraw()
    {
        // Steps EMPTY1, EMPTY2 and END match no arrow, so all arrows are hidden during them.
        instance.arraw0.SetActive(step == CLICK_HOUSE);
        // arraw1 and arraw4 are static and are filled in by other components, such as StoreUI for
        // arraw4, so they may still be null here.
        if(arraw1 != null)
            arraw1.SetActive(step == CLICK_ADD);
        // This arrow also needs the game tab to be open. The label follows activeInHierarchy, so
        // it also hides when a parent is inactive.
        instance.arraw2.SetActive(step == CLICK_FUCK && Operate.State == Operate.STATE.游戏);
        instance.arraw2_label.SetActive(instance.arraw2.activeInHierarchy);
        instance.arraw3.SetActive(step == CLICK_STORE);
        if(arraw4 != null)
            arraw4.SetActive(step == CLICK_ITEM);
    }
}
