/*
 * Holds one sweepstake table row, with a lazily created shared instance. GetSilpSum looks this
 * row's id up in SweepStakedatalist and returns that row's number as text.
 */
using System.Collections;

public class SweepsTakedata {
    public int id;
    public int icon;
    public int number;
    public ArrayList SilpDays;

    private static SweepsTakedata _instance = null;
    public static SweepsTakedata GetInstance() {
        if (_instance == null) {
            _instance = new SweepsTakedata();
        }
        return _instance;
    }

    public string GetSilpSum() {
        return SweepStakedatalist.GetInstance().GetSilpDay(id).number.ToString();
    }
}
