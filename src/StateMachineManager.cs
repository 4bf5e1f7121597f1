/*
 * Runs the client's top-level states as a stack of CStateBase objects looked up by name in a
 * registry. A state is registered once, which calls OnStateCreate, and is removed with
 * OnStateDestroy. Pushing a state pauses the old top and enters the new one; popping exits the top
 * and unpauses the one below. A change of state is normally deferred: ChangeState records a
 * pending name, and the next Update swaps the top of the stack for that state before calling
 * OnStateFrame on the top. All fields are static, so every caller shares one stack, one registry
 * and one pending name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientProto;

	/// <summary>
	/// 状态机管理类
	/// 提供 状态的切换 和 堆栈操作方法
	/// </summary>
	public class StateMachineManager
	{
		/// <summary>
		/// 将要转移到的状态
		/// </summary>
		private static string mNextStateName;
		/// <summary>
		/// 当前状态
		/// </summary>
		private static string mCurrentStateName;
		/// <summary>
		/// 状态数据维护字典
		/// </summary>
		private static Dictionary<string, CStateBase> mStateDict = new Dictionary<string, CStateBase>();
		/// <summary>
		/// 状态数据堆栈
		/// </summary>
		private static Stack<CStateBase> mStateStack = new Stack<CStateBase>();

		/// <summary>
		/// 各状态每帧进行的操作
		/// </summary>
		public static void Update()
		{
			// A pending change is applied before the frame call, so a state entered here gets its
			// first OnStateFrame in the same Update, right after OnStateEnter.
			if (mNextStateName != null) 
			{
				LoopChangeState();
			}

			// Only the top of the stack gets a per-frame call; paused states below it get none.
			var curState = GetCurrentState();
			if (curState != null) 
			{
				curState.OnStateFrame();
			}
		}

		/// <summary>
		/// 获取当前状态名称
		/// </summary>
		public static string GetStateName()
		{
			// This is the last name applied by LoopChangeState, so after EnterStateByName or
			// ClearStates it can differ from the state on top of the stack.
			return mCurrentStateName;
		}

		/// <summary>
		/// 注册状态 并 维护字典
		/// </summary>
		/// <param name="stateName">状态名称</param>
		/// <param name="state">目标状态对象</param>
		public static void RegistState(string stateName, CStateBase state)
		{
			// Null input is ignored, and so is a name already registered, so the first object
			// registered under a name wins and OnStateCreate runs once per name.
			if (stateName == null || state == null) 
			{
				return;
			}
			if (mStateDict.ContainsKey(stateName)) 
			{
				return;
			}
			state.OnStateCreate();
			mStateDict.Add(stateName, state);
		}

		/// <summary>
		/// 出栈出栈
		/// </summary>
		/// <returns>被弹出堆栈的State 对象.</returns>
		private static CStateBase PopState()
		{
			if (mStateStack.Count == 0)
			{
				return null;
			}
			// The popped state exits first, and then the state now exposed is unpaused; on a stack
			// of one, nothing is unpaused.
			var state = mStateStack.Pop();
			state.OnStateExit();
			if (mStateStack.Count > 0)
			{
				mStateStack.Peek().OnStateUnPause();
			}
			return state;
		}
		/// <summary>
		/// 改变状态
		/// </summary>
		/// <param name="stateName">状态名称</param>
		/// <param name="changeImmediately">是否立即改变状态</param>
		public static void ChangeState(string stateName, bool changeImmediately = false)
		{
			if (stateName == null)
			{
				return;
			}

			// Only the name is recorded here; the stack changes later in LoopChangeState, on the
			// next Update unless changeImmediately is set.
			mNextStateName = stateName;

			if(stateName == "CStateGame")
			{
				var enterRoomBody = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
				if(enterRoomBody != null)
				{
					var gameName = enterRoomBody.gameid;
					// When the room being entered names a game that GameManager does not report as
					// local, the change is redirected to the login state and a localized message
					// is built with {GAMENAME} and {HC} filled in.
					if(!MonoSingleton<GameManager>.GetInstance().HasLocalGame(gameName))
					{
						UIManager.PopUpSettingPanel(UIManager.KEY_UPDATE_RESOURCE_HINT);
						var message = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_LOAD_SCENE_ERROR);
						message = message.Replace("{GAMENAME}", SharedKeys.GetQuabeVikGameName(gameName));
						message = message.Replace("{HC}", "\n");

						// When the current state is already login, the message is shown at once in
						// a box; otherwise it is stored in LoginManager.mBackLoginReason.
						if(mCurrentStateName == "CStateLogin")
							GameManager.ShowNotice(message, GameManager.BOXTIPTYPE.enType_Box, string.Empty);
						else
							MonoSingleton<LoginManager>.GetInstance().mBackLoginReason = message;

						// The redirect returns before the immediate branch, so even with
						// changeImmediately the switch to login waits for the next Update.
						mNextStateName = "CStateLogin";
						return;
					}
				}
			}

			if (changeImmediately) 
			{
				LoopChangeState();
			}
		}
		
		/// <summary>
		/// 清空所有的状态
		/// </summary>
		public static void ClearStates()
		{
			// Pops directly rather than through PopState, so each state gets OnStateExit from top
			// to bottom but none is unpaused; mCurrentStateName and any pending name are left
			// unchanged.
			while (mStateStack.Count > 0)
			{
				mStateStack.Pop().OnStateExit();
			}
		}
		/// <summary>
		/// 根据传进来的状态名, 将相应的状态对象压入堆栈
		/// </summary>
		/// <param name="state">状态名称</param>
		private static void PushStateByName(string state)
		{
			// A null or unregistered name is ignored; a known state is pushed on top, pausing the
			// current top instead of replacing it.
			if (state == null) return;
			CStateBase strategy;
			if (!mStateDict.TryGetValue(state, out strategy))
			{
				return;
			}
			PushState(strategy);
		}
		/// <summary>
		/// 获取当前状态
		/// </summary>
		/// <returns></returns>
		private static CStateBase PeekCurrentState()
		{
			if (mStateStack.Count <= 0) 
			{
				return null;
			}
			return mStateStack.Peek();
		}
		
		/// <summary>
		/// 根据传进来的状态名, 将相应的状态对象压入堆栈
		/// </summary>
		/// <param name="state">状态名称</param>
		public static void EnterStateByName(string state)
		{
			// Same as PushStateByName: the named state is stacked on top and the previous top is
			// paused.
			if (state == null) return;
			CStateBase strategy;
			if (!mStateDict.TryGetValue(state, out strategy))
			{
				return;
			}
			PushState(strategy);
		}
		/// <summary>
		/// 清除所有的state
		/// </summary>
		public static void UnregisterAllStates()
		{
			// Removes six fixed names; RemoveState skips names that were never registered, and the
			// stack itself is not touched.
			RemoveState("CStateLaunch");
			RemoveState("CStateLogo");
			RemoveState("CStateDownload");
			RemoveState("CStateLogin");
			RemoveState("CStateHome");
			RemoveState("CStateGame");
		}
		/// <summary>
		/// 获取当前状态
		/// </summary>
		public static string GetCurrentStateName()
	    {
				return mCurrentStateName;
		}
		/// <summary>
		/// 各状态每帧进行的操作
		/// </summary>
		public static void UpdateStates()
		{
			// Same steps as Update: apply any pending change, then give the top state its frame
			// call.
			if (mNextStateName != null)
			{
				LoopChangeState();
			}

			var curState = GetCurrentState();
			if (curState != null)
			{
				curState.OnStateFrame();
			}
		}
		/// <summary>
		/// 清空所有的状态
		/// </summary>
		public static void ClearAllStates()
		{
			// Same as ClearStates: each stacked state exits, top first, with no unpause calls.
			while (mStateStack.Count > 0)
			{
				mStateStack.Pop().OnStateExit();
			}
		}
		/// <summary>
		/// 清除所有的state
		/// </summary>
		public static void RemoveAllStates()
		{
			RemoveState("CStateLaunch");
			RemoveState("CStateLogo");
			RemoveState("CStateDownload");
			RemoveState("CStateLogin");
			RemoveState("CStateHome");
			RemoveState("CStateGame");
		}
		/// <summary>
		/// 循环改变状态
		/// </summary>
		private static void LoopChangeState()
		{
			// Swaps the top of the stack for the pending state; for example, with Home and Dialog
			// (top) on the stack, changing to Game exits Dialog, unpauses Home, pauses Home again
			// and enters Game, leaving Home and Game.
			CStateBase curState = null;
			// mCurrentStateName takes the pending name even when no state is registered under it;
			// in that case the stack is left as it is.
			mStateDict.TryGetValue(mNextStateName, out curState);
			mCurrentStateName = mNextStateName;
			// The pending name is cleared before the exit and enter callbacks run, so a
			// ChangeState made from inside those callbacks is kept for the next Update.
			mNextStateName = null;
			if (curState == null)
			{
				return;	
			}
			// The current state is null on an empty stack, so the first change simply pushes the
			// target.
			if (curState == GetCurrentState())
			{
				return;
			}
			
			//first pop out
			PopState();
			
			//then push state
			PushState(curState);
		}
		/// <summary>
		/// 循环改变状态
		/// </summary>
		private static void ApplyPendingState()
		{
			CStateBase curState = null;
			// Same steps as LoopChangeState.
			mStateDict.TryGetValue(mNextStateName, out curState);
			mCurrentStateName = mNextStateName;
			mNextStateName = null;
			if (curState == null)
			{
				return;	
			}
			if (curState == mStateStack.Peek())
			{
				return;
			}
			
			//first pop out
			PopState();
			
			//then push state
			PushState(curState);
		}
		/// <summary>
		/// 注销状态 并 维护字典
		/// </summary>
		/// <param name="stateName">目标状态名称</param>
		private static CStateBase UnregisterState(string stateName)
		{
			// Calls OnStateDestroy before removing the entry and returns the removed object, or
			// null for a null or unknown name; the stack is not touched.
			if (stateName == null) return null;
			CStateBase strategy;
			if (!mStateDict.TryGetValue(stateName, out strategy))
			{
				return null;
			}
			strategy.OnStateDestroy();
			mStateDict.Remove(stateName);
			return strategy;
		}
		/// <summary>
		/// 出栈出栈
		/// </summary>
		/// <returns>被弹出堆栈的State 对象.</returns>
		private static CStateBase PopTopState()
		{
			// Same as PopState: exit the top, then unpause the new top if one exists.
			if (mStateStack.Count == 0)
			{
				return null;
			}

			var state = mStateStack.Pop();
			state.OnStateExit();
			if (mStateStack.Count > 0)
			{
				mStateStack.Peek().OnStateUnPause();
			}
			return state;
		}
		/// <summary>
		/// 当前状态压入堆栈
		/// </summary>
		/// <param name="state">被压入堆栈的State.</param>
		private static void PushStateOnStack(CStateBase state)
		{
			// Same as PushState: a null state is ignored, and the old top is paused before the new
			// state is pushed and entered.
			if (state == null) return;

			if (mStateStack.Count > 0)
			{
				mStateStack.Peek().OnStatePause();
			}
			mStateStack.Push(state);
			state.OnStateEnter();
		}
		/// <summary>
		/// All members are static, so an instance holds no state of its own.
		/// </summary>
		public StateMachineManager()
		{
		}
		/// <summary>
		/// 注册状态 并 维护字典
		/// </summary>
		/// <param name="stateName">状态名称</param>
		/// <param name="state">目标状态对象</param>
		static void RegisterState(string stateName, CStateBase state)
		{
			// Same rules as RegistState: null or already-used names are ignored.
			if (stateName == null || state == null)
			{
				return;
			}
			if (mStateDict.ContainsKey(stateName))
			{
				return;
			}
			state.OnStateCreate();
			mStateDict.Add(stateName, state);
		}
		/// <summary>
		/// 获取当前状态
		/// </summary>
		/// <returns></returns>
		private static CStateBase GetCurrentState()
		{
			// An empty stack yields null, which Update treats as no frame call and LoopChangeState
			// treats as nothing to compare against.
			if (mStateStack.Count <= 0)
			{
				return null;
			}

			return mStateStack.Peek();
		}
		/// <summary>
		/// 改变状态
		/// </summary>
		/// <param name="stateName">状态名称</param>
		/// <param name="changeImmediately">是否立即改变状态</param>
		public static void SwitchState(string stateName, bool changeImmediately = false)
		{
			if (stateName == null)
			{
				return;
			}
	
			mNextStateName = stateName;
	
			// Same game check as ChangeState: the change is redirected to login when the room's
			// game is not local, and the redirect always waits for the next Update.
			if (stateName == "CStateGame")
			{		
				var enterRoomBody = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
				if (enterRoomBody != null)
				{
					var gameName = enterRoomBody.gameid;
					if (!MonoSingleton<GameManager>.GetInstance().HasLocalGame(gameName))
					{
						UIManager.PopUpSettingPanel(UIManager.KEY_UPDATE_RESOURCE_HINT);
	
						var message = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_LOAD_SCENE_ERROR);
						message = message.Replace("{GAMENAME}", SharedKeys.GetQuabeVikGameName(gameName));
						message = message.Replace("{HC}", "\n");
						
						if (mCurrentStateName == "CStateLogin")
							GameManager.ShowNotice(message, GameManager.BOXTIPTYPE.enType_Box, string.Empty);
						else
							MonoSingleton<LoginManager>.GetInstance().mBackLoginReason = message;
	
						mNextStateName = "CStateLogin";
						return;
					}
					
				}
			}
			
			if (changeImmediately)
			{
				LoopChangeState();
			}
		}
		/// <summary>
		/// 当前状态压入堆栈
		/// </summary>
		/// <param name="state">被压入堆栈的State.</param>
		private static void PushState(CStateBase state)
		{
			if (state == null)
			{
				return;
			}
	
			// The pause comes before the push, so the old top's OnStatePause runs before the new
			// state's OnStateEnter.
			if (mStateStack.Count > 0)
			{
				mStateStack.Peek().OnStatePause();
			}
			mStateStack.Push(state);
			state.OnStateEnter();
		}
		/// <summary>
		/// 注销状态 并 维护字典
		/// </summary>
		/// <param name="stateName">目标状态名称</param>
		private static CStateBase RemoveState(string stateName)
		{
			// Only the registry changes; a removed state that is on the stack stays there.
			if (stateName == null) return null;
			CStateBase state;
			if (!mStateDict.TryGetValue(stateName, out state))
			{
				return null;
			}
			state.OnStateDestroy();
			mStateDict.Remove(stateName);
			return state;
		}
	}
