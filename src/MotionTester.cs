 /*
  * A Unity test component that lets a user attach weapon models to a character and play attack
  * actions defined in AttackData assets. Actions play one at a time from on-screen buttons or are
  * chained by mouse clicks. Start waits for several managers to finish loading, preloads bullet
  * actors and every weapon model, then fills the action list. Do looks up an AttackData by name
  * and expands it into five lists of timed tasks (animation, rigidbody push, bullet spawn, effect,
  * sound). Update counts down the attack's LifeTime and ticks each task, which fires once when its
  * own delay runs out. OnGUI draws one of two panels depending on Mode.
  */
 using UnityEngine;
 using System.Collections;
 using System.Collections.Generic;

public class MotionTester : MonoBehaviour
{
	/// <summary>
	/// Shown by SelectionGrid, whose selected index is cast straight to MODE, so the order must
	/// stay SINGLE then COMBO.
	/// </summary>
	private string[] ModeName = new string[]
	{
		"単発モード",
		"コンボモード"
	};

	/// <summary>
	/// Button index i is cast to WEAPON_TYPE in both GUI methods, so the order of these labels must
	/// follow the WEAPON_TYPE values; a label with no matching case only clears ActionList when
	/// clicked.
	/// </summary>
	private string[] ActionTypeName = new string[]
	{
		"ハンマー",
		"剣",
		"斧",
		"格闘",
		"弓",
		"銃"
	};

	/// <summary>
	/// Copied into ActionList by Equip (and by Start); each name goes to Do, which needs an
	/// AttackData whose AttackName is equal to it, otherwise it only logs. In combo mode they play
	/// in this order, one per click.
	/// </summary>
	private string[] HammerActionList = new string[]
	{
		"HammerAttackA",
		"HammerAttackB",
		"HammerAttackC",
		"HammerAttackD",
		"HammerAttackE",
		"HammerAttackF",
		"HammerSkillA1",
		"HammerSkillA2",
		"HammerSkillB1",
		"HammerSkillB2",
		"HammerSkillC1",
		"HammerSkillC2"
	};

	/// <summary>
	/// Shown as buttons while the hammer type is selected and passed, with every other model list,
	/// to WeaponManager.Instance.Load in Start. The default ID used by the weapon-type buttons is a
	/// separate literal in each GUI method, not read from this list.
	/// </summary>
	private string[] HammerModelList = new string[]
	{
		"Weapon00001",
		"Weapon00002",
		"Weapon00003",
		"Weapon00004",
		"Weapon00005",
		"Weapon00006",
		"Weapon00007",
		"Weapon00008",
		"Weapon00009",
		"Weapon00010",
		"Weapon00011",
		"Weapon00012",
		"Weapon00013",
		"Weapon00014",
		"Weapon00015",
		"Weapon00016",
		"Weapon00017",
		"Weapon00018",
		"Weapon00019",
		"Weapon00020",
		"Weapon00021",
		"Weapon10001",
		"Weapon10002",
		"Weapon10003",
		"Weapon10004",
		"Weapon10005",
		"Weapon10006"
	};

	/// <summary>
	/// Same layout as HammerActionList: six attacks followed by six skills, played in this order in
	/// combo mode.
	/// </summary>
	private string[] SwordActionList = new string[]
	{
		"SwordAttackA",
		"SwordAttackB",
		"SwordAttackC",
		"SwordAttackD",
		"SwordAttackE",
		"SwordAttackF",
		"SwordSkillA1",
		"SwordSkillA2",
		"SwordSkillB1",
		"SwordSkillB2",
		"SwordSkillC1",
		"SwordSkillC2"
	};

	private string[] SwordModelList = new string[]
	{
		"Weapon00065",
		"Weapon00066",
		"Weapon00067",
		"Weapon00068",
		"Weapon00069",
		"Weapon00070",
		"Weapon00071",
		"Weapon00072",
		"Weapon00073",
		"Weapon00074",
		"Weapon00075",
		"Weapon00076",
		"Weapon00077",
		"Weapon00078",
		"Weapon00079",
		"Weapon00080",
		"Weapon00081",
		"Weapon00082",
		"Weapon00083",
		"Weapon00084",
		"Weapon00085",
		"Weapon00086",
		"Weapon10007",
		"Weapon10008",
		"Weapon10009",
		"Weapon10010",
		"Weapon10011",
		"Weapon10012"
	};

	private string[] AxeActionList = new string[]
	{
		"AxeAttackA",
		"AxeAttackB",
		"AxeAttackC",
		"AxeAttackD",
		"AxeAttackE",
		"AxeAttackF",
		"AxeSkillA1",
		"AxeSkillA2",
		"AxeSkillB1",
		"AxeSkillB2",
		"AxeSkillC1",
		"AxeSkillC2"
	};

	private string[] AxeModelList = new string[]
	{
		"Weapon00022",
		"Weapon00023",
		"Weapon00024",
		"Weapon00025",
		"Weapon00026",
		"Weapon00027",
		"Weapon00028",
		"Weapon00029",
		"Weapon00030",
		"Weapon00031",
		"Weapon00032",
		"Weapon00033",
		"Weapon00034",
		"Weapon00035",
		"Weapon00036",
		"Weapon00037",
		"Weapon00038",
		"Weapon00039",
		"Weapon00040",
		"Weapon00041",
		"Weapon00042",
		"Weapon10013",
		"Weapon10014",
		"Weapon10015",
		"Weapon10016",
		"Weapon10017",
		"Weapon10018"
	};

	private string[] KnuckleActionList = new string[]
	{
		"KnuckleAttackA",
		"KnuckleAttackB",
		"KnuckleAttackC",
		"KnuckleAttackD",
		"KnuckleAttackE",
		"KnuckleAttackF",
		"KnuckleSkillA1",
		"KnuckleSkillA2",
		"KnuckleSkillB1",
		"KnuckleSkillB2",
		"KnuckleSkillC1",
		"KnuckleSkillC2"
	};

