/*
 * Runs the player actor as a state machine. Start builds one state object per behavior, then calls
 * Reset, which reads idlingState and so needs those objects to exist. Each fixed step either
 * switches to the leveling state or runs the base update, recomputes ranges, lets autoplay queue
 * an attack and turns one queued attack into the targeting state with a computed accuracy. Attacks
 * end in ResolveAttack or ResolveMiss. Incoming damage drains armor before health and then picks
 * the dead or staggering state. Most stats come from playerValueArray, which armor, module and
 * collectible effects modify.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class PlayerController : StateActorController<PlayerState, PlayerController>
{
    public delegate void ArmorEvent();
    /// <summary>
    /// The empty delegate lets ArmorChanged be invoked with no subscribers. The ArmorPercent setter
    /// raises it when the raw new value differs from the current clamped value, so setting -0.5
    /// while at 0 still raises it.
    /// </summary>
    public event ArmorEvent ArmorChanged = delegate { };

    public PlayerParticles playerParticles;
    public PlayerSounds playerSounds;
    public PlayerAnimatorInterface animatorInterface;
    public PlayerInput playerInput;
    public PlayerValueArray playerValueArray = new PlayerValueArray ();

    /// <summary>
    /// Set by FindAttemptAttackAccuracy when an attack is dequeued, and set back to 0 by
    /// ResolveMiss.
    /// </summary>
    public float AttemptAttackAccuracy {
        get;
        protected set;
    }

    /// <summary>
    /// Both input and autoplay add to this queue. AttemptAttack removes at most one entry per call,
    /// and autoplay only adds when the queue is empty.
    /// </summary>
    public Queue<Attack> attackQueue = new Queue<Attack> ();
    private int _direction;
    /// <summary>
    /// Captured once in Start as the reference size that OnScaleChange multiplies; the same applies
    /// to the parent scale below.
    /// </summary>
    private float initialScale;
	private float initialNonScalingParentScale;
	public GameObject nonScalingParent;
    /// <summary>
    /// Turns on AutoPlayUpdate even when Session.autoPlayEnabled is false. Manual attacks are still
    /// accepted in that case, because EnqueueAttack only drops them when the session flag is set.
    /// </summary>
    public static bool forceAutoPlay = false;

    public PlayerWalkingState walkingState;
    public PlayerAttackingState attackingState;
    public PlayerDazedState dazedState;
    public PlayerTargetingState targetingState;
    public PlayerDeadState deadState;
    public PlayerSwappingState swappingState;
    public PlayerIdlingState idlingState;
    public PlayerLeapState leapState;
    public PlayerThrowingState throwingState;
    public PlayerStaggeringState staggeringState;
    public PlayerUltraMoveState ultraMoveState;
    public PlayerRevivingState revivingState;
    public PlayerLevelingState levelingState;

    /// <summary>
    /// The total counters can only be set here or in subclasses. The public effective counters are
    /// incremented alongside them, and Reset zeroes both sets.
    /// </summary>
    public float totalHealthDamage {
        get;
        protected set;
    }

    public int totalHitsTaken {
        get;
        protected set;
    }

    public int totalMisses {
        get;
        protected set;
    }

    /// <summary>
    /// Camera zoom token from the last damage taken. Only one live zoom is registered at a time.
    /// </summary>
    FloatLerpToken hitWidthToken;

    /// <summary>
    /// Kept between attacks so PlayAttackAnimation can step away from the previous index.
    /// </summary>
    int currentAttackAnimationIndex;

    public float effectiveHealthDamage;
    public int effectiveHitsTaken;
    public int effectiveMisses;
    /// <summary>
    /// Used by ReceiveDamage when health did not drop, for example on a hit fully absorbed by
    /// armor.
    /// </summary>
    Color zeroDamageFlashColor = Color.cyan;

    float autoAttackCoolDown;
    /// <summary>
    /// Fixed time before which autoplay will not enqueue. After each autoplay attack it becomes now
    /// plus autoAttackCoolDown.
    /// </summary>
    float autoAttackNextTime;
    public bool needsLevelingUp;
    /// <summary>
    /// Set by the first accepted attack. Afterwards EnqueueAttack accepts taps with nothing in
    /// range, and FixedUpdate ends initialInvulnerability.
    /// </summary>
    public bool madeMove;
    public bool initialInvulnerability;

    /// <summary>
    /// PlayAttackAnimation allows ComboCount + minAttacksAvailable - 1 animations, so with the
    /// value 2 a combo of 0 allows one.
    /// </summary>
    int minAttacksAvailable = 2;

    protected override void Start ()
    {
        base.Start ();

        initialScale = transform.localScale.x;
        initialNonScalingParentScale = nonScalingParent.transform.localScale.x;
        // Hooks scale changes so the transforms follow the Scale value.
        playerValueArray.ScaleChange += OnScaleChange;
        animatorInterface = GetComponent<PlayerAnimatorInterface> ();

        walkingState = new PlayerWalkingState (this);
        attackingState = new PlayerAttackingState (this);
        dazedState = new PlayerDazedState (this);
        targetingState = new PlayerTargetingState (this);
        deadState = new PlayerDeadState (this);
        swappingState = new PlayerSwappingState (this);
        idlingState = new PlayerIdlingState (this);
        leapState = new PlayerLeapState (this);
        throwingState = new PlayerThrowingState (this);
        staggeringState = new PlayerStaggeringState (this);
        ultraMoveState = new PlayerUltraMoveState (this);
        revivingState = new PlayerRevivingState (this);
        levelingState = new PlayerLevelingState (this);

        // Must run after the states are built, because Reset assigns State = idlingState.
        Reset ();
    }

    /// <summary>
    /// Adds Reset under the PlayerController priority to the base entries. Dictionary.Add throws if
    /// the base already used that key.
    /// </summary>
    public override Dictionary<ResetPriority, VoidReset> PrioritizedResetFunctions ()
    {
        Dictionary<ResetPriority, VoidReset> returnDictionary = base.PrioritizedResetFunctions ();

        returnDictionary.Add (ResetPriority.PlayerController, Reset);

        return returnDictionary;
    }

    public virtual void Reset ()
    {
        FlashComponent.ResetToBase ();

        needsLevelingUp = false;

        hitWidthToken = null;
        playerInput.enabled = true;

        // Faces right. The Direction setter only rotates the transform when the value actually
        // changes.
        Direction = 1;
        State = idlingState;

        attackQueue.Clear ();
        totalHealthDamage = 0;
        totalHitsTaken = 0;
        totalMisses = 0;

        effectiveHealthDamage = 0;
        effectiveHitsTaken = 0;
        effectiveMisses = 0;

        // If armor was at 0, this setter already calls EquipArmor. The explicit EquipArmor call
        // that follows first runs UnequipArmor, so armor stats are removed before being applied
        // again.
        ArmorPercent = 1;

        EquipArmor ();
        EquipModule ();

        // Collectible effects go on after armor and module stats are applied.
        CollectibleDefinition.ApplyAll (playerValueArray);

        // Ranges read playerValueArray and Scale, so they are computed only after every stat
        // source is applied.
        CalculateRanges ();
        madeMove = false;
        initialInvulnerability = false;
    }

    protected override void OnDisable ()
    {
        base.OnDisable ();

        // Empties the value array when the component is disabled. Reset rebuilds it from armor,
        // module and collectibles.
        playerValueArray.Clear ();
    }

    protected override void FixedUpdate ()
    {
        // A pending level-up takes the whole step and skips the base update that frame. While
        // blockLevelUp is set, the flag stays true and is retried every step.
        if (needsLevelingUp && !TutorialController.blockLevelUp) {
            WipeBoardAndAnimate ("LEVEL UP");
            needsLevelingUp = false;
            return;
        }

        base.FixedUpdate ();
        
        // Recomputed every step because Scale and playerValueArray values can change between
        // steps.
        CalculateRanges ();

        if (CanAttemptAttack) {
            AutoPlayUpdate ();

            // Runs after AutoPlayUpdate, so an attack that autoplay enqueues is dequeued in the
            // same step.
            AttemptAttack ();
        }

        UpdateActiveAbility ();
        
        //ensure z stays 0
        if (CachedPosition.z != 0)
            CachedPosition = new Vector3 (CachedPosition.x, CachedPosition.y, 0);

        // Ends the start-of-game protection once the game is on and either the player has attacked
        // or nothing is within targeting range.
        if (initialInvulnerability && GameController.gameController.GameOn)
            if (madeMove || !ObstacleInRange)
                initialInvulnerability = false;
    }

    /// <summary>
    /// Reused each step and cleared before use, instead of allocating a new list.
    /// </summary>
    List<Attack> autoAttackList = new List<Attack> ();

    public void AutoPlayUpdate ()
    {
        if (!forceAutoPlay && !Session.autoPlayEnabled)
            return;

        if (Time.fixedTime < autoAttackNextTime)
            return;

        if (attackQueue.Count > 0)
            return;

        bool blockAttackLeft = false;
        bool blockAttackRight = false;

        // Any projectile not targeting the player blocks attacks on the side matching its
        // Direction: a positive Direction blocks right and anything else blocks left. The loop
        // stops early once both sides are blocked.
        foreach (ProjectileController proj in GameController.obstacleMovementController.ProjectileControllers) {
            if (blockAttackLeft && blockAttackRight)
                break;

            if (proj.targetingPlayer)
                continue;

            if (proj.Direction > 0)
                blockAttackRight = true;
            else
                blockAttackLeft = true;
        }

        foreach (BallController ball in GameController.obstacleMovementController.BallControllers) {
            if (blockAttackLeft && blockAttackRight)
                break;

            // Only balls attacking enemies whose Direction differs from actualDirection count.
            // They block the side opposite their Direction: a negative Direction blocks right.
            if (!ball.attackingEnemies || ball.Direction == ball.actualDirection)
                continue;

            if (ball.Direction < 0)
                blockAttackRight = true;
            else
                blockAttackLeft = true;
        }

        //if it is engaged, the player cannot be hurt
        if (GameController.obstacleMovementController.Engaged) {
            blockAttackLeft = false;
            blockAttackRight = false;
        }

        autoAttackList.Clear ();


        ActorController leftObstacle = GameController.obstacleMovementController.nearestLeftObstacle;
        ActorController rightObstacle = GameController.obstacleMovementController.nearestRightObstacle;

        // A side is chosen only if its nearest obstacle is in targeting range, that side is not
        // blocked by projectiles, balls or the tutorial, and the obstacle is not a ball attacking
        // enemies.
        if (InTargetingRange (leftObstacle) && !blockAttackLeft && !TutorialController.BlockLeftInput) {
            if (!(leftObstacle is BallController) || !(leftObstacle as BallController).attackingEnemies)
                autoAttackList.Add (Attack.left);
        }

        if (InTargetingRange (rightObstacle) && !blockAttackRight && !TutorialController.BlockRightInput) {
            if (!(rightObstacle is BallController) || !(rightObstacle as BallController).attackingEnemies)
                autoAttackList.Add (Attack.right);
        }


        if (autoAttackList.Count > 0) {
            // When both sides qualify, whichever attack Shuffle leaves first is taken.
            autoAttackList.Shuffle ();
            // Passing true stops EnqueueAttack from discarding this attack as manual input while
            // autoplay is on.
            EnqueueAttack (autoAttackList [0], true);

            autoAttackNextTime = Time.fixedTime + autoAttackCoolDown;
        }
    }

    public bool InAttackRange (ActorController actorController)
    {
        return RangeReachesTarget (actorController);
    }

    /// <summary>
    /// Leeway reach is AttackRange + RangeLeewayLength, a separate margin from the targeting reach
    /// below.
    /// </summary>
    public bool InAttackLeewayRange (ActorController actorController)
    {
        return DistanceReachesTarget (actorController, AttackRange + RangeLeewayLength);
    }

    public bool InTargetingRange (ActorController actorController)
    {
        // Reach is AttackRange + TargetingLength. For example, range 3 and targeting 1 reaches
        // targets whose distance is within 4.
        return DistanceReachesTarget (actorController, AttackRange + TargetingLength);
    }

    /// <summary>
    /// The checks run in order: a level that is not running always blocks, and a met level goal
    /// unblocks even if the game is off or the tutorial blocks actions.
    /// </summary>
    public bool AutoMovementBlocked {
        get {

            if (!Session.LevelDefinition.running)
                return true;

            if (GameController.gameController.LevelGoalMet)
                return false;

            if (!GameController.gameController.GameOn)
                return true;

            if (GameController.obstacleMovementController.playerAutoMovementBlocked)
                return true;

            if (TutorialController.blockActions)
                return true;            

            return false;
        }
    }

    public void EnqueueAttack (Attack attack, bool sourceAutoPlay = false)
    {
        // While session autoplay is on, only autoplay's own attacks get through.
        if (!sourceAutoPlay && Session.autoPlayEnabled)
            return;

        if (!GameController.gameController.GameOn)
            return;

        if (attack == Attack.left && TutorialController.BlockLeftInput)
            return;

        if (attack == Attack.right && TutorialController.BlockRightInput)
            return;


        //make the tap feel a bit better by ignoring if you're way off
        if (!ObstacleInRange && !madeMove)
            return;

        // Set before the attack is queued, so every later tap skips the range check above.
        madeMove = true;

        attackQueue.Enqueue (attack);

        // Each accepted attack completes the current tutorial step.
        TutorialController.Instance.CompleteStep ();
    }

    /// <summary>
    /// True when the nearest obstacle on either side is within targeting reach.
    /// </summary>
    public bool ObstacleInRange {
        get {
            return  InTargetingRange (GameController.obstacleMovementController.nearestLeftObstacle) ||
                InTargetingRange (GameController.obstacleMovementController.nearestRightObstacle);
        }
    }

    public void AttemptAttack ()
    {
        if (attackQueue.Count > 0) {
            Attack attack = attackQueue.Dequeue ();
            // Direction is set before accuracy is computed, because FindAttemptAttackAccuracy
            // looks for the nearest obstacle in Direction.
            Direction = attack.direction;
            FindAttemptAttackAccuracy ();

            State = targetingState;
        }
    }


    /// <summary>
    /// Accuracy is recomputed for each attempt, from the nearest obstacle's gap at that moment. It
    /// is 1 when the edge gap equals TargetingLength + AttackRange and falls linearly to 0.
    /// Example: ideal 4 with gap 3 gives 1 - 1/4 = 0.75, and gap 8 or more gives 0.
    /// </summary>
    public void FindAttemptAttackAccuracy ()
    {
        ActorController nearest = GameController.obstacleMovementController.NearestActiveObstacleInDirection (Direction);

        if (nearest != null) {
            // Gap between the obstacle's edge facing the player and the player's leading edge.
            float distance = Mathf.Abs (nearest.EdgeInDirection (-Direction) - EdgeInDirection (Direction));
                
            AttemptAttackAccuracy = Mathf.Clamp (1f - (Mathf.Abs (distance - (TargetingLength + AttackRange)) / (TargetingLength + AttackRange)), 0, 1);
        } else
            AttemptAttackAccuracy = 0f;
    }

    public void ResolveAttack (ActorController target)
    {
        // AttackDamage rolls new random damage on every read, so it is read once here.
        Damage attackDamage = AttackDamage;

        if (GameController.gameController.testingMode)
            if (GameController.gameController.forceUltra) {
                State = ultraMoveState;
                return;
            }

        // A supercritical roll goes straight to the ultra move state, with no swing animation and
        // no target response.
        if (attackDamage.SuperCritical) {
            State = ultraMoveState;
        } else {
            PlayAttackAnimation ();

            // The target decides whether damage lands and whether the swap to swappingState is
            // skipped.
            ResolveAttackResponse response = target.ResolveAttack ();

            if (response.dealDamage) {
                // The combo count goes up before PlayAttackAnimation reads it on the next attack,
                // which widens the animation choice.
                GameController.gameController.IncrementComboCount ();
                
                GameController.gameController.ReduceAbilityCooldown ();

                DealDamage (attackDamage, target);
            }

            // When not engaged, a random fraction of attacks also slows time, whether or not
            // damage was dealt.
            if (!GameController.obstacleMovementController.Engaged)
                if (Random.value < GameConstants.attackTimeSlowFraction) {
                    EffectData timeSlowData = EffectData.Trapezoid (GameConstants.attackTimeSlowScale, GameConstants.attackTimeSlowDuration, 0.9f);

                    GameController.gameController.cameraEffectsController.RegisterTimeScaleMultiplier (timeSlowData);
                }

            if (!response.preserveOrder)
                State = swappingState;

            Singleton<GameDispatch>.Instance.OnBlast (CachedPosition, Direction, AttackRange);
        }
    }

    /// <summary>
    /// The daze, the miss counters and the text apply only when AllowsMissConsequences is true. The
    /// accuracy reset and the missed event happen on every miss.
    /// </summary>
    public void ResolveMiss ()
    {
        
        if (AllowsMissConsequences) {
            totalMisses++;
            effectiveMisses++;
            State = dazedState;
            
            if (ShowMissText)
                Utility.CreateFloatingText (CachedPosition + Vector3.up * PlayerConstants.callOutTextY, StringUtility.Localize("_shared_miss"), "CallOutText");

        }

       

        AttemptAttackAccuracy = 0; //reset
        Singleton<GameDispatch>.Instance.OnPlayerMissed ();
    }

    public override void DealDamage (Damage damage, ActorController target)
    {
        // The target takes the damage first. Time slow and critical effects follow only when not
        // engaged.
        target.ReceiveDamage (damage, this);

        if (!GameController.obstacleMovementController.Engaged) {
            if (Random.value < GameConstants.damageTimeSlowFraction) {
                EffectData timeSlowData = EffectData.Trapezoid (GameConstants.damageTimeSlowScale, GameConstants.damageTimeSlowDuration, 0.9f);

            GameController.gameController.cameraEffectsController.RegisterTimeScaleMultiplier (timeSlowData);
            }

            // A critical hit triggers the crit animation plus a camera zoom and a time-scale
            // effect.
            if (damage.Critical) {
                GameController.gameController.critAnimatorActivator.Activate ();

                GameController.gameController.cameraEffectsController.RegisterWidth (GameController.criticalZoomData);
                GameController.gameController.cameraEffectsController.RegisterTimeScaleMultiplier (GameController.criticalTimeScaleData);
            }
        }
    }

    public override void Annihilate (ActorController source)
    {
        //maximum in each
        ReceiveDamage (new Damage (MaxArmor, DamageType.normal, 0, 0, false), source);
        // With a multiplier of 1 and full armor, the first hit empties armor and the second
        // removes MaxHealth from health. Each hit still counts, flashes and shakes through
        // ReceiveDamage.
        ReceiveDamage (new Damage (MaxHealth, DamageType.normal, 0, 0, false), source);
    }

    public override void ReceiveDamage (Damage damage, ActorController source)
    {
        if (GameController.gameController.testingMode)
            damage.strength = 0;

        // Testing mode zeroes strength before the multiplier, so nothing is lost in that mode.
        damage.strength *= ReceiveDamageMultiplier;

        bool wasAlive = Alive;
        float previousPercent = HealthPercent;

        if (ShowDamageText)
            CombatUtility.DisplayDamageText (this, damage);

        Singleton<GameDispatch>.Instance.OnPlayerWasDamagedByActor (source, damage);

        totalHitsTaken++;
        effectiveHitsTaken++;

        // Any remaining armor takes the whole hit and health is untouched. For example, with
        // MaxArmor 50 at full armor, a hit of 20 leaves ArmorPercent 0.6. A hit larger than the
        // remaining armor only empties it, since the setter clamps at 0.
        if (ArmorPercent > 0) {
            //reduce armor and keep health the same
            ArmorPercent -= (damage.strength / MaxArmor);
        } else {
            HealthChange (-damage.strength);

            // Max(0, ...) keeps negative strength out of the damage totals.
            totalHealthDamage += Mathf.Max (0, damage.strength);
            effectiveHealthDamage += Mathf.Max (0, damage.strength);
        }

        // deadState is entered only on the transition from alive to dead. A player already dead
        // keeps its current state.
        if (wasAlive && !Alive) {
            State = deadState;
        } else if (Alive) {
            State = staggeringState;                                
        }


        // Cyan flash when health did not drop, for example on armor-only hits. Otherwise the
        // default flash plays.
        if (HealthPercent >= previousPercent)
            FlashComponent.StartFlash (zeroDamageFlashColor, 0);
        else
            FlashComponent.StartFlash ();

        AddSlowAndShakeIfPossible ();
    }


    public void ClampBackToObstacle (ActorController obstacleToClampTo = null)
    {
        // With no obstacle given, it uses the nearest active obstacle in the facing direction.
        // With none found, nothing is clamped.
        if (obstacleToClampTo == null)
            obstacleToClampTo = GameController.obstacleMovementController.NearestActiveObstacleInDirection (Direction);

        if (obstacleToClampTo != null) {
            ClampToTargetIfOverlapping (obstacleToClampTo);        
        }
    }

    public void ClampBackToDistanceGoal ()
    {
        // Applies only when facing right, with progression blocked, a level distance goal and a
        // kill goal in the current segment. For example, goal 100 and spawn distance 10 clamp x at
        // 90.
        if (GameController.gameController.ProgressionBlocked && Session.LevelDefinition.HasDistanceGoal && GameController.gameController.CurrentSegment.HasKillGoal && (Direction > 0)) {
            ClampToXIfExceeded (Session.LevelDefinition.distanceGoal - EnemyConstants.Instance.spawnDistance);
        }
    }

    public void AddSlowAndShakeIfPossible ()
    {
        // Time slow and shake are registered on every call. The zoom is added only when no earlier
        // zoom token is still running, so rapid hits do not stack zooms.
        EffectData timeSlowData = EffectData.Trapezoid (GameConstants.damagedTimeSlowScale, GameConstants.damagedTimeSlowDuration, 0.9f);
        EffectData shakeData = EffectData.Trapezoid (GameConstants.damagedShakeAmount, GameConstants.damagedShakeDuration, 1f);

        GameController.gameController.cameraEffectsController.RegisterTimeScaleMultiplier (timeSlowData);
        GameController.gameController.cameraEffectsController.RegisterShakeIntensity (shakeData);

        if (hitWidthToken == null || hitWidthToken.Completed) {
            EffectData zoomData = EffectData.Trapezoid (GameConstants.damagedZoomWidth, GameConstants.damagedZoomDuration, 0.9f);
            hitWidthToken = GameController.gameController.cameraEffectsController.RegisterWidth (zoomData);
        }
    }

    public void RemoveZoomIfPossible ()
    {
        // Only removes a token that is still running. The reference is kept, so later calls see it
        // as completed.
        if (hitWidthToken != null && !hitWidthToken.Completed) {
            GameController.gameController.cameraEffectsController.RemoveWidthToken (hitWidthToken);
        }
    }

    public override int Direction {
        get {
            return _direction;
        }
        set {
            if (_direction != value) {
                _direction = value;

                //animates the rotation easily
                transform.eulerAngles = new Vector3 (0, _direction * 90, 0);
            }
        }
    }

    public override float AttackRange {
        get {return _attackRange;}
    }

    public float DisplayedRange {
        get {return _displayedRange;}
    }

    public float MaxPossibleRange {
        get {return _maxPossibleRange;}
    }

    public float Armor {
        get {return MaxArmor * ArmorPercent;}
    }

    public float HealthAndArmor {
        get {return Health + Armor;}
    }

    public float HealthAndArmorPercent {
        // For example, health 30 and armor 20 with maxima 50 and 50 give 0.5.
        get {return (HealthAndArmor) / (MaxArmor + MaxHealth);}
    }

    float _armorPercent = 1;

    public float ArmorPercent {
        get {
            // With no armor capacity it reads 0 whatever was stored.
            if (MaxArmor <= 0)
                return 0;
            else
                return Mathf.Clamp (_armorPercent, 0, 1);
        }
        set {
            bool fireChangeEvent = (value != ArmorPercent);

            // Crossing zero in either direction unequips or equips armor before the new value is
            // stored. These comparisons use the clamped getter.
            if (ArmorPercent > 0 && value <= 0) {
                UnequipArmor ();
            }

            if (ArmorPercent <= 0 && value > 0) {
                EquipArmor ();
            }

            _armorPercent = Mathf.Clamp (value, 0, 1);

            if (fireChangeEvent)
                ArmorChanged ();
        }
    }


    public bool VulnerableFromDirection (int direction)
    {
        return State != null && State.VulnerableFromDirection (direction);
    }

    public bool BlockEnemyActionFromDirection (int direction)
    {
        if (TutorialController.blockActions)
            return true;

        if (initialInvulnerability)
            return true;
                
        if (State != null)
            return State.BlockEnemyActionFromDirection (direction);
        else
            return false;
    }

    public bool CanAttemptAttack {
        get {return Alive && State.CanAttemptAttack && GameController.gameController.PlayerCanAttemptAttack;}
    }

    public bool AllowsMissConsequences {
        get {return playerValueArray.AllowsMissConsequences;}
    }

    public float TargetingSpeed {
        get {return playerValueArray.TargetingSpeed;}
    }

    public float TargetingLength {
        get {return _targetingLength;}
    }

    public float RangeLeewayLength {
        get {return _rangeLeewayLength;}
    }

    public float WindDownDuration {
        get {return User.Instance.CurrentHeroDefinition.windDownDuration;}
    }

    public float DazedDuration {
        get {return playerValueArray.DazedDuration;}
    }

    public float ReceiveDamageMultiplier {
        get {return playerValueArray.ReceiveDamageMultiplier;}
    }

    public bool ShowMissText {
        get {return !GameController.obstacleMovementController.Engaged;}
    }

    public bool ShowDamageText {
        get {return !GameController.obstacleMovementController.Engaged;}
    }

    //buff properties
    public float MaxArmor { get {return playerValueArray.MaxArmor;} }

    public float Scale {
        get {return playerValueArray.Scale;}
    }

    public float StaggerForce {
        // Stagger force grows with the player's scale.
        get {return playerValueArray.StaggerForce * Scale;}
    }

    public float DeflectProjectileChance {
        get {return playerValueArray.DeflectProjectileChance;}
    }

    public override float ReactionTime {
        get {return playerValueArray.ReactionTime;}
    }

    public float DeflectedProjectileSpeedMultiplier {
        get {return playerValueArray.DeflectedProjectileSpeedMultiplier;}
    }

    public void OnScaleChange ()
    {
        // The body is scaled by Scale and nonScalingParent by 1/Scale, so the parent's world size
        // stays put. For example, Scale 2 doubles the body and halves the parent's local scale. A
        // Scale of 0 or less is ignored.
        if (Scale > 0) {
            transform.localScale = Vector3.one * Scale * initialScale;
			nonScalingParent.transform.localScale = Vector3.one * initialNonScalingParentScale / Scale;
            nonScalingParent.transform.localPosition = Vector3.zero;
        }
    }

    public Damage DamageSuperCritical ()
    {
        return CombatUtility.PlayerSuperCriticalDamage ();
    }

    /// <summary>
    /// Cached by CalculateRanges so the range properties don't recompute on every read.
    /// </summary>
    private float _targetingLength;
    private float _rangeLeewayLength;
    private float _attackRange;
    private float _displayedRange;
    private float _maxPossibleRange;

    private void CalculateRanges ()
    {
        // Targeting length is read first because the attack range subtracts it.
        _targetingLength = playerValueArray.TargetingLength;
        _rangeLeewayLength = User.Instance.CurrentHeroDefinition.rangeLeewayLength;
        // For example, a base width of 20 and depth 2 give a maximum of 9, unless the tutorial cap
        // is lower.
        _maxPossibleRange = Mathf.Min ((CameraConstants.baseWidth - Depth) / 2, TutorialController.maxRange);
        // Continuing the example, targeting 1, base range 5 and Scale 2 give min(10, 8) = 8, and
        // the displayed range is 8 + 1 + 1 = 10.
        _attackRange = Mathf.Min (playerValueArray.AttackRange * Scale, MaxPossibleRange - TargetingLength);
        _displayedRange = AttackRange + TargetingLength + Depth / 2;
    }

    public override float Strength {
        get {return playerValueArray.Strength;}
    }

    public override float MoveSpeed {
        get {return playerValueArray.Speed;}
    }

    public override float MaxHealth {
        get {return playerValueArray.MaxHealth;}
    }

    //mostly to setup player damage
    public override Damage AttackDamage {
        get {
            return CombatUtility.PlayerRandomDamage ();
        }
    }

    public override string Type {
        get {return "Player";}
    }

    /// <summary>
    /// Depth and Height both scale with Scale, which also feeds the range limits above.
    /// </summary>
    public override float Depth {
        get {
            return User.Instance.CurrentHeroDefinition.depth * Scale;
        }
    }


    public override float Height {
        get {
            return User.Instance.CurrentHeroDefinition.height * Scale;
        }
    }

    /// <summary>
    /// The player never blocks movement and never despawns.
    /// </summary>
    public override bool CanBlockMovement {
        get {return false;}
    }


    public override bool CanDespawn ()
    {
        return false;
    }

    public void PlayAttackAnimation ()
    {
        int totalAttackAnimations = User.Instance.CurrentHeroProgress.AttackAnimationCount;
        // The number of available animations is the combo count + 1, capped by the hero's
        // animation count.
        int attackAnimationsAvailable = Mathf.Min (totalAttackAnimations, GameController.gameController.ComboCount + minAttacksAvailable - 1);

        if (attackAnimationsAvailable > 0)
            currentAttackAnimationIndex = (currentAttackAnimationIndex + UnityEngine.Random.Range (1, attackAnimationsAvailable)) % attackAnimationsAvailable;

        if (GameController.gameController.testingMode)
            currentAttackAnimationIndex = GameController.gameController.attackAnimationOverride;

        animatorInterface.Swung (currentAttackAnimationIndex);

        // The particle comes from the hero's list at the same index. The rotation is set only when
        // a particle was returned.
        GameObject particle = ParticleController.PlayParticle (AttackParticleAtIndex (currentAttackAnimationIndex), CachedPosition);

        if (particle != null)
            particle.transform.localEulerAngles = Vector3.up * 90 * Direction;
    }

    /// <summary>
    /// Shows the callout text and hands control to levelingState.
    /// </summary>
    public void WipeBoardAndAnimate (string flavorText = "")
    {
        Utility.CreateFloatingText (CachedPosition + Vector3.up * PlayerConstants.callOutTextY, flavorText, "CallOutText");
        State = levelingState;
    }

    public GameObject[] armoredObjects;
    public GameObject[] unarmoredObjects;

    /// <summary>
    /// Always unequips first. When armor level is 0 or less, the player is left showing the
    /// unarmored objects with no armor stats.
    /// </summary>
    void EquipArmor ()
    {       
        UnequipArmor ();

        if (User.Instance.CurrentHeroProgress.armorLevel <= 0)
            return;

        Utility.SetActive (armoredObjects, true);

        Utility.SetActive (unarmoredObjects, false);

        User.Instance.CurrentHeroProgress.ApplyArmorStats (playerValueArray);
    }   

    void UnequipArmor ()
    {
        Utility.SetActive (armoredObjects, false);

        Utility.SetActive (unarmoredObjects, true);

        User.Instance.CurrentHeroProgress.UnapplyArmorStats (playerValueArray);
    }

    private string AttackParticleAtIndex (int index)
    {
        // Returns null for any index outside the hero's particle list.
        if (index < User.Instance.CurrentHeroProgress.AttackParticleStrings.Count && index >= 0)
            return User.Instance.CurrentHeroProgress.AttackParticleStrings [index];
        else
            return null;
    }

    /// <summary>
    /// Both are components added by EquipModule and destroyed by UnequipModule.
    /// </summary>
    private ActiveAbility activeAbility;
    PassiveAbility passiveAbility;

    public void ReduceAbilityCooldown ()
    {
        // Does nothing without an active ability or while it is running. Otherwise the cooldown
        // drops by 1 per call and stops at 0.
        if (activeAbility == null || activeAbility.active)
            return;

        User.Instance.CurrentHeroProgress.moduleAbilityCooldown = Mathf.Max (0, User.Instance.CurrentHeroProgress.moduleAbilityCooldown - 1);
    }

    public void UpdateActiveAbility ()
    {
        if (activeAbility != null)
            if (activeAbility.CanActivate)
                if (!TutorialController.blockAbilities)
                    if (User.Instance.CurrentHeroProgress.moduleAbilityCooldown <= 0) {
                        User.Instance.CurrentHeroProgress.moduleAbilityCooldown = User.Instance.CurrentHeroDefinition.moduleActiveAbilityRecharge;
                        activeAbility.Activate ();
                        TutorialController.Instance.TriggerHeroTutorials (TutorialTriggerType.abilityActivate);
                    }
    }

    public void EquipModule ()
    {
        // Clears any previous abilities and module stats so re-equipping does not stack them.
        UnequipModule ();

        if (User.Instance.CurrentHeroProgress.moduleLevel > 0) {
            User.Instance.CurrentHeroProgress.ApplyModuleStats (playerValueArray);

            if (User.Instance.CurrentHeroProgress.ModulePassiveAbilityAvailable) {
                passiveAbility = this.gameObject.AddComponent (User.Instance.CurrentHeroDefinition.modulePassiveAbilityType) as PassiveAbility;
                // Assigned after AddComponent, by which time Unity has already run the new
                // component's Awake.
                passiveAbility.playerController = this;
            }

            if (User.Instance.CurrentHeroProgress.ModuleActiveAbilityAvailable) {
                activeAbility = this.gameObject.AddComponent (User.Instance.CurrentHeroDefinition.moduleActiveAbilityType) as ActiveAbility;
                activeAbility.playerController = this;
            }
        }
    }

    public void UnequipModule ()
    {
        User.Instance.CurrentHeroProgress.UnapplyModuleStats (playerValueArray);
        // Destroy takes effect later in the frame, but the fields are cleared at once.
        Destroy (activeAbility);
        Destroy (passiveAbility);

        activeAbility = null;
        passiveAbility = null;
    }

    public float ActiveAbilityFill {
        // Returns 0 without a module. While charging it returns 1 minus the cooldown percent, and
        // while active it returns the fraction of active time left.
        get {
            if (User.Instance.CurrentHeroProgress.moduleLevel <= 0)
                return 0;

            if (activeAbility == null || !activeAbility.active)
                return 1f - User.Instance.CurrentHeroProgress.ModuleAbilityCooldownPercent;
            else
                return activeAbility.PercentTimeLeft;
        }
    }

    public bool ActiveAbilityActive {
        get {return activeAbility != null && activeAbility.active;}
    }
}
