using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every actor on the battle line (the hero, enemies, projectiles, balls). Actors stand
/// on the x axis, face left (-1) or right (1) and take up Depth along x and Height along y from
/// their feet at CachedPosition. Health is kept as a fraction of MaxHealth, so a change of
/// MaxHealth scales the health that is left. An attack runs target.ResolveAttack (may the hit
/// land?), then attacker.DealDamage, which calls target.ReceiveDamage.
/// </summary>
public class ActorController : MonoBehaviour, PrioritizedResettable, InGameHighlightable, InGameLabelable
{
    private static int lastUniqueId;

    /// <summary>
    /// Distinct for every actor created in this run.
    /// </summary>
    public int uniqueId = ++lastUniqueId;

    /// <summary>
    /// Optional point whose height projectiles fired by this actor start at.
    /// </summary>
    public Transform projectileEmitPosition;

    private float _healthPercent = 1;
    private FlashComponent _flashComponent;

    protected virtual void Start ()
    {
    }

    protected virtual void FixedUpdate ()
    {
    }

    protected virtual void OnDisable ()
    {
    }

    /// <summary>
    /// The first reset of every actor restores full health.
    /// </summary>
    public virtual Dictionary<ResetPriority, VoidReset> PrioritizedResetFunctions ()
    {
        Dictionary<ResetPriority, VoidReset> resetFunctions = new Dictionary<ResetPriority, VoidReset> ();
        resetFunctions.Add (ResetPriority.FirstReset, ResetHealth);
        return resetFunctions;
    }

    public void ResetHealth ()
    {
        _healthPercent = 1;
    }

    public Vector3 CachedPosition {
        get {return transform.position;}
        set {transform.position = value;}
    }

    public Vector3 MidPosition {
        get {return CachedPosition + Vector3.up * Height / 2;}
    }

    /// <summary>
    /// The x of the body's edge on the given side: -1 the left edge, 1 the right edge.
    /// </summary>
    public float EdgeInDirection (int direction)
    {
        return CachedPosition.x + direction * Depth / 2;
    }

    public virtual int Direction { get; set; }

    public virtual float Depth {
        get {return 0;}
    }

    public virtual float Height {
        get {return 0;}
    }

    public virtual string Type {
        get {return GetType ().Name;}
    }

    public virtual float MaxHealth {
        get {return 0;}
    }

    public float Health {
        get {return MaxHealth * _healthPercent;}
    }

    public float HealthPercent {
        get {return _healthPercent;}
    }

    /// <summary>
    /// Adds change to the health, kept between 0 and MaxHealth.
    /// </summary>
    public void HealthChange (float change)
    {
        _healthPercent = Mathf.Clamp ((Health + change) / MaxHealth, 0, 1);
    }

    public virtual bool Alive {
        get {return Health > 0;}
    }

    /// <summary>
    /// An active obstacle is one the hero still has to deal with.
    /// </summary>
    public virtual bool Active {
        get {return Alive;}
    }

    public virtual float Strength {
        get {return 0;}
    }

    public virtual float MoveSpeed {
        get {return 0;}
    }

    public virtual float AttackRange {
        get {return 0;}
    }

    public virtual float ReactionTime {
        get {return 0;}
    }

    /// <summary>
    /// A factor on this actor's own speeds and timings, on top of the game's time scale.
    /// </summary>
    public virtual float TimeScale {
        get {return 1;}
    }

    public virtual Damage AttackDamage {
        get {return new Damage (Strength, DamageType.normal, 0, 0, false);}
    }

    public virtual bool CanBlockMovement {
        get {return true;}
    }

    public virtual bool BlocksPlayerAutoMove ()
    {
        return CanBlockMovement;
    }

    /// <summary>
    /// True when this actor may pass others on the line instead of queueing behind them.
    /// </summary>
    public virtual bool OutsideMinimumAllowPassingRange {
        get {return false;}
    }

    public virtual bool CanDespawn ()
    {
        return true;
    }

    public virtual void Despawn ()
    {
        Destroy (gameObject);
    }

    /// <summary>
    /// Whether an attack on this actor lands, and whether the attacker keeps its order afterwards.
    /// </summary>
    public virtual ResolveAttackResponse ResolveAttack ()
    {
        return new ResolveAttackResponse (true, false);
    }

    public virtual void DealDamage (Damage damage, ActorController target)
    {
        target.ReceiveDamage (damage, this);
    }

    public virtual void ReceiveDamage (Damage damage, ActorController source)
    {
        HealthChange (-damage.strength);
    }

    /// <summary>
    /// Destroys the actor outright: a hit of its whole health.
    /// </summary>
    public virtual void Annihilate (ActorController source)
    {
        ReceiveDamage (new Damage (MaxHealth, DamageType.normal, 0, 0, true), source);
    }

    /// <summary>
    /// True when the gap between the facing edges of the two bodies is at most distance; an
    /// overlap counts as reached. A missing target is never reached.
    /// </summary>
    public bool DistanceReachesTarget (ActorController target, float distance)
    {
        if (target == null)
            return false;

        float gap = Mathf.Abs (target.CachedPosition.x - CachedPosition.x) - (Depth + target.Depth) / 2;
        return gap <= distance;
    }

    public bool RangeReachesTarget (ActorController target)
    {
        return DistanceReachesTarget (target, AttackRange);
    }

    /// <summary>
    /// Moves this actor back, away from the target, until the two bodies touch instead of overlap.
    /// </summary>
    public void ClampToTargetIfOverlapping (ActorController target)
    {
        float side = Mathf.Sign (target.CachedPosition.x - CachedPosition.x);
        float gap = Mathf.Abs (target.CachedPosition.x - CachedPosition.x) - (Depth + target.Depth) / 2;

        if (gap < 0)
            CachedPosition += Vector3.right * side * gap;
    }

    /// <summary>
    /// Keeps the actor from going past x in the direction it faces.
    /// </summary>
    public void ClampToXIfExceeded (float x)
    {
        if ((CachedPosition.x - x) * Direction > 0)
            CachedPosition = new Vector3 (x, CachedPosition.y, CachedPosition.z);
    }

    public FlashComponent FlashComponent {
        get {
            if (_flashComponent == null) {
                _flashComponent = GetComponent<FlashComponent> ();

                if (_flashComponent == null)
                    _flashComponent = gameObject.AddComponent<FlashComponent> ();
            }
            return _flashComponent;
        }
    }

    /// <summary>
    /// Tutorial highlights frame the body: HighlightPosition is the feet, and HighlightAlignment
    /// places that point at the bottom centre of a HighlightSize box in world units.
    /// </summary>
    public Vector2 HighlightSize {
        get {return new Vector2 (Depth, Height);}
    }

    public Vector2 HighlightAlignment {
        get {return new Vector2 (0.5f, 0);}
    }

    public Vector3 HighlightPosition {
        get {return CachedPosition;}
    }

    public bool UseCircle {
        get {return false;}
    }

    public bool InWorldSpace {
        get {return true;}
    }

    public RectOffset Margins {
        get {return new RectOffset ();}
    }

    /// <summary>
    /// Labels point at the top of the body.
    /// </summary>
    public Vector3 LabelPosition {
        get {return CachedPosition + Vector3.up * Height;}
    }

    public bool LabelUpsideDown {
        get {return false;}
    }
}
