/*
 * Drives a paged, centring carousel. Start waits one frame, then finds the child CenterView,
 * initialises it and snaps to initPageIndex. The left and right buttons step pages only when
 * CenterView allows the move. OnSelectItem turns the centred page's GameObject name into a lobby
 * action.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CenterViewPanel : MonoBehaviour
{
    
    [SerializeField] private Button mLeftButton;
    [SerializeField] private Button mRightButton;
    public int initPageIndex;
    private CenterView _centerView;

    private IEnumerator Start()
    {
        // _centerView stays unassigned until this coroutine resumes, so the other methods depend
        // on it having run first.
        yield return new WaitForEndOfFrame();

        _centerView = GetComponentInChildren<CenterView>();
        _centerView.Init();

        // Jumps straight to the page configured in the inspector.
        _centerView.SnapPointerToIndex(initPageIndex, true);
    }

    public void OnSelectItem()
    {

       MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundName.Button_click);

        // Page GameObject names act as ids here. "4", "5", "100", "6" and "7" each open a
        // different lobby game. Any other name triggers no UILobby call, though the vertical lobby
        // below is still updated.
        if (_centerView.getPagePointer().name == "4")
        {
            if (UILobby.GetInstance() != null)
            {
                UILobby.GetInstance().OnTexasRoomClick(-10);
            }
        }
        else if (_centerView.getPagePointer().name == "5")
        {
            if (UILobby.GetInstance() != null)
            {
                UILobby.GetInstance().OnDominoRoomClick(-10);
            }
        }
        else if (_centerView.getPagePointer().name == "100")
        {
            if (UILobby.GetInstance() != null)
            {
                UILobby.GetInstance().OpenLiveStreamGame();
            }
        }
        else if (_centerView.getPagePointer().name == "6")
        {
            if (UILobby.GetInstance() != null)
            {
                UILobby.GetInstance().OnSevenRoomClick(-10);
            }
        }
        else if (_centerView.getPagePointer().name == "7")
        {
            if (UILobby.GetInstance() != null)
            {
                UILobby.GetInstance().OnNumberGameClick(-10);
            }
        }

        // the vertical lobby opens the centred game's page as its own board selection does
        if (UILobbyForVerticalReal.GetInstance() != null)
        {
            UILobbyForVerticalReal.GetInstance().UpdateSelBoardCastState(_centerView.getPagePointer().name);
        }
    }

    private void OnClickLeft()
    {
        // Checking first means a click at either end of the pages does nothing.
        if (_centerView.TryMoveToPreviousIndex())
        {
            _centerView.MoveToPreviousIndex();
        }
    }

    private void OnClickRight()
    {
        if (_centerView.TryMoveToNextIndex())
        {
            _centerView.MoveToNextIndex();
        }
    }

    private void OnEnable()
    {
        // The Unity null check skips buttons that were not assigned in the inspector.
        if (mLeftButton) mLeftButton.onClick.AddListener(OnClickLeft);
        if (mRightButton) mRightButton.onClick.AddListener(OnClickRight);
    }

    private void OnDisable()
    {
        // Clearing on disable stops repeated enables from stacking duplicate handlers. It also
        // removes any other runtime listeners on these buttons.
        if (mLeftButton) mLeftButton.onClick.RemoveAllListeners();
        if (mRightButton) mRightButton.onClick.RemoveAllListeners();
    }
}
