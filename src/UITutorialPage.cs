/*
 * OpenTutorialPage starts at the first page, and ShowPage does all the switching: it clamps the
 * index, so an arrow pressed past either end stays on that end's page, then activates only the
 * chosen child. Button handlers are added on enable and removed on disable. Back destroys the page
 * through LobbyManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// How-to-play pages: the children of mPages, one shown at a time, stepped with the arrows.
/// </summary>
public class UITutorialPage : MonoBehaviour
{
    [SerializeField] private Button mBackButton;
    [SerializeField] private Button mPrevButton;
    [SerializeField] private Button mNextButton;
    [SerializeField] private GameObject mPages;

    private int mIndex;

    void OnEnable()
    {
        mBackButton.onClick.AddListener(OnBackClick);
        mPrevButton.onClick.AddListener(OnPrevClick);
        mNextButton.onClick.AddListener(OnNextClick);
    }

    void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackClick);
        mPrevButton.onClick.RemoveListener(OnPrevClick);
        mNextButton.onClick.RemoveListener(OnNextClick);
    }

    public void OpenTutorialPage()
    {
        ShowPage(0);
    }

    private void ShowPage(int index)
    {
        int count = mPages.transform.childCount;
        // With no children nothing changes, and mIndex keeps its value.
        if (count == 0) return;
        // Clamping keeps mIndex valid: with 3 pages, Next on index 2 asks for 3 and stays at 2.
        mIndex = Mathf.Clamp(index, 0, count - 1);
        for (int i = 0; i < count; i++)
            mPages.transform.GetChild(i).gameObject.SetActive(i == mIndex);
    }

    private void OnPrevClick() { ShowPage(mIndex - 1); }
    private void OnNextClick() { ShowPage(mIndex + 1); }

    private void OnBackClick()
    {
        LobbyManager.destroyPage(LobbyManager.UITutorialPageKey);
    }
}
