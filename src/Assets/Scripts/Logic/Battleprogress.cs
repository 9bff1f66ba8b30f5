/*
 * Slides the progress image along a 184-unit track by number/max; 5 of 10 puts it at x = 92.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Battleprogress : MonoBehaviour {
    [SerializeField]
    public Image _progress;
    public BattleLogic battlelogic;
    void Start() {
        
    }

    void Update () {
	
	}

    public void battlesencesprogect(int max,int number)
    {
        
        _progress.transform.localPosition = new Vector3(((float)number/max)*184,0,0);
    }
}
