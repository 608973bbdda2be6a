/*
 * A singleton panel that is hidden in Awake. Show fills in the title and clue, stores the callback
 * and opens the panel, and the unlock button only invokes that callback, leaving any closing to
 * it. Show and Hide do nothing before Awake.
 */
using UnityEngine;

public class UnlockDialog : MonoBehaviour
{
    private static UnlockDialog instance;
    public UILabel titleLabel;
    public UILabel clueLabel;
    public Button unlock;
    private OnBuyCallback cb;

    void Awake()
    {
        instance = this;
        Hide();

        unlock.eClick += delegate(GameObject target)
        {
            if (cb != null)
                cb();
        };
    }

    public static void Hide()
    {
        if (instance != null)
            instance.gameObject.SetActive(false);
    }

    public static void Show(string title, string clue, OnBuyCallback cb)
    {
        if (instance == null)
            return;
        instance.titleLabel.text = title;
        instance.clueLabel.text = clue;
        instance.cb = cb;
        instance.gameObject.SetActive(true);
    }
}
