/*
 * Drives a sliding chat panel for the point game with two tabs: a chat view built from lobby emoji
 * and quick-message data, and a scrolling log of game moves. InitPageInfo must run first: it picks
 * the starting tab, renders the move log, creates the item buttons and slides the panel in.
 * Element 0 of the move list is a cache flag. When it holds "UnDone", Update rebuilds the log text
 * and marks it "Done". Picking an emoji or a quick message closes the page and sends the text to
 * the server, and closing slides the panel away before the page is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core.Easing;
using FenbeNex;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
public class UIPointChatPage : MonoBehaviour
	{
		[SerializeField]
		private Image mRootImage; //UI聊天框底图

		[SerializeField]
		private Button mCloseButton; //关闭按钮

		[SerializeField]
		private Button mCloseMask; //遮罩关闭按钮

		//55:表情按钮父节点对象
		[SerializeField]
		private GameObject mEmotionRootObj;

		//56:表情预制体对象
		[SerializeField]
		private GameObject mEmotionPrefabObj;

		//52:快捷消息父节点对象
		[SerializeField]
		private GameObject mShorMsgRootObj;

		//53:快捷消息预制体对象
		[SerializeField]
		private GameObject mShorMsgPrefabObj;

		//57:聊天界面父节点对象
		[SerializeField]
		private GameObject mChatTransFather;

		//58:走棋界面父节点对象
		[SerializeField]
		private GameObject mGameMoveTransFather;

		//59:聊天菜单按钮
		[SerializeField]
		private Toggle mTapBarChat;

		//60:走棋菜单按钮
		[SerializeField]
		private Toggle mTapBarGameMove;

		//61:走棋记录-手顺显示的Text
		[SerializeField]
		private Text mGameMoveText;

		//67:走棋记录-滚动视图
		[SerializeField]
		private ScrollRect mGameMoveScroll;

		//64:走棋记录-手顺显示的字符串内容
		private List<string> mOriginalGameMoveList;

		//65:走棋记录-手顺显示的字符串内容-用于缓存190行之后的文本
		private List<string> mShowContentList = new List<string>();

		//66:手顺文本行高
		private float mGameMoveTextHeight;

		//表情数组
		[SerializeField]
		private Sprite[] mEmojItemSprite;

		[SerializeField] private GameObject[] selectLine;
		[SerializeField] private GameObject mShugang;
		[SerializeField] private GameObject mOnlyChatText;

		/// <summary>
		/// The string form of these values is stored in element 0 of the move list.
		/// </summary>
		public enum CACHESTATE
		{
			UnDone,
			Done
		}
		/// <summary>
		/// Suit symbols, indexed 0 to 3.
		/// </summary>
		public static string[] CARD_TYPE_SHOW = new string[] { "♦", "♥", "♣", "♠" };

		// Use this for initialization
		void Start()
		{
		}

		private void OnEnable()
		{
			mCloseMask.onClick.AddListener(OnCloseMaskButtonClick);
			mCloseButton.onClick.AddListener(OnCloseMaskButtonClick);
			mTapBarChat.onValueChanged.AddListener(OnChatTapChange);
		}

		private void OnDisable()
		{
			mCloseMask.onClick.RemoveListener(OnCloseMaskButtonClick);
			mCloseButton.onClick.RemoveListener(OnCloseMaskButtonClick);
		}

		/// <summary>
		/// 对象销毁
		/// </summary>
		private void OnDestroy()
		{
			mRootImage = null;
			mCloseButton = null;
			mCloseMask = null;
			mEmotionRootObj = null;
			mEmotionPrefabObj = null;
			mShorMsgRootObj = null;
			mShorMsgPrefabObj = null;
			mTapBarChat = null;
			mTapBarGameMove = null;
			mGameMoveText = null;
		}

		/// <summary>
		/// 窗口关闭按钮点击
		/// </summary>
		private void OnCloseMaskButtonClick()
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLOSE));
			float width = mRootImage.rectTransform.sizeDelta.x; //横版大小
			float height = mRootImage.rectTransform.sizeDelta.y; //纵版大小
			// A game object name ending in "v", in any case, selects the vertical layout, which
			// slides along Y by the width value over 0.4s; otherwise the panel slides along X by
			// the height value over 0.25s. The page closes when the tween completes.
			if (gameObject.name.ToLower().EndsWith("v"))
			{
				mRootImage.rectTransform.DOAnchorPosY(-width, 0.4f, false).SetEase(Ease.OutQuart).OnComplete(AfterCloseToHide);
			}
			else
			{
				mRootImage.rectTransform.DOAnchorPosX(-height, 0.25f, false).SetEase(Ease.OutQuart).OnComplete(AfterCloseToHide);
			}
		}

		/// <summary>
		/// 初始化对象信息
		/// </summary>
		/// <param name="originalGameMoveList">初始化接口走棋记录的内容</param>
		/// <param name="IsFirstBegin">功能是否初始显示内容为（聊天）</param>
		public void InitPageInfo(List<string> originalGameMoveList, bool IsFirstBegin)
		{
			// Outside the hall only the chat view is kept and the chat view is forced on,
			// which hides both tabs.
			if (!MonoSingleton<LoginManager>.GetInstance().isInHall)
            {
				IsFirstBegin = true;
				mTapBarChat.gameObject.SetActive(false);
				mShugang.SetActive(false);
				// In chat-only mode both select lines stay on, because SetTapContentShow only
				// toggles them when mOnlyChatText is inactive.
				selectLine[0].SetActive(true);
				selectLine[1].SetActive(true);
				mOnlyChatText.SetActive(true);
				mTapBarGameMove.gameObject.SetActive(false);
			}
            else
            {
				mShugang.SetActive(true);
				mOnlyChatText.SetActive(false);
				mTapBarGameMove.gameObject.SetActive(true);
			}

			// Changing isOn fires onValueChanged, so while the page is enabled a real change here
			// also runs OnChatTapChange.
			if (IsFirstBegin)
			{
				mTapBarChat.isOn = true;
				mTapBarGameMove.isOn = false;
			}
			else
			{
				mTapBarChat.isOn = false;
				mTapBarGameMove.isOn = true;
			}

			//1 设置手顺内容
			mOriginalGameMoveList = originalGameMoveList;
			// This renders the initial log text and sets the cache flag to Done, so Update does
			// not rebuild it on the next frame.
			SetGameMoveContent(false);

			//3 设置表情内容
			List<ChatEmojItem> mEmotionInfoList = MonoSingleton<LobbyManager>.GetInstance().GetEmotionData("4");
			for (int i = 0; i < mEmotionInfoList.Count; i++)
			{
				GameObject emotionItemObj = Instantiate(mEmotionPrefabObj);
				if (emotionItemObj != null)
				{
					emotionItemObj.transform.SetParent(mEmotionRootObj.transform);
					// SetParent keeps the world transform by default, so local scale and position
					// are reset to sit cleanly in the layout.
					emotionItemObj.transform.localScale = new Vector3(1f, 1f, 1f);
					emotionItemObj.transform.localPosition = Vector3.zero;
					UIPointChatEmotionItem emotionItemScript = emotionItemObj.GetComponent<UIPointChatEmotionItem>();
					if (emotionItemScript != null)
					{
						// This gives each item a reference back to this page.
						emotionItemScript.mFather = this;
						emotionItemScript.SetItem(mEmotionInfoList[i], mEmojItemSprite);
					}
				}
			}

			//4 设置快捷消息内容
			List<ChatCommonItem> mShorMessageInfoList = MonoSingleton<LobbyManager>.GetInstance().GetCommonChatData("4");
			for (int i = 0; i < mShorMessageInfoList.Count; i++)
			{
				GameObject mShorMsgItemObj = Instantiate(mShorMsgPrefabObj);
				if (mShorMsgItemObj != null)
				{
					mShorMsgItemObj.transform.SetParent(mShorMsgRootObj.transform);
					mShorMsgItemObj.transform.localScale = new Vector3(1f, 1f, 1f);
					mShorMsgItemObj.transform.localPosition = Vector3.zero;

					UIPointChatShortMsgItem mShorMsgItemScript = mShorMsgItemObj.GetComponent<UIPointChatShortMsgItem>();
					if (mShorMsgItemScript != null)
					{
						mShorMsgItemScript.mFather = this;
						mShorMsgItemScript.SetItem(mShorMessageInfoList[i]);
					}
				}
			}

			//5 最后面板向上移动
			if (gameObject.name.ToLower().EndsWith("v"))
			{
				// The panel slides back to 0 after a 0.1s delay; both completion callbacks are
				// empty.
				mRootImage.rectTransform.DOAnchorPosY(0, 0.4f, false).SetDelay(0.1f).SetEase(Ease.OutQuart).OnComplete(AfterDoMoveCallback);
			}
			else
			{
				mRootImage.rectTransform.DOAnchorPosX(0, 0.4f, false).SetDelay(0.1f).SetEase(Ease.OutQuart).OnComplete(AfterDoTenDanCallback);
			}

			SetTapContentShow();
		}

		//动画结束后的回调
		private static void AfterDoMoveCallback()
		{
		}

		//动画结束后的回调
		private static void AfterDoTenDanCallback()
		{
		}

		//菜单处理
		public void OnChatTapChange(bool isOn)
		{
			// This expects exactly two sibling panels at indices 0 and 1, so 1 - curIndex picks
			// the other one. SendMessage reaches its private SetTapContentShow and logs an error
			// if nothing receives it.
			int curIndex = gameObject.transform.GetSiblingIndex();
			transform.parent.GetChild(1 - curIndex).SendMessage("SetTapContentShow");
			SetTapContentShow();
		}

		//显示控制
		private void SetTapContentShow()
		{
			// The chat tab shows the chat view, hides the move log and tells RootForPointGame that
			// chat is active; the other branch does the reverse.
			if (mTapBarChat.isOn)
			{
				RootForPointGame.GetInstance().HandleChatModule(true);
				mChatTransFather.gameObject.SetActive(true);
				mGameMoveTransFather.gameObject.SetActive(false);
				if (!mOnlyChatText.activeSelf)
                {
					selectLine[0].SetActive(false);
					selectLine[1].SetActive(true);
				}
			}
			else
			{
				RootForPointGame.GetInstance().HandleChatModule(false);
				mChatTransFather.gameObject.SetActive(false);
				mGameMoveTransFather.gameObject.SetActive(true);

				// A normalized position of 0 scrolls to the bottom, where the newest moves are.
				mGameMoveScroll.verticalNormalizedPosition = 0;
				if (!mOnlyChatText.activeSelf)
				{
					selectLine[0].SetActive(true);
					selectLine[1].SetActive(false);
				}
			}
		}

		//设置手顺内容
		private void SetGameMoveContentHender()
		{
			int showContentListPreIndex = mShowContentList.Count;
			mShowContentList.Clear();
			int endIndex = 0;
			if (mOriginalGameMoveList.Count <= 190)
			{
				for (int i = 1; i < mOriginalGameMoveList.Count; i++)
				{
					mShowContentList.Add(mOriginalGameMoveList[i]);
				}
				endIndex = mShowContentList.Count;
			}
			else
			{
				// Above 190 entries, entry 190 is parsed as a start index, and int.Parse throws if
				// it is not an integer. The list is rotated so lines from that index come first.
				// With 50, indices 50 to 190 are followed by 1 to 49, giving 190 lines that
				// replace the whole text.
				int endNum = int.Parse(mOriginalGameMoveList[190]);
				for (int i = endNum; i <= 190; i++)
				{
					mShowContentList.Add(mOriginalGameMoveList[i]);
				}
				for (int i = 1; i < endNum; i++)
				{
					mShowContentList.Add(mOriginalGameMoveList[i]);
				}
				showContentListPreIndex = 0;
				endIndex = 190;
			}
			string tempContentTxt = string.Empty;
			for (int i = showContentListPreIndex; i < endIndex; i++)
			{
				tempContentTxt += mShowContentList[i] + "\n";
			}
			if (mOriginalGameMoveList.Count <= 190)
			{
				mGameMoveText.text += tempContentTxt;
			}
			else
			{
				mGameMoveText.text = tempContentTxt;
			}
		}

        /// <summary>
        /// 设置手顺内容
        /// </summary>
        private void SetGameMoveContent(bool isSecound = true)
		{
			//1 更新状态
			mOriginalGameMoveList[0] = CACHESTATE.Done.ToString();
			//获取当前显示字段
			SetGameMoveContentHender();

			// This runs after the text changes, so preferredHeight reflects the new content.
			ResponseGameMove(); //响应走棋记录
		}

		private void Update()
		{
			// This polls every frame and needs the list from InitPageInfo to hold at least one
			// element.
			if (mOriginalGameMoveList[0] == CACHESTATE.UnDone.ToString())
			{
				SetGameMoveContent();
			}
		}

		/// <summary>
		/// 响应走棋记录
		/// </summary>
		private void ResponseGameMove()
		{
			// The text rect is fitted to its content height. When the content overflows the
			// viewport, the text moves up by the excess: a preferred height of 900 and a box of
			// 600 give y = 300. The two-argument Vector3 sets z to 0.
			mGameMoveText.GetComponent<RectTransform>().sizeDelta = new Vector2(mGameMoveText.GetComponent<RectTransform>().sizeDelta.x, mGameMoveText.preferredHeight);
			float textExcessHeight = mGameMoveText.preferredHeight; //文字内容行高
			float boxHeight = mGameMoveScroll.GetComponent<RectTransform>().sizeDelta.y; //可视框行高
			mGameMoveTextHeight = textExcessHeight - boxHeight;
			if (mGameMoveTextHeight > 0)
			{
				mGameMoveText.GetComponent<RectTransform>().localPosition = new Vector3(mGameMoveText.GetComponent<RectTransform>().localPosition.x, mGameMoveTextHeight);
			}
		}

		/// <summary>
		/// 表情点击事件
		/// </summary>
		public void OnEmotionOnClick(GameObject obj, string text)
		{
			// Emoji send with the flag true and play a sound; quick messages send with false and
			// play none.
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLOSE));

			UGUIHelper.ClosePage(MonoSingleton<UGUIHelper>.GetInstance().ChatPagePrefab);
            MonoSingleton<LobbyManager>.GetInstance().SendChatDataToServer(true,text);

		}

		/// <summary>
		/// 快捷消息点击事件
		/// </summary>
		public void OnShortMsgOnClick(GameObject obj, string text)
		{
			UGUIHelper.ClosePage(MonoSingleton<UGUIHelper>.GetInstance().ChatPagePrefab);
			MonoSingleton<LobbyManager>.GetInstance().SendChatDataToServer(false, text);
		}

		/// <summary>
		/// 隐藏结束后的处理
		/// </summary>
		private static void AfterCloseToHide()
		{
			// This is the completion callback of the closing tween, so the page closes only after
			// the slide finishes.
			UGUIHelper.ClosePage(MonoSingleton<UGUIHelper>.GetInstance().ChatPagePrefab);
		}
	}
}