	private string[] KnuckleModelList = new string[]
	{
		"Weapon00043",
		"Weapon00044",
		"Weapon00045",
		"Weapon00046",
		"Weapon00047",
		"Weapon00048",
		"Weapon00049",
		"Weapon00050",
		"Weapon00051",
		"Weapon00052",
		"Weapon00053",
		"Weapon00054",
		"Weapon00055",
		"Weapon00056",
		"Weapon00057",
		"Weapon00058",
		"Weapon00059",
		"Weapon00060",
		"Weapon00061",
		"Weapon00062",
		"Weapon00063",
		"Weapon00064",
		"Weapon10019",
		"Weapon10020",
		"Weapon10021",
		"Weapon10022",
		"Weapon10023",
		"Weapon10024"
	};

	private string[] BowActionList = new string[]
	{
		"BowAttackA",
		"BowAttackB",
		"BowAttackC",
		"BowAttackD",
		"BowAttackE",
		"BowAttackF",
		"BowSkillA1",
		"BowSkillA2",
		"BowSkillB1",
		"BowSkillB2",
		"BowSkillC1",
		"BowSkillC2"
	};

	private string[] BowModelList = new string[]
	{
		"Weapon00087",
		"Weapon00088",
		"Weapon00089",
		"Weapon00090",
		"Weapon00091",
		"Weapon00092",
		"Weapon00093",
		"Weapon00094",
		"Weapon00095",
		"Weapon00096",
		"Weapon00097",
		"Weapon00098",
		"Weapon00099",
		"Weapon00100",
		"Weapon00101",
		"Weapon00102",
		"Weapon00103",
		"Weapon00104",
		"Weapon00105",
		"Weapon00106",
		"Weapon00107",
		"Weapon00108",
		"Weapon10025",
		"Weapon10026",
		"Weapon10027",
		"Weapon10028",
		"Weapon10029",
		"Weapon10030"
	};

	private string[] GunActionList = new string[]
	{
		"GunAttackA",
		"GunAttackB",
		"GunAttackC",
		"GunAttackD",
		"GunAttackE",
		"GunAttackF",
		"GunSkillA1",
		"GunSkillA2",
		"GunSkillB1",
		"GunSkillB2",
		"GunSkillC1",
		"GunSkillC2"
	};

	private string[] GunModelList = new string[]
	{
		"Weapon00109",
		"Weapon00110",
		"Weapon00111",
		"Weapon00112",
		"Weapon00113",
		"Weapon00114",
		"Weapon00115",
		"Weapon00116",
		"Weapon00117",
		"Weapon00118",
		"Weapon00119",
		"Weapon00120",
		"Weapon00121",
		"Weapon00122",
		"Weapon00123",
		"Weapon00124",
		"Weapon00125",
		"Weapon00126",
		"Weapon00127",
		"Weapon00128",
		"Weapon00129",
		"Weapon00130",
		"Weapon10031",
		"Weapon10032",
		"Weapon10033",
		"Weapon10034",
		"Weapon10035",
		"Weapon10036"
	};

	/// <summary>
	/// Seconds left in the current attack; while it is positive Update ticks the tasks and a combo
	/// click reserves a step instead of starting one. When it runs out, tasks that have not fired
	/// yet never fire.
	/// </summary>
	private float LifeTime;
	/// <summary>
	/// Counts down together with LifeTime; a reserved combo step starts as soon as it drops below
	/// zero, which can be before LifeTime ends.
	/// </summary>
	private float FadeStartTime;

	/// <summary>
	/// Mirrored into MyAnimator.speed. The task delays count down with Time.deltaTime, so the
	/// timing of hits, effects and sounds does not change when this speed changes.
	/// </summary>
	private float MotionSpeed = 1;

	private Animator MyAnimator;

	/// <summary>
	/// The AttackData most recently found by Do; each Hit task also receives it.
	/// </summary>
	private AttackData Data;
	/// <summary>
	/// These five lists are rebuilt by every Do call, so tasks left over from an interrupted attack
	/// are dropped.
	/// </summary>
	private List<Motion> MotionList = new List<Motion>();
	private List<Move> MoveList = new List<Move>();
	private List<Hit> HitList = new List<Hit>();
	private List<Effect> EffectList = new List<Effect>();
	private List<SoundEffect> SoundEffectList = new List<SoundEffect>();

	private bool IsPause;
	/// <summary>
	/// Shown while the animator is outside the Idle state; only single-mode buttons set it.
	/// </summary>
	private string CurrentAction;

	private enum MODE
	{
		SINGLE,
		COMBO
	}
	private MODE Mode;

	/// <summary>
	/// At most one combo step can be pending; clicks while this is true are ignored.
	/// </summary>
	private bool HasReservation;
	/// <summary>
	/// Index into ActionList of the action that is playing or reserved in combo mode.
	/// </summary>
	private int ComboCount;
	/// <summary>
	/// Names of the actions of the current weapon type; Equip and the weapon-type buttons clear and
	/// refill it.
	/// </summary>
	private List<string> ActionList = new List<string>();

	/// <summary>
	/// Holds the model list's scroll state between OnGUI calls.
	/// </summary>
	public Vector2 ScrollPosition = Vector2.zero;

	/// <summary>
	/// Chooses which model list the scroll view shows; set only by the weapon-type buttons.
	/// </summary>
	private WEAPON_TYPE WeaponType = 0;

	/// <summary>
	/// The "Right"/"Left" children moved onto the hands by Equip; Unequip destroys them.
	/// </summary>
	private GameObject RightHandWeapon;
	private GameObject LeftHandWeapon;

