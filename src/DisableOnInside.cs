using UnityEngine;

/// <summary>
/// Acts only when the player moves in or out of a building, not every frame. ComponentsOn starts false, so
/// the first frame outside turns everything on.
/// </summary>
public class DisableOnInside : MonoBehaviour {

	private bool ComponentsOn;
	public GameManager GM;
	public MonoBehaviour[] Components;
	public ParticleSystem[] Particles;

	private void Update ()
	{
		if (this.ComponentsOn && this.GM.IsInsideBuilding)
		{
			this.ComponentsOn = false;

			if (this.Components != null)
			{
				for (int i = 0; i < this.Components.Length; i++)
				{
					this.Components[i].enabled = false;
				}
			}

			if (this.Particles != null)
			{
				for (int i = 0; i < this.Particles.Length; i++)
				{
					// Clearing before stopping removes the particles already shown instead of
					// letting them fade out.
					this.Particles[i].Clear(true);
					this.Particles[i].Stop(true);
				}
			}
		}
		else if (!this.ComponentsOn && !this.GM.IsInsideBuilding)
		{
			this.ComponentsOn = true;

			if (this.Components != null)
			{
				for (int i = 0; i < this.Components.Length; i++)
				{
					this.Components[i].enabled = true;
				}
			}

			if (this.Particles != null)
			{
				for (int i = 0; i < this.Particles.Length; i++)
				{
					this.Particles[i].Play();
				}
			}
		}
	}
}
