// Stand-in for an event of the clip that an object's Animator plays when the object shows, or when the game sets the Animator's
// integer parameter to value (Unity's AnimationEvent on a clip): time seconds in, the object gets the message functionName, as
// the clip's event sends it. The prefab table sets it.
namespace UnityEngine
{
    public class AnimationClipEvent : MonoBehaviour
    {
        public string functionName;

        public float time = 0.5f;

        // the Animator's parameter whose value plays the clip; none: the clip plays when the object shows
        public string parameter = "";

        public int value;

        void OnEnable()
        {
            if (parameter.Length == 0)
            {
                Invoke("Fire", time);
            }
        }

        internal void Play()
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
