/*
 * Shows a player's result label and win particle effect. GetType maps integer result codes to
 * label strings. SetType and SetTypeAndImage show that label with a font size picked by its length
 * and restart the particle effect. SetIsWinner and SetCheckWinner either show the fixed
 * single-winner label or hide the label. Hide and Cleanup turn off both the label and the
 * particle. The font size sizing is based on the text's original size, which is cached on first
 * use so repeated calls never compound a reduction.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame4PlayerResult : MonoBehaviour
{
    public const string TYPE_WIN_SINGLE    = "Winner";
    public const string TYPE_WIN_SPLIT_POT = "Split Pot Winner";
    public const string TYPE_WIN_BIG_CHIP  = "Big Chip Winner";
    public const string TYPE_WIN_SIDE_POT  = "Side Pot Winner";
    public const string TYPE_WIN_SPLIT_SIDE_POT  = "Split Side Pot Winner";
    public const string TYPE_WIN_MAIN = "Main Pot Winner";
    public const string TYPE_WIN_SPLIT_MAIN_POT = "Split Main Pot Winner";

    [SerializeField]
    GameObject  mWinTextGameObject;

    [SerializeField]
    UnityEngine.UI.Text      mWinText;
    [SerializeField]
    GameObject mWinParticale;
    /// <summary>
    /// Codes 1 to 7 each have a label; any other value, including 0 or a negative one, gives the
    /// single-winner label.
    /// </summary>
    public static string GetType(int resultWinType)
    {
        switch (resultWinType)
        {
            case 7:
                return TYPE_WIN_SPLIT_MAIN_POT;
            case 6:
                return TYPE_WIN_MAIN;
            case 5:
                return TYPE_WIN_SPLIT_SIDE_POT;
            case 4:
                return TYPE_WIN_SIDE_POT;
            case 3:
                return TYPE_WIN_BIG_CHIP;
            case 2:
                return TYPE_WIN_SPLIT_POT;
            case 1:
                return TYPE_WIN_SINGLE;
            default:
                return TYPE_WIN_SINGLE;
        }
    }

    /// <summary>
    /// Same result as GetType.
    /// </summary>
    public static string GetWinTypeName(int resultWinType)
    {
        return GetType(resultWinType);
    }

    /// <summary>
    /// -1 means not yet cached; CheckCasheTextSize fills it once from mWinText, and every later
    /// size is relative to it.
    /// </summary>
    int mOriginalWinTextSize = -1;

    public void SetIsWinner(bool isWin)
    {
        if (isWin)
        {
            // The label is always the 6-character single-winner text, so the size falls through to
            // the original.
            string type = TYPE_WIN_SINGLE;

            CheckCasheTextSize();

            if (mWinTextGameObject != null)
            {
                mWinTextGameObject.SetActive(true);
            }
            if (mWinText != null)
            {
                mWinText.text = type;
                if (type.Length > 20)
                {
                    mWinText.fontSize = mOriginalWinTextSize - 8;
                }
                else if (type.Length > 10)
                {
                    mWinText.fontSize = mOriginalWinTextSize - 12;
                }
                else
                {
                    mWinText.fontSize = mOriginalWinTextSize;
                }
            }
        }
        else
        {
            if (mWinTextGameObject != null)
            {
                mWinTextGameObject.SetActive(false);
            }
        }
    }

    private void OnEnable()
    {
    }

    void Start()
    {
        CheckCasheTextSize();
    }

    /// <summary>
    /// Only the first call reads mWinText; once cached, later calls change nothing.
    /// </summary>
    private void CheckCasheTextSize()
    {
        if (mOriginalWinTextSize < 0)
        {
            mOriginalWinTextSize = mWinText.fontSize;
        }
    }

    public void SetTypeAndImage(int type)
    {
        string strType = GetType(type);
        CheckCasheTextSize();

        if (mWinTextGameObject != null)
        {
            mWinTextGameObject.SetActive(true);
        }
        if (mWinText != null)
        {
            mWinText.text = strType;
            // Labels over 20 characters lose 8 points and labels of 11 to 20 lose 12. "Split Side
            // Pot Winner" (21) loses 8, "Big Chip Winner" (15) loses 12, and "Winner" (6) keeps
            // the original size.
            if (strType.Length > 20)
            {
                mWinText.fontSize = mOriginalWinTextSize - 8;
            }
            else if (strType.Length > 10)
            {
                mWinText.fontSize = mOriginalWinTextSize - 12;
            }
            else
            {
                mWinText.fontSize = mOriginalWinTextSize;
            }
        }
        // Activates the particle object and restarts its ParticleSystem if it has one.
        if (mWinParticale != null)
        {
            mWinParticale.SetActive(true);
            ParticleSystem wPs = mWinParticale.GetComponent<ParticleSystem>();
            if (wPs != null)
            {
                wPs.Play();
            }
        }

    }
    void OnDestroy()
    {
        // Drops the serialized references when the object is destroyed.
        mWinTextGameObject = null;
        mWinText = null;
        mWinParticale = null;
    }

    /// <summary>
    /// Behaves the same as SetIsWinner.
    /// </summary>
    public void SetCheckWinner(bool isWin)
    {
        if (isWin)
        {
            string type = TYPE_WIN_SINGLE;

            CheckCasheTextSize();

            if (mWinTextGameObject != null)
            {
                mWinTextGameObject.SetActive(true);
            }
            if (mWinText != null)
            {
                mWinText.text = type;
                if (type.Length > 20)
                {
                    mWinText.fontSize = mOriginalWinTextSize - 8;
                }
                else if (type.Length > 10)
                {
                    mWinText.fontSize = mOriginalWinTextSize - 12;
                }
                else
                {
                    mWinText.fontSize = mOriginalWinTextSize;
                }
            }
        }
        else
        {
            if (mWinTextGameObject != null)
            {
                mWinTextGameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hide does the same thing: it caches the size, then turns off the label and the particle.
    /// </summary>
    public void Cleanup()
    {
        CheckCasheTextSize();
        if (mWinTextGameObject != null)
        {
            mWinTextGameObject.SetActive(false);
        }
        if (mWinParticale != null)
        {
            mWinParticale.SetActive(false);
        }
    }

    public void Hide()
    {
        CheckCasheTextSize();
        if (mWinTextGameObject != null)
        {
            mWinTextGameObject.SetActive(false);
        }
        if (mWinParticale != null)
        {
            mWinParticale.SetActive(false);
        }
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Behaves the same as SetTypeAndImage: it shows the label and plays the particle.
    /// </summary>
    public void SetType(int type)
    {
        string strType = GetType(type);
        CheckCasheTextSize();

        if (mWinTextGameObject != null)
        {
            mWinTextGameObject.SetActive(true);
        }
        if (mWinText != null)
        {
            mWinText.text = strType;
            if (strType.Length > 20)
            {
                mWinText.fontSize = mOriginalWinTextSize - 8;
            }
            else if (strType.Length > 10)
            {
                mWinText.fontSize = mOriginalWinTextSize - 12;
            }
            else
            {
                mWinText.fontSize = mOriginalWinTextSize;
            }
        }
        if (mWinParticale != null)
        {
            mWinParticale.SetActive(true);
            ParticleSystem wPs = mWinParticale.GetComponent<ParticleSystem>();
            if (wPs != null)
            {
                wPs.Play();
            }
        }
    }
}