	/// <summary>
	/// Must be assigned in the inspector: Equip parents weapons to it, and Do passes its transform
	/// to every Effect.
	/// </summary>
	[SerializeField]
	private GameObject RightHand;
	
	[SerializeField]
	private GameObject LeftHand;

	/// <summary>
	/// Searched in order by GetAttackData; with duplicate AttackName values only the first is
	/// reachable.
	/// </summary>
	[SerializeField]
	private AttackData[] AttackDataList;

	/// <summary>
	/// モーションクラス
	/// </summary>
	private class Motion
	{
		private Animator Actor;

		private MotionData Data;

		private float DelayTime;

		private bool IsFinished;

		/// <summary>
		/// The delay is copied out of the data so each task counts down its own value without
		/// changing the shared MotionData.
		/// </summary>
		public Motion(Animator _actor, MotionData _data)
		{
			Actor = _actor;

			Data = _data;

			DelayTime = Data.DelayTime;

			IsFinished = false;
		}

		/// <summary>
		/// Fires once: DelayTime is decreased by frame time and, on the first frame it is below
		/// zero, the animator crossfades to Data.Name. Example at 60 fps (deltaTime about 0.0167)
		/// with DelayTime 0.04: 0.023, then 0.007, then -0.01, so it fires on the third tick. A
		/// delay of 0 fires on the first tick, since deltaTime is positive.
		/// </summary>
		public void Update()
		{
			if (IsFinished == true)
			{
				return;
			}

			DelayTime -= Time.deltaTime;

			if (DelayTime < 0)
			{
				Actor.CrossFade(Data.Name, 0.1f);
				IsFinished = true;
				// References are dropped after firing; IsFinished keeps any later Update from
				// touching them.
				Actor = null;
				Data = null;
			}
		}

	}

	/// <summary>
	/// 移動クラス
	/// </summary>
	private class Move
	{
		private Rigidbody Actor;

		private MoveData Data;

		private float DelayTime;

		private bool IsFinished;

		public Move(Rigidbody _actor, MoveData _data)
		{
			Actor = _actor;

			Data = _data;

			DelayTime = Data.DelayTime;

			IsFinished = false;
		}

		public void Update()
		{
			if (IsFinished == true)
			{
				return;
			}

			DelayTime -= Time.deltaTime;

			if (DelayTime < 0)
			{
				// MoveDirection selects the ForceType case and Strength is its magnitude.
				ForceMove(Data.MoveDirection, Data.Strength);
				IsFinished = true;
				Actor = null;
				Data = null;
			}
		}

		#region 移動処理

		/// <summary>
		/// 上方向に力を加えます。
		/// </summary>
		/// <param name="_val">影響度</param>
		public virtual void UpForce(float _val)
		{
			// Impulse changes velocity by _val divided by mass, so with mass 2 and _val 10 the
			// upward velocity grows by 5; existing velocity is kept.
			Actor.AddForce(Vector3.up * _val, ForceMode.Impulse);
		}

		/// <summary>
		/// 下方向に力を加えます。
		/// </summary>
		/// <param name="_val">影響度</param>
		public void DownForce(float _val)
		{
			Actor.AddForce(Vector3.down * _val, ForceMode.Impulse);
		}

		/// <summary>
		/// 前方向に力を加えます。
		/// </summary>
		/// <param name="_val">影響度</param>
		public void ForwardForce(float _val)
		{
			// Uses the body's current facing, so the push follows whatever rotation the character
			// has at the moment the task fires.
			Actor.AddForce(Actor.transform.forward * _val, ForceMode.Impulse);
		}

		/// <summary>
		/// 後方向に力を加えます。
		/// </summary>
		/// <param name="_val">影響度</param>
		public void BackForce(float _val)
		{
			Actor.AddForce(Actor.transform.forward * -1.0f * _val, ForceMode.Impulse);
		}

		/// <summary>
		/// 上方向に速力を加えます。
		/// </summary>
		/// <param name="_val">影響度</param>
		public void UpVelocity(float _val)
		{
			// The velocity methods replace the whole velocity, discarding horizontal and vertical
			// motion alike, and do not depend on mass.
			Actor.velocity = Vector3.up * _val;
		}

		/// <summary>
		/// 下方向に速力を加えます。
		/// </summary>
		/// <param name="_val">影響度</param>
		public void DownVelocity(float _val)
		{
			Actor.velocity = Vector3.down * _val;
		}

		/// <summary>
		/// 前方向に速力を加えます。
		/// </summary>
		/// <param name="_val">影響度</param>
		public void ForwardVelocity(float _val)
		{
			Actor.velocity = Actor.transform.forward * _val;
		}

		/// <summary>
		/// 後方向に速力を加えます。
		/// </summary>
		/// <param name="_val">影響度</param>
		public void BackVelocity(float _val)
		{
			Actor.velocity = Actor.transform.forward * -1.0f * _val;
		}

		/// <summary>
		/// 力を加えて移動します。
		/// </summary>
		public void ForceMove(ForceType _type, float _val)
		{
			// A ForceType without a case here does nothing.
			switch (_type)
			{
				case ForceType.ABSOLUTE_STOP:
					// Zeroes every axis, including vertical, unlike STOP, which keeps the vertical
					// part when gravity is on.
					Actor.velocity = Vector3.zero;
					break;
				case ForceType.STOP:
					// This impulse is the negative of the current momentum, which cancels the velocity.
					// When gravity is on, the vertical part is kept so the body still falls or
					// rises.
					Vector3 counterVelocity = Vector3.zero - Actor.velocity;
					if (Actor.useGravity) counterVelocity.y = 0;
					// Example: velocity (3,-2,4), mass 2, gravity on: counter (-3,0,-4), impulse
					// (-6,0,-8), velocity change (-3,0,-4), result (0,-2,0).
					Actor.AddForce(counterVelocity * Actor.mass, ForceMode.Impulse);
					break;
				case ForceType.UP_FORCE:
					UpForce(_val);
					break;
				case ForceType.DOWN_FORCE:
					DownForce(_val);
					break;
				case ForceType.FORWARD_FORCE:
					ForwardForce(_val);
					break;
				case ForceType.BACK_FORCE:
					BackForce(_val);
					break;
				case ForceType.UP_VELOCITY:
					UpVelocity(_val);
					break;
				case ForceType.DOWN_VELOCITY:
					DownVelocity(_val);
					break;
				case ForceType.FORWARD_VELOCITY:
					ForwardVelocity(_val);
					break;
				case ForceType.BACK_VELOCITY:
					BackVelocity(_val);
					break;
			}
		}
		#endregion
	}

