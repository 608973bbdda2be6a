/*
 * Lays out one grid cell for each owned item, reading Factory.items for indices 0 to 399 and
 * skipping missing or zero-count entries, then moves the ad transform below the last row. Each
 * cell is hooked into the enclosing scroll view so dragging on it scrolls the list.
 */
using UnityEngine;

public class MyItems : MonoBehaviour
{
    public GameObject itemPrefab;
    public Transform ad;

    void Start()
    {
        Redraw();
    }

    public void Redraw()
    {
        // Columns are 130 units apart (a 110 cell plus a 20 gap), and padding centres the grid.
        // For Width 640: colSum = 620/130 = 4 and padding = (640-440-60)/2+55 = 125, so x runs
        // from -195 to 195.
        int colSum = (Util.Width - 20) / 130;
        int padding = (Util.Width - colSum * 110 - (colSum - 1) * 20) / 2 + 55;

        int c = 0;
        float delta = 0;
        for (int i = 0; i < 400; i++)
        {
            if (!Factory.items.ContainsKey(i) || Factory.items[i].count == 0)
                continue;
            GameObject go = Util.InstantiateLayer(itemPrefab, transform);
            ItemCtr itemCtr = go.GetComponent<ItemCtr>();
            itemCtr.item = Factory.items[i];
            int x = -Util.Width / 2 + padding + 130 * (c % colSum);
            int y = (int)(go.transform.localPosition.y - 130 * (c / colSum));
            go.transform.localPosition = new Vector3(x, y, 0);
            // delta ends as the y of the last placed cell, or stays 0 if none were placed; the ad
            // is set 100 below it.
            delta = y;
            go.GetComponent<UIDragScrollView>().scrollView = NGUITools.FindInParents<UIScrollView>(this.gameObject);
            c++;
        }

        ad.localPosition = new Vector3(ad.localPosition.x, 
            transform.localPosition.y + delta  - 100, ad.localPosition.z);
    }
}
