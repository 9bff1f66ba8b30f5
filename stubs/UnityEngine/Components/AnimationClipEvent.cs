// Stand-in for an event of the clip that an object's Animator plays when the object shows (Unity's AnimationEvent on a clip):
// at the clip's end the object gets the message functionName, as the clip's event sends it. The prefab table sets it.
namespace UnityEngine
{
    public class AnimationClipEvent : MonoBehaviour
    {
        public string functionName;

        public float time = 0.5f;

        void OnEnable()
        {
            Invoke("Fire", time);
        }

        void OnDisable()
        {
            CancelInvoke("Fire");
        }

        void Fire()
        {
            gameObject.SendMessage(functionName);
        }
    }
}