	/// <summary>
	/// ヒットクラス
	/// </summary>
	private class Hit
	{
		private Transform Actor;

		private AttackData AtkData;

		private HitData Data;

		private float DelayTime;

		private bool IsFinished;

		public Hit(Transform _actor ,AttackData _atkData, HitData _data)
		{
			Actor = _actor;

			AtkData = _atkData;

			Data = _data;

			DelayTime = Data.DelayTime;

			IsFinished = false;
		}

		/// <summary>
		/// Spawns Data.BulletNum bullets on the tick where the delay goes below zero; with
		/// BulletNum 0 nothing is spawned but the task still counts as finished.
		/// </summary>
		public void Update()
		{
			if (IsFinished == true)
			{
				return;
			}

			DelayTime -= Time.deltaTime;

			if (DelayTime < 0)
			{
				// Yaw in degrees added to each ranged bullet, growing by Data.Direction per bullet
				// to fan them out.
				float _dir = 0;
				for(int i = 0 ; i < Data.BulletNum ; i++)
				{
					LMD_Actor _bullet = null;
					switch (Data.TypeOfBullet)
					{
						case BulletType.MELEE:
							// Melee bullets get the actor transform and the raw Data.Position.
							_bullet = ActorManager.CreateActor(Data.ActorName, ActorType.PLAYER_BULLET, Actor, Data.Position);
							break;
						
						case BulletType.RANGED:
							// Ranged bullets go under GameManager.worldTrans at a world position:
							// the offset turned by the actor's rotation, plus the actor's
							// position. Example: actor at the origin yawed 90 degrees, Position
							// (0,1,2): the offset becomes (2,1,0).
							_bullet = ActorManager.CreateActor(Data.ActorName, ActorType.PLAYER_BULLET, GameManager.worldTrans, Actor.position + Actor.rotation * Data.Position
								, Data.Rotation
								);
							break;
					}
					_bullet.tag = "PlayerAttack";
					// Each bullet gets the attack data and this hit's data before it is turned or
					// moved.
					_bullet.Hit.Do(null,AtkData, Data);
					switch (Data.TypeOfBullet)
					{
						case BulletType.MELEE:

							break;

						case BulletType.RANGED:

							// A single bullet is turned by Direction. With several bullets the
							// first gets 0 and each next one adds Direction: Direction 15 and
							// BulletNum 3 give 0, 15 and 30 degrees.
							if (Data.BulletNum == 1)
							{
								_dir += Data.Direction;
							}
							// Multiplying on the left applies the extra yaw about the parent's Y
							// axis, on top of the rotation the bullet was created with.
							_bullet.MyTransform.localRotation = Quaternion.Euler(0, _dir, 0) * _bullet.MyTransform.localRotation;
							_dir += Data.Direction;

							_bullet.Move.Do(Data.Speed, Vector3.up, true);

							break;
					}
				}

				IsFinished = true;
				Actor = null;
				Data = null;
			}
		}

	}


	/// <summary>
	/// エフェクトクラス
	/// </summary>
	private class Effect
	{
		private Transform Actor;

		private Transform Hand;
		private EffectData Data;

		private float DelayTime;

		private bool IsFinished;

		public Effect(Transform _actor, Transform _hand, EffectData _data)
		{
			Actor = _actor;
			Hand = _hand;
			Data = _data;

			DelayTime = Data.DelayTime;
			IsFinished = false;
		}

		public void Update()
		{
			if (IsFinished == true)
			{
				return;
			}
			DelayTime -= Time.deltaTime;

			if (DelayTime < 0)
			{
				// The effect is named by a string and parsed into EffectNo by name; Enum.Parse
				// throws if the name is not a member.
				EffectNo _eNo = (EffectNo)System.Enum.Parse(typeof(EffectNo), Data.Effect);
				switch (Data.Parent)
				{
					case EffectParent.ACTOR:
						// ACTOR: parented to the character, so the effect follows it, with
						// Position and Rotation as local offsets.
						EffectManager.Create(_eNo, Actor, Data.Position, Quaternion.Euler(Data.Rotation));
						break;
					case EffectParent.ACTOR_RIGHT_HAND:
						// ACTOR_RIGHT_HAND: parented to the right-hand transform given by Do, so
						// it follows the hand bone.
						EffectManager.Create(_eNo, Hand, Data.Position, Quaternion.Euler(Data.Rotation));
						break;
					case EffectParent.WORLD:
						// WORLD: position and rotation are worked out once from the actor's pose,
						// and a null parent leaves the effect in place as the actor moves.
						Vector3 _targetPos = Actor.position + Actor.rotation * Data.Position;
						EffectManager.Create(_eNo, null, _targetPos , Actor.rotation * Quaternion.Euler(Data.Rotation));
						break;
				}

				IsFinished = true;
				Actor = null;
				Data = null;
			}
		}

	}

	/// <summary>
	/// 効果音クラス
	/// </summary>
	private class SoundEffect
	{
		private SoundEffectData Data;

