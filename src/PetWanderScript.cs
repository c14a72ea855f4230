/*
 * Moves a pet around a rectangle of local positions. After a random idle time it either rests,
 * plays a random pose or picks a random target, then eases toward it each frame and flips its x
 * scale to face the way it travels. The StopWander flag, set through SetStopWander, freezes this
 * loop, and the drag handlers set it while the pet is carried and clamp the pet to the same
 * rectangle. Animation names are configurable and are played on a lazily cached SkeletonAnimation.
 */
using UnityEngine;
using ManagerSound;
using UnityEngine.EventSystems;
using UGui;
 
[AddComponentMenu("obrivel/WanderScript")]
public class PetWanderScript : MonoBehaviour , IDragHandler,IBeginDragHandler, IEndDragHandler {
 
	/// <summary>
	/// When false the pet keeps its current y; IsNeedRandomX does the same for x.
	/// </summary>
	public bool IsNeedRandomY;
	public Vector3 Scale = Vector3.one;
	public float speed = 1.5f;
	public float idletimeMax = 5f;
	public float idletimeMin = 2f;
    /// <summary>
    /// Seconds left before the next behaviour choice. Awake reseeds it between idletimeMin and
    /// idletimeMax, so the 0.1 default is overwritten.
    /// </summary>
    private float idleTimeStamp = 0.1f;

    public bool IsNeedRandomX = true;
	/// <summary>
	/// These limits bound both random targets and dragged positions, in local units.
	/// </summary>
	public float WanderRangeX_Max = 4.5f;
	public float WanderRangeX_Min = -3f;
	public float WanderRangeY_Max = -1.5f;
	public float WanderRangeY_Min = -3f;
	/// <summary>
	/// A walk counts as arrived once the pet is closer than this to its target.
	/// </summary>
	public float StopGap = 0.2f;
	public bool Draging{get;protected set;}
	/// <summary>
	/// -1 until the first choice is made; after that 0 rests in idle, 1 idles with a random pose,
	/// and 2 walks.
	/// </summary>
	private int BehaviourState = -1;

	public bool InverstRot = true;

	public string WalkAnimName = "Walk";

	public string IdleAnimName = "Idle";

	public string RandomPlayAnim1Name = "Sit";

	public string RandomPlayAnim2Name = "Charge";
	public bool RandomPlayAnim2IsLoop = true;

	private SkeletonAnimation _skAnim;

	private SkeletonAnimation SKAnim
	{
		get { return _skAnim ?? (_skAnim = GetComponent<SkeletonAnimation>()); }
	}
	
	void Awake () {
		idleTimeStamp = Random.Range(idletimeMin, idletimeMax);
	}
	
	// Use this for initialization
	void Start () 
	{
		TakeAWalk();
        Draging = false;
	}
	private Vector3 newPosition;
	/// <summary>
	/// Axes that are not randomised keep their current value. Moving left uses Scale and moving
	/// right uses the x-mirrored copy, swapped when InverstRot is false. Example: Scale (1,1,1)
	/// going from x=2 to x=-1 with InverstRot true keeps (1,1,1).
	/// </summary>
	private void RandomNewPosition () 
	{
		float tmpX = transform.localPosition.x;
        if (IsNeedRandomX)
        {
            tmpX = Random.Range(WanderRangeX_Min, WanderRangeX_Max);
        }
		float tmpY = transform.localPosition.y;
		if(IsNeedRandomY)
		{
			tmpY = Random.Range(WanderRangeY_Min, WanderRangeY_Max);
		}
        
		// The Vector2 conversion leaves z at 0, the same z that Update writes.
		newPosition = new Vector2(tmpX,tmpY);
		
		Vector3 scale = Scale;
		scale.x *=-1;
		
		transform.localScale = newPosition.x < transform.localPosition.x?(InverstRot?Scale:scale):(InverstRot?scale:Scale);
	}

	private bool isMoving;

	public bool RandomPlayAnim1IsLoop = false;
	
	public bool RanmdomPlayAnim = false;

