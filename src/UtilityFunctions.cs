using UnityEngine;

/// <summary>
/// Helpers for effects shown inside a canvas.
/// </summary>
internal static class UtilityFunctions
{
	/// <summary>
	/// Draws the particle effect just above the canvas it sits in.
	/// </summary>
	internal static void SetParticleSystemOrderLayer(ParticleSystem particle, Canvas canvas)
	{
		if (particle == null || canvas == null)
		{
			return;
		}
		Renderer renderer = particle.GetComponent<Renderer>();
		if (renderer != null)
		{
			renderer.sortingLayerID = canvas.sortingLayerID;
			renderer.sortingOrder = canvas.sortingOrder + 1;
		}
	}
}
