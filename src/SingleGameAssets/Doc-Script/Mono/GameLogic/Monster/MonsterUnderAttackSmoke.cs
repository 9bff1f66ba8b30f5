/*
 * Keeps a pool of 24 inactive smoke puffs as children and replays them all as a burst when
 * CreateSmokeAni is called, and spawns a single light effect on demand. Pooled puffs are found
 * again by a name containing Smoke, so other children are skipped.
 */
using UnityEngine;

public class MonsterUnderAttackSmoke : MonoBehaviour {

    public Transform smokeTrans;
    public Transform muncherLightPrefab;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    private void Awake()
    {
        for (int i = 0; i < 24; i++)
        {
            Transform tran = Instantiate(smokeTrans) as Transform;
            tran.parent = transform;
            tran.localPosition = new Vector3(0, 0, 0);
            tran.localScale = new Vector3(1f, 1f, 1f);
            // The Smoke prefix is how CreateSmokeAni tells pooled puffs from other children.
            tran.name = "Smoke" + i;
            tran.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 发光的特效。//shining effects
    /// </summary>
    public  void CreatMuncherLight()
    {
        int num = Random.Range(0, 5);
        int num2 = Random.Range(0, 5);
        Transform muncherLight = Instantiate(muncherLightPrefab) as Transform;
        // Each call adds a new child at a fixed offset and 0.8 scale; nothing here removes it.
        muncherLight.parent = transform;
        muncherLight.localPosition = new Vector3(0.1f, 0.21f,0.2f);
        muncherLight.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        muncherLight.Rotate(new Vector3(0, 0, 0));
    }

    /// <summary>
    /// 创建烟雾动画。//create a smoke animation
    /// </summary>
    public void CreateSmokeAni()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform tran = transform.GetChild(i);
            if (!tran.name.Contains("Smoke"))
            {
                continue;
            }
            tran.localPosition = new Vector3(0, 0, 0);
            tran.localScale = new Vector3(1f, 1f, 1f);

            //随机粒子的目标位置 //random goal location to the particles.
            float xx = Random.Range(-1f, 1f);
            // A random direction is normalised and then stretched to length 1.3 to 1.5, e.g. (0.5,
            // 0.5) at length 1.4 becomes about (0.99, 0.99).
            float yy = Random.Range(-1f, 1f);
            Vector2 vec1 = new Vector2(xx, yy);
            vec1.Normalize();
            float length2 = Random.Range(1.3f, 1.5f);//目标位置的长度  // target length
            vec1 *= length2; 

           MonsterSmokeAni aniScript = tran.GetComponent<MonsterSmokeAni>(); 
           aniScript.InitAni();
           aniScript.targetPos = new Vector3(vec1.x, vec1.y, 0);//随机粒子的目标位置 //random goal location to the particles.

           // A random value from 0.15 to 0.2, which MonsterSmokeAni divides distances by.
           float speed = Random.Range(0.15f, 0.2f);
           aniScript.speed = speed;
           // Activating the puff restarts its Update and so its movement.
           tran.gameObject.SetActive(true);
        }
    }
}