		private float DelayTime;

		private bool IsFinished;

		public SoundEffect(SoundEffectData _data)
		{
			Data = _data;

			DelayTime = Data.DelayTime;

			IsFinished = false;
		}

		public void Update()
		{
			if (IsFinished == true)
			{
				return;
			}

			DelayTime -= Time.deltaTime;

			if (DelayTime < 0)
			{
				// Same name-to-enum parse as Effect; an SE string that is not a SeNo member throws
				// here.
				SeNo _seNo = (SeNo)System.Enum.Parse(typeof(SeNo), Data.SE);
				SoundManager.PlaySEWithSeNo(_seNo, 0, 1, false);

				IsFinished = true;
				Data = null;
			}
		}
	}

	/// <summary>
	/// モーションをセットします。
	/// </summary>
	/// <param name="_name">モーション名</param>
	public void Do(string _name)
	{
		// Do fails softly: an unknown name is only logged, and timers and task lists from the
		// previous attack are left as they were.
		Data = GetAttackData(_name);
		if (Data == null)
		{
			Debug.Log("存在しない攻撃です。:" + _name);
			return;
		}

		// Resetting both timers restarts the attack window; a reserved combo step waits for the
		// new FadeStartTime.
		LifeTime = Data.LifeTime;
		FadeStartTime = Data.FadeStartTime;
		MotionList.Clear();
		for (int i = 0; i < Data.MotionDataLength; i++)
		{
			MotionList.Add(new Motion(MyAnimator, Data.GetMotionData(i)));
		}

		MoveList.Clear();
		for (int i = 0; i < Data.MoveDataLength; i++)
		{
			// Move tasks push this object's own Rigidbody.
			MoveList.Add(new Move(rigidbody, Data.GetMoveData(i)));
		}

		HitList.Clear();
		for (int i = 0; i < Data.HitDataLength; i++)
		{
			HitList.Add(new Hit(transform, Data, Data.GetHitData(i)));
		}

		EffectList.Clear();
		for (int i = 0; i < Data.EffectDataLength; i++)
		{
			// Every effect gets both the character transform and the right hand; EffectData.Parent
			// decides which one is used.
			EffectList.Add(new Effect(transform, RightHand.transform, Data.GetEffectData(i)));
		}

		SoundEffectList.Clear();
		for (int i = 0; i < Data.SoundEffectDataLength; i++)
		{
			SoundEffectList.Add(new SoundEffect(Data.GetSoundEffectData(i)));
		}

	}

	/// <summary>
	/// シングルモードのGUIです。
	/// </summary>
	private void SingleModeGUI()
	{
		// MyAnimator stays null until Start finishes loading, so this panel draws nothing before
		// then.
		if (MyAnimator == null) return;
		AnimatorStateInfo _state = MyAnimator.GetCurrentAnimatorStateInfo(0);
		// While layer 0 is in any state other than "Idle", only the playing action's name is
		// shown, so weapons, speed and mode cannot change mid-action.
		if (_state.IsName("Idle") == false)
		{
			GUILayout.BeginHorizontal("box");
			GUILayout.Label("再生中:" + CurrentAction);
			GUILayout.EndHorizontal();
			return;
		}

		GUILayout.BeginHorizontal("box");
		Mode = (MODE)GUILayout.SelectionGrid((int)Mode, ModeName, 2, "toggle");
		GUILayout.EndHorizontal();

		//武器変更
		GUILayout.BeginHorizontal("box");
		for (int i = 0; i < ActionTypeName.Length; i++)
		{
			if (GUILayout.Button(ActionTypeName[i]))
			{
				// Equip clears and refills ActionList as well; clearing here first leaves the list
				// empty if the index has no case.
				ActionList.Clear();
				switch ((WEAPON_TYPE)i)
				{
					case WEAPON_TYPE.HAMMER:
						WeaponType = (WEAPON_TYPE)i;
						Unequip();
						Equip((WEAPON_TYPE)i, "Weapon00001");
						break;
					case WEAPON_TYPE.SWORD:
						WeaponType = (WEAPON_TYPE)i;
						Unequip();
						Equip((WEAPON_TYPE)i, "Weapon00065");
						break;
					case WEAPON_TYPE.AXE:
						WeaponType = (WEAPON_TYPE)i;
						Unequip();
						Equip((WEAPON_TYPE)i, "Weapon00022");
						break;
					case WEAPON_TYPE.KNUCKLE:
						WeaponType = (WEAPON_TYPE)i;
						Unequip();
						Equip((WEAPON_TYPE)i, "Weapon00043");
						break;
					case WEAPON_TYPE.BOW:
						WeaponType = (WEAPON_TYPE)i;
						Unequip();
						Equip((WEAPON_TYPE)i, "Weapon00087");
						break;
					case WEAPON_TYPE.GUN:
						WeaponType = (WEAPON_TYPE)i;
						Unequip();
						Equip((WEAPON_TYPE)i, "Weapon00109");
						break;
				}
			}
		}
		GUILayout.EndHorizontal();


		//モーション速度変更
		GUILayout.BeginHorizontal("box");
		if (GUILayout.Button("<"))
		{
			// Clamped at 0.1: from 0.1 a click gives 0.0, which is raised back to 0.1. Repeated
			// 0.1 steps add up float error, so the label rounds to one decimal.
			MotionSpeed -= 0.1f;

			if (MotionSpeed < 0.1f)
			{
				MotionSpeed = 0.1f;
			}
			MyAnimator.speed = MotionSpeed;
		}
		GUILayout.Label("Motion Speed:" + MotionSpeed.ToString("0.0"));
		if (GUILayout.Button(">"))
		{
			// No upper limit is applied on the increase side.
			MotionSpeed += 0.1f;
			MyAnimator.speed = MotionSpeed;
		}
		GUILayout.EndHorizontal();


		//ポーズ状態取得
		GUILayout.BeginHorizontal("box");
		if (GUILayout.Button("初期位置へ戻す"))
		{
			// Resets position only; rotation and any Rigidbody velocity are kept.
			transform.localPosition = Vector3.zero;
		}
		IsPause = GUILayout.Toggle(IsPause, "ポーズ");
		GUILayout.EndHorizontal();

		ScrollPosition = GUILayout.BeginScrollView(
			ScrollPosition,
			GUILayout.Width(220),
			GUILayout.Height(100)
		);

		// Lists the models of the selected type; clicking one swaps the weapon and also rebuilds
		// ActionList through Equip.
		switch (WeaponType)
		{
			case WEAPON_TYPE.HAMMER:
				foreach (string _name in HammerModelList)
				{
					if (GUILayout.Button(_name))
					{
						Unequip();
						Equip(WeaponType, _name);
					}
				}
				break;
			case WEAPON_TYPE.SWORD:
				foreach (string _name in SwordModelList)
				{
					if (GUILayout.Button(_name))
					{
						Unequip();
						Equip(WeaponType, _name);
					}
				}
				break;
			case WEAPON_TYPE.AXE:
				foreach (string _name in AxeModelList)
				{
					if (GUILayout.Button(_name))
					{
						Unequip();
						Equip(WeaponType, _name);
					}
				}
				break;
			case WEAPON_TYPE.KNUCKLE:
				foreach (string _name in KnuckleModelList)
				{
					if (GUILayout.Button(_name))
					{
						Unequip();
						Equip(WeaponType, _name);
					}
				}
				break;
			case WEAPON_TYPE.BOW:
				foreach (string _name in BowModelList)
				{
					if (GUILayout.Button(_name))
					{
						Unequip();
						Equip(WeaponType, _name);
					}
				}
				break;
			case WEAPON_TYPE.GUN:
				foreach (string _name in GunModelList)
				{
					if (GUILayout.Button(_name))
					{
						Unequip();
						Equip(WeaponType, _name);
					}
				}
				break;
		}
		GUILayout.EndScrollView();


		foreach (string _name in ActionList)
		{
			if (GUILayout.Button(_name))
			{
				Do(_name);
				// Set even when Do finds no data and returns early.
				CurrentAction = _name;
			}

		}

	}

