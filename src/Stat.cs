/*
 * Holds lifetime statistics as static counters, restores and saves them through PlayerPrefs, and
 * refreshes its labels every frame. The values are 64-bit, so they are stored as decimal strings
 * rather than through PlayerPrefs' int entries. Restore and Save must use the same key names, and
 * eats has five slots stored as eat0 to eat4.
 */
using UnityEngine;
using System;

public class Stat : MonoBehaviour
{
    public UILabel totalLabel, maxLabel, birthLabel;
    public UILabel clickTotalLabel, clickLabel;
    public UILabel eatLabel, autoFuckLabe, totalEatLabel;
    public static DateTime dt;

    public static long[] eats = new long[5];
    public static long maxPeople = 0;
    public static long clickTimes = 0;
    public static long eatTimes = 0;
    public static long autoFuck = 0;
    public static long manulFuck = 0;

    public static long Total
    {
        get
        {
            // Adds Factory.HistoryCost and Factory.EatCost to Factory.Total, so amounts moved into
            // those sums still count toward the total.
            return Factory.Total + Factory.HistoryCost + Factory.EatCost;
        }
    }
    public static long TotalEat
    {
        get
        {
            long total = 0;
            foreach (long l in eats)
                total += l;
            return total;
        }
    }

    public static void Restore()
    {
        for (int i = 0; i < eats.Length; i++)
        {
            string eat = PlayerPrefs.GetString("eat" + i, "0");
            // A missing key reads as "0". A stored value that is not a number makes
            // Convert.ToInt64 throw here, because only the birth parse is guarded.
            eats[i] = Convert.ToInt64(eat);
        }

        maxPeople = Convert.ToInt64(PlayerPrefs.GetString("max_people", "0"));
        clickTimes = Convert.ToInt64(PlayerPrefs.GetString("click_times", "0"));
        eatTimes = Convert.ToInt64(PlayerPrefs.GetString("eat_times", "0"));
        autoFuck = Convert.ToInt64(PlayerPrefs.GetString("auto_fuck", "0"));
        manulFuck = Convert.ToInt64(PlayerPrefs.GetString("manul_fuck", "0"));
        // An absent or unparsable birth time leaves dt unchanged.
        string birth = PlayerPrefs.GetString("birth", string.Empty);
        if (!string.IsNullOrEmpty(birth))
        {
            try
            {
                dt = DateTime.FromFileTimeUtc(Convert.ToInt64(birth));
            }
            catch { }
        }
    }

    public static void Save()
    {
        for (int i = 0; i < eats.Length; i++)
        {
            PlayerPrefs.SetString("eat" + i, eats[i].ToString());
        }

        PlayerPrefs.SetString("max_people", maxPeople.ToString());
        PlayerPrefs.SetString("click_times", clickTimes.ToString());
        PlayerPrefs.SetString("eat_times", eatTimes.ToString());
        PlayerPrefs.SetString("auto_fuck", autoFuck.ToString());
        PlayerPrefs.SetString("manul_fuck", manulFuck.ToString());
        // ToFileTimeUtc throws for dates before 1601, which includes an unset dt (DateTime's
        // default of year 1), so in that case the birth key is left as it was.
        try
        {
            PlayerPrefs.SetString("birth", dt.ToFileTimeUtc().ToString());
        }
        catch { }
        // Save ends with PlayerPrefs.Save, which writes the values to disk at once.
        PlayerPrefs.Save();
    }
    
    void Update()
    {
        totalLabel.text = string.Format("{0}人", Util.StrNumber(Total));
        maxLabel.text = string.Format("{0}人", Util.StrNumber(maxPeople));
        // dt prints with the current culture's default DateTime format.
        birthLabel.text = string.Format("{0}", dt.ToString());
        clickTotalLabel.text = string.Format("{0}人", Util.StrNumber(Factory.ManualCount));
        clickLabel.text = string.Format("{0}次", Util.StrNumber(clickTimes));
        eatLabel.text = string.Format("{0}人", Util.StrNumber(eatTimes));
        autoFuckLabe.text = string.Format("{0}次", Util.StrNumber(autoFuck));
        totalEatLabel.text = string.Format("{0}人", Util.StrNumber(TotalEat));
    }
}
