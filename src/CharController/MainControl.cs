/*
 * Drives one sprite-animated fighting character. It moves a Rigidbody either with physics
 * velocities or with its own interpolation state, which updateLerp advances each FixedUpdate. It
 * plays SpriteFactory animations and resolves combat with other MainControl instances. Most action
 * state is read back from whichever animation is playing, and sprite frame events set flags such
 * as grounded and spCancel. A hit is detected on the attacker in OnTriggerEnterSprite, which calls
 * its own hitTarget, damages the victim's CharacterControl, starts holdAddForce and then calls the
 * victim's GotHit or blockHit. Coroutines carry timed state, and Start must run first to fetch
 * components and subscribe OnLerpEnd.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CharController
{
    /// <summary>
    /// The character's state is not private to its own update loop. During a hit the opposing
    /// MainControl reaches this instance through collider parents or roots and reads or writes
    /// members such as isHitRangeDetector, grounded, isKnockdown, hitDown and GotHit directly.
    /// </summary>
    [System.Serializable]
    public class MainControl : MonoBehaviour
    {
        #region "delegate of event";
        /// <summary>
        /// Callback signatures for the events below. afterSP and hitAction back static events, so
        /// their handlers are called for every character rather than for one instance.
        /// </summary>
        public delegate void afterStart(GameObject obj);
        public delegate void afterSP(GameObject obj, SpecialAttack spInfo);
        public delegate void beforeSP(GameObject obj, SpecialAttack spInfo);
        public delegate void playerko(GameObject obj);
        /// <summary>
        /// Used by the Summon event. SummonAllyAfter always passes this character's GameObject as
        /// host, and passes the summonPoint object as the spawn point.
        /// </summary>
        public delegate void summon(StageControl.spawnData data, GameObject spPt, Vector3 offset, GameObject host);
        public delegate void gothit(CharacterControl charData, AttackData atkData);
        public delegate void onEmitdust(GameObject control, Vector3 position);
        /// <summary>
        /// Used by the static attackHitTarget event. The first argument is the attacker and the
        /// second is the victim's GameObject.
        /// </summary>
        public delegate void hitAction(GameObject obj, GameObject target, AttackData atkInfo);
        /// <summary>
        /// The handler receives a planned move target and returns a replacement. startSPAttack uses
        /// the returned value as the new target when a step follows FollowTarget.fixZ.
        /// </summary>
        public delegate Vector3 updateTargetPositionZ(Vector3 targetPosition);
        #endregion;

        #region "Movement moves"
        /// <summary>
        /// These movement contracts are nested here. Nothing in this class implements or calls
        /// them.
        /// </summary>
        public interface move<T>
        {
            void move(T direction);
        }

        public interface move<H, V>
        {
            void move(H horizontal, V vertical);
        }

        public interface run<T>
        {
            void run(T direction);
        }

        public interface run<H, V>
        {
            void run(H horizontal, V vertical);
        }
        #endregion;

        #region "events"
        /// <summary>
        /// Interpolation-finished signature. stopLerp passes the current animation name with index
        /// -1. startSPAttack passes a special-attack step's name and its index, but it calls
        /// OnLerpEnd directly rather than raising the event.
        /// </summary>
        public delegate void lerpEnd(string actionName, int lerpIdx);
        public event afterStart AfterStart;
        public event beforeSP SPAttackStart;
        /// <summary>
        /// Static, so a handler added here hears the end of every character's special attack,
        /// raised at the end of startSPAttack.
        /// </summary>
        public static event afterSP SPAttackEnd;
        public event playerko playerKO;
        public event summon Summon;
        public event gothit gotHit;
        public event onEmitdust OnEmitdust;
        /// <summary>
        /// Static and raised from OnTriggerEnterSprite only for unblocked hits. Handlers get
        /// attacker, victim and the AttackData used.
        /// </summary>
        public static event hitAction attackHitTarget;
        /// <summary>
        /// Start subscribes OnLerpEnd here. Every stopLerp call raises this event before the lerp
        /// flags are cleared.
        /// </summary>
        public event lerpEnd onLerpEnd;
        /// <summary>
        /// Optional. When it is null, fixZ special-attack steps keep their computed target
        /// unchanged.
        /// </summary>
        public event updateTargetPositionZ UpdateTargetPositonZ;
        #endregion;
        //====================================================
        #region "Attributes"
        [SerializeField]
        public float speed = 1.0f;
        public float recoveryTimer = 0;
        public float animatorPlaybackSpeed = 1.0f;
        public float jumpPower = 15.0f;
        public float gravity = 20.0f;
        /// <summary>
        /// Length of the combo window in seconds. hitTarget copies it into _baseComboTimer after a
        /// basic, non-SP hit, and attack only advances comboCount while preAttHit survives that
        /// window.
        /// </summary>
        public float baseComboTime = 1.25f;
        /// <summary>
        /// Seconds the trailing damage bar waits before catching up with the current HP bar. Start
        /// forces it to 5, so inspector values are overwritten.
        /// </summary>
        public float hpDmgCountTime = 5.0f;
        /// <summary>
        /// Seconds a hit streak stays alive. hitTarget refreshes _comboHitTimer with it, and
        /// FixedUpdate zeroes totalHit once the timer runs out.
        /// </summary>
        public float totalHitCountTime = 3.5f;
        public float hitDetectTime = 0.35f;
        /// <summary>
        /// Copied into _acceptHitTimer each time GotHit accepts a hit.
        /// </summary>
        public float acceptHitDelayTime = 0.35f;
        /// <summary>
        /// Seconds the HP/SP bars stay visible after a hit when autoHideStatus is on.
        /// </summary>
        public float autoHideStatusTime = 4;
        public float maxVelocity = 12;
        /// <summary>
        /// Duration of the getUp invincibility in setInvincible, and therefore also the blink time
        /// in invincibleEffect.
        /// </summary>
        public float invincibleTime = 2.5f;
        /// <summary>
        /// Lock applied by block when EP runs out mid-block, stopping a new block from starting for
        /// this many seconds.
        /// </summary>
        public float blockLockTime = 2.5f;
        /// <summary>
        /// Written from many places: collisions, frame events, jumps, dodges, hitDown,
        /// special-attack steps. Several actions, such as jump, dodge, spAttack and block, refuse
        /// to start while it is false.
        /// </summary>
        public bool grounded = false;
        public bool isFalling = false;
        public bool isKnockdown = false;
        public bool usePlayMaker = false;
        /// <summary>
        /// Set on the victim when the attacker's sprite touches one of its RangeDetector colliders.
        /// It makes GotHit ignore hits, and OnTriggerEnterSprite clears it again when a real hit
        /// lands.
        /// </summary>
        public bool isHitRangeDetector = false;
        /// <summary>
        /// Set by hitDown and getUp once hp is zero or below. It blocks getUp's recovery and
        /// Reversal, and only wakeUpReset clears it.
        /// </summary>
        public bool hasDied = false;
        public bool isKillTarget;
        public bool autoHideStatus;
        public bool canInvincible;
        public bool flashWhenHit;
        /// <summary>
        /// Number of basic combo steps. attack wraps comboCount back to 0 on reaching it, so it
        /// must not exceed the count of attackDatas.
        /// </summary>
        public int maxCombo = 3;
        /// <summary>
        /// Instances created per particle prefab by createPool.
        /// </summary>
        public int effectPoolSize = 8;

        static public float holdTimeOnAir = 0.2f;
        public string effectManager = "EffectManager";
        /// <summary>
        /// Material set restored after flashTarget swaps to "Flash". When it is empty, no flash
        /// happens at all.
        /// </summary>
        public string materialSetName = string.Empty;
        public SpriteFactory.Sprite animator;
        public AudioSource audioSource;
        public AudioClip[] audioClip;
        public GameObject[] particleEffects;
        public GameObject healthBar;
        public GameObject spBar;
        /// <summary>
        /// Which way the sprite art faces unflipped. flip uses it to map the sprite's flip state to
        /// faceDirection.
        /// </summary>
        public ImageFaceDirection defaultFaceDirection = ImageFaceDirection.DirectionLeft;
        public CharacterControl characterData = new CharacterControl();
        /// <summary>
        /// Items keyed by name. Nothing in this class reads or writes the dictionary.
        /// </summary>
        public Dictionary<string, GameObject> gotItems = new Dictionary<string, GameObject>();
        /// <summary>
        /// Attacker-side record of (victim name, own collider name) pairs that recently landed.
        /// Each entry is dropped by removeHitObj after the attack's hitChecking time, which stops
        /// one swing from hitting the same target repeatedly.
        /// </summary>
        public List<hitData> hitObjects = new List<hitData>();
        /// <summary>
        /// Victim-side record of (attacker root name, attacking collider name) pairs already
        /// accepted by GotHit. Each entry expires after hitChecking seconds.
        /// </summary>
        public List<hitData> enterObjects = new List<hitData>();
        /// <summary>
        /// Objects spawned by CreateObjAfter that are still alive. RemoveObjAfter removes them, and
        /// waitToKill will not destroy this character until the list is empty.
        /// </summary>
        public List<GameObject> tmpFlyObjects = new List<GameObject>();
        /// <summary>
        /// Buff objects attached through AddBuff and RemoveBuff. Duplicates are allowed.
        /// </summary>
        public List<GameObject> buffObjects = new List<GameObject>();
        public bool hpBarDmgShake = false;
        /// <summary>
        /// Particle emitted by the latest attack that has pauseParticleWhenHit set.
        /// OnTriggerEnterSprite pauses it for the hit-freeze time when that attack lands.
        /// </summary>
        public ParticleSystem childEffect = null;
        /// <summary>
        /// Index into characterData.attackDatas for the next basic attack. attack advances it, and
        /// FixedUpdate resets it when the combo window expires.
        /// </summary>
        protected int comboCount = 0;
        /// <summary>
        /// Consecutive landed hits. hitTarget increments it and FixedUpdate zeroes it whenever
        /// _comboHitTimer is not positive.
        /// </summary>
        protected int totalHit = 0;
        /// <summary>
        /// Cancel window opened by the "setSPCancelTrue" frame event. It lets spAttack start a
        /// different special attack while one is still playing.
        /// </summary>
        protected bool spCancel = false;
        /// <summary>
        /// Set only by sprite frame events. It lets attack turn a dodge into the dodge attack.
        /// </summary>
        protected bool canDodgeAttack = false;
        /// <summary>
        /// Y of the last floor contact. lerpToPosition clamps move targets so they never go below
        /// it.
        /// </summary>
        protected float onGroundYPos = 0;
        public bool cmd1Trigger = false;
        public float soundVolume = 1.0f;

        /// <summary>
        /// Horizontal multiplier: -1 faces left and 1 faces right. Every directional offset, force
        /// and velocity in the class is mirrored by it.
        /// </summary>
        public float faceDirection = -1.0f;
        protected string preHitObj = string.Empty;
        /// <summary>
        /// Name of this character's last collider that landed a hit. A non-empty value lets attack
        /// advance the combo, and FixedUpdate clears it when the combo window ends.
        /// </summary>
        protected string preAttHit = string.Empty;
        private int _comboChecker = 0;
        /// <summary>
        /// Counts down in FixedUpdate while positive. Its starting value of 0 triggers nothing, but
        /// once a decrement takes it below 0 the combo resets on every fixed step until hitTarget
        /// sets it again.
        /// </summary>
        private float _baseComboTimer;
        /// <summary>
        /// Vertical speed for the jump ease type. It is seeded by lerpToPosition and then reduced
        /// by gravity on each updateLerp step.
        /// </summary>
        private float _jumpVelocity;
        private Vector3 _moveDirection = Vector3.zero;
        private string _tag = string.Empty;
        private string _name = string.Empty;
        /// <summary>
        /// Counts down in OnGUI, not in FixedUpdate. Starting at -1 means the damage bar catches up
        /// immediately.
        /// </summary>
        private float _hpDmgTimer = -1;
        private float _comboHitTimer = -1;
        /// <summary>
        /// Only counts down while autoHideStatus is set. GotHit refills it so the bars appear for
        /// autoHideStatusTime.
        /// </summary>
        private float _autoHideTimer = -1;
        private float _bounceForceBody = 200;
        /// <summary>
        /// Set by GotHit. Nothing in this class counts it down or reads it.
        /// </summary>
        private float _acceptHitTimer = -1;
        private float _lerpSpeed;
        private float _lerpSpeedZ;
        private float _lerpSpeedEnd;
        /// <summary>
        /// Arrival tolerance. updateLerp stops once the distance to _lerpEnd drops below it, and
        /// lerpToPosition overwrites it with each call's offset.
        /// </summary>
        private float _lerpOffset = 0.12f;
        private float _lerpStartTime;
        private float _lerpTimeTotal;
        private float _lerpJumpHeight;
        /// <summary>
        /// Meaning depends on ease type. For linearByTime it is the completed fraction (0 to 1),
        /// and for jump it is elapsed seconds. holdLerping relies on both meanings when it resumes
        /// a move.
        /// </summary>
        private float _lerpDuration = 0;
        private float _lerpDelay = 0;
        /// <summary>
        /// Jump-only fraction of horizontal travel, computed as _lerpDuration / _lerpTimeTotal and
        /// capped at 1 on landing.
        /// </summary>
        private float _lerpProgress = 0;
        private Vector3 _lerpStart = Vector3.zero;
        private Vector3 _lerpEnd = Vector3.zero;
        /// <summary>
        /// True while a scripted move is active. FixedUpdate calls updateLerp only while this is
        /// set and _lerpHold is not.
        /// </summary>
        private bool _lerp;
        /// <summary>
        /// Pauses the scripted move without ending it. holdLerping sets it during a hit freeze, and
        /// the resuming lerpToPosition call clears it.
        /// </summary>
        private bool _lerpHold;
        /// <summary>
        /// True while lerpWithDelay is waiting to start a move. waitLerpEnd treats it like an
        /// active lerp, and hitTarget extends _lerpDelay while it is set.
        /// </summary>
        private bool _lerpWaiting;
        private bool _jumping;
        private bool _spAttacking;
        private bool _waitingKill;
        /// <summary>
        /// While false, floor collisions neither set grounded nor trigger landing logic.
        /// disableGroundCheck switches it off for short windows so a launch or knockback is not
        /// cancelled by the floor the body is leaving.
        /// </summary>
        private bool _onGroundCheck = true;
        private bool _isInvincible = false;
        /// <summary>
        /// Blocks attack during the jump take-off delay in startJump.
        /// </summary>
        private bool _disableAttack = false;
        /// <summary>
        /// While true, block will not start a new block.
        /// </summary>
        private bool _blockLocking = false;
        private bool _canRunningAttack = false;
        /// <summary>
        /// Permits one reversal per airborne knockdown. The reversal coroutine clears it, and
        /// landing, getUp and wakeUpReset set it again.
        /// </summary>
        private bool _canReversal = false;
        private easeType _lerpType;
        /// <summary>
        /// Handle of the pending waitToGetup coroutine. Keeping it ensures repeated floor contacts
        /// start only one get-up timer, and it lets getUp or wakeUpReset cancel it.
        /// </summary>
        private Coroutine _waitGetUp;
        private Rigidbody _rigidbody;
        /// <summary>
        /// Bar images are looked up by getGUIStatus only for objects not tagged "player". They stay
        /// null otherwise.
        /// </summary>
        private Image maxHP;
        private Image curHP;
        private Image dmgHP;
        private Image maxSP;
        private Image curSP;

        private static Dictionary<string, int> abk;
        #endregion;

        //====================================================
        #region"setter & getter"
        public Rigidbody Rigidbody
        {
            get { return _rigidbody; }
            set { _rigidbody = value; }
        }
        /// <summary>
        /// Becomes true on the first Kill or killAfter call and is never reset. Later calls are
        /// ignored.
        /// </summary>
        public bool waitingKill
        {
            get { return _waitingKill; }
        }
        #endregion;
        //====================================================
        #region "MonoBehaviour functions"
        public virtual void Start()
        {
            // Order matters here. Components are fetched before applyData and the AfterStart
            // handlers, which therefore see the final tag and speed. The bar images are looked up
            // only afterwards, and OnLerpEnd is subscribed last. Overrides should call this base
            // method.
            hpDmgCountTime = 5;
            animator = GetComponent<SpriteFactory.Sprite>();
            _rigidbody = GetComponent<Rigidbody>();
            // An empty characterData.tag keeps the tag set in the scene. Otherwise the data's tag
            // replaces it before _tag is cached.
            if (characterData.tag != string.Empty)
            {
                gameObject.tag = characterData.tag;
            }
            _tag = gameObject.tag;
            _name = gameObject.name;
            applyData();
            if (AfterStart != null)
            {
                AfterStart(gameObject);
            }
            getGUIStatus();
            _canReversal = true;
            // Subscribing with +=, so a second Start call would register OnLerpEnd twice.
            onLerpEnd += new lerpEnd(OnLerpEnd);

            Debug.Log(_tag + " init complete. speed: " + speed);

        }

        /// <summary>
        /// Rebuilds derived attack data before copying speed, so speed reflects the recalculated
        /// character data.
        /// </summary>
        public void refreshData()
        {
            characterData.calculateAllAttackData();
            speed = characterData.speed;
        }

        public virtual void Update()
        {

        }

        /// <summary>
        /// Runs once per physics step. It advances the scripted move first, then cancels it on
        /// knockdown, then ticks the combo and status timers, detects falling, and finally lets
        /// CharacterControl recover EP, knockdown resistance and skill cooldowns.
        /// </summary>
        public virtual void FixedUpdate()
        {
            // A held lerp (hit freeze) keeps its state but does not move.
            if (_lerp && !_lerpHold) { updateLerp(); }
            // Knockdown always wins over a scripted move. Physics then carries the knockback
            // instead of the interpolation.
            if (isKnockdown && _lerp)
            {
                stopLerp();
            }
            // Example: baseComboTime 1.25 with a 0.02 step takes 63 steps to cross below zero.
            // From then on comboCount and preAttHit are reset each step until the next basic hit
            // refills the timer.
            if (_baseComboTimer > 0)
            {
                _baseComboTimer -= Time.deltaTime;
            }
            else if (_baseComboTimer < 0)
            {
                comboCount = 0;
                preAttHit = string.Empty;
            }

            // GotHit sets the victim's own _comboHitTimer to 0, so being hit ends that character's
            // streak on the next step.
            if (_comboHitTimer > 0)
            {
                _comboHitTimer -= Time.deltaTime;
            }
            else
            {
                totalHit = 0;
            }

            if (autoHideStatus && _autoHideTimer > 0)
            {
                _autoHideTimer -= Time.deltaTime;
            }
            // Standing while not grounded and doing nothing else means the character walked off a
            // ledge. Switching to falling and waking the body lets gravity act and lets the
            // landing code in OnCollisionEnter run.
            if (animator != null && animator.IsAnimationPlaying("stand") && grounded == false && !isReversal() && !isDodging() && !isAttacking() && !isJumpAttacking() && !isSPAttacking() && !animator.IsAnimationPlaying("falling"))
            {
                //falling
                animator.Play("falling");
                _rigidbody.WakeUp();
            }

            if (animator != null && characterData != null)
            {
                if (characterData.maxEp > 0)
                {
                    // EP only regenerates in idle-like animations. The walking flag is passed so
                    // the data object can use a different rate.
                    if (animator.IsAnimationPlaying("stand") || animator.IsAnimationPlaying("walking") || animator.IsAnimationPlaying("down"))
                    {
                        characterData.recoveryEP(animator.IsAnimationPlaying("walking"));
                    }
                }
            }

            // Knockdown resistance recovers only when the character is not recovering, attacking
            // or knocked down.
            if (!isRecoverying() && !isAttacking() && !isKnockdown)
            {
                characterData.knockDownRecover();
            }
            characterData.skillCoolDownRecovery();
            if (characterData.isPlayer)
            {
                // Only player-flagged characters run the got-hit check timer.
                characterData.gotHitCheckTimer();
            }
        }

        /// <summary>
        /// Unity can call OnGUI more than once per frame. Each call starts another lerpBar step and
        /// ticks _hpDmgTimer again.
        /// </summary>
        public virtual void OnGUI()
        {
            // The bars are shown whenever auto-hide is off, or while the auto-hide timer is still
            // positive.
            if (!autoHideStatus || (autoHideStatus && _autoHideTimer > 0))
            {
                if (healthBar != null)
                {
                    // Bar widths are scaled from the background image width, so the full bar
                    // equals the current hp / maxHp ratio times that width.
                    float maxWidth = maxHP.rectTransform.sizeDelta.x;
                    float barWidth = ((characterData.hp / characterData.maxHp)) * maxWidth;
                    // Overkill damage would give a negative width, so the bar is clamped at empty.
                    if (barWidth < 0) { barWidth = 0; }
                    healthBar.SetActive(true);

                    // One easing step toward the target width. The smooth motion comes from OnGUI
                    // starting a new step on every call.
                    StartCoroutine(lerpBar(curHP, curHP.rectTransform.sizeDelta.x, barWidth));
                    if (_hpDmgTimer > 0)
                    {
                        _hpDmgTimer -= Time.deltaTime;
                    }
                    // Once the delay after the last hit has passed, the trailing damage bar eases
                    // down to the current HP width. This leaves a visible strip showing the recent
                    // damage for hpDmgCountTime seconds.
                    if (_hpDmgTimer <= 0)
                    {
                        if ((dmgHP.rectTransform.sizeDelta.x) != (curHP.rectTransform.sizeDelta.x))
                        {
                            StartCoroutine(lerpBar(dmgHP, dmgHP.rectTransform.sizeDelta.x, curHP.rectTransform.sizeDelta.x));
                        }
                    }
                }
                if (spBar != null)
                {
                    float maxWidth = maxSP.rectTransform.sizeDelta.x;
                    float barWidth = ((characterData.sp / characterData.maxSp)) * maxWidth;
                    spBar.SetActive(true);
                    // The SP bar is set directly with no easing and keeps the background height.
                    curSP.rectTransform.sizeDelta = new Vector2(barWidth, maxSP.rectTransform.sizeDelta.y);
                }
            }
            else
            {
                // Bars are hidden once the auto-hide timer has run out.
                if (healthBar != null)
                {
                    healthBar.SetActive(false);
                }
                if (spBar != null)
                {
                    spBar.SetActive(false);
                }
            }
        }
        #endregion
        //=========================================
        #region "Init"
        // setup the rigidbody
        public void setRigidbody(Rigidbody body)
        {
            // A null body is ignored, so the previously fetched Rigidbody stays in use.
            if (body != null)
            {
                _rigidbody = body;
            }
        }

        // Get the images of the HP/SP UI;
        public void getGUIStatus()
        {
            // The child paths under the bar objects are fixed, and player-tagged objects skip the
            // lookup, leaving their bar images null.
            if (gameObject.tag != "player")
            {
                if (healthBar != null)
                {
                    maxHP = healthBar.transform.Find("canvasHealthBar/hpbg").GetComponent<Image>();
                    curHP = healthBar.transform.Find("canvasHealthBar/healthPoint").GetComponent<Image>();
                    dmgHP = healthBar.transform.Find("canvasHealthBar/damagePoint").GetComponent<Image>();
                }
                if (spBar != null)
                {
                    maxSP = spBar.transform.Find("canvasSpBar/spbg").GetComponent<Image>();
                    curSP = spBar.transform.Find("canvasSpBar/spPoint").GetComponent<Image>();
                }
            }
        }
        /// <summary>
        /// Applies a single Lerp step and then only waits. Example: from 200 to 100 with a 0.02
        /// frame gives a factor of 0.1, so the width becomes 190.
        /// </summary>
        IEnumerator lerpBar(Image target, float from, float to)
        {
            target.rectTransform.sizeDelta = new Vector2(Mathf.Lerp(from, to, Time.deltaTime * 5), target.rectTransform.sizeDelta.y);
            yield return new WaitForSeconds(0.1f);
        }
        #endregion
        //=========================================
        #region "public function"
        public void createPool()
        {

            // One PoolManager pool per particle prefab, sized effectPoolSize. emitParticleSystem
            // later asks the same PoolManager for these prefabs.
            if (particleEffects.Length > 0)
            {
                for (int i = 0; i < particleEffects.Length; i++)
                {
                    PoolManager.instance.CreatePool(
                        particleEffects[i].gameObject,
                        effectPoolSize
                    );
                }
            }
        }

        public void releasePool()
        {

            if (particleEffects.Length > 0)
            {
                for (int i = 0; i < particleEffects.Length; i++)
                {
                    // Null entries and a missing PoolManager instance are skipped.
                    if (particleEffects[i] != null && particleEffects[i].gameObject != null && PoolManager.instance != null)
                    {
                        PoolManager.instance.ReleasePool(
                            particleEffects[i].gameObject
                        );
                    }
                }

            }

        }

        public void applyData()
        {
            speed = characterData.speed;
        }

        public virtual void OnLerpEnd(string actionName, int lerpIdx)
        {
            // Only the jump ease reacts. It lands the character unless it was knocked down
            // mid-jump, and it hands the body back to physics. Other ease types leave their
            // cleanup to stopLerp.
            if (_lerpType == easeType.jump)
            {
                if (!isKnockdown)
                {
                    grounded = true;
                }
                _rigidbody.isKinematic = false;
                _lerp = false;
            }
        }

        public bool isLerp()
        {
            return _lerp;
        }

        // stop lerping
        public void stopLerp()
        {
            // The event is raised before the flags are cleared, so handlers still see the old
            // _lerpType. The body is made non-kinematic even when no lerp was running, which is
            // why force and velocity moves call this first.
            if (onLerpEnd != null)
            {
                onLerpEnd(animator.currentAnimation, -1);
            }
            _rigidbody.isKinematic = false;
            _lerp = false;
            _lerpHold = false;
        }

        /// <summary>
        /// Each ease type computes the new position from _lerpStart, _lerpEnd and elapsed time, not
        /// from the previous position. Afterwards a sweep test draws a debug line, and the move
        /// stops once the body is within _lerpOffset of the end point.
        /// </summary>
        public void updateLerp()
        {
            float distCovered;
            bool hitTest = false;
            Vector3 tmpPos = _rigidbody.position;

            switch (_lerpType)
            {
                case easeType.linear:
                    // Progress is elapsed seconds times _lerpSpeed, which Vector3.Lerp clamps at
                    // 1. Example: speed 2 arrives after 0.5 s whatever the distance.
                    _rigidbody.position = Vector3.Lerp(_lerpStart, _lerpEnd, (Time.time - _lerpStartTime) * _lerpSpeed);
                    break;
                case easeType.linearByRange:
                    // Speed is in units per second. Example: a 4-unit move at speed 8 reaches
                    // progress 1 after 0.5 s.
                    _rigidbody.position = Vector3.Lerp(_lerpStart, _lerpEnd, (Time.time - _lerpStartTime) * (_lerpSpeed / Vector3.Distance(_lerpStart, _lerpEnd)));
                    break;
                case easeType.linearByTime:
                    // Example: lerpTime 0.5 with a 0.02 fixed step adds 0.04 per step, so the move
                    // finishes in 25 steps.
                    _lerpDuration += Time.fixedDeltaTime / _lerpTimeTotal;
                    _rigidbody.position = Vector3.Lerp(_lerpStart, _lerpEnd, _lerpDuration);
                    break;
                case easeType.easeIn:
                    distCovered = Time.time - _lerpStartTime;
                    // 1 - cos(t·π/2) starts slowly and reaches 1 at one second before _lerpSpeed
                    // scales it.
                    distCovered = 1.0f - Mathf.Cos(distCovered * (Mathf.PI * 0.5f));
                    _rigidbody.position = Vector3.Lerp(_lerpStart, _lerpEnd, distCovered * _lerpSpeed);
                    break;
                case easeType.easeOut:
                    float tmpT = Time.time - _lerpStartTime;
                    // Progress is _lerpSpeedEnd·sin(t·π/2) offset by _lerpSpeed, so _lerpSpeed
                    // acts as the starting progress rather than a rate.
                    tmpT = _lerpSpeedEnd * Mathf.Sin(tmpT * (Mathf.PI / 2)) + _lerpSpeed;
                    _rigidbody.position = Vector3.Lerp(_lerpStart, _lerpEnd, tmpT);
                    break;
                case easeType.smoothstep:
                    // Elapsed time is clamped to 0–1 and smoothed, so this curve always spans one
                    // second before _lerpSpeed scales it.
                    float fS = Mathf.SmoothStep(0.0f, 1.0f, (Time.time - _lerpStartTime));
                    _rigidbody.position = Vector3.Lerp(_lerpStart, _lerpEnd, fS * _lerpSpeed);
                    break;
                // Horizontal travel follows elapsed time over the total time, while height is
                // integrated separately from _jumpVelocity and Physics.gravity. Example: start
                // velocity 10, step 0.02, gravity -9.81 raises the height 0.2 on the first step
                // and leaves velocity at about 9.80.
                case easeType.jump:
                    Vector3 jumpMove = Vector3.zero;
                    _lerpProgress = _lerpDuration / _lerpTimeTotal;
                    // At full progress the jump ends through stopLerp, but the position below is
                    // still written this step at the end point.
                    if (_lerpProgress >= 1)
                    {
                        _jumping = false;
                        _lerpProgress = 1.0f;
                        grounded = true;
                        stopLerp();
                    }
                    jumpMove = Vector3.Lerp(_lerpStart, _lerpEnd, _lerpProgress);
                    // Height never drops below the start height, so the arc lands at the take-off
                    // level.
                    if (_lerpJumpHeight < _lerpStart.y)
                    {
                        _lerpJumpHeight = _lerpStart.y;
                    }
                    jumpMove.y = _lerpJumpHeight;

                    _rigidbody.position = jumpMove;
                    _lerpJumpHeight += _jumpVelocity * Time.fixedDeltaTime;
                    _jumpVelocity += Time.fixedDeltaTime * Physics.gravity.y;
                    _lerpDuration += Time.fixedDeltaTime;
                    break;
                case easeType.jumpToPosition:
                    break;
            }

            // The sweep result is only used for the debug line. Arrival below is judged by the
            // transform's distance to _lerpEnd.
            Vector3 direction = _rigidbody.position - tmpPos; RaycastHit hitInfo; hitTest = _rigidbody.SweepTest(direction, out hitInfo, 1.0f);
            float toNodeDist = Vector3.Distance(transform.position, _lerpEnd);
            if (hitTest)
            {
                Debug.DrawLine(transform.position, hitInfo.transform.position);
            }
            else
            {
                Debug.DrawLine(transform.position, _lerpEnd);
            }
            if (toNodeDist < _lerpOffset)
            {
                stopLerp();
            }
        }

        /// <summary>
        /// Convenience form that always uses linear easing with no time limit and no vertical
        /// velocity.
        /// </summary>
        public virtual void lerpToPosition(Vector3 fromPos, Vector3 toPos, float speed, float offset)
        {
            lerpToPosition(fromPos, toPos, speed, offset, easeType.linear, 0, 0);
        }

        /// <summary>
        /// Ignored entirely while a recovery animation plays. Force and velocity eases hand the
        /// body to physics. Other eases make the body kinematic and store a new interpolation,
        /// after pulling the target back from obstacles and clamping it to the last floor height.
        /// </summary>
        public virtual void lerpToPosition(Vector3 fromPos, Vector3 toPos, float speed, float offset, easeType easetype, float lerpTime = 0, float startVelocityY = 0)
        {
            if (!isRecoverying())
            {
                // Ground checking is suspended for 0.2 s so the floor under the character does not
                // immediately re-ground a physics launch.
                if ((easetype == easeType.force || easetype == easeType.velocity))
                {
                    StartCoroutine(disableGroundCheck(0.2f));
                    stopLerp();
                    _rigidbody.isKinematic = false;
                    _rigidbody.WakeUp();
                    if (easetype == easeType.velocity)
                    {
                        Debug.Log("ease velocity: " + toPos);
                        // For the velocity ease toPos is a velocity, not a position. x is mirrored
                        // by facing and z is dropped. Example: toPos (5,3,2) facing -1 gives
                        // (-5,3,0).
                        _rigidbody.velocity = new Vector3(toPos.x * faceDirection, toPos.y, 0);
                        return;
                    }
                }
                else if (Vector3.Distance(fromPos, toPos) < offset)
                {
                    // A target already within the tolerance stops the current move, and the body
                    // is not made kinematic.
                    stopLerp();
                }
                else
                {
                    // Kinematic so physics does not fight the positions written each step by
                    // updateLerp.
                    _rigidbody.isKinematic = true;
                }
                if (toPos.y <= onGroundYPos) { toPos.y = onGroundYPos; }

                RaycastHit objHit;
                Vector3 dirHit;
                // Requires a child named "body" with a BoxCollider. Its local size sets how far
                // the target is pulled back from an obstacle.
                float width = gameObject.transform.Find("body").GetComponent<BoxCollider>().size.x;
                float depth = gameObject.transform.Find("body").GetComponent<BoxCollider>().size.z;
                float height = gameObject.transform.Find("body").GetComponent<BoxCollider>().size.y;
                float yPos = toPos.y;
                // lerpRaycast only reports hits tagged or layered "obstacle".
                if (lerpRaycast(transform.position, toPos, out objHit, out dirHit))
                {

                    // Obstacle-tagged hits stop only player-tagged characters and walls or
                    // playerObject layers stop only player-flagged ones. Anything on the obstacle
                    // layer stops everyone.
                    if (
                            (objHit.transform.tag == "obstacle" && gameObject.transform.tag == "player") ||
                            (LayerMask.LayerToName(objHit.transform.gameObject.layer) == "obstacle" ||
                            (objHit.transform.tag == "wall" && characterData.isPlayer) ||
                            (characterData.isPlayer && LayerMask.LayerToName(objHit.transform.gameObject.layer) == "playerObject"))
                        )
                    {
                        if (objHit.transform.tag == "floor")
                        {
                            // The target is placed one body width back from the hit point against
                            // facing and one depth back along the ray's z. Example: a hit at x 10,
                            // width 1, facing 1 gives x 9.
                            toPos = new Vector3(objHit.point.x - (width * faceDirection), objHit.point.y, objHit.point.z - depth * dirHit.z);
                            toPos.y = yPos;
                        }
                        else
                        {
                            toPos = new Vector3(objHit.point.x - (width * faceDirection), toPos.y, objHit.point.z - depth * dirHit.z);
                        }
                    }

                }



                // Arms the move that FixedUpdate will advance from the next step. All time-based
                // ease types measure from _lerpStartTime, and duration and jump height restart
                // from the current state.
                _lerp = true;
                _lerpHold = false;
                _lerpStartTime = Time.time;
                _lerpSpeed = speed;
                _lerpStart = fromPos;
                _lerpEnd = toPos;
                _lerpOffset = offset;
                _lerpType = easetype;
                _lerpTimeTotal = lerpTime;
                _lerpJumpHeight = _rigidbody.transform.position.y;
                _lerpDuration = 0;
                // Only jump types use a start velocity. Other types keep whatever _jumpVelocity
                // last held.
                if (easetype == easeType.jump || easetype == easeType.jumpToPosition)
                {
                    _jumpVelocity = startVelocityY;
                }

            }
        }

        public bool isColliderActive(string name)
        {
            // Looks up a child by name or path. A missing child or one inactive in the hierarchy
            // both return false.
            Transform tmpTransform = transform.Find(name);
            if (tmpTransform != null && tmpTransform.gameObject.activeInHierarchy)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool checkHitColliderActive()
        {
            // True when any listed attack-area child is currently active. Each listed name must
            // resolve through transform.Find.
            foreach (string name in characterData.attackAreaName)
            {
                if (transform.Find(name).gameObject.activeInHierarchy)
                {
                    return true;
                }
            }
            return false;
        }

        public virtual bool isHitCollider(Collider hitObj)
        {

            // The collider's direct parent must carry the MainControl. The collider counts as a
            // hit area when its name appears in that character's attackAreaName list.
            MainControl control = hitObj.transform.parent.GetComponent<MainControl>();
            if (control != null)
            {
                foreach (string name in control.characterData.attackAreaName)
                {
                    if (name == hitObj.gameObject.name)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool isAttackHasBlock(Collider col)
        {
            // Null colliders and characters without block collider names never block.
            if (col == null) { return false; }
            if (characterData.blockColliderName == null) { return false; }
            foreach (string blkColName in characterData.blockColliderName)
            {
                if (blkColName == col.gameObject.name)
                {
                    return true;
                }
            }
            return false;
        }

        public bool isInvincible()
        {
            return _isInvincible;
        }

        public virtual void GotHit(Collider collider)
        {
            if (collider != null)
            {
                // Called on the victim with the attacker's collider. The hit is refused when that
                // collider is the victim's own hit area, when the victim is invincible, when no
                // hit area of the victim is active, when a range detector is flagged, or when the
                // same attacker and collider already landed within the hitChecking window.
                if (!isHitCollider(collider) && !isInvincible() && checkHitColliderActive() && !isHitRangeDetector && !checkHasHit(enterObjects, (collider.transform.root).gameObject.name, collider.gameObject.name))
                {
                    MainControl hitThis = (collider.transform.root).GetComponent<MainControl>();
                    // Attack data is looked up by the attacking collider's name. A player attacker
                    // falls back to the item attacks it holds.
                    AttackData enmyAttckData = hitThis.characterData.findAttackData(collider.gameObject.name);
                    setSPCancelFalse();
                    if (enmyAttckData == null)
                    {
                        if (hitThis.tag == "player")
                        {
                            enmyAttckData = hitThis.characterData.findItemAttackData(collider.gameObject.name);
                        }
                    }
                    if (enmyAttckData != null)
                    {
                        // Starts the damage-bar delay and shows the status bars. Zeroing
                        // _comboHitTimer ends this character's own hit streak on the next
                        // FixedUpdate.
                        _hpDmgTimer = hpDmgCountTime;
                        _acceptHitTimer = acceptHitDelayTime;
                        _autoHideTimer = autoHideStatusTime;
                        _comboHitTimer = 0;

                        // The record stops the same attacking collider from hitting again until
                        // hitChecking seconds pass.
                        hitData tmpHitData = new hitData((collider.transform.root).gameObject.name, collider.gameObject.name);
                        enterObjects.Add(tmpHitData);
                        StartCoroutine(removeHitObj(enterObjects, tmpHitData, enmyAttckData.hitChecking));
                        preHitObj = collider.gameObject.name;

                        // Characters with active knockdown resistance skip the flinch animation
                        // and the air knockdown here. Lethal damage below still knocks them down.
                        if (characterData.antiKnockdown <= 0)
                        {
                            if (!animator.IsAnimationPlaying("hitfly"))
                            {
                                // A collider named "attack3" always forces the heavier hit2
                                // reaction. Otherwise the attack data's reaction chooses between
                                // hit2 and hit1.
                                if (collider.gameObject.name == "attack3")
                                {
                                    animator.Play("hit2", true);
                                }
                                else if (enmyAttckData.attackReaction == "hit2")
                                {
                                    animator.Play("hit2");
                                }
                                else
                                {
                                    animator.Play("hit1", true);
                                }
                            }
                            // A flinch in the air becomes a knockdown, so the character falls
                            // instead of hanging in place.
                            if (!grounded && !animator.IsAnimationPlaying("hitfly"))
                            {
                                hitDown();

                            }
                        }
                        if (enmyAttckData != null)
                        {
                            // The victim freezes for the same hitFreezeTime that hitTarget applies
                            // to the attacker, which keeps both sides in sync.
                            if (enmyAttckData.hitFreezeTime > 0)
                            {
                                animator.Pause(enmyAttckData.hitFreezeTime);
                            }
                        }
                        resetTrigger();
                        // Zero hp always knocks down, whatever the knockdown resistance.
                        if (characterData.hp <= 0)
                        {
                            hitDown();
                        }
                        if (isLerp())
                        {
                            stopLerp();
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Runs on the attacker after its collider lands. It grants SP scaled by the current streak
        /// while the target lives, applies the hit freeze (holding a scripted move, an air position
        /// or a delayed move), counts the streak and opens the combo window.
        /// </summary>
        public virtual void hitTarget(AttackData tmpItem, CharacterControl charControl)
        {
            if (charControl.hp > 0)
            {
                characterData.recoverySP(tmpItem, totalHit);
            }
            if (tmpItem != null)
            {
                if (animator != null)
                {
                    if (!animator.isPaused)
                    {
                        // A freeze frame index of -1 means the animation keeps its current frame.
                        if (tmpItem.freezeFrameIdx > -1)
                        {
                            animator.PlayAtFrame(tmpItem.name, tmpItem.freezeFrameIdx);
                        }
                        // Mid-move, the freeze is done by holdLerping, which pauses the animator
                        // itself. Otherwise the animator is paused directly, and an airborne
                        // attacker is also held in place.
                        if (_lerp)
                        {
                            StartCoroutine(holdLerping(tmpItem.hitFreezeTime));
                        }
                        else
                        {
                            animator.Pause(tmpItem.hitFreezeTime);
                            if (!grounded)
                            {
                                StartCoroutine(jumpAttackHold(tmpItem.hitFreezeTime));
                            }
                        }
                        // A move still waiting in lerpWithDelay is pushed back by the freeze so it
                        // does not start mid-freeze.
                        if (_lerpWaiting)
                        {
                            _lerpDelay += tmpItem.hitFreezeTime;
                        }
                        if (isDodgeAttacking())
                        {
                            StartCoroutine(jumpAttackHold(tmpItem.hitFreezeTime));
                        }
                    }
                    // The streak counts even when the animator was already paused by an earlier
                    // freeze.
                    totalHit++;
                    _comboHitTimer = totalHitCountTime;

                    // Best-combo records are kept only for player-tagged characters.
                    if (gameObject.tag == "player")
                    {
                        if (totalHit > characterData.maxHitCombos)
                        {
                            characterData.maxHitCombos = totalHit;
                        }

                        if (totalHit > characterData.maxHitCombosInGame)
                        {
                            characterData.maxHitCombosInGame = totalHit;
                        }
                    }

                    // Only basic, non-special attacks open the combo window that lets attack chain
                    // into the next step.
                    if (!tmpItem.isSPAttack && tmpItem.isBasicCombo)
                    {
                        _baseComboTimer = baseComboTime;
                    }
                }
                else
                {
                    Debug.Log(gameObject.name + ": animator is null. No hit action.");
                }
            }
        }

        IEnumerator jumpAttackHold(float holdTime)
        {
            // The velocity is saved before going kinematic and restored afterwards, so the jump
            // arc resumes exactly as it was.
            Vector3 vforce = _rigidbody.velocity;
            _rigidbody.isKinematic = true;
            yield return new WaitForSeconds(holdTime);
            _rigidbody.isKinematic = false;
            _rigidbody.velocity = vforce;
        }
        IEnumerator holdLerping(float holdTime)
        {
            // Marks the move as held and pauses the animator for the freeze. Afterwards the move
            // is restarted from the current position toward the same end point, with the remaining
            // time where the ease type has one.
            _lerpHold = true;
            int _currentAnimatorIdx = animator.currentAnimationIndex;
            int _currentFrameIdx = animator.currentFrameIndex;
            animator.Pause();
            yield return new WaitForSeconds(holdTime);
            switch (_lerpType)
            {
                case easeType.linear:
                    // Linear, easeIn and easeOut all resume through the four-argument overload, so
                    // easeIn and easeOut continue as linear moves.
                    lerpToPosition(transform.position, _lerpEnd, _lerpSpeed, _lerpOffset);
                    break;
                case easeType.easeIn:
                    lerpToPosition(transform.position, _lerpEnd, _lerpSpeed, _lerpOffset);
                    break;
                case easeType.easeOut:
                    lerpToPosition(transform.position, _lerpEnd, _lerpSpeed, _lerpOffset);
                    break;
                case easeType.linearByRange:
                case easeType.smoothstep:
                    lerpToPosition(transform.position, _lerpEnd, _lerpSpeed, _lerpOffset, _lerpType);
                    break;
                case easeType.linearByTime:
                    // Example: total 0.5 s with 0.4 completed resumes with 0.5 × 0.6 = 0.3 s left.
                    lerpToPosition(transform.position, _lerpEnd, _lerpSpeed, _lerpOffset, _lerpType, _lerpTimeTotal * (1.0f - _lerpDuration));
                    break;
                case easeType.jump:
                    // The total is stretched by the hold, and the end is flattened to the start
                    // height. The restart then begins at take-off height with the remaining
                    // seconds and zero vertical velocity.
                    _lerpTimeTotal += holdTime;
                    _lerpEnd = new Vector3(_lerpEnd.x, _lerpStart.y, _lerpEnd.z);
                    lerpToPosition(
                        new Vector3(transform.position.x, _lerpStart.y, transform.position.z),
                            _lerpEnd,
                                _lerpSpeed,
                                    _lerpOffset,
                                        _lerpType,
                                            _lerpTimeTotal - (_lerpDuration),
                                                0.0f
                    );
                    break;
            }

            // Unpausing after the restart means animation and movement continue together.
            animator.Unpause();
        }

        public void emitParticlePrefab(ParticleEmitter prefab, Vector3 offset)
        {
            // Creates a fresh emitter rather than a pooled one. offset is used as a world
            // position, and the instance is destroyed after one second.
            ParticleEmitter tmpObj = Instantiate(prefab) as ParticleEmitter;
            tmpObj.transform.position = offset;
            tmpObj.Emit();
            Destroy(tmpObj.gameObject, 1);
        }

        public void emitParticleSystem(int idx, Vector3 offset, Transform parent)
        {
            // Index -1 means no effect. The pooled instance is placed at offset under the given
            // parent.
            if (particleEffects.Length > 0 && idx != -1)
            {
                PoolManager.instance.ReuseObject(particleEffects[idx], offset, Quaternion.identity, parent);
            }
        }

        public GameObject emitParticleSystem(int idx, Vector3 offset, bool emitasChild = false, bool pauseWhenHit = false)
        {
            // Returns the pooled instance so callers such as attack can keep its ParticleSystem.
            // It returns null when the array is empty or the index is -1.
            if (particleEffects.Length > 0 && idx != -1)
            {
                Transform parent;
                if (emitasChild) { parent = transform; }
                else { parent = null; }
                GameObject tmpObj = PoolManager.instance.ReuseObject(particleEffects[idx], offset, Quaternion.identity);
                return tmpObj;
            }
            else
            {
                Debug.Log(name + " No particle effect in array. Skip emit particle.");
                return null;
            }
        }

        public void resetTrigger()
        {
            // Clears the input flag that selects jump attack 2.
            cmd1Trigger = false;
        }

        public virtual void hitDown()
        {
            // Puts the character into knockdown. It ends any scripted move, streak and
            // special-attack flag, then suspends ground checking for 0.27 s and switches to hitfly
            // afterwards. That delay keeps the floor the character stands on from cancelling the
            // knockback at once.
            grounded = false;
            isKnockdown = true;
            _comboHitTimer = 0;
            if (isLerp())
            {
                stopLerp();
            }
            if (_spAttacking)
            {
                _spAttacking = false;
            }
            resetTrigger();
            // Jump attacks skip the delayed hitfly, while a reversal cancels the knockdown
            // instead.
            if (!isReversal() && !isJumpAttacking())
            {
                StartCoroutine(disableGroundCheck(0.27f, true));
            }
            else if (isReversal())
            {
                isKnockdown = false;
            }
            // Death is only flagged here. getUp and waitToGetup raise playerKO later.
            if (characterData.hp <= 0)
            {
                hasDied = true;
            }
        }

        public void Kill()
        {
            // Shares killAfter's single-use guard, so it does nothing once a timed kill is
            // pending.
            killAfter(0);
        }

        public void killAfter(float seconds)
        {
            if (!_waitingKill)
            {
                _waitingKill = true;
                StartCoroutine(waitToKill(seconds));
            }
        }

        /// <summary>
        /// After the delay it waits frame by frame until every spawned object is gone, because
        /// those objects call back into this instance through FlyingObjHit. RemoveObjAfter empties
        /// the list as their lifetimes end.
        /// </summary>
        IEnumerator waitToKill(float t)
        {
            yield return new WaitForSeconds(t);
            while (tmpFlyObjects.Count > 0)
            {
                yield return null;
            }
            Destroy(gameObject);
        }

        public virtual bool isDown()
        {
            // Assumes an animator. isHitFly is the null-tolerant counterpart.
            return animator.IsAnimationPlaying("down");
        }

        public bool isHitFly()
        {
            if (animator == null) { return false; }
            return animator.IsAnimationPlaying("hitfly");
        }

        public void wakeUpReset()
        {
            // Unlike getUp, this cancels any pending get-up and restores the state without playing
            // getup, granting invincibility or checking hp.
            if (gameObject != null)
            {
                if (_waitGetUp != null)
                {
                    StopCoroutine(_waitGetUp);
                    _waitGetUp = null;
                }
                characterData.wakeupReset();
                hasDied = false;
                isKnockdown = false;
                _canReversal = true;
            }
        }

        public void die()
        {
            hasDied = true;
        }

        public virtual void getUp()
        {
            // Zero hp marks death and raises playerKO. The recovery below is then skipped because
            // hasDied is set.
            if (characterData.hp <= 0)
            {

                hasDied = true;
                if (playerKO != null)
                {
                    playerKO(gameObject);
                }

            }
            if (gameObject != null && !hasDied)
            {
                // When called from waitToGetup this stops that same coroutine and clears the
                // handle. The next landing knocked down can then start a fresh timer.
                if (_waitGetUp != null)
                {
                    StopCoroutine(_waitGetUp);
                    _waitGetUp = null;
                }

                if (animator != null)
                {
                    animator.Play("getup");
                }
                characterData.wakeupReset();
                isKnockdown = false;
                _canReversal = true;
                // Invincibility runs two coroutines: setInvincible owns the flag and
                // invincibleEffect blinks until it clears.
                if (canInvincible)
                {
                    StartCoroutine(setInvincible());
                    StartCoroutine(invincibleEffect());
                }
            }
        }

        public IEnumerator setInvincible()
        {
            // Rechecked here because the coroutine can be started from outside getUp.
            if (canInvincible)
            {
                _isInvincible = true;
                Debug.Log("Set character " + gameObject.name + " invincible for " + invincibleTime + " seconds.");
                yield return new WaitForSeconds(invincibleTime);
                _isInvincible = false;
            }
        }

        public IEnumerator invincibleEffect()
        {
            Color originColor = animator.spriteMaterial.GetColor("_Color");
            Color blinkColor = new Color(255, 255, 255, 0);
            // Each cycle shows the blink color for 0.06 s and the original for 0.1 s plus a frame,
            // until setInvincible clears the flag. The original color is restored at the end.
            while (_isInvincible)
            {
                animator.spriteMaterial.SetColor("_Color", blinkColor);
                yield return new WaitForSeconds(0.06f);
                animator.spriteMaterial.SetColor("_Color", originColor);
                yield return new WaitForSeconds(0.1f);
                yield return null;
            }
            yield return new WaitForSeconds(0.1f);
            animator.spriteMaterial.SetColor("_Color", originColor);

        }

        IEnumerator waitToGetup(float waitTime)
        {
            // Started once per knockdown landing from OnCollisionEnter. It keeps the character
            // down for characterData.recoveryTime before getUp.
            animator.Play("down");
            yield return new WaitForSeconds(waitTime);
            getUp();
            // When hp is gone, getUp has already raised playerKO, and this raises it again after
            // half a second.
            if (characterData.hp <= 0)
            {
                if (playerKO != null)
                {
                    yield return new WaitForSeconds(0.5f);
                    playerKO(gameObject);
                }
            }
        }

        IEnumerator holdOnAir(GameObject objTarget, float holdTime, AttackData atkInfo)
        {
            // Holds another character in the air: it goes kinematic for holdTime, with its ground
            // check off 0.15 s longer so it cannot land mid-hold. It is then released with zero
            // velocity and, after 0.075 s, given the first air force mirrored by this character's
            // facing.
            Rigidbody targetRigid = objTarget.GetComponent<Rigidbody>();
            print(objTarget.name + " has hold on air for " + holdTime + " seconds.");
            targetRigid.isKinematic = true;
            StartCoroutine(objTarget.GetComponent<MainControl>().disableGroundCheck(holdTime + 0.15f));
            yield return new WaitForSeconds(holdTime);
            if (objTarget != null)
            {
                targetRigid.isKinematic = false;
                targetRigid.velocity = Vector3.zero;
                targetRigid.WakeUp();
                yield return new WaitForSeconds(0.075f);
                if (objTarget.GetComponent<SpriteFactory.Sprite>() != null)
                {
                    // A target already in its down animation gets no further push.
                    if (atkInfo.attackForceAir.Length > 0 && !objTarget.GetComponent<SpriteFactory.Sprite>().IsAnimationPlaying("down"))
                    {
                        targetRigid.AddForce(new Vector3(atkInfo.attackForceAir[0].x * faceDirection, atkInfo.attackForceAir[0].y, atkInfo.attackForceAir[0].z), ForceMode.Impulse);
                    }
                }
                else
                {
                    if (atkInfo.attackForceAir.Length > 0)
                    {
                        targetRigid.AddForce(new Vector3(atkInfo.attackForceAir[0].x * faceDirection, atkInfo.attackForceAir[0].y, atkInfo.attackForceAir[0].z), ForceMode.Impulse);
                    }
                }
            }
        }

        IEnumerator holdAddForce(GameObject objTarget, float holdTime, Vector3 force, bool resetHitfly = false)
        {
            // Applies knockback to a victim after a freeze and shake. The victim is frozen
            // kinematic with its animator paused, released with zero velocity, then pushed by an
            // impulse mirrored by the attacker's facing. Optionally its knockdown state is
            // reapplied.
            Rigidbody targetRigid = objTarget.GetComponent<Rigidbody>();
            MainControl targetControl = objTarget.GetComponent<MainControl>();
            float shakeBaseT = 0.45f;
            // Example: holdTime 0.6 gives shakeT 0.15, a 0.6 s shake and a 0.75 s freeze. With
            // holdTime 0.2, shakeT clamps to 0, the shake lasts 0.45 s and the freeze only 0.2 s.
            float shakeT = holdTime - shakeBaseT;

            if (shakeT < 0)
            {
                shakeT = 0;
            }
            SpriteFactory.Sprite targetAnimator = objTarget.GetComponent<SpriteFactory.Sprite>();
            targetRigid.isKinematic = true;
            // Breakable objects skip the shake and keep ground checking. The ground-check pause
            // outlasts the hold by 0.15 s so the victim cannot land before the push.
            if (objTarget.tag != "breakable")
            {
                iTween.ShakePosition(objTarget, new Vector3(0.35f, 0, 0), shakeBaseT + shakeT);
                StartCoroutine(targetControl.disableGroundCheck(holdTime + 0.15f));
            }
            if (targetAnimator != null)
            {
                targetAnimator.Pause();
            }
            yield return new WaitForSeconds(holdTime + shakeT);
            if (targetAnimator != null)
            {
                targetAnimator.Unpause();
            }
            targetRigid.isKinematic = false;
            targetRigid.velocity = Vector3.zero;
            targetRigid.WakeUp();
            yield return new WaitForSeconds(0.075f);
            // Downed victims only have their motion stopped. Others get the impulse.
            if (!targetControl.isDown())
            {
                // A knocked-down player hit by a grounded attacker (grounded here is the
                // attacker's own flag) gets 1.5 extra lift so it leaves the floor.
                if (targetRigid.tag == "player" && targetControl.isKnockdown && grounded)
                {
                    targetRigid.AddForce(new Vector3(force.x * faceDirection, force.y + 1.5f, force.z), ForceMode.Impulse);
                }
                else
                {
                    targetRigid.AddForce(new Vector3(force.x * faceDirection, force.y, force.z), ForceMode.Impulse);
                }
                // Calling hitDown again after the push restarts the ground-check pause and the
                // delayed hitfly animation for the new flight.
                if (resetHitfly && targetAnimator != null)
                {
                    targetControl.hitDown();
                }
            }
            else
            {
                targetRigid.velocity = Vector3.zero;
            }
        }
        IEnumerator flashTarget(GameObject objTarget, float flashTime)
        {
            // Characters without a material set name are never flashed. Otherwise the sprite shows
            // the "Flash" set for flashTime and then returns to its own set.
            if (objTarget.GetComponent<MainControl>().materialSetName != string.Empty)
            {
                objTarget.GetComponent<SpriteFactory.Sprite>().spriteMaterial.ChangeMaterialSet("Flash");
                yield return new WaitForSeconds(flashTime);
                objTarget.GetComponent<SpriteFactory.Sprite>().spriteMaterial.ChangeMaterialSet(objTarget.GetComponent<MainControl>().materialSetName);
            }
        }

        public virtual void OnCollisionEnter(Collision col)
        {
            // Frosted characters ignore landings entirely.
            if (!frost.checkIsFrosting(gameObject))
            {
                if (col.gameObject.tag == "floor" || col.gameObject.tag == "breakable")
                {
                    // Landing logic runs only while ground checking is on. Disabled windows let
                    // launches leave the floor without being re-grounded.
                    if (_onGroundCheck)
                    {
                        grounded = true;
                        isFalling = false;
                        // A knockdown landing plays down and starts one get-up timer. A paused
                        // animator (hit freeze) defers this to a later contact.
                        if (isKnockdown && !animator.isPaused)
                        {

                            animator.Play("down");
                            if (_waitGetUp == null)
                            {
                                _waitGetUp = StartCoroutine(waitToGetup(characterData.recoveryTime));
                            }

                        }
                        else if (animator.IsAnimationPlaying("falling") && !isJumping())
                        {
                            // A plain fall ends in jumpEnd for players and straight in stand for
                            // others, and sliding is stopped either way.
                            if (gameObject.tag == "player")
                            {
                                animator.Play("jumpEnd");
                                _rigidbody.velocity = Vector3.zero;
                            }
                            else
                            {
                                animator.Play("stand");
                                _rigidbody.velocity = Vector3.zero;
                            }

                        }
                        else if (isJumping() && characterData.jumpEnable)
                        {
                            _rigidbody.velocity = Vector3.zero;
                            // Jump attack 2 lands directly in stand. Every other jump lands
                            // through jumpEnd.
                            if (characterData.jumpAttack2Enable)
                            {
                                if (animator.IsAnimationPlaying("jump-attack2"))
                                {
                                    animator.Play("stand");
                                }
                                else
                                {
                                    animator.Play("jumpEnd");
                                }
                            }
                            else
                            {
                                animator.Play("jumpEnd");
                            }

                            _rigidbody.velocity = Vector3.zero;
                        }
                        else if (isReversal())
                        {
                            animator.Play("jumpEnd");
                        }

                        // Only floors update the clamp height used by lerpToPosition. Breakables
                        // count as ground but do not change it.
                        if (col.gameObject.tag == "floor")
                        {
                            onGroundYPos = transform.position.y;
                        }
                        // Any landing re-arms the one-per-flight reversal and ends the jump flag.
                        _canReversal = true;
                        _jumping = false;
                    }
                }
            }
        }

        public bool isReversal()
        {
            if (animator != null)
            {
                // Compares the current animation name exactly rather than using
                // IsAnimationPlaying.
                return animator.currentAnimation == "reversal";
            }
            return false;
        }

        public void setJumpingFalse()
        {
            _jumping = false;
        }

        public bool isOnGroundChecking()
        {
            return _onGroundCheck;
        }

        public virtual void OnCollisionExit(Collision collisionInfo)
        {

        }

        public virtual void OnCollisionStay(Collision collisionInfo)
        {
            // Re-grounds a body resting on the floor after grounded was cleared without a new
            // contact. Kinematic bodies are skipped because scripted moves place them directly.
            if (!_rigidbody.isKinematic && collisionInfo.gameObject.tag == "floor" && _onGroundCheck)
            {
                grounded = true;
            }
        }

        IEnumerator removeHitObj(List<hitData> dataList, hitData data, float t = 0.7f)
        {
            // The default 0.7 s applies only when no hitChecking time is passed.
            yield return new WaitForSeconds(t);
            dataList.Remove(data);
        }

        public void replaceOrAddHitData(List<hitData> dataList, hitData data, AttackData atkInfo)
        {
            // An existing entry for the same target is replaced for basic combo attacks (its timer
            // stopped and entry removed) or joined by a second entry otherwise. Returning at once
            // is required because the list was modified inside the foreach.
            foreach (hitData oldData in dataList)
            {
                if (oldData.objName == data.objName)
                {
                    if (atkInfo.isBasicCombo)
                    {
                        StopCoroutine(oldData.process);
                        dataList.Remove(oldData);
                    }
                    data.process = StartCoroutine(removeHitObj(dataList, data, atkInfo.hitChecking));
                    dataList.Add(data);
                    return;
                }
            }
            // New targets get an entry with its own expiry coroutine. The stored handle is what a
            // later replacement stops.
            if (gameObject.transform.root != null)
            {
                MainControl control = GetComponent<MainControl>();
                if (control != null && data != null)
                {
                    data.process = StartCoroutine(removeHitObj(dataList, data, atkInfo.hitChecking));
                    dataList.Add(data);
                }
            }
            else
            {
                Debug.Break();
            }
        }

        public bool checkHasHit(List<hitData> dataList, string objectName, string colliderName)
        {
            // A match needs both the object name and the collider name, so different colliders of
            // one attacker are tracked separately.
            hitData tmpData = dataList.Find(
                delegate(hitData chkdata)
                {
                    return (chkdata.objName == objectName && chkdata.hitColliderName == colliderName);
                });
            if (tmpData != null)
            {
                return true;
            }
            return false;
        }
        IEnumerator pauseChildParticle(ParticleSystem[] childs, float t)
        {
            Debug.Log("Particle hit and pause. Particle count: " + childs.Length);
            // Children are paused with their own children too. On resume, any system destroyed
            // meanwhile is skipped.
            foreach (ParticleSystem m in childs)
            {
                m.Pause(true);
            }
            yield return new WaitForSeconds(t);
            if (childs != null)
            {
                foreach (ParticleSystem m in childs)
                {
                    if (m != null)
                    {
                        m.Play(true);
                    }
                }
            }
        }
        IEnumerator pauseParticle(ParticleSystem obj, float t)
        {
            // Unity's null check for destroyed objects, so a removed particle system is skipped.
            if (obj)
            {
                obj.Pause(true);
                yield return new WaitForSeconds(t);
                obj.Play(true);
            }
        }

        public IEnumerator disableGroundCheck(float t, bool isHitFly = false)
        {
            // Calls do not stack. Whichever running coroutine finishes first turns the check back
            // on.
            _onGroundCheck = false;
            yield return new WaitForSeconds(t);
            // Used by hitDown: after the delay the knockdown flight animation starts, unless the
            // character has already reversed.
            if (isHitFly && !isReversal())
            {
                animator.Play("hitfly", true);
            }
            _onGroundCheck = true;
        }

        public bool isGroundCheckEnable()
        {
            return _onGroundCheck;
        }

        public virtual void OnTriggerEnterSprite(SpriteFactory.SpriteCollider.CollisionData data)
        {
            // Runs on the attacker when one of its sprite colliders touches something. Only exact
            // BoxCollider instances are handled, and the collider's parent is treated as the
            // victim.
            if (data.objectValue.GetType() == typeof(BoxCollider))
            {
                BoxCollider otherCollider = (BoxCollider)data.objectValue;
                GameObject otherColliderGameObject = otherCollider.transform.parent.gameObject;
                MainControl attackFrom = otherColliderGameObject.GetComponent<MainControl>();
                bool hasBlock = false;
                if (attackFrom != null)
                {
                    // Decided before any damage: a hit on one of the victim's block colliders
                    // skips damage, effects and sounds, and ends in blockHit instead of GotHit.
                    hasBlock = attackFrom.isAttackHasBlock(otherCollider);

                    // The touched collider must be one of the victim's hit areas and the victim
                    // must not be invincible. Otherwise the range-detector branch below runs.
                    if (attackFrom.isHitCollider(otherCollider) && !attackFrom.isInvincible())
                    {

                        // One landing per victim and attacking collider until the entry expires.
                        if (
                        !checkHasHit(hitObjects, otherCollider.GetComponent<Collider>().transform.parent.name, data.spriteColliderName)
                        && attackFrom != null
                        )
                        {
                            Vector3 tmpPos = otherCollider.GetComponent<Collider>().transform.position;
                            // Attack data is looked up by this character's colliding sprite
                            // collider name. Player characters fall back to item attacks.
                            AttackData tmpItem = characterData.findAttackData(data.spriteColliderName);
                            if (tmpItem == null)
                            {
                                if (tag == "player")
                                {
                                    tmpItem = characterData.findItemAttackData(data.spriteColliderName);
                                }
                            }
                            if (tmpItem != null)
                            {
                                // Recording the collider as the last landed hit is what lets the
                                // next attack call advance the combo.
                                preAttHit = data.spriteColliderName;
                                if (data.spriteColliderName == "reversal") { Debug.Break(); }
                                hitTarget(
                                        tmpItem,
                                        attackFrom.characterData
                                        );

                                hitData tmpHitData = new hitData(otherCollider.GetComponent<Collider>().transform.parent.name, data.spriteColliderName);
                                // Registered after hitTarget so the victim cannot be hit again by
                                // this collider until hitChecking seconds pass.
                                replaceOrAddHitData(hitObjects, tmpHitData, tmpItem);

                                attackFrom.isHitRangeDetector = false;
                                // Unblocked hits deal ground or air damage depending on the
                                // victim's grounded flag, notify the victim's gotHit handlers,
                                // then emit particles and sounds.
                                if (!hasBlock)
                                {
                                    if (attackFrom.grounded)
                                    {
                                        attackFrom.characterData.getDamage(tmpItem, gameObject.name);
                                    }
                                    else
                                    {
                                        attackFrom.characterData.getAirDamage(tmpItem, gameObject.name);
                                    }

                                    if (attackFrom.gotHit != null)
                                    {
                                        attackFrom.gotHit(attackFrom.characterData, tmpItem);
                                    }

                                    if (tmpItem != null)
                                    {
                                        if (characterData.hitParticleIdx > -1)
                                        {
                                            // An attack without particle offsets gets a zero
                                            // offset written into its data, so the assignment
                                            // persists for later hits.
                                            if (tmpItem.offsetParticle == null || tmpItem.offsetParticle.Length <= 0)
                                            {
                                                tmpItem.offsetParticle = new Vector3[] { new Vector3(0, 0, 0) };
                                            }
                                            // The offset's x is mirrored by this character's
                                            // facing so the effect sits in front of the attack.
                                            tmpPos = new Vector3(
                                                                    tmpPos.x + (tmpItem.offsetParticle[0].x * faceDirection),
                                                                    tmpPos.y + (tmpItem.offsetParticle[0].y),
                                                                    tmpPos.z + (tmpItem.offsetParticle[0].z)
                                                                    );
                                            // This reduces to: a downed victim, or one without
                                            // knockdown resistance, shows the hit effect (the
                                            // attack's own, or the character default). A
                                            // resisting, standing victim shows the block effect.
                                            if (attackFrom.isDown() || (!attackFrom.isDown() && attackFrom.characterData.antiKnockdown <= 0))
                                            {
                                                if (tmpItem.hitParticleIdx > -1)
                                                {
                                                    emitParticleSystem(tmpItem.hitParticleIdx, tmpPos);
                                                }
                                                else
                                                {
                                                    emitParticleSystem(characterData.hitParticleIdx, tmpPos);
                                                }
                                            }
                                            else
                                            {
                                                if (characterData.blockParticleIdx > -1)
                                                {
                                                    emitParticleSystem(characterData.blockParticleIdx, tmpPos);
                                                }
                                            }

                                        }

                                        if (audioClip.Length > 0)
                                        {
                                            // Breaking knockdown resistance plays the break sound.
                                            // Hitting active resistance plays the victim's own
                                            // resistance sound when it has one, otherwise the
                                            // attack's block sound. Everything else plays the hit
                                            // sound.
                                            if (attackFrom.characterData.isBreakAntiKnock() && tmpItem.breakSoundIdx > -1)
                                            {

                                                playSound(tmpItem.breakSoundIdx, tmpItem.breakSoundVol);
                                            }
                                            else if (attackFrom.characterData.antiKnockdown > 0 && tmpItem.blockSoundIdx > -1 && !attackFrom.isKnockdown)
                                            {
                                                if (attackFrom.characterData.antiKnockdownSound > -1)
                                                {
                                                    attackFrom.playSound(attackFrom.characterData.antiKnockdownSound, attackFrom.characterData.antiKnockdownSoundVol);
                                                }
                                                else
                                                {
                                                    playSound(tmpItem.blockSoundIdx, tmpItem.blockSoundVol);
                                                }

                                            }
                                            else
                                            {
                                                playSound(tmpItem.hitSoundIdx, tmpItem.hitSoundVol);
                                            }
                                        }
                                    }
                                }
                                if (attackFrom.flashWhenHit)
                                {
                                    StartCoroutine(flashTarget(otherColliderGameObject, 0.15f));
                                }
                                // The attack's lingering particle freezes together with the hit.
                                if (tmpItem.pauseParticleWhenHit && childEffect != null)
                                {
                                    StartCoroutine(pauseParticle(childEffect, tmpItem.hitFreezeTime));
                                }
                                // Zero push unless the victim has no hp left, in which case a
                                // lethal hit uses a fixed launch of (12.5, 6.5, 0).
                                Vector3 defultKnockDirection = Vector3.zero;
                                if (attackFrom.characterData.hp <= 0)
                                {
                                    defultKnockDirection = new Vector3(12.5f, 6.5f, 0);
                                }

                                // Grounded victims hit by an attacker that is not itself knocked
                                // down choose their knockback from the attack's force lists.
                                // Blocked hits use the block force and antiForceFreezeTime.
                                if (tmpItem.attackForce != null && attackFrom.grounded && !isKnockdown)
                                {
                                    if (tmpItem.attackForce.Length > 0)
                                    {
                                        if (!attackFrom.isAttackHasBlock(otherCollider))
                                        {
                                            if (tmpItem.hitDown)
                                            {
                                                otherColliderGameObject.GetComponent<Rigidbody>().isKinematic = false;

                                                if (attackFrom.characterData.antiKnockdown <= 0)
                                                {
                                                    attackFrom.hitDown();
                                                }
                                            }
                                            // Example: attackForce[0] = (5, 3, 0) on a victim at 0
                                            // hp: 3 < 6.5, so the stronger default launch is used.
                                            if (attackFrom.characterData.hp <= 0 && tmpItem.attackForce[0].y < defultKnockDirection.y)
                                            {
                                                attackFrom.hitDown();
                                                StartCoroutine(holdAddForce(otherColliderGameObject, tmpItem.hitFreezeTime, defultKnockDirection, true));
                                            }
                                            else if (attackFrom.characterData.antiKnockdown <= 0)
                                            {
                                                // Without resistance, a victim already knocked down
                                                // gets the air force and the hitfly reset, while a
                                                // standing one gets the ground force.
                                                if (attackFrom.isKnockdown)
                                                {
                                                    attackFrom.hitDown();
                                                    StartCoroutine(holdAddForce(otherColliderGameObject, tmpItem.hitFreezeTime, tmpItem.attackForceAir[0], true));
                                                }
                                                else
                                                {
                                                    StartCoroutine(holdAddForce(otherColliderGameObject, tmpItem.hitFreezeTime, tmpItem.attackForce[0]));
                                                }

                                            }
                                            else
                                            {
                                                // With resistance, a standing victim only takes the
                                                // block force for antiForceFreezeTime.
                                                if (attackFrom.isKnockdown)
                                                {
                                                    StartCoroutine(holdAddForce(otherColliderGameObject, tmpItem.hitFreezeTime, tmpItem.attackForceAir[0], true));
                                                }
                                                else
                                                {
                                                    StartCoroutine(holdAddForce(otherColliderGameObject, tmpItem.antiForceFreezeTime, tmpItem.attackForceBlock[0]));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            StartCoroutine(holdAddForce(otherColliderGameObject, tmpItem.antiForceFreezeTime, tmpItem.attackForceBlock[0]));
                                        }

                                    }
                                }
                                else if (tmpItem.attackForceAir != null && !attackFrom.grounded)
                                {
                                    // Airborne victims hit by attacks with air forces are always
                                    // knocked down and launched with the first air force.
                                    attackFrom.hitDown();
                                    StartCoroutine(holdAddForce(otherColliderGameObject, tmpItem.hitFreezeTime, tmpItem.attackForceAir[0], true));
                                }
                                else
                                {
                                    // Other cases push by the default direction, which is zero
                                    // unless the hit was lethal.
                                    if (tmpItem.hitDown)
                                    {
                                        attackFrom.hitDown();
                                    }
                                    StartCoroutine(holdAddForce(otherColliderGameObject, tmpItem.hitFreezeTime, defultKnockDirection, true));
                                }


                                GameObject gameObj;
                                // Finds this character's child collider matching the sprite
                                // collider name. The victim's GotHit is then handed that collider,
                                // or this object's own collider when there is no such child.
                                Transform tmpColliderTransform = gameObject.transform.Find(data.spriteColliderName);
                                if (tmpColliderTransform != null)
                                {
                                    gameObj = tmpColliderTransform.gameObject;
                                }
                                else
                                {
                                    gameObj = gameObject;
                                }
                                if (hasBlock)
                                {
                                    attackFrom.blockHit();
                                }
                                else if (gameObj != null)
                                {
                                    if (gameObj.GetComponent<Collider>() != null)
                                    {
                                        attackFrom.GotHit(gameObj.GetComponent<Collider>());
                                    }
                                    else
                                    {
                                        // Player items have no child collider here. The item
                                        // collider comes from the player component, and its parent
                                        // is retagged with this character's tag before GotHit sees
                                        // it.
                                        if (gameObject.tag == "player")
                                        {
                                            Collider tmpPlrCol = GetComponent<player>().findItemCollider(data.spriteColliderName);
                                            if (tmpPlrCol != null)
                                            {
                                                tmpPlrCol.transform.parent.tag = gameObject.tag;
                                            }
                                            attackFrom.GotHit(tmpPlrCol);
                                        }
                                    }
                                }

                                if (attackHitTarget != null && !hasBlock)
                                {
                                    attackHitTarget(gameObject, otherColliderGameObject, tmpItem);
                                }


                            }
                        }
                    }
                    else
                    {
                        // A collider that is not a hit area may belong to the victim's
                        // RangeDetector. If so, the victim is flagged, which makes its GotHit
                        // ignore hits until a real hit clears the flag.
                        RangeDetector tmpDetector = otherCollider.transform.parent.gameObject.GetComponent<RangeDetector>();
                        if (tmpDetector.isRangeDetector(otherCollider.transform.name))
                        {
                            otherCollider.transform.parent.gameObject.GetComponent<MainControl>().isHitRangeDetector = true;
                        }
                    }
                }

            }
        }


        //attack the target
        public virtual void attack()
        {
            // Starts from the data at the current combo index, so attackDatas must not be empty.
            // The guards require the character to be idle enough to attack, and a reversal is
            // allowed to interrupt its own recovery.
            AttackData tmpData = characterData.attackDatas[comboCount];
            if (!isAttacking() && !isSPAttacking() && !isBlocking() && !_disableAttack)
            {
                if (!isRecoverying() || isReversal())
                {
                    // A landed previous hit on a basic attack advances the combo. Example:
                    // maxCombo 3 steps 0, 1, 2, 0. A miss restarts at 0.
                    if (preAttHit != string.Empty && !tmpData.isSPAttack && tmpData.isBasicCombo)
                    {

                        comboCount++;
                        if (comboCount >= maxCombo)
                        {
                            comboCount = 0;
                        }
                        tmpData = characterData.attackDatas[comboCount];
                    }
                    else
                    {
                        comboCount = 0;
                    }
                    // Running switches to the dodge attack and sets its move as the velocity
                    // directly. Without a dodge attack, running cannot attack.
                    if (isRunning())
                    {
                        if (characterData.dodgeAttackIdx != -1)
                        {
                            stopLerp();
                            tmpData = characterData.attackDatas[characterData.dodgeAttackIdx];
                            _rigidbody.velocity = new Vector3(tmpData.move.x * faceDirection, tmpData.move.y, tmpData.move.z);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (isDodging())
                    {
                        // Dodging only attacks once the frame event has opened canDodgeAttack.
                        if (characterData.dodgeAttackIdx != -1 && canDodgeAttack)
                        {
                            stopLerp();
                            tmpData = characterData.attackDatas[characterData.dodgeAttackIdx];
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (isBlockingHit())
                    {
                        // Attacking out of a block hit becomes the counter attack.
                        tmpData = characterData.findAttackData("counter");
                    }
                    else if (isJumping() || isReversal())
                    {
                        // Airborne jumps and reversals use a jump attack. The input trigger
                        // selects jump attack 2 when it is enabled.
                        if (!grounded)
                        {
                            if (cmd1Trigger && characterData.jumpAttack2Enable)
                            {
                                tmpData = characterData.attackDatas[characterData.jumpAttack2Idx];
                            }
                            else
                            {
                                tmpData = characterData.attackDatas[characterData.jumpAttackIdx];
                            }
                        }
                    }

                    animator.Play(tmpData.name);
                    if (tmpData.particleIdx != -1)
                    {
                        // Attacks that pause their particle on hit keep the emitted system as
                        // childEffect for OnTriggerEnterSprite.
                        if (tmpData.pauseParticleWhenHit)
                        {
                            GameObject tmp = emitParticleSystem(tmpData.particleIdx, transform.position);
                            if (tmp != null)
                            {
                                childEffect = tmp.GetComponent<ParticleSystem>();
                            }
                        }
                        else
                        {
                            emitParticleSystem(tmpData.particleIdx, transform.position);
                        }
                    }
                    if (audioClip.Length > 0)
                    {
                        if (tmpData.castSoundDelay == 0)
                        {
                            playSound(tmpData.castSoundIdx, tmpData.castSoundVol);
                        }
                        else
                        {
                            playSoundDelay(tmpData.castSoundIdx, tmpData.castSoundVol, tmpData.castSoundDelay);
                        }
                    }
                    if (tmpData.emitDust)
                    {
                        emitDust();
                    }

                    // A non-zero move drives the body unless dodging. The inner test only skips
                    // the move when dodge-attack and running-attack animations both report
                    // playing.
                    if (tmpData.move != Vector3.zero && !isDodging())
                    {
                        if (!isDodgeAttacking() || !isRuningAttack())
                        {
                            Vector3 lerpToPos;
                            // For the velocity ease the move is passed unchanged as a velocity.
                            // Other eases get a world target offset from the current position,
                            // with x mirrored by facing.
                            if (tmpData.moveEase == easeType.velocity)
                            {
                                lerpToPos = new Vector3((tmpData.move.x), (tmpData.move.y), tmpData.move.z);
                            }
                            else
                            {
                                lerpToPos = new Vector3(transform.position.x + (tmpData.move.x * faceDirection), transform.position.y + (tmpData.move.y), transform.position.z + (tmpData.move.z));
                            }
                            // A delayed move goes through lerpWithDelay so hit freezes during the
                            // wait push it back.
                            if (tmpData.moveDelay > 0)
                            {
                                StartCoroutine(lerpWithDelay(transform.position, lerpToPos, tmpData.moveSpeed, tmpData.moveOffset, tmpData.moveDelay, tmpData.moveEase, tmpData.moveTime, tmpData._jumpStartVelocityY));
                            }
                            else
                            {
                                lerpToPosition(transform.position, lerpToPos, tmpData.moveSpeed, tmpData.moveOffset, tmpData.moveEase, tmpData.moveTime, tmpData._jumpStartVelocityY);
                            }
                        }
                    }
                    else
                    {
                        // A grounded attack with no move stops residual sliding.
                        if (_rigidbody != null && tmpData.move == Vector3.zero && grounded)
                        {
                            _rigidbody.velocity = Vector3.zero;
                        }
                    }
                    if (tmpData.createObject)
                    {
                        // The spawn offset's x is mirrored by facing. CreateObjAfter applies the
                        // delay and lifetime.
                        StartCoroutine(CreateObjAfter(tmpFlyObjects, tmpData.createObjectName, tmpData, new Vector3(transform.position.x + (tmpData.createObjectOffset.x * faceDirection), transform.position.y + (tmpData.createObjectOffset.y), transform.position.z + (tmpData.createObjectOffset.z)), tmpData.createObjectDelay, tmpData.createObjectLifeTime));
                    }
                }
            }
        }

        public void dodgeAttack()
        {

            // Unlike attack's running branch, this adds the dodge attack's move to the current
            // velocity.
            if (characterData.dodgeAttackIdx != -1)
            {
                stopLerp();
                AttackData tmpData = characterData.attackDatas[characterData.dodgeAttackIdx];
                _rigidbody.velocity += new Vector3(tmpData.move.x * faceDirection, tmpData.move.y, tmpData.move.z);
            }
        }

        public IEnumerator lerpWithDelay(Vector3 pos, Vector3 toPos, float speed, float offset, float delay, easeType ease = easeType.linear, float lerpTime = 0, float startVelocityY = 0)
        {
            // While waiting, waitLerpEnd already treats the move as running. Each freeze added by
            // hitTarget is consumed in turn with the animator paused. Example: delay 0.2 plus one
            // 0.1 freeze starts the move after 0.3 s.
            _lerpWaiting = true;
            yield return new WaitForSeconds(delay);
            while (_lerpDelay > 0)
            {
                float tmpFDelay = _lerpDelay;
                _lerpDelay = 0;
                animator.Pause();
                yield return new WaitForSeconds(tmpFDelay);
                animator.Unpause();
            }
            _lerpWaiting = false;

            lerpToPosition(pos, toPos, speed, offset, ease, lerpTime, startVelocityY);
        }

        //do the special attack
        public IEnumerator startSPAttack(int particleIdx, Vector3 pos, SpecialAttack spData, float t, Vector3 movePosition = new Vector3())
        {
            // Needs at least one step. The first step's cast sound plays before the wait and the
            // cooldown starts at once. After the cast wait t the steps then run in order, each
            // moving step waiting for its movement to finish.
            if (spData.attackDatas.Count > 0)
            {

                if (audioClip.Length > 0)
                {
                    if (spData.attackDatas[0].castSoundIdx.Length > 0)
                    {
                        if (spData.attackDatas[0].castSoundIdx[0] > -1)
                        {
                            if (spData.attackDatas[0].castSoundDelay == 0)
                            {
                                playSound(spData.attackDatas[0].castSoundIdx, spData.attackDatas[0].castSoundVol);
                            }
                            else
                            {
                                playSoundDelay(spData.attackDatas[0].castSoundIdx, spData.attackDatas[0].castSoundVol, spData.attackDatas[0].castSoundDelay);
                            }
                        }
                    }
                }
                spData._curCoolDown = spData.coolDownTime;
                yield return new WaitForSeconds(t);
                for (int i = 0; i < spData.attackDatas.Count; i++)
                {
                    // Each step sets grounded to its own setGrounded value, so airborne steps
                    // disable ground-based checks.
                    if (spData.attackDatas[i].setGrounded)
                    {
                        grounded = true;
                    }
                    else
                    {
                        grounded = false;
                    }
                    if (spData.attackDatas[i].particleIdx != -1)
                    {
                        emitParticleSystem(spData.attackDatas[i].particleIdx, transform.position);
                    }
                    if (spData.attackDatas[i].move != Vector3.zero)
                    {
                        Vector3 lerpToPos;
                        // Dodge and move-towards-target steps move relative to the current
                        // position with x mirrored by facing. Every other type goes to
                        // movePosition.
                        if (spData.type == SpecialAttackType.dodge || spData.type == SpecialAttackType.moveTowardsTarget)
                        {
                            lerpToPos = new Vector3(transform.position.x + (spData.attackDatas[i].move.x * faceDirection), transform.position.y + (spData.attackDatas[i].move.y), transform.position.z + (spData.attackDatas[i].move.z));
                        }
                        else if (spData.type == SpecialAttackType.moveInViewport)
                        {
                            lerpToPos = movePosition;
                        }
                        else
                        {
                            lerpToPos = movePosition;
                        }

                        if (spData.attackDatas[i].followTarget == FollowTarget.fixZ && UpdateTargetPositonZ != null)
                        {
                            lerpToPos = UpdateTargetPositonZ(lerpToPos);
                        }

                        // Force and velocity eases take the raw move vector, which lerpToPosition
                        // treats as a velocity.
                        if (spData.attackDatas[i].moveEase == easeType.velocity || spData.attackDatas[i].moveEase == easeType.force)
                        {
                            lerpToPos = spData.attackDatas[i].move;
                        }
                        if (spData.attackDatas[i].emitDust)
                        {
                            emitDust();
                        }
                        if (spData.attackDatas[i].moveDelay > 0)
                        {
                            StartCoroutine(lerpWithDelay(transform.position, lerpToPos, spData.attackDatas[i].moveSpeed, spData.attackDatas[i].moveOffset, spData.attackDatas[i].moveDelay, spData.attackDatas[i].moveEase, spData.attackDatas[i].moveTime, spData.attackDatas[i]._jumpStartVelocityY));
                        }
                        else
                        {
                            lerpToPosition(transform.position, lerpToPos, spData.attackDatas[i].moveSpeed, spData.attackDatas[i].moveOffset, spData.attackDatas[i].moveEase, spData.attackDatas[i].moveTime, spData.attackDatas[i]._jumpStartVelocityY);
                        }
                        // Waiting here serializes the steps: the next step's effects, sounds and
                        // objects wait until this movement and any delay have ended.
                        yield return StartCoroutine(waitLerpEnd());
                        // The event's presence gates the call, but OnLerpEnd is called directly
                        // with the step's name and index.
                        if (onLerpEnd != null)
                        {
                            OnLerpEnd(spData.attackDatas[i].name, i);
                        }
                    }

                    // Steps after the first play their own cast sounds here, since the first
                    // step's sound already played before the wait.
                    if (spData.attackDatas.Count > 0 && audioClip.Length > 0 && i > 0)
                    {
                        if (spData.attackDatas[i].castSoundDelay == 0)
                        {
                            playSound(spData.attackDatas[i].castSoundIdx, spData.attackDatas[i].castSoundVol);
                        }
                        else
                        {
                            playSoundDelay(spData.attackDatas[i].castSoundIdx, spData.attackDatas[i].castSoundVol, spData.attackDatas[i].castSoundDelay);
                        }
                    }

                    if (spData.attackDatas[i].createObject)
                    {
                        AttackData tmpAtkData = spData.attackDatas[i];
                        Debug.Log("Copy object " + gameObject.name + "/" + spData.attackDatas[i].createObjectName);
                        // magicAtPos spawns at movePosition. Other types spawn at the offset
                        // mirrored by facing.
                        if (spData.type == SpecialAttackType.magicAtPos)
                        {
                            StartCoroutine(CreateObjAfter(tmpFlyObjects, tmpAtkData.createObjectName, tmpAtkData, movePosition, tmpAtkData.createObjectDelay, tmpAtkData.createObjectLifeTime));
                        }
                        else
                        {
                            StartCoroutine(CreateObjAfter(tmpFlyObjects, tmpAtkData.createObjectName, tmpAtkData, new Vector3(transform.position.x + (tmpAtkData.createObjectOffset.x * faceDirection), transform.position.y + (tmpAtkData.createObjectOffset.y), transform.position.z + (tmpAtkData.createObjectOffset.z)), tmpAtkData.createObjectDelay, tmpAtkData.createObjectLifeTime));
                        }

                    }
                }
                // The end is signalled only once the special-attack animation stops, which can be
                // well after the last step.
                while (animator.IsAnimationPlaying(spData.name))
                {
                    yield return null;
                }
                // Physics is restored here because spAttack made the body kinematic for the whole
                // attack.
                setSPCancelFalse();
                _rigidbody.isKinematic = false;
                if (SPAttackEnd != null)
                {
                    SPAttackEnd(this.gameObject, spData);
                }
            }
        }

        public IEnumerator CreateObjAfter(List<GameObject> objList, string tmpObjName, AttackData data, Vector3 pos, float delay, float lifeTime, GameObject target = null)
        {
            yield return new WaitForSeconds(delay);
            if (!isRecoverying())
            {
                // After the delay, nothing is created if the character is now recovering. The
                // template is an existing child found by name, cloned at this position and
                // activated further down.
                GameObject tmpCreateObj = gameObject.transform.Find(tmpObjName).gameObject;
                GameObject tmpObj = Instantiate(tmpCreateObj, transform.position, tmpCreateObj.transform.rotation) as GameObject;
                bomb explBomb = null;
                // A sprite locator can replace the given position as the spawn point.
                if (data.createObjectUseLocator)
                {
                    tmpObj.transform.position = animator.GetLocator(data.createObjectLocator).position;
                }
                else
                {
                    tmpObj.transform.position = pos;
                }

                if (tmpObj.GetComponent<AudioSource>() != null)
                {
                    tmpObj.GetComponent<AudioSource>().volume = audioSource.volume;
                }
                // These types carry their attack data on a flyingAttackObject component.
                if (data.createObjectAttackType == ObjectAttackType.damage || data.createObjectAttackType == ObjectAttackType.throwObject || data.createObjectAttackType == ObjectAttackType.move || data.createObjectAttackType == ObjectAttackType.castAtTargetPosition || data.createObjectAttackType == ObjectAttackType.summon || data.createObjectAttackType == ObjectAttackType.randomInArea)
                {
                    tmpObj.GetComponent<flyingAttackObject>().attackData = data;
                }
                else if (data.createObjectAttackType == ObjectAttackType.bomb)
                {
                    explBomb = tmpObj.GetComponent<bomb>();
                    explBomb.attackData = data;
                }
                else if (data.createObjectAttackType == ObjectAttackType.projectile || data.createObjectAttackType == ObjectAttackType.windMagic || data.createObjectAttackType == ObjectAttackType.miscMagic)
                {
                    // Projectile-like magic prefers a magicProjectile component and falls back to
                    // flyingAttackObject.
                    if (tmpObj.GetComponent<magicProjectile>() != null)
                    {
                        tmpObj.GetComponent<magicProjectile>().attackData = data;
                    }
                    else
                    {
                        tmpObj.GetComponent<flyingAttackObject>().attackData = data;
                    }
                }

                // Locator rotation is combined only for misc magic and thrown objects.
                if (data.createObjectUseLocatorRotation)
                {
                    if (data.createObjectAttackType == ObjectAttackType.miscMagic || data.createObjectAttackType == ObjectAttackType.throwObject)
                    {
                        if (animator != null)
                        {
                            tmpObj.transform.rotation *= animator.GetLocator(data.createObjectLocator).rotation;
                        }
                    }
                }

                // Sprite objects are mirrored with FlipX when the character is flipped. Other
                // objects are rotated 180° about z when flipping applies.
                if (data.createObjectType == CreateObjectType.sprite)
                {
                    if (animator.isFlippedX)
                    {
                        SpriteFactory.Sprite tmpSprite = tmpObj.GetComponent<SpriteFactory.Sprite>();
                        if (data.createObjectFlip && tmpSprite != null)
                        {
                            tmpSprite.FlipX();
                        }
                    }

                }
                else
                {
                    if (animator != null)
                    {
                        if (animator.isFlippedX)
                        {
                            if (data.createObjectFlip)
                            {
                                tmpObj.transform.Rotate(0, 0, 180);
                            }
                        }
                        else
                        {
                            if (data.createObjectFlip)
                            {
                                if (faceDirection == -1)
                                {
                                    tmpObj.transform.Rotate(0, 0, 0);
                                }
                                else
                                {
                                    tmpObj.transform.Rotate(0, 0, 180);
                                }
                            }
                        }
                    }
                }

                //bind events
                if (data.createObjectAttackType == ObjectAttackType.bomb)
                {
                    // Bomb hits come from the explosion object's flyingAttackObject, not from the
                    // bomb itself.
                    flyingAttackObject exploObj = explBomb.explosionObj.GetComponent<flyingAttackObject>();
                    exploObj.ObjectHit += new flyingAttackObject.hitTarget(FlyingObjHit);
                }
                else if (data.createObjectAttackType == ObjectAttackType.projectile)
                {
                    // Projectiles also bind their magic explosion object when it has a
                    // flyingAttackObject.
                    tmpObj.GetComponent<flyingAttackObject>().ObjectHit += new flyingAttackObject.hitTarget(FlyingObjHit);
                    tmpObj.GetComponent<flyingAttackObject>().Vol = audioSource.volume;
                    if (tmpObj.GetComponent<magicProjectile>() && tmpObj.GetComponent<magicProjectile>().explosionObj != null)
                    {
                        flyingAttackObject tmpExplosion = tmpObj.GetComponent<magicProjectile>().explosionObj.GetComponent<flyingAttackObject>();
                        if (tmpExplosion != null)
                        {
                            tmpExplosion.ObjectHit += new flyingAttackObject.hitTarget(FlyingObjHit);
                        }
                    }
                }
                else
                {
                    tmpObj.GetComponent<flyingAttackObject>().ObjectHit += new flyingAttackObject.hitTarget(FlyingObjHit);
                    if (audioSource != null)
                    {
                        tmpObj.GetComponent<flyingAttackObject>().Vol = audioSource.volume;
                    }
                    // Other objects take this character's layer.
                    tmpObj.layer = gameObject.layer;
                }

                // Registered before activation so waitToKill sees it immediately.
                objList.Add(tmpObj);
                tmpObj.SetActive(true);

                Rigidbody tmpRigi = tmpObj.GetComponent<Rigidbody>();
                if (data.createObjectAttackType == ObjectAttackType.bomb)
                {
                    // Aimed bombs solve the launch speed for the fixed angle in
                    // createObjectForce.y (degrees): v = (1/cosθ)·√(0.5·g·d² / (d·tanθ + dH)),
                    // where dH is the thrower's height above the target.
                    if (data.createObjectAimTarget)
                    {
                        //Ang = atan(v^2 +- sqrt(pow(v,4) - g*(g*x^2 + 2*y*v^2)))/gx)
                        float gravity = Physics.gravity.magnitude;
                        float ang = data.createObjectForce.y * Mathf.Deg2Rad;
                        GameObject tmpObjTarget = GetComponent<EnemyAI1>().objPlayer;
                        if (tmpObjTarget != null)
                        {
                            Vector3 targetPos = tmpObjTarget.transform.position;
                            float dist = Vector3.Distance(targetPos, transform.position);
                            float dH = transform.position.y - targetPos.y;
                            // Example: θ = 45°, d = 10, dH = 0, g = 9.81 gives √(490.5/10) ≈ 7.00
                            // and v ≈ 9.90, so the y and z components are each about 7.00.
                            float v = (1 / Mathf.Cos(ang)) * Mathf.Sqrt((0.5f * gravity * Mathf.Pow(dist, 2)) / ((dist * Mathf.Tan(ang)) + (dH)));
                            Vector3 vecPower = new Vector3(0, v * Mathf.Sin(ang), v * Mathf.Cos(ang));
                            // Vector3.Angle is unsigned, so the rotation about y only sets the
                            // spread, and the facing multiplier on x picks the side.
                            float turnAngle = Vector3.Angle(Vector3.forward, targetPos - transform.position);
                            Vector3 finalAngle = Quaternion.AngleAxis(turnAngle, Vector3.up) * vecPower;
                            tmpRigi.velocity = new Vector3(finalAngle.x * faceDirection, finalAngle.y, finalAngle.z);
                        }
                        else
                        {
                            // Without a target the bomb is still launched with no velocity set,
                            // and the thrower returns to stand.
                            animator.Play("stand");
                        }
                    }
                    else
                    {
                        // Unaimed bombs get an impulse mirrored by facing.
                        tmpRigi.AddForce(new Vector3(data.createObjectForce.x * faceDirection, data.createObjectForce.y, data.createObjectForce.z), ForceMode.Impulse);
                    }
                    // A fixed spin opposite to facing. Explosion callbacks run Bomb_BombExplosion.
                    tmpRigi.AddTorque(new Vector3(0, 0, 15 * -faceDirection));
                    explBomb.BombExplosion += new bomb.bombExplosion(Bomb_BombExplosion);
                }

                if (data.createObjectAttackType == ObjectAttackType.throwObject)
                {
                    // With a locator direction the force is applied in the object's local space.
                    // Its x is mirrored only when no locator rotation already orients it.
                    if (data.createObjectUseLocatorDir)
                    {
                        if (data.createObjectUseLocatorRotation)
                        {
                            tmpRigi.AddRelativeForce(new Vector3(data.createObjectForce.x, data.createObjectForce.y, data.createObjectForce.z), ForceMode.Impulse);
                        }
                        else
                        {
                            tmpRigi.AddRelativeForce(new Vector3(data.createObjectForce.x * faceDirection, data.createObjectForce.y, data.createObjectForce.z), ForceMode.Impulse);
                        }
                    }
                    else
                    {
                        tmpRigi.AddForce(new Vector3(data.createObjectForce.x * faceDirection, data.createObjectForce.y, data.createObjectForce.z), ForceMode.Impulse);
                    }
                    if (data.createObjectTorque != Vector3.zero)
                    {
                        tmpRigi.AddTorque(data.createObjectTorque * faceDirection);
                    }
                }

                if (data.createObjectAttackType == ObjectAttackType.summon)
                {
                    // Integer Random.Range excludes the maximum, so each factor is -1 or 0 and the
                    // force spreads only backward or not at all on x and z.
                    int randMinX = UnityEngine.Random.Range(-1, 1);
                    int randMinZ = UnityEngine.Random.Range(-1, 1);
                    // For summons createObjectTorque serves as a position offset, not a spin.
                    tmpObj.transform.position += data.createObjectTorque;
                    tmpObj.GetComponent<summonPoint>().summonQty = data.createObjectCount;
                    tmpObj.GetComponent<summonPoint>().ReadySummon += new summonPoint.readyToSummon(MainControl_ReadySummon);
                    tmpObj.GetComponent<summonPoint>().summonObjectName = data.createObjectSummonName;
                    tmpRigi.AddForce(new Vector3(data.createObjectForce.x * randMinX, data.createObjectForce.y, data.createObjectForce.z * randMinZ), ForceMode.Impulse);
                }

                // Following objects lock onto the explicit target. Otherwise they use the enemy
                // component's current player or its previous target, and the target position is
                // fixed at spawn.
                if (data.createObjectFollowType == FollowTarget.fullForce || data.createObjectFollowType == FollowTarget.fullMove)
                {
                    flyingAttackObject tmpObjFly = tmpObj.GetComponent<flyingAttackObject>();
                    if (target == null)
                    {
                        GameObject targetObj = GetComponent<enemy>().objPlayer;
                        if (targetObj == null)
                        {
                            GameObject preObj = GetComponent<enemy>().prevObjTarget;
                            if (preObj != null)
                            {
                                targetObj = preObj;
                            }
                        }
                        if (targetObj != null)
                        {
                            tmpObjFly.target = targetObj;
                            tmpObjFly.lockPosition = targetObj.transform.position;
                        }
                    }
                    else
                    {
                        tmpObjFly.target = target;
                        tmpObjFly.lockPosition = target.transform.position;
                    }
                }

                // Uses the stage's attack area, asking the stage to resolve one if none is set,
                // and moves the object to a random point inside its BoxCollider.
                if (data.createObjectAttackType == ObjectAttackType.randomInArea)
                {
                    GameObject attackZone = StageControl.mainStageControl.areaAttackRange;
                    if (attackZone == null)
                    {
                        attackZone = StageControl.mainStageControl.GetAreaAttackColldier();
                    }
                    if (attackZone != null && attackZone.GetComponent<BoxCollider>())
                    {
                        Vector3 randomPos = StageControl.mainStageControl.getRandomPointInCollider(attackZone.GetComponent<BoxCollider>());
                        tmpObj.transform.position = randomPos;
                    }
                }

                if (data.createObjectAttackType == ObjectAttackType.castAtTargetPosition)
                {
                    if (data.createObjectUpdateTargetPos)
                    {
                        // The target position comes from the given target, otherwise the enemy's
                        // previous target, otherwise the closest target. Without any, the spawn
                        // position stays as passed.
                        GameObject targetObj = target;
                        if (target == null)
                        {

                            if (GetComponent<enemy>().prevObjTarget != null)
                            {
                                targetObj = GetComponent<enemy>().prevObjTarget;
                            }
                            else
                            {
                                targetObj = GetComponent<enemy>().findClosestTarget();
                            }
                        }

                        if (targetObj != null)
                        {
                            pos = targetObj.transform.position;
                        }

                        // On-ground casts sit 0.005 above the bottom of this character's falling
                        // collider.
                        if (data.createObjectOnGround)
                        {
                            pos.y = getGroundPos().y + 0.005f;
                        }

                        tmpObj.transform.position = pos;
                    }
                    else
                    {
                        if (data.createObjectOnGround)
                        {
                            pos.y = getGroundPos().y + 0.005f;
                        }

                        tmpObj.transform.position = pos;
                    }
                }

                // Moving types take the character's facing as their travel direction.
                if (data.createObjectAttackType == ObjectAttackType.move || data.createObjectAttackType == ObjectAttackType.projectile || data.createObjectAttackType == ObjectAttackType.windMagic || data.createObjectAttackType == ObjectAttackType.miscMagic)
                {
                    tmpObj.GetComponent<flyingAttackObject>().moveDirection = faceDirection;
                }
                // Every created object is removed after lifeTime, which also releases waitToKill.
                StartCoroutine(RemoveObjAfter(objList, data.createObjectAttackType, tmpObj, lifeTime));
            }
        }

        void MainControl_ReadySummon(GameObject spawnInfo, Vector3 offset, float delay)
        {
            // Builds spawn data from the summon point's name and quantity. The Summon event is
            // raised after the point's delay.
            StageControl.spawnData spData = new StageControl.spawnData();
            spData.enemyName = spawnInfo.GetComponent<summonPoint>().summonObjectName;
            spData.count = spawnInfo.GetComponent<summonPoint>().summonQty;
            StartCoroutine(SummonAllyAfter(spData, spawnInfo, offset, delay));
        }
        IEnumerator SummonAllyAfter(StageControl.spawnData spData, GameObject spawnInfo, Vector3 offset, float delay)
        {
            yield return new WaitForSeconds(delay);
            if (Summon != null)
            {
                Summon(spData, spawnInfo, offset, this.gameObject);
            }
        }
        public Vector3 getGroundPos()
        {
            // Prefers the "fallingobject" collider and falls back to "fallingBody". The result is
            // that collider's bottom, since max.y minus size.y is the lowest y, at its max x and
            // z.
            SpriteFactory.ColliderInfo tmpCollider = animator.GetCollider("fallingobject");
            if (tmpCollider == null)
            {
                tmpCollider = animator.GetCollider("fallingBody");
            }
            Collider col = tmpCollider.collider3D;
            Vector3 posY2 = new Vector3(col.bounds.max.x, col.bounds.max.y - col.bounds.size.y, col.bounds.max.z);
            return posY2;
        }

        public Collider getBodyCollider()
        {
            // Requires the sprite to define a "body" collider.
            Collider col = animator.GetCollider("body").collider3D;
            return col;
        }

        void Bomb_BombExplosion(GameObject bombObj, GameObject explObj, int soundIdx, float soundVol = 1.0f, bool shakeCamWhenExplode = true)
        {
            // Sound index -1 means silent. The hit handler is bound to the explosion object so its
            // hits resolve through FlyingObjHit.
            if (soundIdx != -1)
            {
                playSound(soundIdx, soundVol);
            }
            if (shakeCamWhenExplode)
            {
                shakeCam("Bomb");
            }
            flyingAttackObject exploObj = explObj.GetComponent<flyingAttackObject>();
            exploObj.ObjectHit += new flyingAttackObject.hitTarget(FlyingObjHit);

        }

        IEnumerator RemoveObjAfter(List<GameObject> objList, ObjectAttackType type, GameObject tmpObj, float delay)
        {
            yield return new WaitForSeconds(delay);
            // Bombs unhook the explosion handler first. Removing a newly created delegate works
            // because delegates compare by target and method.
            if (type == ObjectAttackType.bomb && tmpObj != null)
            {
                flyingAttackObject exploObj = tmpObj.GetComponent<bomb>().explosionObj.GetComponent<flyingAttackObject>();
                exploObj.ObjectHit -= new flyingAttackObject.hitTarget(FlyingObjHit);
            }
            // Removed from the list even if already destroyed, so waitToKill is never left
            // waiting.
            objList.Remove(tmpObj);
            if (tmpObj != null)
            {
                Destroy(tmpObj);
            }
        }

        public IEnumerator waitLerpEnd()
        {
            // Covers both an active move and one still waiting in lerpWithDelay.
            while (_lerp || _lerpWaiting)
            {
                yield return null;
            }
        }

        public virtual void spAttack(string spName)
        {
            spAttack(spName, 0);
        }

        public virtual void spAttack(string spName, float t)
        {
            // Always requires ground and no skill cooldown. Beyond that it must be idle and not
            // already in a special attack, or inside a cancel window into a different special
            // attack, or in an ultra-cancel animation with an attack that allows it.
            if ((!isRecoverying() && !isSPAttacking() && !characterData.isSkillCoolingDown(spName) && grounded) || (spCancel && !isSPAttacking(spName) && !characterData.isSkillCoolingDown(spName) && grounded) || (canUltraCancel(spName) && !characterData.isSkillCoolingDown(spName) && grounded))
            {
                // An unknown name throws once the other conditions pass. spCancel is consumed
                // before that check.
                SpecialAttack spData = characterData.specialAttacks.Find(delegate(SpecialAttack item) { return item.name == spName; });
                spCancel = false;
                if (spData != null)
                {
                    // The cost must be strictly below current SP. Example: 50 SP cannot pay a cost
                    // of 50.
                    if (characterData.sp > spData.spCost)
                    {
                        if (SPAttackStart != null)
                        {
                            SPAttackStart(this.gameObject, spData);
                        }
                        _spAttacking = true;
                        characterData.sp -= spData.spCost;
                        // A running scripted move is dropped so the special attack owns the body,
                        // which stays kinematic until startSPAttack ends.
                        if (isLerp()) { stopLerp(); }
                        if (spData.castSPEffect)
                        {
                            if (characterData.spCastSoundIdx > -1)
                            {

                                playSound(characterData.spCastSoundIdx, characterData.spSoundVol);
                            }
                            // t of -1 keeps the cast sound but suppresses the cast particle.
                            if (t != -1)
                            {
                                emitParticleSystem(characterData.spCastParticleIdx, new Vector3(transform.position.x, transform.position.y + 1.2f, transform.position.z));
                            }
                        }

                        Vector3 tmpPosition = new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z);
                        gameObject.GetComponent<Rigidbody>().isKinematic = true;
                        animator.Play(spName);
                        // A non-zero t freezes the animation for the cast time, and startSPAttack
                        // waits the same time before its steps.
                        if (t != 0)
                        {
                            animator.Pause(t);
                            StartCoroutine(startSPAttack(characterData.spCastParticleIdx, tmpPosition, spData, t));
                        }
                        else
                        {
                            StartCoroutine(startSPAttack(characterData.spCastParticleIdx, tmpPosition, spData, t));

                        }

                        // Cleared at once; isSPAttacking relies on the playing animation instead.
                        _spAttacking = false;
                    }
                }
                else
                {
                    throw new System.SystemException("Error: Cannot find the special attack data");
                }
            }
        }
        #endregion
        //====================================================
        #region "check this object's information"
        public bool isTarget(string tagName)
        {
            // Membership test against the target tag list. A null list means no targets.
            if (characterData.targetTags != null)
            {
                foreach (string target in characterData.targetTags)
                {
                    if (target == tagName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool isAlly(string tagName)
        {
            // Same test against the allies list.
            if (characterData.alliesTags != null)
            {
                foreach (string target in characterData.alliesTags)
                {
                    if (target == tagName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool isSPAttacking()
        {
            // True while any special attack animation plays on an active animator. Names missing
            // from the sprite are logged and skipped. The _spAttacking flag is cleared whenever
            // the result is false.
            if (characterData.specialAttacks == null)
            {
                return false;
            }
            if (animator != null)
            {
                if (animator.isActive)
                {

                    foreach (SpecialAttack atk in characterData.specialAttacks)
                    {
                        try
                        {
                            if (animator.IsAnimationPlaying(atk.name))
                            {
                                return true;
                            }
                        }
                        catch (System.Exception)
                        {
                            Debug.LogWarning(atk.name + " is not found in sprite!!");
                        }
                    }
                }
            }
            _spAttacking = false;
            return _spAttacking;
        }

        public bool isSPAttacking(string spName)
        {
            // True only when spName is a listed special attack and its animation is playing.
            if (characterData.specialAttacks == null)
            {
                return false;
            }
            if (animator != null)
            {
                if (animator.isActive)
                {
                    foreach (SpecialAttack atk in characterData.specialAttacks)
                    {
                        try
                        {
                            if (atk.name == spName)
                            {
                                return animator.IsAnimationPlaying(spName);
                            }
                        }
                        catch (System.Exception)
                        {
                            Debug.LogWarning(atk.name + " is not found in sprite!!");
                        }
                    }
                }
            }
            return false;
        }

        public bool isMoving()
        {
            return animator.IsAnimationPlaying("walking");

        }

        public bool isThrowingItem()
        {
            // Only player-tagged characters can be throwing. Either phase counts.
            if (gameObject.tag == "player")
            {
                if (animator.IsAnimationPlaying("throwItemCharge"))
                {
                    return true;
                }
                else if (animator.IsAnimationPlaying("throwItemRelease"))
                {
                    return true;
                }
            }
            return false;
        }

        public bool isItemCharaging()
        {
            if (gameObject.tag == "player" && animator.IsAnimationPlaying("throwItemCharge"))
            {
                return true;
            }
            return false;
        }

        public bool isAttacking()
        {
            // Only attacks flagged isAnimate count. Players also count item throws as attacking.
            if (characterData.attackDatas == null)
            {
                return false;
            }
            if (animator != null)
            {
                foreach (AttackData atk in characterData.attackDatas)
                {
                    if (atk.isAnimate)
                    {
                        if (animator.IsAnimationPlaying(atk.name))
                        {
                            return true;
                        }
                    }
                }
            }
            if (gameObject.tag == "player")
            {
                return isThrowingItem();
            }
            return false;

        }

        public bool canUltraCancel(string spName)
        {
            // Requires both a current animation in the ultra-cancel list and a special attack
            // marked ultraCancel.
            SpecialAttack spData = characterData.specialAttacks.Find(delegate(SpecialAttack item) { return item.name == spName; });
            if (animator != null)
            {
                if (characterData.ultraCancelSpriteName != null)
                {
                    foreach (string rcr in characterData.ultraCancelSpriteName)
                    {
                        if (animator.IsAnimationPlaying(rcr))
                        {
                            if (spData != null)
                            {
                                if (spData.ultraCancel)
                                {
                                    Debug.Log(name + " Ultra cancel !");
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        public bool isRecoverying()
        {
            // True while any listed recovery animation plays. Attacks, jumps, moves, special
            // attacks and object spawns all refuse to start while it is true.
            if (animator != null)
            {
                if (characterData.recoverySpriteName != null)
                {
                    foreach (string rcr in characterData.recoverySpriteName)
                    {
                        if (animator.IsAnimationPlaying(rcr))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public bool isRunning()
        {
            // Characters without running never report running.
            if (!characterData.runEnable) { return false; }
            return animator.IsAnimationPlaying("run");
        }

        //dodge
        public bool isDodging()
        {
            // Only characters with dodging enabled can report it.
            if (animator != null)
            {
                if (characterData != null)
                {
                    if (characterData.dodgeEnable)
                    {
                        return animator.IsAnimationPlaying("dodge");
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
        public bool isDodgeAttacking()
        {
            if (animator != null)
            {
                // Reads the dodge attack's animation name, so dodgeAttackIdx must index
                // attackDatas.
                if (characterData.dodgeEnable && characterData.dodgeAttackIdx != -1)
                {
                    return animator.IsAnimationPlaying(characterData.attackDatas[characterData.dodgeAttackIdx].name);
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
        public bool isRuningAttack()
        {
            if (animator != null)
            {
                // Reports the "dodge-attack" animation, gated by runEnable rather than
                // dodgeEnable.
                if (characterData.runEnable)
                {
                    return animator.IsAnimationPlaying("dodge-attack");
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        //raycast to check the object collision
        public bool lerpRaycast(Vector3 fromPosition, Vector3 toPosition, out RaycastHit hitTest, float distance = 0)
        {
            // Discards the direction for callers that only need the hit.
            Vector3 dir;
            return lerpRaycast(fromPosition, toPosition, out hitTest, out dir, distance);
        }

        /// <summary>
        /// The direction is measured from the rigidbody but the ray starts at fromPosition. With
        /// the default distance it is normalized. Example: (0,0,0) to (3,4,0) gives distance 5 and
        /// heading (0.6, 0.8, 0). The first array entry tagged or layered "obstacle" is reported.
        /// </summary>
        public bool lerpRaycast(Vector3 fromPosition, Vector3 toPosition, out RaycastHit hitTest,
            out Vector3 dir, float distance = 0)
        {
            Vector3 direction = toPosition - _rigidbody.position;
            if (distance == 0)
            {
                distance = Vector3.Distance(fromPosition, toPosition);
            }
            Vector3 heading = direction / distance;
            dir = heading;

            Debug.DrawRay(_rigidbody.position, heading, Color.magenta, 0.5f);
            RaycastHit[] hitInfo = Physics.RaycastAll(fromPosition, heading, distance);

            for (int i = 0; i < hitInfo.Length; i++)
            {
                if (hitInfo[i].transform.tag == "obstacle" || LayerMask.LayerToName(hitInfo[i].transform.gameObject.layer) == "obstacle")
                {
                    hitTest = hitInfo[i];
                    return true;
                }
            }

            hitTest = new RaycastHit();
            return false;

        }

        public bool isCounter()
        {
            // The block-state queries all return false when blocking is disabled for the
            // character.
            if (characterData.blockEnable)
            {
                return animator.IsAnimationPlaying("counter");
            }
            return false;
        }

        public bool isBlocking()
        {
            if (characterData.blockEnable)
            {
                return animator.IsAnimationPlaying("block");
            }
            return false;
        }

        public bool isBlockRelease()
        {
            if (characterData.blockEnable)
            {
                return animator.IsAnimationPlaying("blockrelease");
            }
            else
            {
                return false;
            }
        }

        public bool isBlockingHit()
        {
            if (characterData.blockEnable)
            {
                return animator.IsAnimationPlaying("blockhit");
            }
            else
            {
                return false;
            }
        }

        public IEnumerator blockLock(float t)
        {
            // Keeps a new block from starting until t seconds pass.
            _blockLocking = true;
            yield return new WaitForSeconds(t);
            _blockLocking = false;
        }
        public IEnumerator block()
        {
            // Must be grounded and free of recovery, special attacks and counters. During a block
            // hit it waits for that animation to end and rechecks, then re-enters block at frame 1
            // while EP lasts.
            if (!isRecoverying() && !isSPAttacking() && !isCounter() && grounded)
            {
                if (isBlockingHit())
                {
                    while (isBlockingHit())
                    {
                        yield return null;
                    }
                    if (!isRecoverying() && !isSPAttacking() && !isCounter() && grounded)
                    {
                        if (characterData.costEPPerSecs(characterData.blockCostEP))
                        {
                            animator.PlayAtFrame("block", 1);
                        }
                        else if (isBlocking())
                        {
                            blockRelease();
                        }

                    }


                }
                else
                {
                    // EP is charged per second while holding block. Running out mid-block releases
                    // it and locks blocking for blockLockTime.
                    if (characterData.costEPPerSecs(characterData.blockCostEP) && !_blockLocking)
                    {
                        animator.Play("block");
                    }
                    else if (isBlocking())
                    {
                        blockRelease();
                        StartCoroutine(blockLock(blockLockTime));
                    }
                }
            }
        }
        public void blockRelease()
        {
            if (isBlocking())
            {
                animator.Play("blockrelease");
            }
        }
        public void blockHit()
        {
            // Runs on the victim of a blocked hit, unless invincible. It costs EP, applies a small
            // push opposite to facing and a visual punch.
            if (isBlocking() || isBlockingHit())
            {
                if (!isInvincible())
                {
                    Debug.Log(gameObject.name + " has block the attack!");
                    animator.Play("blockhit");
                    characterData.blockRecovery();
                    characterData.costEPForce(characterData.blockHitCostEP);
                    _rigidbody.AddForce(new Vector3(6 * -faceDirection, 0, 0));
                    if (characterData.blockHitSoundIdx > -1)
                    {
                        playSound(characterData.blockHitSoundIdx, characterData.blockHitSoundVol);
                    }
                    iTween.PunchPosition(gameObject, new Vector3(0.75f * -faceDirection, 0, 0), 0.55f);
                }
            }
        }
        public void Reversal(float hor)
        {
            // Only for an airborne, living, knocked-down character with reversal enabled and not
            // yet used this flight. The "reversal" child must also be active.
            if (!grounded && !hasDied && isKnockdown && !isReversal() && characterData.reversalEnable && _canReversal)
            {
                Transform hitCol = transform.Find("reversal");
                if (hitCol != null && hitCol.gameObject.activeInHierarchy)
                {
                    // Stick input inside ±0.5 defaults to backwards. Example: facing 1 with input
                    // 0.2 becomes -1, giving a force of -reversalForce.x on x.
                    if (hor < 0.5f && hor > -0.5f)
                    {
                        hor = -faceDirection;
                    }
                    Vector3 revForce = new Vector3(characterData.reversalForce.x * hor, characterData.reversalForce.y, characterData.reversalForce.z);
                    animator.Play("reversal");
                    StartCoroutine(reversal(revForce));
                    StartCoroutine(waitJumpEnd());
                }
            }
        }

        IEnumerator reversal(Vector3 _revForce)
        {
            // Motion is zeroed first and then checked after 0.03 s. If the reversal animation was
            // already replaced, the character is knocked down again instead.
            _rigidbody.velocity = Vector3.zero;
            _rigidbody.WakeUp();
            yield return new WaitForSeconds(0.03f);
            if (isReversal())
            {
                if (characterData.reversalParticleIdx != -1)
                {
                    emitParticleSystem(characterData.reversalParticleIdx, transform.position);
                }

                // Ground checking pauses briefly so the launch is not cancelled. The reversal is
                // locked until landing and the knockdown ends.
                StartCoroutine(disableGroundCheck(0.2f));
                _canReversal = false;
                _jumping = true;
                isKnockdown = false;
                grounded = false;
                _rigidbody.velocity = new Vector3(_revForce.x, _revForce.y, 0);
            }
            else
            {
                hitDown();
            }
        }

        public bool isJumpAttacking()
        {
            List<AttackData> atks = characterData.attackDatas;
            // When the first jump attack is enabled only it is checked. Jump attack 2 is checked
            // only when the first is disabled.
            if (characterData.jumpAttackEnable)
            {
                return animator.IsAnimationPlaying(atks[characterData.jumpAttackIdx].name);
            }
            else if (characterData.jumpAttack2Enable)
            {
                return animator.IsAnimationPlaying(atks[characterData.jumpAttack2Idx].name);
            }
            else
            {
                return false;
            }
        }

        public bool isJumping()
        {
            if (animator != null)
            {
                if (characterData.jumpEnable)
                {
                    // The jump animation or the _jumping flag set by startJump and reversal both
                    // count.
                    if (animator.IsAnimationPlaying("jump"))
                    {
                        return true;
                    }
                    else
                    {
                        return _jumping;
                    }
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        public virtual void jump()
        {
            jump(0, false);
        }

        public void runningJump()
        {
            // Running jumps always use the running horizontal power.
            jump(characterData.runJumpPowerX, true);
        }


        public virtual void jump(float forward, bool running = false)
        {
            // Must be grounded and not recovering, in a special attack or blocking. The take-off
            // itself waits characterData.jumpDelay.
            if (grounded && !isRecoverying() && !isSPAttacking() && !isBlocking())
            {
                StartCoroutine(startJump(forward, characterData.jumpDelay, running));
            }
        }

        public IEnumerator startJump(float forward, float delay, bool running = false)
        {
            // Attacks stay disabled during the take-off delay, and ground checking pauses 0.46 s
            // so the launch is not re-grounded.
            _jumping = true;
            _disableAttack = true;
            spCancel = false;
            StartCoroutine(disableGroundCheck(0.46f));
            animator.Play("jump");
            yield return new WaitForSeconds(delay);
            _disableAttack = false;
            StartCoroutine(waitJumpEnd());
            if (characterData.dodgeSoundIdx > -1)
            {
                playSound(characterData.dodgeSoundIdx, characterData.dodgeSoundVol);
            }
            // Launches only if still grounded and idle after the delay.
            if (grounded && !isRecoverying() && !isSPAttacking())
            {
                grounded = false;
                _rigidbody.isKinematic = false;
                // Input inside ±0.3 jumps straight up. Example: forward 0.5 facing -1 gives x =
                // -jumpPowerX.
                if (forward > 0.3 || forward < -0.3)
                {
                    //jump forward
                    if (running)
                    {
                        _rigidbody.velocity = new Vector3(characterData.runJumpPowerX * faceDirection, characterData.jumpPowerY, 0);
                    }
                    else
                    {
                        _rigidbody.velocity = new Vector3(characterData.jumpPowerX * faceDirection, characterData.jumpPowerY, 0);
                    }
                }
                else
                {
                    //jump up
                    _rigidbody.velocity = new Vector3(0, characterData.jumpPowerY, 0);
                }
            }
        }

        public IEnumerator startJump(Vector3 direction, float delay, bool running = false)
        {
            // Vector form: the velocity is used unmirrored, ground checking pauses only 0.25 s,
            // and special attacks do not block the launch.
            _jumping = true;
            _disableAttack = true;
            spCancel = false;
            StartCoroutine(disableGroundCheck(0.25f));
            animator.Play("jump");
            yield return new WaitForSeconds(delay);
            _disableAttack = false;
            StartCoroutine(waitJumpEnd());
            if (characterData.dodgeSoundIdx > -1)
            {
                playSound(characterData.dodgeSoundIdx, characterData.dodgeSoundVol);
            }
            if (grounded && !isRecoverying())
            {
                grounded = false;
                _rigidbody.isKinematic = false;
                _rigidbody.velocity = direction;
            }
        }

        IEnumerator waitJumpEnd()
        {
            // Waits out the jump and any reversal. A still-airborne, idle character then shows
            // jumpEnd when exactly at rest, otherwise falling.
            while (animator.IsAnimationPlaying("jump"))
            {
                yield return null;
            }
            while (animator.currentAnimation == "reversal")
            {
                yield return null;
            }
            if (!grounded && !isRecoverying() && !isAttacking())
            {
                if (Rigidbody.velocity == Vector3.zero)
                {
                    animator.Play("jumpEnd");
                }
                else
                {
                    animator.Play("falling");
                }
            }
        }

        public virtual void dodge()
        {
            dodge(0f);
        }

        public virtual void dodge(float z)
        {
            // Horizontal dodge follows facing, while z is scaled by the input. Example: z 0 dodges
            // purely along x.
            dodge(characterData.dodgeForce.x * faceDirection, characterData.dodgeForce.y, characterData.dodgeForce.z * z);
        }

        public virtual void dodge(float x, float y, float z)
        {
            // Must be grounded and not recovering, dodging, dodge-attacking, in a special attack
            // or blocking. A zero dodgeDistant is treated as missing dodge data.
            if (!isRecoverying() && !isDodging() && !isSPAttacking() && !isDodgeAttacking() && !isBlocking() && grounded)
            {
                if (characterData.dodgeDistant != Vector3.zero)
                {
                    // EP is charged up front. canDodgeAttack is closed until a frame event opens
                    // it.
                    if (characterData.costEP(characterData.dodgeCostEP))
                    {
                        Vector3 toPos = new Vector3(x, y, z);
                        canDodgeAttack = false;
                        if (characterData.dodgeDustIdx > -1)
                        {
                            emitParticleSystem(characterData.dodgeDustIdx, transform.position + characterData.dodgeDustPos);

                        }
                        animator.Play("dodge");
                        // Ground checking pauses 0.35 s so the dodge's small hop is not cut short.
                        StartCoroutine(disableGroundCheck(0.35f));
                        _rigidbody.isKinematic = false;
                        grounded = false;
                        _rigidbody.velocity = new Vector3(x, y, z);
                        if (characterData.dodgeSoundIdx > -1)
                        {
                            playSound(characterData.dodgeSoundIdx, characterData.dodgeSoundVol);
                        }
                        StartCoroutine(waitLerpEnd());
                    }
                }
                else
                {
                    print(" warning! no dodge data but the character still try to do.");
                }
            }
        }

        public virtual void flip()
        {
            // Each call toggles the sprite flip and sets faceDirection to match the art. Example:
            // left-facing art that is unflipped becomes flipped, facing 1.
            if (defaultFaceDirection == ImageFaceDirection.DirectionLeft)
            {
                if (animator.isFlippedX)
                {
                    faceDirection = -1.0f;
                    animator.FlipX();
                }
                else
                {
                    faceDirection = 1.0f;
                    animator.FlipX();
                }
            }
            else
            {
                if (animator.isFlippedX)
                {
                    faceDirection = 1.0f;
                    animator.FlipX();
                }
                else
                {
                    faceDirection = -1.0f;
                    animator.FlipX();
                }
            }

        }

        public virtual void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent)
        {
            // Frame events from the sprite animation set grounded, cancel windows and kinematic
            // state at exact frames. Unknown strings are ignored.
            switch(frameEvent.eventString){
                case "setOnGround":
                    grounded = true;
                    break;
                case "setOnAir":
                    grounded = false;
                    break;
                case "setSPCancelTrue":
                    setSPCancelTrue();
                    break;
                case "setSPCancelFalse":
                    setSPCancelFalse();
                    break;
                case "setDodgeAttackTrue":
                    setCanDodgeAttackTrue();
                    break;
                case "setDodgeAttackFalse":
                    setCanDodgeAttackFalse();
                    break;
                case "setKinematicTrue":
                    _rigidbody.isKinematic = true;
                    break;
                case "setKinematicFalse":
                    _rigidbody.isKinematic = false;
                    break;
                case "emitDust":
                    emitDust();
                    break;
                default:
                    break;
            }
        }

        public int getTotalHit()
        {
            return totalHit;
        }

        public void playSound(int[] idx, float vol)
        {
            // Every index plays at the same volume. A null or empty array is silent.
            if (idx != null && idx.Length > 0)
            {
                foreach (int row in idx)
                {
                    playSound(row, vol);
                }
            }
        }

        public void playSound(int idx, float vol)
        {
            // Out-of-range indices and a missing AudioSource are skipped silently.
            if (idx > -1 && audioSource != null && idx < audioClip.Length)
            {
                audioSource.PlayOneShot(audioClip[idx], vol);
            }
        }

        public void playSoundDelay(int[] idx, float vol, float delay)
        {
            // Starts one delayed coroutine per index, all with the same delay.
            if (idx != null && idx.Length > 0)
            {
                foreach (int row in idx)
                {
                    StartCoroutine(SoundDelay(row, vol, delay));
                }
            }
        }
        public void playSoundDelay(int idx, float vol, float delay)
        {

            StartCoroutine(SoundDelay(idx, vol, delay));
        }

        IEnumerator SoundDelay(int idx, float vol, float delay)
        {
            // The range checks happen at play time in playSound.
            yield return new WaitForSeconds(delay);
            playSound(idx, vol);
        }

        public Vector3 getBodySize()
        {
            // Returns the unscaled local size of the "body" child's BoxCollider.
            BoxCollider col = gameObject.transform.Find("body").GetComponent<BoxCollider>();
            Vector3 size = col.size;
            return size;
        }

        public Vector3 getHitBoxSize()
        {
            // Same for the "hit" child.
            BoxCollider col = gameObject.transform.Find("hit").GetComponent<BoxCollider>();
            Vector3 size = col.size;
            return size;
        }

        public bool FlyingObjHit(SpriteFactory.SpriteCollider.CollisionData data, GameObject gameObj)
        {
            // Hit handler for spawned objects. The object's hit resolves through
            // OnTriggerEnterSprite as if this character's collider had touched the target. It
            // returns true whenever the touched root's tag is a target, even when the rest is
            // skipped.
            if (isTarget((data.otherColliderGameObject.transform.root).tag))
            {
                if (gameObj != null && data.objectValue != null)
                {
                    OnTriggerEnterSprite(data);
                    flyingAttackObject tmpObj = gameObj.GetComponent<flyingAttackObject>();
                    // The kill check compares the touched object's layer name against the target
                    // tags.
                    if (isTarget(LayerMask.LayerToName(data.otherColliderGameObject.layer)))
                    {
                        if (tmpObj.attackData.createObjectKillWhenHit)
                        {
                            tmpObj.killObj();
                        }
                    }

                    // The hold-on-hit check looks in this character's received-hit list under the
                    // target's root name and the object's name.
                    if (tmpObj.holdWhenHit &&
                        !checkHasHit(
                            enterObjects,
                            data.otherColliderGameObject.transform.root.name,
                            gameObj.name
                        ))
                    {
                        StartCoroutine(tmpObj.holdObject(tmpObj.holdtime));
                        if (tmpObj.hitSound != null)
                        {

                            AudioSource tmpSound = tmpObj.GetComponent<AudioSource>();
                            if (tmpSound != null)
                            {
                                for (int i = 0; i < tmpObj.hitSound.Length; i++)
                                {
                                    tmpSound.PlayOneShot(tmpObj.hitSound[i]);
                                }
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }

        public void AddBuff(GameObject buffbase)
        {
            // Null buffs are ignored. Duplicates may be added, and RemoveBuff removes one
            // occurrence at a time.
            if (buffbase != null)
            {
                buffObjects.Add(buffbase);
            }
        }

        public void RemoveBuff(GameObject buffbase)
        {
            if (buffbase != null)
            {
                buffObjects.Remove(buffbase);
            }
        }

        public void emitDust()
        {
            // Dust is skipped when no dust effect index is set.
            if (characterData.dodgeDustIdx > -1)
            {
                emitDust(transform.position + characterData.dodgeDustPos);
            }
        }

        public void emitDust(Vector3 dustPos)
        {
            if (characterData.dodgeDustIdx > -1)
            {
                // A subscribed handler replaces the default dust particle instead of adding to it.
                if (OnEmitdust != null)
                {
                    OnEmitdust(gameObject, dustPos);
                }
                else
                {
                    emitParticleSystem(characterData.dodgeDustIdx, dustPos);
                }
            }
        }
        public void setCanDodgeAttackTrue()
        {
            canDodgeAttack = true;
        }

        public void setCanDodgeAttackFalse()
        {
            canDodgeAttack = false;
        }

        //enable the ultra cancel of sp special attack when you attacked by some attack
        public void setSPCancelTrue()
        {
            // Opened by the "setSPCancelTrue" frame event. It lets spAttack interrupt with a
            // different special attack.
            spCancel = true;
        }

        public void setSPCancelFalse()
        {
            spCancel = false;
        }

        public static void shakeCam(string presetName)
        {
            // Static helper that forwards a shake preset name to the main stage's camera shake.
            StageControl.mainStageControl.instance.ShakeCam(presetName);
        }

        public static void shakeCam()
        {
            StageControl.mainStageControl.instance.ShakeCam("VerticalShake");
        }
        #endregion
    }
}