	/// <summary>
	/// コンボモードのGUIです。
	/// </summary>
	private void ComboModeGUI()
	{
		// Unlike single mode, this panel is not gated on the animator state and has no speed or
		// pause controls or action buttons, because Update plays actions from mouse clicks.
		GUILayout.BeginHorizontal("box");
		Mode = (MODE)GUILayout.SelectionGrid((int)Mode, ModeName, 2, "toggle");
		GUILayout.EndHorizontal();

		//武器変更
		GUILayout.BeginHorizontal("box");
		for (int i = 0; i < ActionTypeName.Length; i++)
		{
			if (GUILayout.Button(ActionTypeName[i]))
			{
				ActionList.Clear();
				switch ((WEAPON_TYPE)i)
				{
					case WEAPON_TYPE.HAMMER:
						WeaponType = (WEAPON_TYPE)i;
						Unequip();
						Equip((WEAPON_TYPE)i, "Weapon00001");
						break;
					case WEAPON_TYPE.SWORD:
						WeaponType = (WEAPON_TYPE)i;
						Unequip();
						Equip((WEAPON_TYPE)i, "Weapon00065");
						break;
					case WEAPON_TYPE.AXE:
						WeaponType = (WEAPON_TYPE)i;
						Unequip();
						Equip((WEAPON_TYPE)i, "Weapon00022");
						break;
					case WEAPON_TYPE.KNUCKLE:
						WeaponType = (WEAPON_TYPE)i;
						Unequip();
						Equip((WEAPON_TYPE)i, "Weapon00043");
						break;
					case WEAPON_TYPE.BOW:
						WeaponType = (WEAPON_TYPE)i;
						Unequip();
						Equip((WEAPON_TYPE)i, "Weapon00087");
						break;
					case WEAPON_TYPE.GUN:
						WeaponType = (WEAPON_TYPE)i;
						Unequip();
						Equip((WEAPON_TYPE)i, "Weapon00109");
						break;
				}
			}
		}
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal("box");

		if (GUILayout.Button("初期位置へ戻す"))
		{
			transform.localPosition = Vector3.zero;
		}

		GUILayout.EndHorizontal();

		ScrollPosition = GUILayout.BeginScrollView(
			ScrollPosition,
			GUILayout.Width(220),
			GUILayout.Height(100)
		);

		switch (WeaponType)
		{
			case WEAPON_TYPE.HAMMER:
				foreach (string _name in HammerModelList)
				{
					if (GUILayout.Button(_name))
					{
						Unequip();
						Equip(WeaponType, _name);
					}
				}
				break;
			case WEAPON_TYPE.SWORD:
				foreach (string _name in SwordModelList)
				{
					if (GUILayout.Button(_name))
					{
						Unequip();
						Equip(WeaponType, _name);
					}
				}
				break;
			case WEAPON_TYPE.AXE:
				foreach (string _name in AxeModelList)
				{
					if (GUILayout.Button(_name))
					{
						Unequip();
						Equip(WeaponType, _name);
					}
				}
				break;
			case WEAPON_TYPE.KNUCKLE:
				foreach (string _name in KnuckleModelList)
				{
					if (GUILayout.Button(_name))
					{
						Unequip();
						Equip(WeaponType, _name);
					}
				}
				break;
			case WEAPON_TYPE.BOW:
				foreach (string _name in BowModelList)
				{
					if (GUILayout.Button(_name))
					{
						Unequip();
						Equip(WeaponType, _name);
					}
				}
				break;
			case WEAPON_TYPE.GUN:
				foreach (string _name in GunModelList)
				{
					if (GUILayout.Button(_name))
					{
						Unequip();
						Equip(WeaponType, _name);
					}
				}
				break;
		}
		GUILayout.EndScrollView();
	}

