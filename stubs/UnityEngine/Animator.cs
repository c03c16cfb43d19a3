// Stand-in for UnityEngine.Animator, AnimatorStateInfo, AnimatorTransitionInfo (Unity engine): a real parameter store (the game reads back what it set); no states are played, so every state and transition hash is 0.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public int nameHash { get; internal set; }
	}

	public struct AnimatorTransitionInfo
	{
		public int nameHash { get; internal set; }
	}

	public class Animator : Behaviour
	{
		// The parameters, with the animator they belong to, so that a clone made by Instantiate starts its own copy.
		class Parameters
		{
			public Animator owner;
			public Dictionary<int, double> values = new Dictionary<int, double>();
		}

		Parameters m_Parameters;

		public float speed { get; set; } = 1f;

		Dictionary<int, double> Values
		{
			get
			{
				if (m_Parameters == null || !ReferenceEquals(m_Parameters.owner, this))
				{
					Parameters p = new Parameters();
					p.owner = this;
					if (m_Parameters != null) p.values = new Dictionary<int, double>(m_Parameters.values);
					m_Parameters = p;
				}
				return m_Parameters.values;
			}
		}

		double Get(int id) { double v; return Values.TryGetValue(id, out v) ? v : 0.0; }

		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetBool(int id, bool value) { Values[id] = value ? 1f : 0f; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { return Get(id) != 0.0; }
		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
		public void SetFloat(int id, float value) { Values[id] = value; }
		public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
		public void SetInteger(int id, int value) { Values[id] = value; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { return (int)Get(id); }
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		public void SetTrigger(int id) { Values[id] = 1f; }
		public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
		public void ResetTrigger(int id) { Values[id] = 0f; }

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return new AnimatorTransitionInfo(); }

		// CRC-32 of the name, as Unity computes it; never 0.
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1u) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			int hash = (int)~crc;
			return hash != 0 ? hash : 1;
		}
	}
}
