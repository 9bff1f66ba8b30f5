using UnityEngine;
using UnityEngine.UI;

public class BattleLoading : MonoBehaviour
{
    bool state;
    float t;
    public Text label1;
    public Text label2;
    public Text version;


    // Start is called before the first frame update
    void Start()
    {
        t = 1.0f;
        // The label text is fixed here rather than read at runtime.
        version.text = "V_1.1.3";
    }

    // Update is called once per frame
    void Update()
    {
           
    }


}
