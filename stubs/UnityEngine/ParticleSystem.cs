// Stand-in for UnityEngine.ParticleSystem (Unity engine): inert holder of the pre-module settings; Emit/Clear keep a particle count, nothing is simulated or drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float emissionRate { get; set; } = 10f;
		public float startLifetime { get; set; } = 5f;
		public float startSpeed { get; set; } = 5f;
		public float gravityModifier { get; set; }
		public float playbackSpeed { get; set; } = 1f;
		public int maxParticles { get; set; } = 1000;
		public int particleCount { get; private set; }

		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount = System.Math.Min(maxParticles, particleCount + count); }
	}
}