	/// <summary>
	/// 武器を装備します。
	/// </summary>
	/// <param name="_weaponType">武器種別</param>
	/// <param name="_weaponID">武器ID</param>
	private void Equip(WEAPON_TYPE _weaponType, string _weaponID)
	{
		// A copy of the object from WeaponManager is instantiated so its "Right"/"Left" children
		// can be moved onto the hands.
		var weaponCopy = Instantiate(WeaponManager.Instance.Create(_weaponID));
		if (weaponCopy == null)
		{
			return;
		}

		EquipToRightHand(weaponCopy);
		EquipToLeftHand(weaponCopy);

		// The copy is destroyed only after its children have been moved to the hands; destroying
		// it earlier would take them with it.
		Destroy(weaponCopy);

		// The animator float "WeaponType" receives the numeric enum value, which the controller
		// can use to pick motion sets.
		MyAnimator.SetFloat(Animator.StringToHash("WeaponType"), (float)_weaponType);

		//武器のアクションリストを生成
		ActionList.Clear();
		// Rebuilds ActionList from the action list of this type, replacing whatever the previous
		// weapon supplied.
		switch (_weaponType)
		{
			case WEAPON_TYPE.HAMMER:
				foreach (string _data in HammerActionList)
				{
					ActionList.Add(_data);
				}
				break;
			case WEAPON_TYPE.SWORD:
				foreach (string _data in SwordActionList)
				{
					ActionList.Add(_data);
				}
				break;
			case WEAPON_TYPE.AXE:
				foreach (string _data in AxeActionList)
				{
					ActionList.Add(_data);
				}
				break;
			case WEAPON_TYPE.KNUCKLE:
				foreach (string _data in KnuckleActionList)
				{
					ActionList.Add(_data);
				}
				break;
			case WEAPON_TYPE.BOW:
				foreach (string _data in BowActionList)
				{
					ActionList.Add(_data);
				}
				break;
			case WEAPON_TYPE.GUN:
				foreach (string _data in GunActionList)
				{
					ActionList.Add(_data);
				}
				break;
		}
	}

	/// <summary>
	/// 武器を右手に装備する
	/// </summary>
	/// <param name="_weapon">装備する武器</param>
	private void EquipToRightHand(GameObject _weapon)
	{
		if (_weapon == null)
		{
			return;
		}

		// Only a child named "Right" is attached; a weapon without one leaves RightHandWeapon
		// unchanged.
		Transform _weaponTransform = _weapon.transform.FindChild("Right");
		if (_weaponTransform != null)
		{
			_weaponTransform.parent = RightHand.transform;
			// Zero local position and rotation snap the grip onto the hand bone's origin and axes.
			_weaponTransform.localPosition = Vector3.zero;
			_weaponTransform.localRotation = Quaternion.Euler(Vector3.zero);
			RightHandWeapon = _weaponTransform.gameObject;
		}
	}

	/// <summary>
	/// 武器を左手に装備する
	/// </summary>
	/// <param name="_weapon">装備する武器</param>
	private void EquipToLeftHand(GameObject _weapon)
	{
		if (_weapon == null)
		{
			return;
		}

		// Mirror of EquipToRightHand for a child named "Left".
		Transform _weaponTransform = _weapon.transform.FindChild("Left");
		if (_weaponTransform != null)
		{
			_weaponTransform.parent = LeftHand.transform;
			_weaponTransform.localPosition = Vector3.zero;
			_weaponTransform.localRotation = Quaternion.Euler(Vector3.zero);
			LeftHandWeapon = _weaponTransform.gameObject;
		}
	}

	/// <summary>
	/// 現在の武器を削除します。
	/// </summary>
	private void Unequip()
	{
		// Destroy takes effect at the end of the frame; the fields are not cleared, but Unity's
		// null comparison treats destroyed objects as null afterwards.
		if (RightHandWeapon != null)
		{
			Destroy(RightHandWeapon);
		}

		if (LeftHandWeapon != null)
		{
			Destroy(LeftHandWeapon);
		}
	}

	/// <summary>
	/// 攻撃データを返します。
	/// </summary>
	/// <param name="_name">攻撃名</param>
	/// <returns></returns>
	private AttackData GetAttackData(string _name)
	{
		// Linear search with exact string equality; returns null when nothing matches, which Do
		// reports.
		for (int i = 0; i < AttackDataList.Length; i++)
		{
			if (AttackDataList[i].AttackName == _name)
			{
				return AttackDataList[i];
			}
		}

		return null;
	}

