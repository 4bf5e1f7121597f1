/*
 * Drives the client side of a falling-symbol slot table: it rebuilds table state on room entry,
 * sends spin, free-spin and bet requests, and applies server sub-commands to the symbol grid.
 * Server payloads arrive through a global event listener or as the last stored sub-message. They
 * pass a sequence check against Iseq, then go through ProcessComboData to per-command handlers
 * that fill the "will" level fields and start the drop animation. When the mid sprite reports the
 * drop is over, OnDropOver picks one of four paths: enter free games, leave free games, run a
 * level-change coroutine, or copy the "will" fields into the current ones and arm the auto-spin
 * timer polled in Update. MyStart must be called to wire events and enter the room, and OnDestroy
 * undoes that wiring.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BirdsPartyProto;

namespace Game21
{
	// 鸟语花乡 - UIROOT
	internal class UIGame21Root : MonoBehaviour
	{
		#region MonoBehaiviour

		/// <summary>
		/// Null-checked wherever it is used; when it is set, MyStart subscribes to its orientation
		/// changes and OnDestroy unsubscribes.
		/// </summary>
		[SerializeField]
		private UIWhirlScp m_WhrilScp;

		[Header("Scripts")]
		[SerializeField]
		private UIGame21ForUI m_UIScp;
		[SerializeField]
		private UIGame21PlayerInfo m_PlayerInfoScp;
		[SerializeField]
		private UIGame21MidSprite m_MidSpriteScp;
		[SerializeField]
		private UIGame21SpinButton m_SpinButtonScp;
		[SerializeField]
		private UIGame21SpinButton m_SpinButtonScpV;		//竖屏按钮

		/// <summary>
		/// Static handle to this component, assigned in Awake, so the last instance to wake
		/// replaces any earlier one.
		/// </summary>
		internal static UIGame21Root root { get; private set; }
		/// <summary>
		/// Local copy of the server's logic sequence: it is seeded on room entry, incremented for
		/// each request sent, overwritten by each accepted server message, and set to -1 when
		/// ProcessNeedRevertGame finds a gap.
		/// </summary>
		internal int Iseq { get; private set; }
		internal string GameID { get; private set; }
		/// <summary>
		/// Multiplier applied to bet and win amounts before they are passed to the player-info
		/// display; a room type of 0 maps to 1.
		/// </summary>
		internal long NoteLevel { get; private set; }

		private Coroutine _levelChangeCor;
		private Coroutine _freeGameCor;
		/// <summary>
		/// The _cur* fields describe what the board shows now, while the _will* fields hold the
		/// values the server reports after a round; the parameterless CheckLevelUp copies will into
		/// cur once animations finish.
		/// </summary>
		private int _curGameSymbolCount;
		private int _curGameSymbolTotal;
		private int _curGameLevel;
		private int _willGameSymbolCount;
		private int _willGameSymbolTotal;
		private int _willGameLevel;
		/// <summary>
		/// Free spins still left, computed as total minus used in ProcessFreeGameStart; a value of
		/// zero with no extra small game makes OnDropOver leave free mode.
		/// </summary>
		private int _freeGameTimes;
		private int _freeGameOverride;
		private int[] _curShowData;
		private int[] _iBetArray;
		private enPlayerState _curPlayerStatus;
		private bool _bHaveSmallGame;
		/// <summary>
		/// Set when the server's leave result arrives while symbols are still moving; the
		/// common-game branch of OnDropOver then leaves the room instead of continuing.
		/// </summary>
		private bool _bKnickFromServerForGetoutAfterScroll;
		private long _curTotalWin;
		private int _curBetCount;
		/// <summary>
		/// -1 disables auto play; any other value is the Time.time after which ProcessAutoSpin
		/// sends one request.
		/// </summary>
		private float _fAutoNextTime;
		/// <summary>
		/// The open leave-confirmation page, or null when none is open; CloseRoom uses it to toggle
		/// the box.
		/// </summary>
		private GameObject _gTuichuBox;
		private int _curGameSymbol = -1;
		private int _willGameSymbol = -1;
		private enGameState _curGameStatus = enGameState.enGameState_Init;
		/// <summary>
		/// Stays true unless room entry finds that the seated member is another account; when
		/// false, spin buttons are hidden and bets and spins are not sent.
		/// </summary>
		private bool _bIsPlayByMyself = true;
		private string _sKnickReason = string.Empty;

		void Awake()
		{
			root = this;
		}

		void Update()
		{
			ProcessAutoSpin();
		}
		#endregion

		#region From Auto
		private void ProcessAutoSpin()
		{
			// -1 is the "not scheduled" sentinel.
			if( _fAutoNextTime == -1.0f )
				return;

			// Not due yet; the request fires on the first frame after the scheduled time.
			if( _fAutoNextTime >= Time.time )
				return;

			// Cleared before sending, so one schedule yields at most one request; UpdateCanClickG
			// re-arms it after the next round ends.
			_fAutoNextTime = -1.0f;

			// In free games the next spin is sent with no input, while in the common game auto
			// play continues only while the spin button is held in long-press state.
			if( _curGameStatus == enGameState.enGameState_In_SmallGame )
			{
				SendStartSmallGame();
			}
			else if( m_SpinButtonScp.GetButtonClickStatus() == UIGame21SpinButton.ClickStatus.LongStatus )
			{
				SendPlayGame();
			}
		}
		#endregion

		#region from EnterRoom
		/// <summary>
		/// Rebuilds the whole table from the stored room-enter body: it parses the JSON table info,
		/// restores level progress, bet options and player ownership, refreshes the UI, replays the
		/// last server sub-command so an interrupted round resumes, and shows an entry tip.
		/// </summary>
		private void ProcessEnterRoom()
		{
			ClientProto.SC_CMD_ROOM_ENTER_body body = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
			if( body == null )
				return;

			// Stops animations and coroutines left from a previous session before any state is
			// overwritten.
			ClearGameTable();

			// 房间信息
			ClientProto.FixRoomInfo roomInfo = body.roomInfo;
			if( roomInfo == null )
				Debug.LogError( "RoomInfo is null !!");

			string roomPrivate = roomInfo.fixRoomPrivate;
			if( roomPrivate == null )
				Debug.LogError( "fixRoomPrivate is null!!" );

			// ------数据解析------
			BirdsPartyProto.TableInfo tableInfo = JsonUtility.FromJson<BirdsPartyProto.TableInfo>( roomPrivate );
			_bIsPlayByMyself = true;
			Iseq = tableInfo.logicSeq;
			// A room type of 0 becomes 1, so the multiplier taken from this line is never zero.
			NoteLevel = tableInfo.roomType == 0 ? 1 : tableInfo.roomType;
			_curBetCount = tableInfo.betCnt;

			_bHaveSmallGame = false;

			_curGameLevel = tableInfo.stageInfo.curStage;
			_curGameSymbol = tableInfo.stageInfo.curStageSymbol;
			_curGameSymbolCount = tableInfo.stageInfo.curStageSymbolCnt;
			_curGameSymbolTotal = tableInfo.stageInfo.curStageSymbolTotal;

			_bKnickFromServerForGetoutAfterScroll = false;
			_iBetArray = tableInfo.betArry;
			// ------数据解析------


			if( tableInfo.gameStatus != enGameState.enGameState_In_SmallGame )
				CheckLevelUp( ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal );

			// The level normalization just above runs before this call, so the small-game test
			// inside CheckLevelUp still sees the status from before entry; spin buttons are shown
			// here with _bIsPlayByMyself still true, and UpdatePlayerState below sets the room
			// status again using the final flag.
			UpdateRoomStatus( tableInfo.gameStatus );


			// The first member is treated as the seated player; this client controls the game only
			// if that member's id equals the logged-in account id.
			if( body.memberlist.Length >0 )
			{
				m_PlayerInfoScp.ChangeData( body.memberlist[ 0 ].icon, body.memberlist[ 0 ].jetton, body.memberlist[ 0 ].name );
				_bIsPlayByMyself = body.memberlist[ 0 ].id.Equals( MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id );
			}
			UpdatePlayerStatus( _bIsPlayByMyself );
			m_UIScp.SetPeriodeId( tableInfo.gameUniqueId );
			m_UIScp.SetRoomId( roomInfo.roomId );
			m_UIScp.SetBetText( _curBetCount );
			m_UIScp.SetWinText( 0 );
			m_UIScp.HideBetMenu();
			m_UIScp.CreateBetMenuButtons( tableInfo.betArry );
			m_UIScp.SetLevelInfo( _curGameSymbolCount, _curGameSymbolTotal );
			// May switch the room status again and, for the free-game show state, load the win
			// total and free-spin count from sceneInfo.
			UpdatePlayerState( (enPlayerState)tableInfo.playerState, tableInfo.sceneInfo );


			// Buttons are reset to default before the last command is replayed, because that
			// replay can start a drop that changes their style through OnDropStatusChange.
			m_SpinButtonScp.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.Defalut );
			m_SpinButtonScpV.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.Defalut );

			ProcessLastSubCommand( tableInfo.lastSubMessage );

			// Draws the leaf progress from the level values as they stand after the replay.
			UpdateDropMidSpriteStatus( _curGameLevel, _curGameSymbolCount, _curGameSymbolTotal );

			GameObject obj = UIManager.OpenPage( UIManager.GetTipsPagePath(), false );
			if( obj != null )
			{
				UITipsPage tip = obj.GetComponent<UITipsPage>();
				if( tip != null )
				{
					// The localized text is formatted with 1 and NoteLevel as its two arguments.
					string s = string.Format( MonoSingleton<LocManager>.GetInstance().GetText( LocKeyGame.KEY_GAME17_OPEN_ROOM_TIPS ), 1, NoteLevel );
					tip.OpenTipsPage( s, 2f );
				}
			}
		}
		#endregion

		#region	From Bet
		/// <summary>
		/// The argument is an index into _iBetArray, and the bet value at that index is sent with
		/// sub-command 10. _curBetCount is not changed here; it changes only when the broadcast
		/// reaches ProcessBroadCastBet.
		/// </summary>
		internal void ChangeTouzhu( int bet )
		{
			CS_SUBS_BROAD_CHANGE_BET info = new CS_SUBS_BROAD_CHANGE_BET();
			info.bet = _iBetArray[ bet ];

			string s = JsonUtility.ToJson( info );
			int subcmd = 10;
			UIManager.SendGameMessage( enMSGID.CMD_GAME_MESSAGE, GameID, subcmd, s );

			OnCommandResonsed();
		}

		/// <summary>
		/// Menu handler; indexes outside the bet array are ignored, and CanBet must pass first.
		/// </summary>
		private void OnChangeBet( int bet )
		{
			if( !CanBet() )
				return;

			if( bet < 0 || _iBetArray.Length <= bet )
				return;

			ChangeTouzhu( bet );
		}

		/// <summary>
		/// Steps through the bet list with wrap-around. Example: with bets [10,20,50] and current
		/// bet 50, the index is 2 and delta +1 gives 3, which wraps to 0, so bet 10 is sent. If the
		/// current bet is not in the list, idx starts at the array length, so delta -1 selects the
		/// last entry.
		/// </summary>
		private void OnChangeBetByButton( int delta )
		{
			if( !CanBet() )
				return;

			int curBet = _curBetCount;
			int idx = 0;
			for( ; idx < _iBetArray.Length; idx++ )
			{
				if( curBet == _iBetArray[ idx ] )
					break;
			}

			idx += delta;
			while( idx < 0 )
				idx += _iBetArray.Length;
			while( idx >= _iBetArray.Length )
				idx -= _iBetArray.Length;

			ChangeTouzhu( idx );
		}

		/// <summary>
		/// Bets may change only when the symbol grid is idle, no free game is pending, this client
		/// controls the table and bet options have been loaded.
		/// </summary>
		private bool CanBet()
		{
			if( m_MidSpriteScp.CurSpriteStatus != UIGame21MidSprite.SpriteStatus.Default )
				return false;
			if( _bHaveSmallGame )
				return false;
			if( !_bIsPlayByMyself )
				return false;
			if( _iBetArray == null )
				return false;
			return true;
		}
		#endregion

		/// <summary>
		/// Removes every handler that MyStart added, using the same event codes; the global
		/// notifier lookup is null-checked before listeners are removed.
		/// </summary>
		void OnDestroy()
		{
			// Free Event
			// MidSprite
			m_MidSpriteScp.onDropOver -= OnDropOver;
			m_MidSpriteScp.onSpriteExplosion -= DisplayExplosionResults;
			m_MidSpriteScp.onDropStatusChange -= OnDropStatusChange;
			// Spin
			m_SpinButtonScp.onSortClick -= this.OnStartRolling;
			m_SpinButtonScp.onLongClick -= this.OnLongClicked;

			//竖屏按钮
			m_SpinButtonScpV.onSortClick -= this.OnStartRolling;
			m_SpinButtonScpV.onLongClick -= this.OnLongClicked;

			// Bet
			m_UIScp.onBackEvent -= this.OnCloseCurrentPage;
			m_UIScp.onBetChangeByMenuEvent -= this.OnChangeBet;
			m_UIScp.onBetChangeBySideBtnEvent -= this.OnChangeBetByButton;

			if( null != MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() )
			{
				MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener( 9, OnProcessServerData );
				MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener( 14, OnReEnterRoom );
			}

			if( null != m_WhrilScp )
				m_WhrilScp.RemoveOrientationChangeListener( OnWhirlChanged );
		}

		#region From Game21 Common
		/// <summary>
		/// Entry point that must be called by the owner: it initializes the child scripts,
		/// subscribes to their events, registers the server listeners and then enters the room.
		/// </summary>
		internal void MyStart()
		{
			m_MidSpriteScp.Init();
			m_MidSpriteScp.onDropOver += OnDropOver;
			m_MidSpriteScp.onSpriteExplosion += DisplayExplosionResults;
			m_MidSpriteScp.onDropStatusChange += OnDropStatusChange;

			m_SpinButtonScp.Init();
			m_SpinButtonScp.onSortClick += this.OnStartRolling;
			m_SpinButtonScp.onLongClick += this.OnLongClicked;

			//竖屏按钮
			m_SpinButtonScpV.Init();
			m_SpinButtonScpV.onSortClick += this.OnStartRolling;
			m_SpinButtonScpV.onLongClick += this.OnLongClicked;

			m_UIScp.Init();
			m_UIScp.onBackEvent += this.OnCloseCurrentPage;
			m_UIScp.onBetChangeByMenuEvent += this.OnChangeBet;
			m_UIScp.onBetChangeBySideBtnEvent += this.OnChangeBetByButton;

			// Set before ProcessEnterRoom because the replayed last command is ignored unless its
			// game id equals GameID.
			GameID = "21";

			// 游戏重新登录，则清空重登记录
			MonoSingleton<LobbyManager>.GetInstance().GetReLoginRecord().Clear();

			// Register server response event
			MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener( 9, OnProcessServerData );
			// Code 14 triggers a room rebuild through OnReEnterRoom, while the other listener
			// feeds parsed server data into OnProcessServerData.
			MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener( 14, OnReEnterRoom );

			// 进入房间
			ProcessEnterRoom();
			if( null != m_WhrilScp ) m_WhrilScp.AddOrientationChangeListener( OnWhirlChanged );
		}

		private void OnWhirlChanged( UIWhirlScp.WindowsMode type )
		{
			switch( type )
			{
				case UIWhirlScp.WindowsMode.Horizontal:
					break;
				case UIWhirlScp.WindowsMode.Vertical:
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Stops the grid animations, the free-game animation and both coroutine slots, so no old
		/// animation keeps changing state.
		/// </summary>
		private void ClearGameTable()
		{
			m_MidSpriteScp.StopAll();
			m_UIScp.StopAndHideFreeAni();
			if( null != _freeGameCor )
			{
				StopCoroutine( _freeGameCor );
				_freeGameCor = null;
			}
			if( null != _levelChangeCor )
			{
				StopCoroutine( _levelChangeCor );
				_levelChangeCor = null;
			}
		}

		/// <summary>
		/// Only one level-change coroutine runs at a time; a running one is stopped before a new
		/// one starts.
		/// </summary>
		private void StartLevelCor()
		{
			if( null != _levelChangeCor )
				StopCoroutine( _levelChangeCor );
			_levelChangeCor = StartCoroutine( ProcessLevelChanged() );
		}

		/// <summary>
		/// Entering and exiting free games share the _freeGameCor slot, so starting either one
		/// stops the other.
		/// </summary>
		private void StartFreeGameCor()
		{
			if( null != _freeGameCor )
				StopCoroutine( _freeGameCor );
			_freeGameCor = StartCoroutine( ProcessEnterFreeGame() );
		}

		private void StartExitFreeGameCor()
		{
			if( null != _freeGameCor )
				StopCoroutine( _freeGameCor );
			_freeGameCor = StartCoroutine( ProcessExitFreeGame() );
		}

		// 层级变化
		private IEnumerator ProcessLevelChanged()
		{
			// Level-change sequence: it locks both spin buttons, waits, plays the level sound and
			// animates the level switch, then copies will into cur and redraws. The drop wait
			// scales the sprite's roll-over height by the current level's column count.
			m_SpinButtonScp.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.CanNotClick );
			m_SpinButtonScpV.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.CanNotClick );
			yield return new WaitForSeconds( Game21Const.FollowUserActionTime );
			MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName( enAudioKey.BIRDSPARTY_LEVEL_CHANGE ) );

			float dropWait = m_MidSpriteScp.GetDropRollOverPosY();
			{
				dropWait = OriginalExtend.GetCountForType( _curGameLevel ) * dropWait;
			}

			yield return m_UIScp.LevelShowAni( _curGameLevel, dropWait );
			yield return m_UIScp.ChangeImageLevelAni( _curGameLevel, _willGameLevel );

			{
				// The new level and counts become current only after both animations have
				// finished, so the old level stays visible during the transition.
				CheckLevelUp();
				UpdateRoomStatus( _curGameStatus );
				UpdateDropMidSpriteStatus( _curGameLevel, _curGameSymbolCount, _curGameSymbolTotal );
				m_UIScp.SetLevelInfo( _curGameSymbolCount, _curGameSymbolTotal );

				int value = _willGameLevel;
				// Arriving at level 1 plays an extra leaves-drop animation before input is
				// restored.
				if( value == 1 )
				{
					yield return m_MidSpriteScp.LeavesDropCoroutine();
				}
			}
			{
				UpdateCanClickG( false );
				// The slot is cleared before ClearGameTable, which would otherwise stop this
				// running coroutine through its own handle.
				_levelChangeCor = null;
				ClearGameTable();
			}
		}

		/// <summary>
		/// Free-game entry sequence: it credits the pending win, hides the spin buttons, flies the
		/// trigger symbols to the free-spin UI, switches the level art to the free-game image
		/// (MaxLevel + 1) and puts the table into small-game state.
		/// </summary>
		private IEnumerator ProcessEnterFreeGame()
		{
			m_PlayerInfoScp.OnStartWinGoldCadd( true );
			m_UIScp.ShowWinTextAni( 0 );
			m_SpinButtonScp.gameObject.SetActive( false );
			m_SpinButtonScpV.gameObject.SetActive( false );
			yield return new WaitForSeconds( Game21Const.FollowUserActionTime );

			MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName( enAudioKey.BIRDSPARTY_WIN_FREE ) );
			System.Tuple<Vector3, Vector3> flyPos = m_MidSpriteScp.GetSpecialSymbolPosition();
			yield return m_UIScp.ShowFreeTriggerUi( _freeGameOverride, flyPos.Item1, flyPos.Item2 );

			m_MidSpriteScp.ClearSprites();
			yield return m_UIScp.ChangeImageLevelAni( _curGameLevel, Game21Const.MaxLevel + 1 );

			CheckLevelUp();
			UpdateRoomStatus( enGameState.enGameState_In_SmallGame );
			UpdateDropMidSpriteStatus( _curGameLevel, _curGameSymbolCount, _curGameSymbolTotal );
			// The free-spin counter display starts at 0 of 10, and the running free-game win is
			// reset.
			m_UIScp.SetFreeGameCount( 0, 10 );
			_curTotalWin = 0;
			// In small-game state UpdateCanClickG always arms the timer, so the first free spin is
			// sent automatically.
			UpdateCanClickG( false );
		}

		/// <summary>
		/// Free-game exit sequence: it shows the total free win, switches the art back to the
		/// current level and restores common-game state. It then either runs the level-change
		/// sequence inline or copies will into cur directly.
		/// </summary>
		private IEnumerator ProcessExitFreeGame()
		{
			yield return new WaitForSeconds( Game21Const.FollowUserActionTime );

			MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName( enAudioKey.BIRDSPARTY_COIN_RAINING ) );
			yield return m_UIScp.ShowFreeWinUi( _curTotalWin );

			// Normalizes the will values so that a count above the total becomes extra levels
			// before the comparison below.
			CheckLevelUp( ref _willGameLevel, ref _willGameSymbolCount, _willGameSymbolTotal );
			yield return m_UIScp.ChangeImageLevelAni( Game21Const.MaxLevel + 1, _curGameLevel );

			UpdateRoomStatus( enGameState.enGameState_In_CommonGame );
			UpdateDropMidSpriteStatus( _curGameLevel, _curGameSymbolCount, _curGameSymbolTotal );
			m_PlayerInfoScp.OnStartWinGoldCadd( true );
			if( _curTotalWin > 0 )
			{
				MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName( enAudioKey.BIRDSPARTY_BET_ADD ) );
			}

			CheckLevelUp( ref _willGameLevel, ref _willGameSymbolCount, _willGameSymbolTotal );
			// Runs inline through yield rather than through StartLevelCor, so it does not take the
			// _levelChangeCor slot.
			if( _curGameLevel != _willGameLevel )
			{
				yield return ProcessLevelChanged();
			}
			else
			{
				CheckLevelUp();
				UpdateDropMidSpriteStatus( _curGameLevel, _curGameSymbolCount, _curGameSymbolTotal );
				m_UIScp.SetLevelInfo( _willGameSymbolCount, _willGameSymbolTotal );
				UpdateCanClickG( false );
			}
		}

		/// <summary>
		/// Builds a column-major grid from the server's symbol list. Symbols are sorted by column
		/// then row and grouped by posx, and each column's array is sized by its highest posy plus
		/// one, with every cell set to its symbol id. At the top level the columns are then
		/// rotated.
		/// </summary>
		private int[][] BowEnd_GeneratorMyMidSchemeByNewInfo( SymbolInfo[] symbols )
		{
			int columnCount = OriginalExtend.GetCountForType( _curGameLevel );
			int[][] scheme = new int[ columnCount ][];
			if( symbols != null )
			{
				// Sorting in place reorders the caller's array, which is the same array carried in
				// the server payload.
				System.Array.Sort( symbols, CompareSymbol );

				SymbolInfo item = null;
				List<SymbolInfo> column = new List<SymbolInfo>() { symbols[ 0 ] };
				int curX = symbols[ 0 ].posx;
				for( int last = symbols.Length - 1, i = 1; i <= last; i++ )
				{
					item = symbols[ i ];
					if( item.posx == curX && i < last )
					{
						column.Add( item );
					}
					else
					{
						if( i == last )
							column.Add( item );

						// Sorting puts the largest posy of a column last, so it sets the column's
						// length; rows not in the list stay 0.
						scheme[ curX ] = new int[ column[ column.Count - 1 ].posy + 1 ];
						column.ForEach( symbol => scheme[ symbol.posx ][ symbol.posy ] = symbol.symbol );
						column.Clear();
						column.Add( item );
						curX = item.posx;
					}
				}
				column.Clear();
			}

			// At MaxLevel the first column moves to the end and the others shift left, so columns
			// [A,B,C] become [B,C,A]; ProcessProcessDel shifts the removal positions to match.
			if( _curGameLevel == Game21Const.MaxLevel )
			{
				int[] first = scheme[ 0 ].Clone() as int[];
				int dst = 0;
				int src = 1;
				while( src < columnCount )
				{
					scheme[ dst++ ] = scheme[ src++ ];
				}
				scheme[ columnCount - 1 ] = first;
			}
			return scheme;
		}

		/// <summary>
		/// Orders by posx first and then posy, which gives the grouping loop above its
		/// column-by-column order.
		/// </summary>
		private static int CompareSymbol( SymbolInfo a, SymbolInfo b )
		{
			if( a.posx < b.posx )
				return -1;
			if( a.posx > b.posx )
				return 1;
			if( a.posy < b.posy )
				return -1;
			if( a.posy > b.posy )
				return 1;
			return 0;
		}

		/// <summary>
		/// Replays the last sub-message stored with the table info, so a client that rejoins
		/// mid-round rebuilds the board and win display. Messages for other game ids, unknown
		/// sub-commands and stale start messages are dropped, and any parse or handling exception
		/// is only logged.
		/// </summary>
		private void ProcessLastSubCommand( string command )
        {
            if (string.IsNullOrEmpty(command))
            {
                return;
            }

            ClientProto.SC_CMD_GAME_MESSAGE messObj = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(command);

            if (!messObj.gameid.Equals(GameID))
            {
                return;
            }

            try
            {

                Combo_EnterRoom_BroadCastProcessData combo = new Combo_EnterRoom_BroadCastProcessData();
                combo.m_subCommand = messObj.subcmd;
        
                bool bWillProcessCommand = true;
        
                switch ((SUBS_COMMAND)messObj.subcmd)
                {
                    case SUBS_COMMAND.SUBS_GAME_START:
                        {
                            combo.Ding = JsonUtility.FromJson<SC_SUBS_GAME_START>(messObj.body.privatedata);
                            // A start whose last stage differs from its current stage is not
                            // replayed, because the level change it caused has already been
                            // applied in the table info.
                            if (combo.Ding.lastStage != combo.Ding.curStage)
                            {
                                bWillProcessCommand = false;
                            }
                            else
                            {
                                // Restores the gold display for the replayed round, with bet and
                                // win scaled by NoteLevel.
                                m_PlayerInfoScp.BeforeGameStart(_curBetCount * NoteLevel);
                                m_PlayerInfoScp.OnStartWinGoldCadd(combo.Ding.iTotalWinScore * NoteLevel);
                                m_PlayerInfoScp.ChangeCurGoldCount(combo.Ding.curJetton);
                            }
                        }
                        break;
                    case SUBS_COMMAND.SUBS_GAME_SMALLGAME_START:
                        combo.BowedEnd=JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_START>(messObj.body.privatedata);
                        m_UIScp.SetWinText( combo.BowedEnd.iTotalWinScore);
                        // Used spins at or above the total means the free game already ended, so
                        // the table just returns to common-game state.
                        if (combo.BowedEnd.curUseFreeTimes - combo.BowedEnd.curTotalFreeTimes >=0)
                        {
                            combo.BowedEnd = null;
                            bWillProcessCommand = false;
                            CheckLevelUp(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);
                            UpdateRoomStatus(enGameState.enGameState_In_CommonGame);
                        }
                        else{
                             m_PlayerInfoScp.OnStartWinGoldCadd(combo.BowedEnd.iTotalWinScore * NoteLevel);
                            // Subtracts the scores of the pending removals so the shown win
                            // excludes what the replayed drop will add. Example: total 500 with
                            // removal scores 100 and 50 gives 350.
                            _curTotalWin = combo.BowedEnd.iTotalWinScore;
                        
                        if(combo.BowedEnd.delInfo!=null){
                            for(int i=0;i<combo.BowedEnd.delInfo.Length;i++){
                                _curTotalWin-=combo.BowedEnd.delInfo[i].winScore;
                            }
                        }

                         m_UIScp.SetWinText( _curTotalWin);
                        }
                     break;
                    case SUBS_COMMAND.SUBS_LEAVE:
                        combo.Goodbye = JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_LEAVE>(messObj.body.privatedata);
                        break;
                    case SUBS_COMMAND.SUBS_BROAD_CHANGE_BET:
                        combo.BetBroad = JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_BROAD_CHANGE_BET>(messObj.body.privatedata);
                        break;
                    default:
                        bWillProcessCommand = false;
                        break;
                }
        
                if (bWillProcessCommand)
                {
                    ProcessComboData(combo);
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError("reverce last command error! " + ex.Message + " " + messObj.subcmd);
            }
        }

        /// <summary>
        /// Records the player state and maps it onto a room status; the states None, Init and
        /// OffLine also clear the seat display.
        /// </summary>
        private void UpdatePlayerState( enPlayerState state, string sceneInfo )
		{
            _curPlayerStatus = state;
            switch ( state )
			{
				case enPlayerState.enPlayerState_None:
				case enPlayerState.enPlayerState_Init:
					{
						m_PlayerInfoScp.QuitDesk();
						UpdateRoomStatus( enGameState.enGameState_In_CommonGame );
					}
					break;
				case enPlayerState.enPlayerState_Sit:
					{
						UpdateRoomStatus( enGameState.enGameState_In_CommonGame );
					}
					break;
				case enPlayerState.enPlayerState_Playing_CommonGame_Show:
					{
						UpdateRoomStatus( enGameState.enGameState_In_CommonGame );
					}
					break;
				case enPlayerState.enPlayerState_Playing_Small_Game_Show:
					{
						UpdateRoomStatus( enGameState.enGameState_In_SmallGame );
						// In the free-game show state, the win total and free-spin counts come
						// from the JSON scene info.
						ProcessFreeGame( sceneInfo );
					}
					break;
				case enPlayerState.enPlayerState_OffLine:
					{
						m_PlayerInfoScp.QuitDesk();
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Sets the game status and reskins the UI. Small-game state hides both spin buttons and
		/// loops the free-game music. Otherwise the buttons are visible only when this client
		/// controls the table, and the level number is cast directly to the audio key for that
		/// level's background music.
		/// </summary>
		private void UpdateRoomStatus( enGameState status )
		{
			_curGameStatus = status;
			m_UIScp.ResetUiByState( status, _curGameLevel );
			if( status == enGameState.enGameState_In_SmallGame )
			{
				m_SpinButtonScp.gameObject.SetActive( false );
				m_SpinButtonScpV.gameObject.SetActive(false);
				MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName( enAudioKey.BIRDSPARTY_BG_FREE ), true );
			}
			else
			{
				m_SpinButtonScp.gameObject.SetActive( _bIsPlayByMyself );
				m_SpinButtonScpV.gameObject.SetActive(_bIsPlayByMyself);
				MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName( (enAudioKey)_curGameLevel ), true );
			}
		}

		/// <summary>
		/// Converts level progress into a leaf index. Example: at the level just below MaxLevel,
		/// with step 3 of total 10, the index is 0*10 + (10-3) = 7. In small-game state the level
		/// passed on becomes MaxLevel + 1 after the index has been computed.
		/// </summary>
		private void UpdateDropMidSpriteStatus( int curLevel, int curLevelStep, int curLevelTotalStep )
		{
			int GameSymbolCountIdx = curLevelTotalStep - curLevelStep;
			int MidSpriteIdx = ( Game21Const.MaxLevel - curLevel - 1 ) * curLevelTotalStep + GameSymbolCountIdx;
			if( _curGameStatus == enGameState.enGameState_In_SmallGame )
				curLevel = Game21Const.MaxLevel + 1;

			m_MidSpriteScp.ShowLeaves( MidSpriteIdx, curLevel );
		}

		#region From ForUI
		/// <summary>
		/// Called by the mid sprite when a drop sequence ends; it shows the win and then chooses
		/// the next step from the game status and the pending flags.
		/// </summary>
		private void OnDropOver()
		{
			ClearGameTable();
			UpdateDropMidSpriteStatus( _curGameLevel, _curGameSymbolCount, _curGameSymbolTotal );
			m_UIScp.ShowWinTextAni( _curTotalWin );

			if( _curGameStatus == enGameState.enGameState_Init || _curGameStatus == enGameState.enGameState_In_CommonGame )
			{
				m_PlayerInfoScp.OnStartWinGoldCadd( true );
				if( _curTotalWin > 0 )
				{
					MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName( enAudioKey.BIRDSPARTY_BET_ADD ) );
				}
				// A leave that the server deferred until the symbols stopped is acted on here,
				// before any free-game or level transition can start.
				if( _bKnickFromServerForGetoutAfterScroll )
				{
					TreatKnickOff();
					return;
				}
				if( _bHaveSmallGame )
				{
					StartFreeGameCor();
				}
				else if( _willGameLevel != _curGameLevel )
				{
					StartLevelCor();
				}
				else
				{
					// No transition is needed, so the will values are copied in and the next auto
					// spin is scheduled.
					CheckLevelUp();
					UpdateDropMidSpriteStatus( _curGameLevel, _curGameSymbolCount, _curGameSymbolTotal );

					UpdateCanClickG( false );
				}
			}
			else if( _curGameStatus == enGameState.enGameState_In_SmallGame )
			{
				// Free spins are used up and none were added, so free mode ends; otherwise the
				// next free spin is scheduled.
				if( _freeGameTimes == 0 && !_bHaveSmallGame )
				{
					StartExitFreeGameCor();
				}
				else
				{
					CheckLevelUp();
					UpdateDropMidSpriteStatus( _curGameLevel, _curGameSymbolCount, _curGameSymbolTotal );

					UpdateCanClickG( false );
				}
			}
		}

		/// <summary>
		/// Called for each explosion: it always updates the win text. Leaf animations and progress
		/// run only when more than five symbols won and the level or count is due to change.
		/// </summary>
		private void DisplayExplosionResults( long deltaScore, int totalWinSymbol, int winSymbolCnt )
		{
			m_UIScp.ShowWinTextAni( deltaScore );

			if( totalWinSymbol <= 5 )
				return;

			if( _curGameLevel == _willGameLevel && _curGameSymbolCount == _willGameSymbolCount )
				return;

			// 1-3 level Show up Anim
			if( _curGameLevel < Game21Const.MaxLevel )
			{
				// Animates leaves downward from the current progress point. Example: at the level
				// just below MaxLevel with total 10 and count 3, it starts at index 6 and plays 6,
				// 5, 4 and so on, once per winning symbol and never below 0.
				int MidSpriteIdx = ( Game21Const.MaxLevel - _curGameLevel ) * _curGameSymbolTotal - _curGameSymbolCount - 1;
				for( int i = 0; i < winSymbolCnt && MidSpriteIdx >= 0; --MidSpriteIdx, ++i )
				{
					int curLevel = ( _curGameStatus == enGameState.enGameState_In_SmallGame ) ? Game21Const.MaxLevel + 1 : _curGameLevel;
					m_MidSpriteScp.PlayLeafAnimation( MidSpriteIdx, curLevel );
				}
			}

			// The count on screen can now run ahead of the level total; CheckLevelUp later folds
			// the excess into levels.
			_curGameSymbolCount += winSymbolCnt;
			m_UIScp.SetLevelInfo( _curGameSymbolCount, _curGameSymbolTotal );
		}

		/// <summary>
		/// Mirrors the grid's animation phase onto both the horizontal and vertical spin buttons.
		/// </summary>
		private void OnDropStatusChange( UIGame21MidSprite.SpriteStatus curStatus )
		{
			switch( curStatus )
			{
				case UIGame21MidSprite.SpriteStatus.Default:
					m_SpinButtonScp.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.Defalut );
					m_SpinButtonScpV.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.Defalut );

					break;
				case UIGame21MidSprite.SpriteStatus.Drop:
				case UIGame21MidSprite.SpriteStatus.Explosion:
					m_SpinButtonScp.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.StopScroll );
					m_SpinButtonScpV.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.StopScroll );
					break;
				case UIGame21MidSprite.SpriteStatus.Settlement:
					m_SpinButtonScp.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.StopSettlement );
					m_SpinButtonScpV.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.StopSettlement );
					break;
				default:
					m_SpinButtonScp.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.Defalut );
					m_SpinButtonScpV.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.Defalut );
					break;
			}
		}

		private void OnCloseCurrentPage()
		{
			CloseRoom();
		}
		#endregion

		#region from SpinButton
		/// <summary>
		/// A short click starts a spin only when the grid is idle, the table is not in a free game
		/// and the button is not locked; both buttons are locked once the request has been sent.
		/// </summary>
		private void OnStartRolling()
		{
			if( m_MidSpriteScp.CurSpriteStatus == UIGame21MidSprite.SpriteStatus.Default &&
				_curGameStatus != enGameState.enGameState_In_SmallGame &&
				m_SpinButtonScp.GetStatus() != UIGame21SpinButton.ButtonStatus.CanNotClick )
			{
				if( SendPlayGame() )
				{
					MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName( enAudioKey.BIRDSPARTY_BUTTON_SPIN ) );
					m_SpinButtonScp.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.CanNotClick );
					m_SpinButtonScpV.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.CanNotClick );
				}
			}
		}

		/// <summary>
		/// A long press sends one spin right away; later spins come from the auto timer while the
		/// long press stays active.
		/// </summary>
		private void OnLongClicked( UIGame21SpinButton.ClickStatus status )
		{
			if( _curGameStatus != enGameState.enGameState_In_SmallGame )
			{
				if( status == UIGame21SpinButton.ClickStatus.LongStatus )
				{
					SendPlayGame();
				}
			}
		}

		/// <summary>
		/// Sends sub-command 1 with the current bet and disarms auto play. It returns false only
		/// when another player controls the table.
		/// </summary>
		private bool SendPlayGame()
		{
			if( !_bIsPlayByMyself )
				return false;

			CS_SUBS_GAME_START info = new CS_SUBS_GAME_START() { LineCount = 0, iBet = _curBetCount, bIsAuto = false };
			int subcmd = 1;
			string s = JsonUtility.ToJson( info );
			UIManager.SendGameMessage( enMSGID.CMD_GAME_MESSAGE, GameID, subcmd, s );
			OnCommandResonsed();
			_fAutoNextTime = -1f;
			return true;
		}

		/// <summary>
		/// Requests the next free spin with sub-command 2 and a default body.
		/// </summary>
		private void SendStartSmallGame()
		{
			if( !_bIsPlayByMyself )
				return;

			CS_SUBS_GAME_START info = new CS_SUBS_GAME_START();
			int subcmd = 2;
			string s = JsonUtility.ToJson( info );
			UIManager.SendGameMessage( enMSGID.CMD_GAME_MESSAGE, GameID, subcmd, s );
			OnCommandResonsed();
		}

		/// <summary>
		/// Each request sent advances the expected sequence by one, so the server's reply matches
		/// it in ProcessNeedRevertGame.
		/// </summary>
		private void OnCommandResonsed()
		{
			Iseq = Iseq + 1;
		}
		#endregion

		#region LevelUp相关接口
		private void UpdatePlayerStatus( bool bIsPlayByMyself )
		{
			_bIsPlayByMyself = bIsPlayByMyself;
			m_UIScp.SetPlayerMode( bIsPlayByMyself );
			m_PlayerInfoScp.ChangeClockShowStatus( bIsPlayByMyself );
		}

		/// <summary>
		/// Restores input after a round. In the common game, buttons return to default and no auto
		/// spin is scheduled unless a long press is active. In a long press or a free game, the
		/// timer is armed either immediately or after AutoNextIntervalTime.
		/// </summary>
		private void UpdateCanClickG( bool bWhenAutoAddTime )
		{
			if( _curGameStatus != enGameState.enGameState_In_SmallGame )
			{
				if( m_SpinButtonScp.GetButtonClickStatus() == UIGame21SpinButton.ClickStatus.LongStatus )
				{
					m_SpinButtonScp.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.CanNotClick );
					m_SpinButtonScpV.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.CanNotClick );
				}
				else
				{
					m_SpinButtonScp.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.Defalut );
					m_SpinButtonScpV.SetStyleSpinCanNotClick( UIGame21SpinButton.ButtonStatus.Defalut );
					return;
				}
			}

			if( bWhenAutoAddTime )
			{
				_fAutoNextTime = Time.time;
			}
			else
			{
				_fAutoNextTime = Time.time + Game21Const.AutoNextIntervalTime;
			}
		}

		/// <summary>
		/// Clamps the level to 1..MaxLevel and, outside free games, turns a surplus count into
		/// extra levels. Example: level 2, count 25, total 10 gives level 4 and count 5 when 4 is
		/// within MaxLevel. A count equal to the total does not level up. A sum above MaxLevel
		/// becomes level % 4 + 1.
		/// </summary>
		private void CheckLevelUp( ref int level, ref int symbolCount, int symbolTotal )
		{
			level = Mathf.Clamp( level, 1, Game21Const.MaxLevel );
			if( _curGameStatus != enGameState.enGameState_In_SmallGame && symbolCount > symbolTotal )
			{
				level = level + symbolCount / symbolTotal;
				level = level > Game21Const.MaxLevel ? level % 4 + 1 : level;
				symbolCount = symbolCount % symbolTotal;
			}
		}
		#endregion

		#endregion

		#region From GameResource
		/// <summary>
		/// Copies every will value into the current one, then normalizes the current level and
		/// count.
		/// </summary>
		private void CheckLevelUp()
		{
			_curGameLevel = _willGameLevel;
			_curGameSymbol = _willGameSymbol;

			_curGameSymbolCount = _willGameSymbolCount;
			_curGameSymbolTotal = _willGameSymbolTotal;

			CheckLevelUp( ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal );
		}
		#endregion

		#region from Lobby
		//GameRoot
		private void OnReEnterRoom( int iEvtCode, object message )
		{
			// Rebuilds the room after a reconnect unless the server's sequence is nonzero and
			// equal to Iseq, which means no round was missed.
			ClientProto.SC_CMD_ROOM_ENTER_body body = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
			if( body == null )
				return;
			if( body.isReconnect )
			{
				ClientProto.FixRoomInfo roomInfo = body.roomInfo;
				BirdsPartyProto.TableInfo tableInfo = JsonUtility.FromJson<BirdsPartyProto.TableInfo>( roomInfo.fixRoomPrivate );
				if( tableInfo.logicSeq != 0 && tableInfo.logicSeq == Iseq )
					return;
			}

			ProcessEnterRoom();
		}

		/// <summary>
		/// Leaves for the home state only while the state machine is in the game state, and passes
		/// along the stored leave reason.
		/// </summary>
		private void TreatKnickOff()
		{
			if( StateMachineManager.GetStateName() == "CStateGame" )
			{
				StateMachineManager.ChangeState( "CStateHome", false );
				MonoSingleton<LobbyManager>.GetInstance().SetBackReason( _sKnickReason );
			}
		}

		/// <summary>
		/// Requests a return to the lobby with command 32 and shows a wait page until the server
		/// answers.
		/// </summary>
		internal void ReturnLobby()
		{
			MonoSingleton<GameManager>.GetInstance().SetLobbyFunction( LobbyFunction.enFunc_BirdParty );
			UIManager.OpenPage( UIManager.WaitTipsPage, false );
			string s = JsonUtility.ToJson( new ClientProto.CS_CMD_ROOM_BACKLOBBY() { cmd = 32 } );
			LMNetManager.SendRequest( s, false );
		}
		#endregion

		#region from ForUI
		/// <summary>
		/// Leaving is refused during this player's own free game. Otherwise the confirmation box
		/// opens on the first call and closes on the next.
		/// </summary>
		internal void CloseRoom()
		{
			if( _bIsPlayByMyself && _curGameStatus == enGameState.enGameState_In_SmallGame )
			{
				ShowErrorMsg( MonoSingleton<LocManager>.GetInstance().GetText( LocKeyGame.KEY_GAME17_FREEGAME_LEAVE_LIMIT ) );
				return;
			}

			if( _gTuichuBox != null )
			{
				UIManager.ClosePage( UIManager.GetMessageBoxPagePath() );
				_gTuichuBox = null;
			}
			else
			{
				_gTuichuBox = UIManager.OpenPage( UIManager.GetMessageBoxPagePath(), false );
				UIMessageBoxPage ui = _gTuichuBox.GetComponent<UIMessageBoxPage>();
				if( ui != null )
				{
					ui.Init( enMessageBoxType.enMessageBoxType_OK_CANCEL, MonoSingleton<LocManager>.GetInstance().GetText( LocKey.KEY_NOTICE_TITLE ), MonoSingleton<LocManager>.GetInstance().GetText( LocKey.KEY_BACKPAGE_BACK_MAKESURE ), ProcessBoxRtn );
				}
			}
		}

		/// <summary>
		/// The box is always closed, and only OK sends the lobby request.
		/// </summary>
		private void ProcessBoxRtn( enMessageBoxResult result )
		{
			UIManager.ClosePage( UIManager.GetMessageBoxPagePath() );
			_gTuichuBox = null;
			if( result == enMessageBoxResult.enMessageBoxResult_OK )
			{
				ReturnLobby();
			}
		}

		/// <summary>
		/// Shows a one-second tip page with the given text.
		/// </summary>
		internal void ShowErrorMsg( string errorMsg )
		{
			GameObject go = UIManager.OpenPage( UIManager.GetTipsPagePath(), false );
			if( go != null )
			{
				UITipsPage tip = go.GetComponent<UITipsPage>();
				if( tip != null )
				{
					tip.OpenTipsPage( errorMsg, 1f );
				}
			}
		}
		#endregion

		#region from ProsessServerData
		/// <summary>
		/// Only payloads of the combined broadcast type are handled, and each one must pass the
		/// sequence check before it is applied.
		/// </summary>
		private void OnProcessServerData( int iEvtCode, object message )
		{
			if( message.GetType() != typeof( Combo_EnterRoom_BroadCastProcessData ) )
				return;

			Combo_EnterRoom_BroadCastProcessData data = (Combo_EnterRoom_BroadCastProcessData)message;
			if( CheckNeedRevertGame( data ) )
				return;

			ProcessComboData( data );
		}

		/// <summary>
		/// Only start, free-start, bet-change and balance-refresh carry a sequence to check; leave
		/// messages and all others are always processed.
		/// </summary>
		private bool CheckNeedRevertGame( Combo_EnterRoom_BroadCastProcessData data )
		{
			bool bRevert = false;
			switch( (SUBS_COMMAND)data.m_subCommand )
			{
				case SUBS_COMMAND.SUBS_GAME_START:
					bRevert = ProcessNeedRevertGame( data.Ding.logicSeq );
					break;
				case SUBS_COMMAND.SUBS_GAME_SMALLGAME_START:
					bRevert = ProcessNeedRevertGame( data.BowedEnd.logicSeq );
					break;
				case SUBS_COMMAND.SUBS_BROAD_CHANGE_BET:
					bRevert = ProcessNeedRevertGame( data.BetBroad.logicSeq );
					break;
				case SUBS_COMMAND.SUBS_REFRESH_BALANCE:
					bRevert = ProcessNeedRevertGame( data.Gward.logicSeq );
					break;
				default:
					break;
			}
			return bRevert;
		}

		/// <summary>
		/// At MaxLevel, removal positions are shifted one column left to match the rotated grid,
		/// and a column index below zero wraps to 5. The change is made in place on the payload
		/// objects.
		/// </summary>
		private void ProcessProcessDel( DelSymbolList[] delInfo )
		{
			if( _curGameLevel == Game21Const.MaxLevel && delInfo != null )
			{
				foreach( DelSymbolList item in delInfo )
				{
					foreach( SymbolInfo _item in item.allPoint )
					{
						_item.posx = ( _item.posx -= 1 ) < 0 ? 5 : _item.posx;
					}
				}
			}
		}

		/// <summary>
		/// Accepts a server sequence equal to Iseq or up to two ahead. Example: with Iseq 5,
		/// sequences 5, 6 and 7 are accepted and stored, while 8 or 4 sets Iseq to -1 and starts a
		/// reconnect two seconds later.
		/// </summary>
		private bool ProcessNeedRevertGame( int subSeq )
		{
			Debug.LogError( "ISEQ:" + subSeq + ":" + Iseq );
			if( Iseq != subSeq && Iseq != subSeq - 1 && Iseq != subSeq - 2 )
			{
				Debug.LogError( "ProcessNeedRevertGame:" + subSeq + ":" + Iseq );
				Iseq = -1;

				LMNetManager.SetReconnectTime( Time.realtimeSinceStartup + 2f );
				LMNetManager.StartReconnect( false );

				return true;
			}

			Iseq = subSeq;
			return false;
		}

		#region Command Operation
		/// <summary>
		/// Dispatches by sub-command to the handler that owns that payload field.
		/// </summary>
		private void ProcessComboData( Combo_EnterRoom_BroadCastProcessData data )
		{
			switch ( (SUBS_COMMAND)data.m_subCommand )
			{
				case SUBS_COMMAND.SUBS_GAME_START:
					ProcessGameStart( data.Ding );
					break;
				case SUBS_COMMAND.SUBS_GAME_SMALLGAME_START:
					ProcessFreeGameStart( data.BowedEnd );
					break;
				case SUBS_COMMAND.SUBS_LEAVE:
					ProcessFreeGameLeave( data.Goodbye );
					break;
				case SUBS_COMMAND.SUBS_BROAD_CHANGE_BET:
					ProcessBroadCastBet( data.BetBroad );
					break;
				case SUBS_COMMAND.SUBS_REFRESH_BALANCE:
					ProcessBetRefresh( data.Gward );
					break;
				default:
					break;
			}
		}
		#endregion

		/// <summary>
		/// Applies a spin result: it stores the target level values, keeps the previous stage as
		/// the current level during the animation, builds the grid and starts the drop with the
		/// total win.
		/// </summary>
		private void ProcessGameStart( BirdsPartyProto.SC_SUBS_GAME_START data )
		{
			Debug.Log( "Game start -----------------" );
			_bHaveSmallGame = data.bHaveSmallGame;
			_curTotalWin = data.iTotalWinScore / NoteLevel;
			_curTotalWin = data.iTotalWinScore;
			_curBetCount = data.iBet;

			_curGameSymbol = data.curStageSymbol;

			_willGameSymbol = data.curStageSymbol;
			_willGameSymbolCount = data.curStageSymbolCnt;
			_willGameSymbolTotal = data.curStageSymbolTotal;
			_willGameLevel = data.curStage;

			// The current level stays at the stage from before the spin, so the drop plays on the
			// old level's layout; the new stage waits in _willGameLevel.
			_curGameLevel = data.lastStage;

			_freeGameOverride = data.freeGameOverride;

			ClearGameTable();

			m_UIScp.SetWinText( 0 );
			UpdateRoomStatus( enGameState.enGameState_In_CommonGame );

			m_UIScp.SetLevelInfo( _curGameSymbolCount, _curGameSymbolTotal );
			m_UIScp.SetBetText( data.iBet );

			m_UIScp.SetPeriodeId( data.periode );
			m_UIScp.SetFreeMultiText( data.freeGameOverride );

			m_PlayerInfoScp.ChangeCurGoldCount( data.curJetton );
			m_PlayerInfoScp.OnStartWinGoldCadd( data.iTotalWinScore * NoteLevel );

			m_MidSpriteScp.SetShowData( BowEnd_GeneratorMyMidSchemeByNewInfo( data.allSymbol ) );
			// Removal positions are adjusted after the grid is built and before the drop starts,
			// so both use the same column order.
			ProcessProcessDel( data.delInfo );

			// Scene Info
			m_MidSpriteScp.StartDrop( data.delInfo, data.iTotalWinScore, _curGameSymbol, 0, _curBetCount );
		}

		/// <summary>
		/// Applies a free-spin result in small-game state. Example: total 10 and used 3 leave 7
		/// spins.
		/// </summary>
		private void ProcessFreeGameStart( BirdsPartyProto.SC_SUBS_GAME_SMALLGAME_START data )
		{
			_freeGameTimes = data.curTotalFreeTimes - data.curUseFreeTimes;
			_bHaveSmallGame = data.bAddSmallGame;

			_curGameSymbol = data.curStageSymbol;

			_willGameSymbol = data.curStageSymbol;
			_willGameSymbolCount = data.curStageSymbolCnt;
			_willGameSymbolTotal = data.curStageSymbolTotal;
			_willGameLevel = data.curStage;

			_freeGameOverride = data.freeGameOverride;

			ClearGameTable();
			UpdateRoomStatus( enGameState.enGameState_In_SmallGame );

			// Init Data
			m_PlayerInfoScp.ChangeCurGoldCount( data.curJetton );

			m_UIScp.SetBetText( _curBetCount );
			m_UIScp.SetLevelInfo( _curGameSymbolCount, _curGameSymbolTotal );

			m_UIScp.SetFreeGameCount( data.curUseFreeTimes, data.curTotalFreeTimes );
			m_UIScp.SetFreeMultiText( data.freeGameOverride );

			m_MidSpriteScp.SetShowData( BowEnd_GeneratorMyMidSchemeByNewInfo( data.allSymbol ) );
			ProcessProcessDel( data.delInfo );

			// The drop receives the win shown so far as its starting amount, and the stored total
			// is replaced only after that.
			m_MidSpriteScp.StartDrop( data.delInfo, data.iTotalWinScore, _curGameSymbol, _curTotalWin, _curBetCount );
			_curTotalWin = data.iTotalWinScore;
		}

		/// <summary>
		/// Handles a leave result. If another account left, this client takes over the table; if
		/// this account left, pages are closed and the kick happens now or after the current drop.
		/// </summary>
		private void ProcessFreeGameLeave( SC_SUBS_LEAVE data )
		{
			if( data.levelPlayerId.CompareTo( MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id ) != 0 )
			{
				UpdatePlayerState( enPlayerState.enPlayerState_Init, string.Empty );
				m_UIScp.SetWinText( 0 );
				m_UIScp.SetBetText( _curBetCount );
				UpdatePlayerStatus( true );

				return;
			}
			{
				UIManager.ClosePage( UIManager.GetMessageBoxPagePath() );
				_gTuichuBox = null;
				UIManager.ClosePage( UIManager.WaitTipsPage );
			}

			if( data.result )
			{
				// Jetton values at or below -999999999 leave the stored coin balance untouched.
				if( data.jetton > -999999999 )
				{
					MonoSingleton<LoginManager>.GetInstance().SetAccountCoin( data.jetton );
				}

				_sKnickReason = data.reason;

				// A spectator leaves at once. During a common-game drop the kick waits for
				// OnDropOver, and a forced exit or an idle grid leaves immediately.
				if( !_bIsPlayByMyself )
				{
					TreatKnickOff();
				}
				else if( m_MidSpriteScp.CurSpriteStatus != UIGame21MidSprite.SpriteStatus.Default &&
						 _curGameStatus == enGameState.enGameState_In_CommonGame )
				{
					_bKnickFromServerForGetoutAfterScroll = true;
				}
				else if( data.bMustOut || m_MidSpriteScp.CurSpriteStatus == UIGame21MidSprite.SpriteStatus.Default )
				{
					TreatKnickOff();
				}
				else
				{
					_bKnickFromServerForGetoutAfterScroll = true;
				}
			}
			else
			{
				GameManager.ShowNotice( data.reason, GameManager.BOXTIPTYPE.enType_Tip, string.Empty );
			}
		}

		/// <summary>
		/// Bet changes take effect only through this broadcast, which updates the stored bet and
		/// closes the bet menu.
		/// </summary>
		private void ProcessBroadCastBet( BirdsPartyProto.SC_SUBS_BROAD_CHANGE_BET data )
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName( enAudioKey.BIRDSPARTY_BET ) );
			_curBetCount = data.bet;
			m_UIScp.SetBetText( _curBetCount );
			m_UIScp.HideBetMenu();
		}

		/// <summary>
		/// Updates the balance display and calls OnStartWinGoldCadd with false.
		/// </summary>
		private void ProcessBetRefresh( BirdsPartyProto.SC_SUBS_REFRESH_BALANCE data )
		{
			m_PlayerInfoScp.ChangeCurGoldCount( data.allPacketJetton );
			m_PlayerInfoScp.OnStartWinGoldCadd( false );
		}

		/// <summary>
		/// Parses the free-game scene JSON saved with a reconnect and restores the win text and
		/// spin counter.
		/// </summary>
		private void ProcessFreeGame( string message )
        {
            FreeGame_Scene scene = JsonUtility.FromJson<FreeGame_Scene>(message);

            m_UIScp.SetWinText(scene.totalWin);
            m_UIScp.SetFreeGameCount(scene.curFreeTimes, scene.TotalFreeTimes);
        }

		#endregion

	}
}
