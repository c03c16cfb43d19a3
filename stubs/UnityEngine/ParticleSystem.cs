// Stand-in for UnityEngine.ParticleSystem (Unity engine): inert holder of the pre-module settings; Play/Stop/Emit/Clear keep a state and a particle count, nothing is simulated or drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool m_Playing = true;
		bool m_Paused;

		public float emissionRate { get; set; } = 10f;
		public bool enableEmission { get; set; } = true;
		public float startLifetime { get; set; } = 5f;
		public float startSpeed { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public float startRotation { get; set; }
		public float startDelay { get; set; }
		public Color startColor { get; set; } = Color.white;
		public float gravityModifier { get; set; }
		public float playbackSpeed { get; set; } = 1f;
		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public int maxParticles { get; set; } = 1000;
		public float time { get; set; }
		public int particleCount { get; private set; }

		public bool isPlaying { get { return m_Playing && !m_Paused; } }
		public bool isPaused { get { return m_Paused; } }
		public bool isStopped { get { return !m_Playing; } }

		public void Play() { m_Playing = true; m_Paused = false; }
		public void Play(bool withChildren) { Play(); }
		public void Stop() { m_Playing = false; m_Paused = false; }
		public void Stop(bool withChildren) { Stop(); }
		public void Pause() { m_Paused = true; }
		public void Pause(bool withChildren) { Pause(); }
		public void Clear() { particleCount = 0; }
		public void Clear(bool withChildren) { Clear(); }
		public void Emit(int count) { particleCount = System.Math.Min(maxParticles, particleCount + count); }
	}
}
