using UnityEngine;

/// <summary>
/// A hero module's active ability, added to the hero by PlayerController.EquipModule. The hero
/// activates it when the module cooldown has run out; it then stays active for the module's
/// ability duration, applying its effect in Begin and removing it in End.
/// </summary>
public abstract class ActiveAbility : MonoBehaviour
{
	public PlayerController playerController;

	public bool active;

	private float endTime;

	public float Magnitude
	{
		get
		{
			return User.Instance.CurrentHeroProgress.ModuleActiveAbilityMagnitude;
		}
	}

	public float Duration
	{
		get
		{
			return User.Instance.CurrentHeroProgress.ModuleActiveAbilityDuration;
		}
	}

	/// <summary>
	/// Only an idle ability activates, and only while the hero could attack.
	/// </summary>
	public virtual bool CanActivate
	{
		get
		{
			return !active && playerController.CanAttemptAttack;
		}
	}

	/// <summary>
	/// 1 at activation, falling to 0 when the duration has run; 0 while idle.
	/// </summary>
	public float PercentTimeLeft
	{
		get
		{
			if (!active || Duration <= 0f)
			{
				return 0f;
			}
			return Mathf.Clamp01((endTime - Time.fixedTime) / Duration);
		}
	}

	public void Activate()
	{
		active = true;
		endTime = Time.fixedTime + Duration;
		Begin();
		Singleton<GameDispatch>.Instance.OnAbilityActivated(User.Instance.CurrentHeroProgress);
	}

	protected virtual void FixedUpdate()
	{
		// An ability without a duration ends on the step after it begins.
		if (active && Time.fixedTime >= endTime)
		{
			Deactivate();
		}
	}

	/// <summary>
	/// The module is unequipped by destroying this component, which must not leave its effect on.
	/// </summary>
	protected virtual void OnDestroy()
	{
		Deactivate();
	}

	private void Deactivate()
	{
		if (!active)
		{
			return;
		}
		active = false;
		End();
	}

	protected abstract void Begin();

	protected virtual void End()
	{
	}
}
