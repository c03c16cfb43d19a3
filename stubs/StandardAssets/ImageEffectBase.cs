// Stand-in for ImageEffectBase (Unity Standard Assets, Image Effects): a MonoBehaviour holding its shader and a material made from it; nothing is rendered here.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;

	private Material m_Material;

	protected virtual void Start()
	{
		if (!SystemInfo.supportsImageEffects || shader == null || !shader.isSupported)
		{
			enabled = false;
		}
	}

	protected Material material
	{
		get
		{
			if (m_Material == null)
			{
				m_Material = new Material(shader);
			}
			return m_Material;
		}
	}

	protected virtual void OnDisable()
	{
		m_Material = null;
	}
}