	/// <summary>
	/// キャラクターを読み込みます。
	/// </summary>
	private IEnumerator Start()
	{
		// Every manager is told to start loading before any wait, so they load side by side; the
		// waits below then just check each in turn.
		EffectManager.Instance.StartLoading();
		SoundManager.Instance.StartLoading();
		AvatarPartsManager.Instance.StartLoading();
		ActorManager.Instance.StartLoading();

		while (EffectManager.Instance.FinishLoading == false)
		{
			yield return null;
		}
		while (SoundManager.Instance.FinishLoading == false)
		{
			yield return null;
		}
		while (AvatarPartsManager.Instance.FinishLoading == false)
		{
			yield return null;
		}
		while (ActorManager.Instance.FinishLoading == false)
		{
			yield return null;
		}
		GameDataModel.Instance.LoadGameDataModel();
		
		// Bullet and skill actors are loaded before any attack runs, so ActorManager.CreateActor
		// in Hit has them ready.
		ActorManager.LoadActor(ActorName.BULLET_MELEE);
		ActorManager.LoadActor(ActorName.BULLET_ARROW);
		ActorManager.LoadActor(ActorName.BULLET_MOVE);
		ActorManager.LoadActor(ActorName.BULLET_GUN);
		ActorManager.LoadActor(ActorName.BULLET_SPIRIT_RED);
		ActorManager.LoadActor(ActorName.BULLET_SPIRIT_BLUE);
		
		//ボウスキルで使用するエフェクトの事前読み込み
		ActorManager.LoadActor(ActorName.SKILL_BULLET_BOW1A);
		ActorManager.LoadActor(ActorName.SKILL_BULLET_BOW3);

		//斧スキルで使用するエフェクトの事前読み込み
		ActorManager.LoadActor(ActorName.SKILL_BULLET_AXE2);

		//ハンマースキルで使用するエフェクトの事前読み込み
		ActorManager.LoadActor(ActorName.SKILL_BULLET_HAMMER2);
		ActorManager.LoadActor(ActorName.SKILL_BULLET_HAMMER3);
		ActorManager.LoadActor(ActorName.SKILL_BULLET_BOW1A_2);

		ActorManager.LoadActor(ActorName.BULLET_NEEDLE);

		// Waits until every LoadActor request above has finished.
		while (ActorManager.IsLoading() == true)
		{
			yield return null;
		}

		while (AssetBundleManager.NowLoading == true)
		{
			yield return null;
		}
		// The animator is fetched only after loading, which keeps SingleModeGUI blank until then.
		MyAnimator = GetComponent<Animator>();
		MyAnimator.speed = MotionSpeed;

		// Waits until the animator has a controller, because SetFloat needs one.
		while (MyAnimator.runtimeAnimatorController == null)
		{
			yield return null;
		}

		MyAnimator.SetFloat(Animator.StringToHash("WeaponType"), 0);

		while (WeaponManager.Instance.Initialized == false) {
			yield return null;
		}

		// All six model lists, 166 IDs in total, are gathered so the weapon manager gets a single
		// Load call.
		List<string> _dataList = new List<string>();
		for (int i = 0; i < HammerModelList.Length; i++)
		{
			_dataList.Add(HammerModelList[i]);
		}
		for (int i = 0; i < SwordModelList.Length; i++)
		{
			_dataList.Add(SwordModelList[i]);
		}
		for (int i = 0; i < AxeModelList.Length; i++)
		{
			_dataList.Add(AxeModelList[i]);
		}
		for (int i = 0; i < KnuckleModelList.Length; i++)
		{
			_dataList.Add(KnuckleModelList[i]);
		}
		for (int i = 0; i < BowModelList.Length; i++)
		{
			_dataList.Add(BowModelList[i]);
		}
		for (int i = 0; i < GunModelList.Length; i++)
		{
			_dataList.Add(GunModelList[i]);
		}
		WeaponManager.Instance.Load(_dataList);

		//自分の武器のアクションリストを生成
		foreach (string _name in HammerActionList)
		{
			// Action buttons are available at once, but no weapon model is attached until a weapon
			// button is pressed.
			ActionList.Add(_name);
		}

		GetComponent<LMD_PartsChange>().CreateBody(ActorName.NONE, false);
	}

	/// <summary>
	///更新します。
	/// </summary>
	private void Update()
	{
		// Combo input: a click with no attack running starts ActionList[0]. A click during an
		// attack raises ComboCount and reserves that step if it is still in range. With 12
		// actions, the click that would reach index 12 reserves nothing, and ComboCount stays
		// there until LifeTime runs out.
		if (Mode == MODE.COMBO)
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (LifeTime > 0)
				{
					if (HasReservation == false)
					{
						ComboCount++;
						if (ComboCount < ActionList.Count)
						{
							HasReservation = true;
						}
					}
				}
				else
				{
					ComboCount = 0;
					// Needs at least one entry in ActionList; ComboCount is reset first so every
					// chain starts from the first action.
					Do(ActionList[ComboCount]);
					HasReservation = false;
				}
			}
		}

		if (LifeTime > 0)
		{
			LifeTime -= Time.deltaTime;
			FadeStartTime -= Time.deltaTime;

			//モーション切り替わるならコンボ攻撃を発動。
			if (HasReservation == true && FadeStartTime < 0)
			{
				// The reserved step replaces the task lists and timers; returning skips ticking
				// this frame, so the new tasks first tick next frame.
				Do(ActionList[ComboCount]);
				HasReservation = false;
				return;
			}

			// Tasks tick in a fixed order (motion, move, hit, effect, sound), so tasks whose
			// delays end in the same frame fire in that order.
			for (int i = 0; i < MotionList.Count; i++)
			{
				MotionList[i].Update();
			}

			for (int i = 0; i < MoveList.Count; i++)
			{
				MoveList[i].Update();
			}

			for (int i = 0; i < HitList.Count; i++)
			{
				HitList[i].Update();
			}

			for (int i = 0; i < EffectList.Count; i++)
			{
				EffectList[i].Update();
			}

			for (int i = 0; i < SoundEffectList.Count; i++)
			{
				SoundEffectList[i].Update();
			}
		}
		else
		{
			// Resetting ComboCount here makes the next click after an attack ends start from the
			// first action.
			ComboCount = 0;
		}
	}

	/// <summary>
	/// GUI表示
	/// </summary>
	private void OnGUI()
	{
		// Unity can call OnGUI several times per frame, and the panel is chosen from Mode on each
		// call.
		switch (Mode)
		{
			case MODE.SINGLE:
				SingleModeGUI();
				break;
			case MODE.COMBO:
				ComboModeGUI();
				break;
		}

	}

}
