// Stand-in for UnityEngine.ParticleSystem (Unity's particle effect): keeps its settings; emitting is drawing, so nothing is drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool playOnAwake { get; set; } = true;

        public bool enableEmission { get; set; } = true;

        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void Emit(int count)
        {
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
        }
    }
}
