/*
 * Builds the store grid once in Start, with one cell for every index 0 to 399 present in
 * Factory.items, owned or not, and refreshes those cells on demand. list holds the indices of
 * items already seen in the store, which Operate uses for its new-item flag, and it is saved as
 * comma-separated text. Redraw does nothing until Start has finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreUI : MonoBehaviour
{
    public const int LEN = 110;
    public const int SEP = 20;
    public Transform root;
    public GameObject itemPrefab;
    private static StoreUI instance;
    private bool isInit;

    public static List<int> list = new List<int>();

    public static void Save()
    {
        string ls = string.Empty;
        foreach (int i in list)
        {
            // Each index gets a trailing comma, so {3, 7} saves as "3,7,"; Restore drops the empty
            // last entry.
            ls = ls + i + ",";
        }
        PlayerPrefs.SetString("store_list", ls);
    }

    public static void Restore()
    {
        string[] ls = PlayerPrefs.GetString("store_list", string.Empty).Split(",".ToCharArray(),
            System.StringSplitOptions.RemoveEmptyEntries);
        
        foreach (string s in ls)
        {
            // Entries are appended to whatever list already holds.
            list.Add(System.Convert.ToInt32(s));
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Uses the same layout as MyItems: 130-unit columns of LEN-wide cells with SEP gaps,
        // centred in Util.Width.
        int colSum = (Util.Width - SEP) / 130;
        int padding = (Util.Width - colSum * LEN - (colSum - 1) * SEP) / 2 + 55;
        
        int c = 0;
        for (int i = 0; i < 400; i++)
        {
            if (!Factory.items.ContainsKey(i))
                continue;
            GameObject go = Util.InstantiateLayer(itemPrefab, root);
            ItemCtr itemCtr = go.GetComponent<ItemCtr>();
            itemCtr.item = Factory.items[i];
            int x = -Util.Width / 2 + padding + 130 * (c % colSum);
            int y = (int)(go.transform.localPosition.y - 130 * (c / colSum));
            go.transform.localPosition = new Vector3(x, y, 0);   
            go.GetComponent<UIDragScrollView>().scrollView = transform.parent.GetComponent<UIScrollView>();
            // The cell for the item named "豪宅" supplies the tutorial's arraw4, and the arrows are
            // redrawn so it shows at once if that step is current.
            if (itemCtr.item.itemName.Equals("豪宅"))
            {
                NewBie.arraw4 = itemCtr.arraw;
                NewBie.Redraw();
            }
            c++;
        }

        isInit = true;
    }

    public static void Redraw()
    {
        if (instance == null || instance.isInit == false)
            return;
        foreach (Transform t in instance.root)
        {
            ItemCtr i = t.GetComponent<ItemCtr>();
            if (i != null)
                i.Redraw();
        }

        // Item states may have changed, so the store flag is recomputed after the cells are
        // redrawn.
        Operate.UpdateStoreFlag();
    }
}