	// Update is called once per frame
	void Update () 
	{
		// While stopped, everything freezes, including the idle countdown.
		if (StopWander)
		{
			return;
		}

        if (isMoving)
        {
            if (Vector2.Distance(transform.localPosition, newPosition) < StopGap)
            {
                // Arrival resets timeScale to 1, because the slowdown below leaves it at 0.5 or
                // 0.3.
                isMoving = false;

                if (SKAnim != null)
                {
                    SKAnim.PlayAnim(IdleAnimName, 1f, true);
                    SKAnim.timeScale = 1f;
                }
            }
            else
            {
                if (SKAnim != null && SKAnim.AnimationName != WalkAnimName)
                {
                    SKAnim.PlayAnim(WalkAnimName, 1f, true);
                }

                //Move
                float t = Time.deltaTime*speed;
                // Each axis closes SmoothStep's fraction of the remaining gap. At 60 fps and speed
                // 1.5, t is 0.025 and the fraction is 3t²−2t³, about 0.0018, so the pet slows as
                // it nears the target until StopGap ends the walk.
                transform.localPosition = new Vector3(Mathf.SmoothStep(transform.localPosition.x, newPosition.x, t), Mathf.SmoothStep(transform.localPosition.y, newPosition.y, t), 0);
                
                // Within 1 unit the walk plays at half speed, and within 0.5 units at 0.3. The
                // second check overrides the first.
                if (Vector2.Distance(transform.localPosition, newPosition) < 1f)
                {
                    if (SKAnim != null)
                        SKAnim.timeScale = 0.5f;
                }
                
                if (Vector2.Distance(transform.localPosition, newPosition) < 0.5f)
                {
                    if (SKAnim != null)
                        SKAnim.timeScale = 0.3f;
                }
            }
        }
        else
        {
            idleTimeStamp -= Time.deltaTime;
            //随机找个点前往
            if (idleTimeStamp <= 0)
            {
                idleTimeStamp = Random.Range(idletimeMin, idletimeMax);
                if (RanmdomPlayAnim)
                {
                    // With random poses enabled, states 0, 1 and 2 are equally likely. Otherwise
                    // it is an even choice between resting (0) and walking (2).
                    BehaviourState = Random.Range(0, 3);
                }
                else
                {
                    BehaviourState = Random.Range(0, 2) == 0 ? 0 : 2;
                }

                // Clearing this allows state 1 to start a new pose in later frames.
                playrandomaniming = false;
                switch (BehaviourState)
                {
                    case 0:
                        SKAnim.PlayAnim(IdleAnimName, 1f, true);
                        break;
                    case 1:
                        // State 1 first drops any pose left over from the previous cycle back to
                        // idle; the new pose is chosen in later frames.
                        if (SKAnim != null )
                        {
                            if (SKAnim.AnimationName != null && (SKAnim.AnimationName.Equals(RandomPlayAnim1Name) || SKAnim.AnimationName.Equals(RandomPlayAnim2Name)))
                            {

                                SKAnim.PlayAnim(IdleAnimName, 1f, true);


                            }

                        }
                        break;
                    case 2:
                        TakeAWalk();
                        break;
                }
				
            }
            else
            {
                if (BehaviourState == 1 )
                {
	               
					// A pose starts only once less than 3.5 seconds of the idle period remain, and
					// at most once per period. Each frame flips a coin between the two poses, and
					// if the chosen one is already playing nothing starts and the flip repeats.
					if (!playrandomaniming && idleTimeStamp < 3.5 && SKAnim != null)
					{
						//在idle到随机动作時
						if (Random.Range(0, 2) == 0)
						{
							if (SKAnim.AnimationName != null && !SKAnim.AnimationName.Equals(RandomPlayAnim1Name))
							{
								SKAnim.PlayAnim(RandomPlayAnim1Name, 1f, RandomPlayAnim1IsLoop);
								playrandomaniming = true;
							}
                        
						}
						else if (SKAnim.AnimationName != null && !SKAnim.AnimationName.Equals(RandomPlayAnim2Name))
						{
							SKAnim.PlayAnim(RandomPlayAnim2Name, 1f, RandomPlayAnim2IsLoop);
							playrandomaniming = true;
						}	
					}
                
                    
                }
            }
        }
    }
	
