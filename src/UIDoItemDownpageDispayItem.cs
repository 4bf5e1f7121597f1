/*
 * Copies text from the m_TxtFrom labels into the m_TxtShow labels 0.1 s after each enable.
 * Disabled or inactive source labels give empty strings, and show labels beyond the copied count
 * are hidden. mInit marks a clone as placed in the page, resets its transform and shows its first
 * child. Start hides that child on instances not initialised this way.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class UIDoItemDownpageDispayItem : MonoBehaviour
{
    [Header ("Data From")]
    [SerializeField]
    UnityEngine.UI.Text[] m_TxtFrom;

    [Header("Data Show")]
    [SerializeField]
    UnityEngine.UI.Text[] m_TxtShow;
    bool _isInPage = false;

    public struct DataStruct
    {
        public string[] _dataStructs;
    }

    internal GameObject getMyObject()
    {
        return transform.gameObject;
    }

    internal void mInit()
    {
        // Set before Start runs on the fresh clone, so Start leaves the first child visible.
        _isInPage = true;
        (transform as RectTransform).anchoredPosition3D = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        transform.GetChild (0).gameObject.SetActive (true);
    }

    void OnEnable ()
    {
        // The labels are read 0.1 s after enabling, not at enable time.
        Invoke ("UpdateDataDisplay", 0.1f);
    }

    private void UpdateDataDisplay()
    {
        DataStruct dataStruct = getDataStruct();
        mDataDisplay (dataStruct._dataStructs);
    }

    void Start()
    {
        if (!_isInPage) {
            transform.GetChild (0).gameObject.SetActive (false);
        }
    }

    private DataStruct getDataStruct ()
    {
        return new DataStruct { _dataStructs = funcGetTextFrom() };
    }

    private string[] funcGetTextFrom ()
    {
        string[] _ss = new string[m_TxtFrom.Length];

        for (int _i = 0; _i < m_TxtFrom.Length; _i++) {
            _ss [_i] = (m_TxtFrom [_i].enabled && m_TxtFrom[_i].gameObject.activeSelf ? m_TxtFrom [_i].text : string.Empty);
        }
        return _ss;
    }
    private void mDataDisplay (string[] texts)
    {
        // With 3 texts and 5 show labels, labels 0 to 2 are filled and shown, and 3 and 4 are
        // hidden.
        int _showCount = Mathf.Min (texts.Length, m_TxtShow.Length);

        for (int _i = 0; _i < _showCount; _i++) {
            m_TxtShow [_i].text = texts [_i];
            m_TxtShow [_i].gameObject.SetActive(true);
        }

        for (int _i = _showCount; _i < m_TxtShow.Length; _i++) {
            m_TxtShow [_i].gameObject.SetActive(false);
        }
    }
}
