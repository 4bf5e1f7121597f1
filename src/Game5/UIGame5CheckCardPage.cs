/*
 * Drives a two-card peek page where dragging upward reveals the cards by scrubbing a "checkCard"
 * animation by hand instead of letting it play. Fill loads both card textures and sets a deadline.
 * Start caches the root's resting transform, freezes the animator and routes the root's pointer
 * events to OnPointerDown, OnDrag and OnPointerUp. A drag turns vertical distance into a 0–1
 * progress that both enlarges the root and picks the animation frame. On release, progress either
 * rewinds or, past half, runs on to the full reveal, and Update advances it each frame from the
 * release time.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.UI.Extensions;
using Game5;
namespace Game5
{
	public class UIGame5CheckCardPage : MonoBehaviour
	{
		[SerializeField]
		Animator
		ani;
		[SerializeField]
		GameObject mRoot;
		[SerializeField]
		Vector2 mTouchPoint;
		[SerializeField]
		Material mCard1;
		[SerializeField]
		Material mCard2;
		/// <summary>
		/// Reveal progress from 0 to 1, set only while dragging; Update treats it as the value held
		/// at release and never changes it.
		/// </summary>
		float mMoveNormalizedTime;
		/// <summary>
		/// Once set, every pointer handler returns at once, so the page finishes its reveal without
		/// further input.
		/// </summary>
		bool isWillClosePage = false;

		float mTouchTime;
		Vector3 mStartLocalPosition;
		Vector3 mStartLocalScale;
		public const float CLOSE_PAGE_SHOW_NORMALIZEDTIME = 0.5f;
		/// <summary>
		/// ids needs at least two entries, one per card. ms is a lifetime in milliseconds, so 5000
		/// sets the deadline five seconds from now. Resetting mStopSeeTime and the close flag lets
		/// the page be reused for a new pair.
		/// </summary>
		public void Fill(int[] ids, int ms) 
			{
			mCloseTime = Time.realtimeSinceStartup+ms/1000f;
				mCard1.mainTexture = UIGame5Root.GetInstance().GetPokerTexture(ids[0]);

				mCard2.mainTexture = UIGame5Root.GetInstance().GetPokerTexture(ids[1]);
				mStopSeeTime=-1;
			isWillClosePage = false;
				MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.DOMINO_CLICK);
			}
		public void fill(int[] ids, int ms) 
			{
				mCloseTime = Time.realtimeSinceStartup+ms/1000f;
				mCard1.mainTexture = UIGame5Root.GetInstance().GetPokerTexture(ids[0]);

				mCard2.mainTexture = UIGame5Root.GetInstance().GetPokerTexture(ids[1]);
				mStopSeeTime=-1;
			isWillClosePage = false;
				MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.DOMINO_CLICK);
			}
	void Start()
		{
			mStartLocalPosition = mRoot.transform.localPosition;
			mStartLocalScale = mRoot.transform.localScale;
			mMoveNormalizedTime = 0;
			// Speed 0 stops the animator from advancing on its own, so each Play call with a
			// normalized time works as a frame seek.
			ani.speed = 0;
			ani.Play("checkCard", 0, mMoveNormalizedTime);
			Debug.LogError("width:"+Screen.width+":"+Screen.height);
			// Screen aspect times a 1136-unit reference width; a 1080×1920 screen gives
			// 1920/1080×1136+1 ≈ 2020.6, which OnDrag uses to lower the root as it grows.
			mRootHeight= Screen.height / ((float)Screen.width)*1136f+1f;
			// These three assignments are what connect the root's pointer input to this page's
			// handlers.
			mRoot.GetComponent<ButtonPointerDown>().onDrag=OnDrag;
			mRoot.GetComponent<ButtonPointerDown>().onPointDown=OnPointerDown;
			mRoot.GetComponent<ButtonPointerDown>().onPointUp=OnPointerUp;
			
		}
	public void OnTouchDown(UnityEngine.EventSystems.PointerEventData eventData)
		{
			if(isWillClosePage)
			{
return;				
			}
		Vector2 scenePoint;
			if(RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(),new Vector2(eventData.position.x,eventData.position.y),gameObject.GetComponent<Canvas>().worldCamera,out scenePoint))
			{
				
				
			}
			else
			{
				
				Debug.LogError("Can not Get Screen point to Ugui point!!!vecword="+scenePoint);
				return;
			}
			
			
			
			Debug.LogError("toucDown:"+scenePoint);
			mTouchTime=Time.realtimeSinceStartup;
			mStopSeeTime=-1;
			mTouchPoint=scenePoint;
	
		
		}
	public void OnTouchUp(UnityEngine.EventSystems.PointerEventData eventData)
		{
			if(isWillClosePage)
			{
		return;
			}
			if (mTouchTime+0.5f>Time.realtimeSinceStartup)
			{
				
				MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.DOMINO_CLOSE);
				return;
			}
			mStopSeeTime=Time.realtimeSinceStartup;
			if(mMoveNormalizedTime>CLOSE_PAGE_SHOW_NORMALIZEDTIME)
			{
				isWillClosePage=true;
			}
		
			Debug.LogError("mMoveNormalizedTime:"+mMoveNormalizedTime);
		}
	public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
		{
			if(isWillClosePage)
			{
return;				
			}
		Vector2 scenePoint;
			// Converts the screen position into this page's local space through the canvas camera,
			// so the press point and later drag points share units.
			if(RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(),new Vector2(eventData.position.x,eventData.position.y),gameObject.GetComponent<Canvas>().worldCamera,out scenePoint))
			{
				
				
			}
			else
			{
				
				Debug.LogError("Can not Get Screen point to Ugui point!!!vecword="+scenePoint);
				return;
			}
			
			
			
			Debug.LogError("toucDown:"+scenePoint);
			mTouchTime=Time.realtimeSinceStartup;
			mStopSeeTime=-1;
			mTouchPoint=scenePoint;
	
		}
		private void Update()
		{
			// Past the Fill deadline, Update plays the close sound and returns before any
			// animation step.
			if(Time.realtimeSinceStartup>mCloseTime)
			{
				MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.DOMINO_CLOSE);
				return;
			}
			//松开手
			if (mStopSeeTime>0)
			{
				// Seconds since release, applied at one unit of progress per second.
				float timeNow=Time.realtimeSinceStartup-mStopSeeTime;
				//展示的时间
				float time=0;
				if(isWillClosePage)
				{
				// Progress moves forward from the release value: released at 0.8, after 0.3 s time
				// is 1.1 and is clamped to 1, the full reveal; after 0.7 s it passes 1.5 and the
				// close sound plays.
				time=timeNow+mMoveNormalizedTime;
				

				if(time>1.5f)
				{
					MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.DOMINO_CLOSE);
					return;
				}
				else
				{
					if(time>1f)
					{
						time=1f;
					}
				}
				
			
				}
				else
				{
					// Progress runs back toward 0 at the same rate: released at 0.5, it is 0.3
					// after 0.2 s and stays at 0 from 0.5 s on.
					time =  mMoveNormalizedTime-timeNow;
			//小于0动画停止
			if(time<0)
			{
				//恢复归一化时间
				time=0;
				
			}
			}


				
				ani.Play("checkCard", 0,(time*OPEN_A));
		
			}



		}
		public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
		{
			if(isWillClosePage)
			{
return;				
			}
			
		
			// A release within half a second of the press counts as a tap: only the close sound
			// plays, and no rewind or reveal starts.
			if (mTouchTime+0.5f>Time.realtimeSinceStartup)
			{
				
				MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.DOMINO_CLOSE);
				return;
			}
				mStopSeeTime=Time.realtimeSinceStartup;
			// Progress must be strictly above 0.5 to commit; exactly 0.5 rewinds.
			if(mMoveNormalizedTime>CLOSE_PAGE_SHOW_NORMALIZEDTIME)
			{
				isWillClosePage=true;
			}

		
			Debug.LogError("mMoveNormalizedTime:"+mMoveNormalizedTime);
		}

		/// <summary>
		/// Release timestamp; -1 means no release is animating, and pressing or dragging resets it
		/// so Update leaves the frame to the drag.
		/// </summary>
		float mStopSeeTime=-1;
		float mCloseTime;
		float mRootHeight;
		/// <summary>
		/// Fraction of the checkCard clip shown at full progress, so progress 0.5 seeks to 0.375.
		/// </summary>
		public const float OPEN_A = 0.75f;
		/// <summary>
		/// Performs the same progress, scale and position update as OnDrag.
		/// </summary>
		public void HandleDrag(UnityEngine.EventSystems.PointerEventData eventData)
		{
			if(isWillClosePage)
			{
				return;
			}
			Vector2 dragPoint;
			if(!RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(),new Vector2(eventData.position.x,eventData.position.y),gameObject.GetComponent<Canvas>().worldCamera,out dragPoint))
			{
				Debug.LogError("Can not Get Screen point to Ugui point!!!vecword="+dragPoint);
				return;
			}
			float offset = dragPoint.y-mTouchPoint.y;
			if(offset<0)
			{
				mMoveNormalizedTime=0;
			}
			else if(offset>300f)
			{
				mMoveNormalizedTime=1;
			}
			else
			{
				mMoveNormalizedTime=offset/300f;
			}
			mStopSeeTime=-1;
			float grow=mMoveNormalizedTime/10;
			mRoot.transform.localScale=new Vector3(mStartLocalScale.x+grow,mStartLocalScale.y+grow,mStartLocalScale.z+grow);
			mRoot.transform.localPosition=new Vector3(mRoot.transform.localPosition.x,mStartLocalPosition.y-mRootHeight*(grow/mStartLocalScale.y/2),mRoot.transform.localPosition.z);
			ani.Play("checkCard", 0,(mMoveNormalizedTime*OPEN_A));
		}
		public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
		{
			if(isWillClosePage)
			{
return;				
			}
		Vector2 scenePoint;
			if(RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(),new Vector2(eventData.position.x,eventData.position.y),gameObject.GetComponent<Canvas>().worldCamera,out scenePoint))
			{
				
				
			}
			else
			{
				
				Debug.LogError("Can not Get Screen point to Ugui point!!!vecword="+scenePoint);
				return;
			}
			// Only upward movement counts, over a 300-unit range: a 150-unit drag gives 0.5,
			// anything below the press point gives 0, and beyond 300 gives 1.
			float delta = scenePoint.y-mTouchPoint.y;
			if(delta<0)
			{
				mMoveNormalizedTime=0;
			}
			else if(delta>300f)
			{
				mMoveNormalizedTime=1;
			}
			else
			{
				mMoveNormalizedTime=delta/300f;
			}
		
			mStopSeeTime=-1;
		
			
			mRoot.transform.localScale=new Vector3(mStartLocalScale.x+mMoveNormalizedTime/10,mStartLocalScale.y+mMoveNormalizedTime/10,mStartLocalScale.z+mMoveNormalizedTime/10);
			//从中心点开始放大最大放大设置0.1基数
			mRoot.transform.localPosition=new Vector3(mRoot.transform.localPosition.x,mStartLocalPosition.y-mRootHeight*(mMoveNormalizedTime/10/mStartLocalScale.y)/2,mRoot.transform.localPosition.z);
			ani.Play("checkCard", 0,(mMoveNormalizedTime*OPEN_A));
		}
	}
}