	/// <summary>
	/// 决定是否停止自由活动
	/// </summary>
	/// <param name="_stopwander">If set to <c>true</c> _stopwander.</param>
	public void SetStopWander (bool _stopwander)
	{
		// Acts only on a change. Stopping cancels the current walk and returns to idle; resuming
		// only clears the flag, so the pet moves again when the idle countdown runs out.
		if (StopWander != _stopwander)
		{
			if (_stopwander)
			{
				isMoving = false;
				if (SKAnim != null)
				{
					if (SKAnim.AnimationName != null && !SKAnim.AnimationName.Equals(IdleAnimName))
						SKAnim.PlayAnim(IdleAnimName, 1f, true);
				}
			}
			StopWander = _stopwander;
		}
	}
	
	/// <summary>
	/// 是否停止自由活动
	/// </summary>
	private bool StopWander = false;
	
	
	/// <summary>
	/// 决定是否在和随机播放动作中
	/// </summary>
	private bool playrandomaniming = false;
	
	
	/// <summary>
	/// Does nothing while stopped; otherwise it picks a target and starts walking. Start calls it,
	/// so the pet begins with a walk.
	/// </summary>
	private void TakeAWalk()
	{
		//决定是否继续自由活动
		if (StopWander)
		{
			return;
		}
		
		isMoving = true;
		RandomNewPosition();
		if (SKAnim != null)
		{
			SKAnim.PlayAnim(WalkAnimName, 1f, true);
		}
	}
	
	#region draggable
	
	/// <summary>
	/// 开始拖曳
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnBeginDrag (PointerEventData eventData)
	{
		// The pickup sound reads the PetInBase's Character, so dragging expects Inital to have
		// run. Creature types other than Cat use the dog sound.
		var pet = GetComponent<PetInBase>();
		if (pet != null)
			UIAudioHelper.Play(pet.Character.CreatureType == eCreatureType.Cat ? UGui.eAudioType.SetInCat : UGui.eAudioType.SetInDog);
        Draging = true;

		// Stopping wander before playing Catch keeps Update from switching the carried pet to walk
		// or idle animations.
		SetStopWander (true);
		
		SKAnim.PlayAnim(E_Anim.Catch.ToString(), 1f, true);
	}
	
	/// <summary>
	/// 结束拖曳
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnEndDrag (PointerEventData eventData)
	{
		Draging = false;
		// Release leaves the pet at the drop point and resumes the paused idle countdown.
		SetStopWander (false);
		SKAnim.PlayAnim(E_Anim.Idle.ToString(), 1f, true);
	}
	
	/// <summary>
	/// 拖曳位移
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnDrag (PointerEventData eventData)
	{
		// The pointer goes through the canvas camera into canvas space and is then clamped, so a
		// dragged pet stays inside the area it wanders in.
		var worldPoint = CanvasControl.Instance.Canvas.worldCamera.ScreenToWorldPoint(eventData.position);
		var aimCanvasPoint = CanvasControl.Instance.WorldToCanvasPoint(CanvasControl.Instance.Canvas.worldCamera, worldPoint);
		
		aimCanvasPoint.x = Mathf.Clamp(aimCanvasPoint.x, WanderRangeX_Min, WanderRangeX_Max);
		aimCanvasPoint.y = Mathf.Clamp(aimCanvasPoint.y, WanderRangeY_Min, WanderRangeY_Max);
		// Adds a random vertical jitter of up to 1 unit each drag event, kept within the clamped
		// range.
		aimCanvasPoint.y = Mathf.Clamp(aimCanvasPoint.y + Random.Range(-1f, 1f), WanderRangeY_Min, WanderRangeY_Max);
		
		transform.localPosition = aimCanvasPoint;
	}
	#endregion draggable
}
